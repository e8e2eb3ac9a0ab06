using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using WindowsPhoneGame1.logika;
using WindowsPhoneGame1.Umetna_inteligenca;
using Xunit;

namespace WindowsPhoneGame1.Tests
{
    public class KonecPotezeTests
    {
        public KonecPotezeTests()
        {
            // The opponents write every move they weigh to the console.
            Console.SetOut(TextWriter.Null);
        }
        /// <summary>
        /// A new game from the menu, moved on to the human's fortification.
        /// </summary>
        static userInterface igraVFortifikaciji()
        {
            userInterface vmesnik = new userInterface();
            vmesnik.kliknilSemTukaj(new Point(400, 240));
            vmesnik.kliknilSemTukaj(new Point(400, 100));
            vmesnik.mojaIgra.igralci[0].naZalogi = 0;
            vmesnik.mojaIgra.faza = fazaIgre.fortifikacija;
            return vmesnik;
        }
        /// <summary>
        /// Gives the human every field but the ones listed for player 1, with the given soldiers.
        /// </summary>
        static void dvaIgralca(userInterface vmesnik, int[] poljaRacunalnika, int vojakiRacunalnika, int vojakiCloveka)
        {
            Igra igra = vmesnik.mojaIgra;
            for (int i = 0; i < igra.mapa.polja.Count; i++)
            {
                bool racunalnik = poljaRacunalnika.Contains(i);
                igra.mapa.polja[i].indexLastnika = racunalnik ? 1 : 0;
                igra.mapa.polja[i].steviloVojakov = racunalnik ? vojakiRacunalnika : vojakiCloveka;
            }
            vmesnik.mojaIgra = new Igra(igra.mapa, igra.igralci.GetRange(0, 2));
        }

        [Fact]
        public void Racunalniki_odigrajo_potezo_in_na_vrsti_je_spet_clovek()
        {
            userInterface vmesnik = igraVFortifikaciji();
            // Too strong for the computers to take, so the human is still in the game.
            foreach (int i in vmesnik.mojaIgra.igralci[0].indexPolj) vmesnik.mojaIgra.mapa.polja[i].steviloVojakov = 30;
            string prej = string.Join(",", vmesnik.mojaIgra.mapa.polja.Select(p => p.indexLastnika + ":" + p.steviloVojakov));

            vmesnik.kliknilSemTukaj(new Point(700, 230));

            Igra igra = vmesnik.mojaIgra;
            Assert.Equal(kjeSem.igra, vmesnik.trenutnaStran);
            Assert.Equal(0, igra.naPotezi);
            Assert.Equal(Color.Red, igra.igralci[0].barva);
            Assert.Equal(fazaIgre.okrepitve, igra.faza);
            Assert.Equal(Math.Max(3, igra.igralci[0].indexPolj.Count / 3) + igra.mapa.skupine.Where(s => s.aliSoIndexiVtejSkupini(igra.igralci[0].indexPolj)).Sum(s => s.proizvodnja), igra.igralci[0].naZalogi);
            Assert.Equal(-1, vmesnik.izbrani);
            Assert.NotEqual(prej, string.Join(",", igra.mapa.polja.Select(p => p.indexLastnika + ":" + p.steviloVojakov)));
            for (int i = 0; i < igra.mapa.polja.Count; i++) Assert.Contains(i, igra.igralci[igra.mapa.polja[i].indexLastnika].indexPolj);
        }

        [Fact]
        public void Clovek_zavzame_zadnje_tuje_polje_in_zmaga()
        {
            userInterface vmesnik = igraVFortifikaciji();
            int zadnje = 0;
            int moje = vmesnik.mojaIgra.mapa.polja[zadnje].indexSoseda[0];
            dvaIgralca(vmesnik, new[] { zadnje }, 1, 9);
            vmesnik.mojaIgra.faza = fazaIgre.napadanje;
            vmesnik.mojaIgra.kocka = new Kocka(6, 6, 6, 1);

            vmesnik.kliknilSemTukaj(vmesnik.mojaIgra.mapa.polja[moje].sredina);
            vmesnik.kliknilSemTukaj(vmesnik.mojaIgra.mapa.polja[zadnje].sredina);

            Assert.Equal(kjeSem.konecIgre, vmesnik.trenutnaStran);
            Assert.Single(vmesnik.mojaIgra.igralci);
            Assert.Equal(vmesnik.mojeNastavitve.mojaBarva, vmesnik.mojaIgra.igralci[0].barva);
        }

        [Fact]
        public void Racunalnik_zavzame_zadnje_clovekovo_polje_in_clovek_izgubi()
        {
            userInterface vmesnik = igraVFortifikaciji();
            int zadnje = 0;
            dvaIgralca(vmesnik, Enumerable.Range(1, 19).ToArray(), 50, 1);
            vmesnik.mojaIgra.faza = fazaIgre.fortifikacija;

            vmesnik.kliknilSemTukaj(new Point(700, 230));

            Assert.Equal(kjeSem.konecIgre, vmesnik.trenutnaStran);
            Assert.Single(vmesnik.mojaIgra.igralci);
            Assert.NotEqual(vmesnik.mojeNastavitve.mojaBarva, vmesnik.mojaIgra.igralci[0].barva);
            Assert.Equal(0, vmesnik.mojaIgra.mapa.polja[zadnje].indexLastnika);
        }

