using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using WindowsPhoneGame1.delanoj;

namespace WindowsPhoneGame1.logika
{
    /// <summary>
    /// Builds a new game on the default or on a generated map, as the settings pick.
    /// </summary>
    static class generatorMape
    {
        // The default map: 20 centres, 5 regions of 4 neighbouring fields. Region 4 is the
        // right column, the others are 2x2 blocks.
        static readonly Point[] privzetaSredisca =
        {
            new Point(80, 70), new Point(205, 85), new Point(320, 65), new Point(455, 80), new Point(570, 75),
            new Point(70, 185), new Point(195, 195), new Point(330, 180), new Point(440, 190), new Point(585, 180),
            new Point(85, 295), new Point(210, 285), new Point(315, 300), new Point(450, 290), new Point(565, 295),
            new Point(75, 400), new Point(200, 410), new Point(335, 395), new Point(445, 405), new Point(580, 400)
        };
        static readonly int[] privzeteSkupine =
        {
            0, 0, 2, 2, 4,
            0, 0, 2, 2, 4,
            1, 1, 3, 3, 4,
            1, 1, 3, 3, 4
        };
        // The settings' swatches pick the first four.
        public static readonly Color[] barve = { Color.Red, Color.Yellow, Color.Green, Color.Blue, Color.Purple };
        static readonly string[] imena = { "Rdeci", "Rumeni", "Zeleni", "Modri", "Vijolicni" };

        /// <summary>
        /// Player 0 is the human in mojaBarva; the fields are dealt out evenly at random with 3
        /// soldiers each.
        /// </summary>
        public static Igra novaIgra(nastavitve mojeNastavitve)
        {
            Random rand = new Random();
            List<Point> sredisca = new List<Point>(privzetaSredisca);
            List<int> skupinePolj = new List<int>(privzeteSkupine);
            int steviloSkupin = 5;
            if (!mojeNastavitve.tipMape)
            {
                sredisca = generirajSredisca(mojeNastavitve.steviloPolj, rand);
                skupinePolj = generirajSkupine(sredisca, mojeNastavitve.steviloSkupin, rand);
                steviloSkupin = mojeNastavitve.steviloSkupin;
            }

            List<int> vrstniRed = premesaj(sredisca.Count, rand);
            List<Polje> polja = new List<Polje>();
            for (int i = 0; i < sredisca.Count; i++)
            {
                polja.Add(new Polje(new List<Point>(), sredisca[i], new List<int>(), skupinePolj[i], vrstniRed.IndexOf(i) % mojeNastavitve.steviloIgralcev, 3));
            }
            dodeliSosede(polja);

            List<Skupina> skupine = new List<Skupina>();
            for (int s = 0; s < steviloSkupin; s++)
            {
                List<int> clani = new List<int>();
                for (int i = 0; i < polja.Count; i++) if (polja[i].skupina == s) clani.Add(i);
                skupine.Add(new Skupina(clani, (clani.Count + 1) / 2));
            }
            Mapa mapa = new Mapa(mojeNastavitve.tipMape ? "Privzeta" : "Generirana", polja, skupine);
            mapa.preveriPolja(mojeNastavitve.steviloIgralcev);

            List<Igralec> igralci = new List<Igralec> { new Igralec("Igralec", mojeNastavitve.mojaBarva, 0, new List<int>()) };
            for (int i = 0; i < barve.Length && igralci.Count < mojeNastavitve.steviloIgralcev; i++)
            {
                if (barve[i] != mojeNastavitve.mojaBarva) igralci.Add(new Igralec(imena[i], barve[i], 0, new List<int>()));
            }
            return new Igra(mapa, igralci);
        }
        /// <summary>
        /// Two fields are neighbours when they share an edge of the Delaunay triangulation of
        /// their centres.
        /// </summary>
        public static void dodeliSosede(List<Polje> polja)
        {
            List<delanoj.Geometry.Point> tocke = new List<delanoj.Geometry.Point>();
            foreach (Polje polje in polja) tocke.Add(new delanoj.Geometry.Point(polje.sredina.X, polje.sredina.Y));
            foreach (delanoj.Geometry.Triangle t in Delaunay.Triangulate(tocke))
            {
                int[] oglisca = { t.p1, t.p2, t.p3 };
                for (int i = 0; i < 3; i++)
                {
                    int a = oglisca[i], b = oglisca[(i + 1) % 3];
                    if (!polja[a].indexSoseda.Contains(b)) polja[a].indexSoseda.Add(b);
                    if (!polja[b].indexSoseda.Contains(a)) polja[b].indexSoseda.Add(a);
                }
            }
        }
        /// <summary>
        /// Random centres in the map area (x 30 to 620, y 30 to 450), at least 60 px apart.
        /// </summary>
        static List<Point> generirajSredisca(int steviloPolj, Random rand)
        {
            List<Point> sredisca = new List<Point>();
            while (sredisca.Count < steviloPolj)
            {
                Point nova = new Point(rand.Next(30, 621), rand.Next(30, 451));
                if (sredisca.TrueForAll(s => kvadratRazdalje(s, nova) >= 60 * 60)) sredisca.Add(nova);
            }
            return sredisca;
        }
        /// <summary>
        /// Regions grow from random seed fields: each field joins the region of its nearest seed.
        /// </summary>
        static List<int> generirajSkupine(List<Point> sredisca, int steviloSkupin, Random rand)
        {
            List<int> semena = premesaj(sredisca.Count, rand).GetRange(0, steviloSkupin);
            List<int> skupine = new List<int>();
            foreach (Point sredina in sredisca)
            {
                int najblizje = 0;
                for (int s = 1; s < steviloSkupin; s++)
                {
                    if (kvadratRazdalje(sredina, sredisca[semena[s]]) < kvadratRazdalje(sredina, sredisca[semena[najblizje]])) najblizje = s;
                }
                skupine.Add(najblizje);
            }
            return skupine;
        }
        static List<int> premesaj(int stevilo, Random rand)
        {
            List<int> indexi = new List<int>();
            for (int i = 0; i < stevilo; i++) indexi.Insert(rand.Next(0, i + 1), i);
            return indexi;
        }
        static int kvadratRazdalje(Point a, Point b)
        {
            return (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);
        }
    }
}
