/*
 * Runs Game1 one frame at a time and reads its private MojVmesnik field by reflection to feed
 * touches between frames. The test passes when loading content and drawing throw nothing on the
 * splash screen, the menu, the settings, the game in each phase with a field selected, the regions
 * page and the end page.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using WindowsPhoneGame1.logika;
using Xunit;

namespace WindowsPhoneGame1.Tests
{
    public class ZacetekTests
    {
        /// <summary>
        /// Needs a display (Xvfb) and ALSOFT_DRIVERS=null where there is no sound device.
        /// </summary>
        [Fact]
        public void Game1_nalozi_vsebino_in_narise_vsako_stran()
        {
            using (Game1 igra = new Game1())
            {
                // The first frame loads content; the 800 by 480 viewport is the space all touch
                // points in these tests use.
                igra.RunOneFrame();
                userInterface vmesnik = (userInterface)typeof(Game1).GetField("MojVmesnik", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(igra);
                Assert.Equal(kjeSem.splashScreen, vmesnik.trenutnaStran);
                Assert.Equal(new Point(800, 480), new Point(igra.GraphicsDevice.Viewport.Width, igra.GraphicsDevice.Viewport.Height));

                // Menu, settings with sound on and the other map type, menu, a new game.
                foreach (Point dotik in new[] { new Point(400, 100), new Point(400, 400), new Point(100, 270), new Point(400, 330), new Point(700, 50), new Point(400, 100) })
                {
                    vmesnik.kliknilSemTukaj(dotik);
                    igra.RunOneFrame();
                }
                Assert.Equal(kjeSem.igra, vmesnik.trenutnaStran);
                // A selected field, so the attack and fortification phases are drawn with a
                // selection set.
                vmesnik.izbrani = vmesnik.mojaIgra.igralci[0].indexPolj[0];
                foreach (fazaIgre faza in new[] { fazaIgre.napadanje, fazaIgre.fortifikacija })
                {
                    vmesnik.mojaIgra.faza = faza;
                    igra.RunOneFrame();
                }
                foreach (kjeSem stran in new[] { kjeSem.kontinenti, kjeSem.konecIgre })
                {
                    // Pages are set directly, with no touches needed to reach them.
                    vmesnik.trenutnaStran = stran;
                    igra.RunOneFrame();
                }
            }
        }
    }
}
