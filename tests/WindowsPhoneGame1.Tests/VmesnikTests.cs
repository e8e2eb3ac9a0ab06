/*
 * Drives userInterface only through kliknilSemTukaj at fixed screen points and checks the page,
 * the settings and the game after the touches. The tests cover the settings page, one full human
 * turn of reinforcement, attack and fortification with the regions page, and touches that must
 * leave the game unchanged. novaIgra leads from the splash screen through the menu into a new
 * game, and Kocka fixes the dice so the attack's outcome is known.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using WindowsPhoneGame1.logika;
using Xunit;

namespace WindowsPhoneGame1.Tests
{
    public class VmesnikTests
    {
        static Point sredina(userInterface vmesnik, int indexPolja)
        {
            return vmesnik.mojaIgra.mapa.polja[indexPolja].sredina;
        }
        /// <summary>
        /// Splash, menu, a new game, the start of the human's turn.
        /// </summary>
        static userInterface novaIgra()
        {
            userInterface vmesnik = new userInterface();
            vmesnik.kliknilSemTukaj(new Point(400, 240));
            vmesnik.kliknilSemTukaj(new Point(400, 100));
            return vmesnik;
        }

        [Fact]
        public void Nastavitve_spremenijo_barvo_zvok_in_tip_mape()
        {
            userInterface vmesnik = new userInterface();
            // Any touch on the splash screen, even in its corner, opens the menu.
            vmesnik.kliknilSemTukaj(new Point(10, 10));
            Assert.Equal(kjeSem.meni, vmesnik.trenutnaStran);
            vmesnik.kliknilSemTukaj(new Point(400, 300));
            Assert.Equal(kjeSem.nastavitve, vmesnik.trenutnaStran);

            // Two colour choices, the sound switch, then the map type, which leaves tipMape false
            // so the new game gets the map named Generirana.
            vmesnik.kliknilSemTukaj(new Point(440, 200));
            Assert.Equal(Color.Yellow, vmesnik.mojeNastavitve.mojaBarva);
            vmesnik.kliknilSemTukaj(new Point(600, 225));
            Assert.Equal(Color.Blue, vmesnik.mojeNastavitve.mojaBarva);
            vmesnik.kliknilSemTukaj(new Point(100, 270));
            Assert.True(vmesnik.mojeNastavitve.Zvok);
            vmesnik.kliknilSemTukaj(new Point(500, 330));
            Assert.False(vmesnik.mojeNastavitve.tipMape);
            Assert.Equal(kjeSem.nastavitve, vmesnik.trenutnaStran);

            // Back to the menu; the settings carry over into the game, the chosen blue going to
            // player 0.
            vmesnik.kliknilSemTukaj(new Point(700, 50));
            Assert.Equal(kjeSem.meni, vmesnik.trenutnaStran);
            vmesnik.kliknilSemTukaj(new Point(400, 100));
            Assert.Equal(kjeSem.igra, vmesnik.trenutnaStran);
            Assert.Equal("Generirana", vmesnik.mojaIgra.mapa.ime);
            Assert.Equal(Color.Blue, vmesnik.mojaIgra.igralci[0].barva);
        }

        [Fact]
        public void Poteza_okrepitve_napad_premik_in_gumbi()
        {
            userInterface vmesnik = novaIgra();
            Igra igra = vmesnik.mojaIgra;
            Assert.Equal(fazaIgre.okrepitve, igra.faza);
            // 4 fields / 3 gives 1, so the stock is the floor of 3 in the formula KonecPotezeTests
            // asserts.
            Assert.Equal(3, igra.igralci[0].naZalogi);

            // An own field that borders an enemy one.
            int moje = igra.igralci[0].indexPolj.First(i => igra.mapa.polja[i].indexSoseda.Any(s => igra.mapa.polja[s].indexLastnika != 0));
            int tuje = igra.mapa.polja[moje].indexSoseda.First(s => igra.mapa.polja[s].indexLastnika != 0);

            // The touch on the enemy field places nothing, its count staying 3; the phase turns to
            // attack only once all 3 stock soldiers are on moje, 3 + 3 = 6.
            vmesnik.kliknilSemTukaj(sredina(vmesnik, tuje));
            vmesnik.kliknilSemTukaj(new Point(sredina(vmesnik, moje).X + 24, sredina(vmesnik, moje).Y));
            vmesnik.kliknilSemTukaj(sredina(vmesnik, moje));
            Assert.Equal(fazaIgre.okrepitve, igra.faza);
            vmesnik.kliknilSemTukaj(sredina(vmesnik, moje));
            Assert.Equal(6, igra.mapa.polja[moje].steviloVojakov);
            Assert.Equal(3, igra.mapa.polja[tuje].steviloVojakov);
            Assert.Equal(fazaIgre.napadanje, igra.faza);

            // With these throws the attack takes tuje and all but one of moje's 6 soldiers move
            // in, as the counts 5 here and 4 and 2 after one is moved back show.
            igra.kocka = new Kocka(6, 6, 6, 1, 1, 6, 6, 6, 1);
            vmesnik.kliknilSemTukaj(sredina(vmesnik, moje));
            Assert.Equal(moje, vmesnik.izbrani);
            vmesnik.kliknilSemTukaj(sredina(vmesnik, tuje));
            Assert.Equal(-1, vmesnik.izbrani);
            Assert.Equal(0, igra.mapa.polja[tuje].indexLastnika);
            Assert.Equal(5, igra.mapa.polja[tuje].steviloVojakov);

            // The button at (700,190) ends the attack and starts fortification.
            vmesnik.kliknilSemTukaj(new Point(700, 190));
            Assert.Equal(fazaIgre.fortifikacija, igra.faza);
            // Selecting tuje and then touching moje moves one soldier: 5 to 4 and 1 to 2.
            vmesnik.kliknilSemTukaj(sredina(vmesnik, tuje));
            vmesnik.kliknilSemTukaj(sredina(vmesnik, moje));
            Assert.Equal(4, igra.mapa.polja[tuje].steviloVojakov);
            Assert.Equal(2, igra.mapa.polja[moje].steviloVojakov);
            // The button at (700,170) drops the selection.
            vmesnik.kliknilSemTukaj(new Point(700, 170));
            Assert.Equal(-1, vmesnik.izbrani);
            // izbrani keeps at least one soldier.
            vmesnik.kliknilSemTukaj(sredina(vmesnik, moje));
            // Three moves are asked from 2 soldiers but only one goes: 2 to 1 and 4 to 5.
            for (int i = 0; i < 3; i++) vmesnik.kliknilSemTukaj(sredina(vmesnik, tuje));
            Assert.Equal(1, igra.mapa.polja[moje].steviloVojakov);
            Assert.Equal(5, igra.mapa.polja[tuje].steviloVojakov);

            // (700,420) opens the regions page, where (700,200) does nothing; the same point
            // (700,460) leads back to the game and from the game to the menu.
            vmesnik.kliknilSemTukaj(new Point(700, 420));
            Assert.Equal(kjeSem.kontinenti, vmesnik.trenutnaStran);
            vmesnik.kliknilSemTukaj(new Point(700, 200));
            Assert.Equal(kjeSem.kontinenti, vmesnik.trenutnaStran);
            vmesnik.kliknilSemTukaj(new Point(700, 460));
            Assert.Equal(kjeSem.igra, vmesnik.trenutnaStran);
            vmesnik.kliknilSemTukaj(new Point(700, 460));
            Assert.Equal(kjeSem.meni, vmesnik.trenutnaStran);
        }

        [Fact]
        public void Dotik_mimo_polj_ali_izven_poteze_ne_spremeni_igre()
        {
            userInterface vmesnik = novaIgra();
            Igra igra = vmesnik.mojaIgra;
            int moje = igra.igralci[0].indexPolj[0];

            // 20 pixels off the centre in both axes counts as a miss and places nothing.
            vmesnik.kliknilSemTukaj(new Point(sredina(vmesnik, moje).X + 20, sredina(vmesnik, moje).Y + 20));
            // While another player is on turn the human's touches are ignored, on their own field
            // and on player 1's.
            igra.naPotezi = 1;
            vmesnik.kliknilSemTukaj(sredina(vmesnik, moje));
            vmesnik.kliknilSemTukaj(sredina(vmesnik, igra.igralci[1].indexPolj[0]));

            Assert.All(igra.mapa.polja, p => Assert.Equal(3, p.steviloVojakov));
            Assert.Equal(3, igra.igralci[0].naZalogi);
            Assert.Equal(3, igra.igralci[1].naZalogi);
        }
    }
}
