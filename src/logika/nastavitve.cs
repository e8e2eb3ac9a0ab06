/*
 * Holds game settings with their defaults: a red colour, five players, twenty fields, five groups,
 * sound off and tipMape true.
 */
namespace WindowsPhoneGame1.logika
{
    class nastavitve
    {
       public Microsoft.Xna.Framework.Color mojaBarva;
       public int steviloIgralcev;
       public int steviloPolj;
       public int steviloSkupin;
       public bool Zvok;
       public bool tipMape;
       public nastavitve()
       {
           mojaBarva = Microsoft.Xna.Framework.Color.Red;
           steviloIgralcev = 5;
           steviloPolj = 20;
           steviloSkupin = 5;
           Zvok = false;
           tipMape = true;
       }
    }
}
