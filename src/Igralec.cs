using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace WindowsPhoneGame1
{
    /// <summary>
    /// A player: name, colour, the soldiers still to place and the fields it owns.
    /// </summary>
    class Igralec
    {
        public string ime;
        public Color barva;
        public int naZalogi;
        public List<int> indexPolj;

        public Igralec(string ime, Color barva, int naZalogi, List<int> indexPolj)
        {
            this.ime = ime;
            this.barva = barva;
            this.naZalogi = naZalogi;
            // The list is copied, so a copied game never shares it with its source.
            this.indexPolj = new List<int>(indexPolj);
        }
    }
}
