using System;
using System.Collections.Generic;

namespace WindowsPhoneGame1
{
    /// <summary>
    /// The state of a game and its rules: placing the reserve, attacks and production.
    /// </summary>
    class Igra
    {
        public Mapa mapa;
        public List<Igralec> igralci;
        public int naPotezi;
        public fazaIgre faza;
        public Random kocka;

        /// <summary>
        /// Each player's indexPolj is filled from the owners of the fields; the first player
        /// starts with its reserve.
        /// </summary>
        public Igra(Mapa mapa, List<Igralec> igralci)
        {
            this.mapa = mapa;
            this.igralci = igralci;
            foreach (Igralec igralec in igralci) igralec.indexPolj.Clear();
            for (int i = 0; i < mapa.polja.Count; i++) igralci[mapa.polja[i].indexLastnika].indexPolj.Add(i);
            naPotezi = 0;
            faza = fazaIgre.okrepitve;
            kocka = new Random();
            posodobiProizvodnjo();
        }
        /// <summary>
        /// A separate copy of the map and the players, so a simulation never changes the source.
        /// </summary>
        public Igra(Igra trenutnaIgra)
        {
            mapa = new Mapa(trenutnaIgra.mapa);
            igralci = new List<Igralec>();
            foreach (Igralec igralec in trenutnaIgra.igralci) igralci.Add(new Igralec(igralec.ime, igralec.barva, igralec.naZalogi, igralec.indexPolj));
            naPotezi = trenutnaIgra.naPotezi;
            faza = trenutnaIgra.faza;
            kocka = trenutnaIgra.kocka;
        }
        /// <summary>
        /// Places soldiers from the reserve of the player on turn, only on its own field.
        /// </summary>
        public void postaviVojaka(int indexPolja, int stevilo)
        {
            if (mapa.polja[indexPolja].indexLastnika != naPotezi || igralci[naPotezi].naZalogi < stevilo) return;
            mapa.polja[indexPolja].steviloVojakov += stevilo;
            igralci[naPotezi].naZalogi -= stevilo;
        }
        /// <summary>
        /// Throws dice until the defender is beaten, a capture that returns true, or the attacker
        /// has one soldier left. A player left with no field drops out of igralci.
        /// </summary>
        public bool napadi(int izvor, int cilj)
        {
            Polje napadalec = mapa.polja[izvor];
            Polje branilec = mapa.polja[cilj];
            if (!napadalec.indexSoseda.Contains(cilj) || napadalec.indexLastnika == branilec.indexLastnika || napadalec.steviloVojakov < 2) return false;

            while (branilec.steviloVojakov > 0 && napadalec.steviloVojakov > 1)
            {
                int[] kockeNapadalca = vrziKocke(Math.Min(3, napadalec.steviloVojakov - 1));
                int[] kockeBranilca = vrziKocke(Math.Min(2, branilec.steviloVojakov));
                for (int i = 0; i < Math.Min(kockeNapadalca.Length, kockeBranilca.Length); i++)
                {
                    // A tie goes to the defender.
                    if (kockeNapadalca[i] > kockeBranilca[i]) branilec.steviloVojakov--;
                    else napadalec.steviloVojakov--;
                }
            }
            if (branilec.steviloVojakov > 0) return false;

            int indexPorazenega = branilec.indexLastnika;
            igralci[indexPorazenega].indexPolj.Remove(cilj);
            igralci[napadalec.indexLastnika].indexPolj.Add(cilj);
            branilec.indexLastnika = napadalec.indexLastnika;
            branilec.steviloVojakov = napadalec.steviloVojakov - 1;
            napadalec.steviloVojakov = 1;

            if (igralci[indexPorazenega].indexPolj.Count == 0)
            {
                igralci.RemoveAt(indexPorazenega);
                foreach (Polje polje in mapa.polja)
                {
                    if (polje.indexLastnika > indexPorazenega) polje.indexLastnika--;
                }
                if (naPotezi > indexPorazenega) naPotezi--;
            }
            return true;
        }
        int[] vrziKocke(int stevilo)
        {
            int[] kocke = new int[stevilo];
            for (int i = 0; i < stevilo; i++) kocke[i] = kocka.Next(1, 7);
            Array.Sort(kocke);
            Array.Reverse(kocke);
            return kocke;
        }
        /// <summary>
        /// The enemy neighbour with the fewest soldiers, where that is fewer than the field has;
        /// else -1.
        /// </summary>
        public int vrniSoseda(int indexPolja)
        {
            Polje polje = mapa.polja[indexPolja];
            int najsibkejsi = -1;
            foreach (int sosed in polje.indexSoseda)
            {
                if (mapa.polja[sosed].indexLastnika != polje.indexLastnika && mapa.polja[sosed].steviloVojakov < polje.steviloVojakov
                    && (najsibkejsi == -1 || mapa.polja[sosed].steviloVojakov < mapa.polja[najsibkejsi].steviloVojakov))
                    najsibkejsi = sosed;
            }
            return najsibkejsi;
        }
        /// <summary>
        /// The strongest neighbour not owned by igralec, or -1 where there is none.
        /// </summary>
        public int poisciNajboljsegaSoseda(int indexPolja, int igralec)
        {
            int najmocnejsi = -1;
            foreach (int sosed in mapa.polja[indexPolja].indexSoseda)
            {
                if (mapa.polja[sosed].indexLastnika != igralec
                    && (najmocnejsi == -1 || mapa.polja[sosed].steviloVojakov > mapa.polja[najmocnejsi].steviloVojakov))
                    najmocnejsi = sosed;
            }
            return najmocnejsi;
        }
        /// <summary>
        /// Sets each player's reserve: the larger of 3 and a third of its fields, plus the
        /// production of every region it holds whole.
        /// </summary>
        public void posodobiProizvodnjo()
        {
            foreach (Igralec igralec in igralci)
            {
                igralec.naZalogi = Math.Max(3, igralec.indexPolj.Count / 3);
                foreach (Skupina skupina in mapa.skupine)
                {
                    if (skupina.aliSoIndexiVtejSkupini(igralec.indexPolj)) igralec.naZalogi += skupina.proizvodnja;
                }
            }
        }
    }
}
