/*
 * Checks crtaRasteriziraj on a shallow and a steep line: each step along the main axis gives two
 * points with their brightness shared, the colours come back through barve one per point, and
 * zamenjaniXY tells when X and Y were swapped for a steep line.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using WindowsPhoneGame1.logika;
using Xunit;

namespace WindowsPhoneGame1.Tests
{
    public class RasterizacijaTests
    {
        [Fact]
        public void Crta_ima_dve_tocki_na_korak_in_strma_pride_zamenjana()
        {
            rasterizacija rast = new rasterizacija();
            List<Color> barve = new List<Color>();
            bool zamenjaniXY = false;

            // From (0,0) to (4,2): half a pixel up each step, so two half-bright pixels at x 1.
            List<Point> tocke = rast.crtaRasteriziraj(new Point(4, 2), new Point(0, 0), ref barve, ref zamenjaniXY);
            Assert.False(zamenjaniXY);
            // 5 steps from x 0 to 4, two points each, give 10; the list starts at (0,0) although
            // that end is passed second.
            Assert.Equal(10, tocke.Count);
            Assert.Equal(barve.Count, tocke.Count);
            Assert.Equal(new Point(0, 0), tocke[0]);
            Assert.Equal(Color.White, barve[0]);
            Assert.Equal(new[] { new Point(1, 0), new Point(1, 1) }, tocke.GetRange(2, 2));
            Assert.Equal(Color.White * 0.5f, barve[2]);
            Assert.Equal(Color.White * 0.5f, barve[3]);

            barve = new List<Color>();
            tocke = rast.crtaRasteriziraj(new Point(10, 20), new Point(10, 30), ref barve, ref zamenjaniXY);
            Assert.True(zamenjaniXY);
            // A vertical line of 11 steps gives 22 points, reported swapped as (y, x).
            Assert.Equal(22, tocke.Count);
            Assert.Equal(new Point(20, 10), tocke[0]);
            Assert.Equal(new Point(30, 10), tocke[20]);
        }
    }
}
