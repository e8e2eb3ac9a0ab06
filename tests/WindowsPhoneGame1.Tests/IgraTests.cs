/*
 * xUnit tests of Igra's rules on a row of fields built by vrsta, with fixed throws supplied
 * through a Kocka in place of the game's Random. They cover capture and elimination, refused and
 * lost attacks, placing the reserve, production, the independence of a copied game, neighbour
 * choice and field checks. The assembly attribute runs the tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsPhoneGame1.Tests
{
    public class IgraTests
    {
        /// <summary>
        /// Fields in a row, each a neighbour of the next; region 0 holds fields 0 and 1, region 1
        /// the rest.
        /// </summary>
        static Igra vrsta(int[] lastniki, int[] vojaki, int steviloIgralcev)
        {
            // Centres sit 45 px apart on y 100. Region 1 covers field 2 to the end with production
            // 5, so a row needs at least two fields.
            List<Polje> polja = new List<Polje>();
            for (int i = 0; i < lastniki.Length; i++)
            {
                List<int> sosedi = new List<int>();
                if (i > 0) sosedi.Add(i - 1);
                if (i < lastniki.Length - 1) sosedi.Add(i + 1);
                polja.Add(new Polje(new List<Point>(), new Point(40 + 45 * i, 100), sosedi, i < 2 ? 0 : 1, lastniki[i], vojaki[i]));
            }
            List<Skupina> skupine = new List<Skupina>
            {
                new Skupina(new List<int> { 0, 1 }, 2),
                new Skupina(Enumerable.Range(2, lastniki.Length - 2).ToList(), 5)
            };
            Mapa mapa = new Mapa("vrsta", polja, skupine);
            List<Igralec> igralci = new List<Igralec>();
            Color[] barve = { Color.Red, Color.Yellow, Color.Green, Color.Blue, Color.Purple };
            for (int i = 0; i < steviloIgralcev; i++) igralci.Add(new Igralec("igralec " + i, barve[i], 0, new List<int>()));
            return new Igra(mapa, igralci);
        }

        [Fact]
        public void Zavzetje_zadnjega_polja_izloci_igralca_in_zamakne_indekse()
        {
            // Player 2 attacks from field 2 (4 soldiers, 3 dice) onto field 1 (2 soldiers, 2
            // dice). Field 1 then gets 4 - 1 = 3 and field 2 keeps 1. Player 1 held only that
            // field, so it drops out, player 2 becomes 1 and naPotezi goes from 2 to 1.
            Igra igra = vrsta(new[] { 0, 1, 2, 2 }, new[] { 3, 2, 4, 3 }, 3);
            igra.naPotezi = 2;
            // The attacker throws 6, 6, 6 and the defender 1, 1: the defender loses both soldiers.
            igra.kocka = new Kocka(6, 6, 6, 1, 1);

            Assert.True(igra.napadi(2, 1));

            Assert.Equal(2, igra.igralci.Count);
            Assert.Equal(Color.Green, igra.igralci[1].barva);
            Assert.Equal(1, igra.naPotezi);
            Assert.Equal(new[] { 0, 1, 1, 1 }, igra.mapa.polja.Select(p => p.indexLastnika));
            Assert.Equal(new[] { 3, 3, 1, 3 }, igra.mapa.polja.Select(p => p.steviloVojakov));
            // The captured field is added after the player's fields 2 and 3, hence the sort.
            Assert.Equal(new[] { 1, 2, 3 }, igra.igralci[1].indexPolj.OrderBy(i => i));
            Assert.Equal(new[] { 0 }, igra.igralci[0].indexPolj);
        }

        [Fact]
        public void Napad_je_zavrnjen_ali_izgubljen()
        {
            Igra igra = vrsta(new[] { 0, 1, 1, 0 }, new[] { 3, 1, 5, 1 }, 2);

            Assert.False(igra.napadi(0, 2)); // not a neighbour
            Assert.False(igra.napadi(1, 2)); // own field
            Assert.False(igra.napadi(3, 2)); // a single soldier
            Assert.Equal(new[] { 3, 1, 5, 1 }, igra.mapa.polja.Select(p => p.steviloVojakov));

            // Every throw is a tie, which goes to the defender: the attacker drops to one.
            igra.kocka = new Kocka(3);
            // Round one: 3 soldiers throw 2 dice against 1, one tie, attacker down to 2; round
            // two: one die each, another tie, attacker at 1, so the loop stops with the defender
            // intact.
            Assert.False(igra.napadi(0, 1));
            Assert.Equal(new[] { 1, 1, 5, 1 }, igra.mapa.polja.Select(p => p.steviloVojakov));
            Assert.Equal(1, igra.mapa.polja[1].indexLastnika);
        }

        [Fact]
        public void Vojak_gre_iz_zaloge_samo_na_svoje_polje()
        {
            // Player 0 owns fields 0 and 2 and both regions are split, so the reserve is max(3, 2
            // / 3) = 3.
            Igra igra = vrsta(new[] { 0, 1, 0, 1 }, new[] { 3, 3, 3, 3 }, 2);
            Assert.Equal(3, igra.igralci[0].naZalogi);

            igra.postaviVojaka(1, 1);
            // Field 1 is the enemy's, and 4 is more than the reserve of 3, so neither call places
            // anything.
            igra.postaviVojaka(0, 4);
            Assert.Equal(new[] { 3, 3, 3, 3 }, igra.mapa.polja.Select(p => p.steviloVojakov));

            igra.postaviVojaka(2, 2);
            Assert.Equal(5, igra.mapa.polja[2].steviloVojakov);
            Assert.Equal(1, igra.igralci[0].naZalogi);
        }

        [Fact]
        public void Proizvodnja_je_tretjina_polj_vsaj_3_in_cele_skupine()
        {
            int[] lastniki = Enumerable.Repeat(0, 12).Concat(new[] { 1 }).ToArray();
            Igra igra = vrsta(lastniki, Enumerable.Repeat(1, 13).ToArray(), 2);

            // 12 fields give 4, and region 0 (fields 0 and 1) adds 2; region 1 is split.
            Assert.Equal(6, igra.igralci[0].naZalogi);
            // One field gives 1 / 3 = 0, raised to the minimum of 3.
            Assert.Equal(3, igra.igralci[1].naZalogi);
        }

        [Fact]
        public void Kopija_igre_ne_spremeni_izvirnika()
        {
            Igra igra = vrsta(new[] { 0, 1, 1 }, new[] { 9, 1, 1 }, 2);
            // The copy constructor shares the source's Random, but reassigning kocka changes only
            // the copy's field.
            Igra kopija = new Igra(igra);
            kopija.kocka = new Kocka(6, 6, 6, 1);

            kopija.postaviVojaka(0, 3);
            // The copy's field 0 grows to 12 and throws 3 dice against the defender's 1; 6 beats
            // 1, so field 1 falls.
            Assert.True(kopija.napadi(0, 1));

            Assert.Equal(new[] { 9, 1, 1 }, igra.mapa.polja.Select(p => p.steviloVojakov));
            Assert.Equal(new[] { 0, 1, 1 }, igra.mapa.polja.Select(p => p.indexLastnika));
            Assert.Equal(new[] { 0 }, igra.igralci[0].indexPolj);
            Assert.Equal(3, igra.igralci[0].naZalogi);
        }

        [Fact]
        public void Izbira_soseda_za_napad_in_za_obrambo()
        {
            // Field 1 (player 0, 4 soldiers) borders field 0 (2 soldiers) and field 2 (6); only
            // field 0 is weaker. Field 3's only neighbour, field 2, belongs to its own player.
            Igra igra = vrsta(new[] { 1, 0, 2, 2 }, new[] { 2, 4, 6, 1 }, 3);

            // Field 1 can beat only the weaker enemy on its left; field 3 none.
            Assert.Equal(0, igra.vrniSoseda(1));
            Assert.Equal(-1, igra.vrniSoseda(3));
            // The strongest neighbour not of the player: for field 1 the 6 on field 2.
            Assert.Equal(2, igra.poisciNajboljsegaSoseda(1, 0));
            Assert.Equal(-1, igra.poisciNajboljsegaSoseda(3, 2));
        }

        [Fact]
        public void Preverjanje_polj_zavrne_neveljavne_indekse()
        {
            Igra igra = vrsta(new[] { 0, 1, 1 }, new[] { 1, 1, 1 }, 2);
            // Fields 1 and 2 belong to player 1, which a check for one player rejects; neighbour
            // index 3 lies outside a map of three fields.
            Assert.True(igra.mapa.preveriPolja(2));

            Assert.Throws<Exception>(() => igra.mapa.preveriPolja(1));
            igra.mapa.polja[2].indexSoseda.Add(3);
            Assert.Throws<Exception>(() => igra.mapa.preveriPolja(2));
        }
    }
}
