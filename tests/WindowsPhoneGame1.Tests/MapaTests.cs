/*
 * Checks how the map is built at three levels: a Delaunay triangulation of a square with its
 * centre, field neighbours taken from that triangulation by generatorMape.dodeliSosede, and the
 * whole map a new game gets from the menu for both values of tipMape. The new game is reached only
 * by touches on userInterface, as in the other test classes, and is then checked for field count,
 * placement, spacing, neighbour symmetry, players, soldiers and regions.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using WindowsPhoneGame1.delanoj;
using WindowsPhoneGame1.logika;
using Xunit;
using Tocka = WindowsPhoneGame1.delanoj.Geometry.Point;

namespace WindowsPhoneGame1.Tests
{
    public class MapaTests
    {
        [Fact]
        public void Triangulacija_kvadrata_s_srediscem_in_sosedi_iz_nje()
        {
            // Four corners and the centre at index 4; the centre is the only point inside the
            // square.
            List<Tocka> tocke = new List<Tocka> { new Tocka(0, 0), new Tocka(100, 0), new Tocka(100, 100), new Tocka(0, 100), new Tocka(50, 50) };

            var trikotniki = Delaunay.Triangulate(tocke);

            Assert.Equal(4, trikotniki.Count);
            // p1, p2 and p3 are indices into tocke, so every one of the 4 triangles must use the
            // centre.
            Assert.All(trikotniki, t => Assert.Contains(4, new[] { t.p1, t.p2, t.p3 }));

            // One field per point at the same position, with no border points and no neighbours
            // yet, so dodeliSosede fills indexSoseda itself.
            List<Polje> polja = tocke.Select(t => new Polje(new List<Point>(), new Point((int)t.X, (int)t.Y), new List<int>(), 0, 0, 1)).ToList();
            generatorMape.dodeliSosede(polja);
            // Corner 0 gets its two adjacent corners and the centre but not the opposite corner 2,
            // since no triangle has the diagonal as an edge.
            Assert.Equal(new[] { 1, 3, 4 }, polja[0].indexSoseda.OrderBy(i => i));
            Assert.Equal(new[] { 0, 2, 4 }, polja[1].indexSoseda.OrderBy(i => i));
            Assert.Equal(new[] { 0, 1, 2, 3 }, polja[4].indexSoseda.OrderBy(i => i));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Nova_igra_iz_menija_na_obeh_mapah(bool tipMape)
        {
            userInterface vmesnik = new userInterface();
            vmesnik.mojeNastavitve.tipMape = tipMape;
            vmesnik.mojeNastavitve.mojaBarva = Color.Green;
            vmesnik.kliknilSemTukaj(new Point(400, 240));
            vmesnik.kliknilSemTukaj(new Point(400, 100));
            Igra igra = vmesnik.mojaIgra;
            List<Polje> polja = igra.mapa.polja;

            Assert.Equal(20, polja.Count);
            Assert.True(igra.mapa.preveriPolja(5));
            // The border point total is pinned to one count for both map types, so any change in
            // how borders are traced shows here.
            Assert.Equal(1089, polja.Sum(p => p.robneTocke.Count));
            for (int i = 0; i < polja.Count; i++)
            {
                Assert.InRange(polja[i].sredina.X, 30, 620);
                Assert.InRange(polja[i].sredina.Y, 30, 450);
                Assert.NotEmpty(polja[i].indexSoseda);
                Assert.All(polja[i].indexSoseda, s => Assert.Contains(i, polja[s].indexSoseda));
                // distance is compared with 60 * 60, so it gives a squared distance: no two
                // centres are closer than 60 pixels.
                for (int j = 0; j < i; j++) Assert.True(igra.mapa.distance(polja[i].sredina, polja[j].sredina) >= 60 * 60);
            }

            Assert.Equal(new[] { Color.Green, Color.Red, Color.Yellow, Color.Blue, Color.Purple }, igra.igralci.Select(i => i.barva));
            // 5 players with 4 fields each cover all 20 fields.
            Assert.All(igra.igralci, i => Assert.Equal(4, i.indexPolj.Count));
            Assert.All(polja, p => Assert.Equal(3, p.steviloVojakov));

            Assert.Equal(5, igra.mapa.skupine.Count);
            Assert.Equal(20, igra.mapa.skupine.Sum(s => s.indexClana.Count));
            // Production is half the region size rounded up: 4 members give (4 + 1) / 2 = 2, 5
            // give 3.
            Assert.All(igra.mapa.skupine, s => Assert.Equal((s.indexClana.Count + 1) / 2, s.proizvodnja));
            if (tipMape)
            {
                // Each region of the default map is 4 fields, joined by their neighbours.
                foreach (Skupina skupina in igra.mapa.skupine)
                {
                    Assert.Equal(4, skupina.indexClana.Count);
                    HashSet<int> dosezeni = new HashSet<int> { skupina.indexClana[0] };
                    // The spread keeps to region members, and a connected region of 4 needs at
                    // most 3 rounds, so 4 rounds reaching all 4 proves it connected; ToList copies
                    // the set because it grows inside the loop.
                    for (int k = 0; k < 4; k++)
                        foreach (int i in dosezeni.ToList()) dosezeni.UnionWith(polja[i].indexSoseda.Where(skupina.indexClana.Contains));
                    Assert.Equal(4, dosezeni.Count);
                }
            }
        }
    }
}
