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

        [Fact]
        public void Racunalnikova_fortifikacija_ne_pusti_polja_pod_nic()
        {
            // The computer's fields 1 and 2 share their best enemy neighbour 3: its index is below
            // the pair's 4 soldiers and its 5 soldiers are above them.
            List<Polje> polja = new List<Polje>
            {
                new Polje(new List<Point>(), new Point(40, 100), new List<int> { 3 }, 0, 0, 1),
                new Polje(new List<Point>(), new Point(85, 100), new List<int> { 2, 3 }, 0, 1, 2),
                new Polje(new List<Point>(), new Point(130, 100), new List<int> { 1, 3 }, 0, 1, 2),
                new Polje(new List<Point>(), new Point(85, 150), new List<int> { 0, 1, 2 }, 0, 0, 5)
            };
            List<Igralec> igralci = new List<Igralec>
            {
                new Igralec("igralec 0", Color.Red, 0, new List<int>()),
                new Igralec("igralec 1", Color.Yellow, 0, new List<int>())
            };
            Igra igra = new Igra(new Mapa("trikotnik", polja, new List<Skupina> { new Skupina(new List<int> { 0, 1, 2, 3 }, 2) }), igralci);
            igra.naPotezi = 1;
            UI racunalnik = new UI(igra);

            racunalnik.FazaIgre_Fortifikacija();

            List<Polje> potem = racunalnik.trenutnaIgra.mapa.polja;
            Assert.All(potem, p => Assert.True(p.steviloVojakov >= 0));
            Assert.Equal(4, potem[1].steviloVojakov + potem[2].steviloVojakov);
            Assert.Equal(new[] { 1, 5 }, new[] { potem[0].steviloVojakov, potem[3].steviloVojakov });
        }
    }
}
