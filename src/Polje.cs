using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace WindowsPhoneGame1
{
    /// <summary>
    /// A field of the map: its border cells, centre, neighbours, region, owner and soldiers.
    /// </summary>
    class Polje
    {
        public List<Point> robneTocke;
        public Point sredina;
        public List<int> indexSoseda;
        public int skupina;
        public int indexLastnika;
        public int steviloVojakov;

        public Polje(List<Point> robneTocke, Point sredina, List<int> indexSoseda, int skupina, int indexLastnika, int steviloVojakov)
        {
            // The lists are copied, so a copied map never shares them with its source.
            this.robneTocke = new List<Point>(robneTocke);
            this.sredina = sredina;
            this.indexSoseda = new List<int>(indexSoseda);
            this.skupina = skupina;
            this.indexLastnika = indexLastnika;
            this.steviloVojakov = steviloVojakov;
        }
        /// <summary>
        /// Throws rather than returning false, as Skupina.preveriSkupino does.
        /// </summary>
        public bool preveriPolje(int steviloIgralcev, int steviloPolj, int steviloSkupin)
        {
            if (indexLastnika < 0 || indexLastnika >= steviloIgralcev)
            {
                throw new Exception("Polje ima neveljaven index lastnika");
            }
            if (skupina < 0 || skupina >= steviloSkupin)
            {
                throw new Exception("Polje ima neveljaven index skupine");
            }
            foreach (int i in indexSoseda)
            {
                if (i < 0 || i >= steviloPolj)
                {
                    throw new Exception("Polje vsebuje neveljavne indexe sosedov");
                }
            }
            return true;
        }
    }
}