        /// <summary>
        /// The computer (player 1) holds fields 1 and 2, the human fields 0 and 3; field 1 borders
        /// 0 and 3, field 2 only 3.
        /// </summary>
        static Igra stiriPolja(params int[] vojaki)
        {
            List<Polje> polja = new List<Polje>
            {
                new Polje(new List<Point>(), new Point(40, 100), new List<int> { 1, 3 }, 0, 0, vojaki[0]),
                new Polje(new List<Point>(), new Point(85, 100), new List<int> { 0, 2, 3 }, 0, 1, vojaki[1]),
                new Polje(new List<Point>(), new Point(130, 100), new List<int> { 1, 3 }, 0, 1, vojaki[2]),
                new Polje(new List<Point>(), new Point(85, 150), new List<int> { 0, 1, 2 }, 0, 0, vojaki[3])
            };
            List<Igralec> igralci = new List<Igralec>
            {
                new Igralec("igralec 0", Color.Red, 0, new List<int>()),
                new Igralec("igralec 1", Color.Yellow, 0, new List<int>())
            };
            Igra igra = new Igra(new Mapa("stiri polja", polja, new List<Skupina> { new Skupina(new List<int> { 0, 1, 2, 3 }, 2) }), igralci);
            igra.naPotezi = 1;
            return igra;
        }

        [Theory]
        // Fields 1 and 2 share the best enemy neighbour 3: its index is below their 4 soldiers
        // and its 5 soldiers are above them.
        [InlineData(1, 2, 2, 5)]
        // The shared neighbour's 2 soldiers let the pair halve an odd 7.
        [InlineData(1, 3, 4, 2)]
        // The best neighbours differ, 0 and 3, and each is stronger than the pair's 2 soldiers.
        [InlineData(5, 1, 1, 4)]
        public void Racunalnikova_fortifikacija_ohrani_vojake_para(int vojaki0, int vojaki1, int vojaki2, int vojaki3)
        {
            Igra igra = stiriPolja(vojaki0, vojaki1, vojaki2, vojaki3);
            UI racunalnik = new UI(igra);
            racunalnik.FazaIgre_Fortifikacija();
            UI_Prejsnji prejsnji = new UI_Prejsnji(igra);
            prejsnji.FazaIgre_Fortifikacija(false);

            foreach (Igra potem in new[] { racunalnik.trenutnaIgra, new UI(igra).Simulacija_Fortifikacija(new Igra(igra)), prejsnji.trenutnaIgra })
            {
                List<Polje> polja = potem.mapa.polja;
                Assert.All(polja, p => Assert.True(p.steviloVojakov >= 0));
                Assert.Equal(vojaki1 + vojaki2, polja[1].steviloVojakov + polja[2].steviloVojakov);
                Assert.Equal(new[] { vojaki0, vojaki3 }, new[] { polja[0].steviloVojakov, polja[3].steviloVojakov });
            }
        }

        [Fact]
        public void Racunalnikova_okrepitev_postavi_zalogo_brez_poskusnih_napadov()
        {
            // Dice of ones lose every trial attack, so a board taken after the trial attacks holds
            // fewer soldiers than the placement before them.
            Igra igra = stiriPolja(5, 2, 2, 5);
            igra.kocka = new Kocka(1);
            // Each after another phase of the same UI, as FazaIgre_Napadanje simulates an
            // opponent's reinforcement right after a fortification.
            UI racunalnik = new UI(igra);
            racunalnik.FazaIgre_Fortifikacija();
            racunalnik.FazaIgre_Okrepitve();
            UI simulacija = new UI(igra);
            simulacija.Simulacija_Fortifikacija(new Igra(igra));
            UI_Prejsnji prejsnji = new UI_Prejsnji(igra);
            prejsnji.FazaIgre_Okrepitve(false);

            foreach (Igra potem in new[] { racunalnik.trenutnaIgra, simulacija.Simulacija_Okrepitve(new Igra(igra)), prejsnji.trenutnaIgra })
            {
                Assert.Equal(0, potem.igralci[1].naZalogi);
                Assert.Equal(2 + 2 + 3, potem.mapa.polja[1].steviloVojakov + potem.mapa.polja[2].steviloVojakov);
                Assert.Equal(new[] { 5, 5 }, new[] { potem.mapa.polja[0].steviloVojakov, potem.mapa.polja[3].steviloVojakov });
            }
        }

        [Fact]
        public void Prejsnji_racunalnik_uporabi_svoj_napad_ne_simuliranih_potez()
        {
            // Single soldiers cannot attack, so the attack leaves the board as it was, whatever
            // the simulated later turns do.
            Igra igra = stiriPolja(5, 1, 1, 5);
            igra.kocka = new Kocka(1);
            UI_Prejsnji prejsnji = new UI_Prejsnji(igra);

            prejsnji.FazaIgre_Napadanje();

            Assert.Equal(new[] { "0:5", "1:1", "1:1", "0:5" }, prejsnji.trenutnaIgra.mapa.polja.Select(p => p.indexLastnika + ":" + p.steviloVojakov));
        }
    }
}
