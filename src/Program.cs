/*
 * Starts the game in a window with a visible mouse pointer and defines two map types. Skupina
 * holds a list of field indices and a production value. Mapa keeps its own lists of fields and
 * groups, and on construction gives each field the cells of a 33 by 33 grid that lie nearest its
 * centre. The copying constructor of Mapa builds new Polje and Skupina objects from another map
 * instead of sharing them. preveriPolja runs the check of every field and group, and a group with
 * a bad index throws.
 */
using System;

namespace WindowsPhoneGame1
{
    static class Program
    {
        /// <summary>
        /// The start: runs the game in a window, where the mouse stands in for the tap.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game once Run returns.
            using (Game1 game = new Game1())
            {
                game.IsMouseVisible = true;
                game.Run();
            }
        }
    }
    class Skupina
    {
        public System.Collections.Generic.List<int> indexClana;
        public int proizvodnja;

        public Skupina(System.Collections.Generic.List<int> indexClana, int proizvodnja)
        {
            // The list is copied, so later changes to the caller's list do not reach the group.
            this.indexClana = new System.Collections.Generic.List<int>(indexClana);
            this.proizvodnja = proizvodnja;
        }
        /// <summary>
        /// Throws rather than returning false; the return value is always true when it returns at
        /// all.
        /// </summary>
        public bool preveriSkupino(int steviloPolj)
        {
            foreach (int i in indexClana)
            {
                // Valid indices run from 0 to steviloPolj - 1, so with 20 fields both 20 and -1
                // throw.
                if (!(i >= 0 && i < steviloPolj))
                {
                    throw new Exception("Skupina vsebuje neveljavne indexe clanov");
                }
            }
            return true;
        }
        public bool aliSoIndexiVtejSkupini(System.Collections.Generic.List<int> vhodniIndexiPolj) 
        {
            // Counts the input entries that belong to this group and answers true when that count
            // reaches the group size. For a group {3, 4}, the input {4, 3, 9} gives 2 and so true,
            // while {3, 9} gives 1 and false.
            int cnt = 0;
            foreach (int i in vhodniIndexiPolj)
            {
                if (indexClana.Contains(i)) cnt++;
            }
            if (cnt == indexClana.Count) return true;
            return false;
        }
    }
    class Mapa
    {
        public string ime;
        public System.Collections.Generic.List<Polje> polja;
        public System.Collections.Generic.List<Skupina> skupine;
        /// <summary>
        /// Walks a 33 by 33 grid of 1089 cells. It adds each cell's grid coordinate (x, y), not its
        /// pixel point, to the robneTocke of the field whose sredina is nearest that pixel point.
        /// An empty polja throws, because polja[0] is still read.
        /// </summary>
        public void dodeliRobneTocke()
        {
            double minDistance = double.MaxValue;
            double temp;
            int indexClosestPolje=0;
            Microsoft.Xna.Framework.Point tocka;
            for (int y = 0; y < 33; y++)
            {
                for (int x = 0; x < 33; x++)
                {
                    // Rows alternate between two offsets, and 21 * x - x is 20 * x. Even row y = 0
                    // puts x = 1 at (29, 4), and odd row y = 1 puts x = 0 at (-1, 20), so odd rows
                    // sit 10 pixels left and 16 down.
                    if (y % 2 == 0)
                    {
                        tocka = new Microsoft.Xna.Framework.Point(9 + 21 * x - x, 4 + 15 * y);
                    }
                    else
                    {
                        tocka = new Microsoft.Xna.Framework.Point(-1 + 21 * x - x, 20 + 15 * (y - 1));
                    }
                    for (int indexPolja = 0; indexPolja < polja.Count; indexPolja++)
                    {
                        temp = distance(polja[indexPolja].sredina, tocka);
                        // Strict less-than keeps the lowest field index when two distances tie.
                        if (temp < minDistance)
                        {
                            minDistance = temp;
                            indexClosestPolje = indexPolja;
                        }
                    }
                    polja[indexClosestPolje].robneTocke.Add(new Microsoft.Xna.Framework.Point(x, y));
                    // Reset for the next cell, or every later cell would be compared against the
                    // previous cell's minimum.
                    minDistance = double.MaxValue;
                }
            }
        }
        public double distance(Microsoft.Xna.Framework.Point a, Microsoft.Xna.Framework.Point b)
        {
            // Returns the squared distance, which keeps the order of distances that the
            // nearest-field search relies on. For (0, 0) and (3, 4) it gives 25.
            return Math.Abs(Math.Pow(b.X - a.X, 2) + Math.Pow(b.Y - a.Y, 2));
        }
        public Mapa(string ime, System.Collections.Generic.List<Polje> polja, System.Collections.Generic.List<Skupina> skupine)
        {
            this.ime = ime;
            // The lists are new but the Polje objects are the caller's, so the border cells added
            // next land on the fields that were passed in.
            this.polja = new System.Collections.Generic.List<Polje>(polja);
            this.skupine = new System.Collections.Generic.List<Skupina>(skupine);
            dodeliRobneTocke();

        }
        public Mapa(Mapa trenutnaMapa)
        {
            ime = trenutnaMapa.ime;
            polja = new System.Collections.Generic.List<Polje>();
            // Builds a new Polje for each field from the source's values; border cells come from
            // the source and are not recomputed here.
            for (int i = 0; i < trenutnaMapa.polja.Count; i++) polja.Add(new Polje(trenutnaMapa.polja[i].robneTocke, trenutnaMapa.polja[i].sredina, trenutnaMapa.polja[i].indexSoseda, trenutnaMapa.polja[i].skupina, trenutnaMapa.polja[i].indexLastnika, trenutnaMapa.polja[i].steviloVojakov));
            skupine = new System.Collections.Generic.List<Skupina>();
            // Skupina's constructor copies indexClana, so these groups share no list with the
            // source map.
            for (int i = 0; i < trenutnaMapa.skupine.Count; i++) skupine.Add(new Skupina(trenutnaMapa.skupine[i].indexClana, trenutnaMapa.skupine[i].proizvodnja));
        }
        public bool preveriPolja(int steviloIgralcev)
        {
            foreach (Polje polje in polja)
            {
                polje.preveriPolje(steviloIgralcev, polja.Count, skupine.Count);
            }
            foreach (Skupina skupina in skupine)
            {
                skupina.preveriSkupino(polja.Count);
            }
            // Reached only when no check threw.
            return true;
        }
        public bool aliStaPoljiPovezani(int indexIzvor, int indexDestinacija)
        {
            return true;
        }
    }
}
