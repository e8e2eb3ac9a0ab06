/*
 * Turns taps into page changes and game moves, with the current page deciding what a tap does. On
 * the game page the strip from x 650 holds the buttons, and map taps act only while the human is
 * on turn. In the human's turn izbrani holds the field chosen to attack or move from. Ending the
 * turn plays each computer player through UI one phase at a time, then hands the turn back.
 * Players are found by colour, because an elimination shifts the others' indices.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using WindowsPhoneGame1.Umetna_inteligenca;

namespace WindowsPhoneGame1.logika
{
    /// <summary>
    /// The page on screen and what a tap on it does. The human is the player in mojaBarva.
    /// </summary>
    class userInterface
    {
        public nastavitve mojeNastavitve;
        public Igra mojaIgra;
        public kjeSem trenutnaStran;
        public int izbrani;

        public userInterface()
        {
            mojeNastavitve = new nastavitve();
            trenutnaStran = kjeSem.splashScreen;
            izbrani = -1;
        }
        /// <summary>
        /// Takes a tap at the given point of the 800x480 screen.
        /// </summary>
        public void kliknilSemTukaj(Point tocka)
        {
            switch (trenutnaStran)
            {
                case kjeSem.splashScreen:
                case kjeSem.konecIgre:
                    trenutnaStran = kjeSem.meni;
                    break;
                case kjeSem.meni:
                    // The upper half of the 480-pixel-high screen starts a new game from the
                    // current settings.
                    if (tocka.Y < 240)
                    {
                        mojaIgra = generatorMape.novaIgra(mojeNastavitve);
                        izbrani = -1;
                        trenutnaStran = kjeSem.igra;
                    }
                    else trenutnaStran = kjeSem.nastavitve;
                    break;
                case kjeSem.nastavitve:
                    kliknilNastavitve(tocka);
                    break;
                case kjeSem.kontinenti:
                    if (new Rectangle(650, 442, 150, 31).Contains(tocka)) trenutnaStran = kjeSem.igra;
                    break;
                case kjeSem.igra:
                    // Map taps are ignored unless the human's index equals naPotezi; indexIgralca
                    // gives -1 once the human is eliminated.
                    if (tocka.X >= 650) kliknilPlosco(tocka);
                    else if (indexIgralca(mojeNastavitve.mojaBarva) == mojaIgra.naPotezi) kliknilPolje(tocka);
                    break;
            }
        }
        void kliknilNastavitve(Point tocka)
        {
            // Four swatches, each 60 by 48 from y 178; the i-th picks barve[i], so only the first
            // four colours can be chosen, taking effect at the next new game.
            int[] x = { 355, 418, 480, 542 };
            for (int i = 0; i < 4; i++)
            {
                if (new Rectangle(x[i], 178, 60, 48).Contains(tocka))
                {
                    mojeNastavitve.mojaBarva = generatorMape.barve[i];
                    return;
                }
            }
            // Any tap outside the swatches and the two toggles returns to the menu.
            if (new Rectangle(55, 250, 176, 41).Contains(tocka)) mojeNastavitve.Zvok = !mojeNastavitve.Zvok;
            else if (new Rectangle(360, 310, 201, 41).Contains(tocka)) mojeNastavitve.tipMape = !mojeNastavitve.tipMape;
            else trenutnaStran = kjeSem.meni;
        }
        /// <summary>
        /// The buttons on the panel, x 650 and right.
        /// </summary>
        void kliknilPlosco(Point tocka)
        {
            // The continents and menu buttons work in every phase; in reinforcement nothing else
            // on the panel acts, as the attack phase starts only once the reserve is spent.
            if (tocka.Y >= 405 && tocka.Y <= 435) trenutnaStran = kjeSem.kontinenti;
            else if (tocka.Y >= 442 && tocka.Y <= 472) trenutnaStran = kjeSem.meni;
            else if (mojaIgra.faza == fazaIgre.napadanje && tocka.Y >= 156 && tocka.Y <= 225)
            {
                mojaIgra.faza = fazaIgre.fortifikacija;
                izbrani = -1;
            }
            else if (mojaIgra.faza == fazaIgre.fortifikacija && tocka.Y >= 156 && tocka.Y <= 186) izbrani = -1;
            else if (mojaIgra.faza == fazaIgre.fortifikacija && tocka.Y >= 196 && tocka.Y <= 265) konecPoteze();
        }
        /// <summary>
        /// A tap on a field's circle, radius 25 around its centre, in the human's turn.
        /// </summary>
        void kliknilPolje(Point tocka)
        {
            List<Polje> polja = mojaIgra.mapa.polja;
            // The tap is compared with 625, the square of radius 25; where circles overlap, the
            // first field in list order wins.
            int indexPolja = polja.FindIndex(p => mojaIgra.mapa.distance(p.sredina, tocka) <= 25 * 25);
            if (indexPolja == -1) return;
            bool moje = polja[indexPolja].indexLastnika == mojaIgra.naPotezi;

            switch (mojaIgra.faza)
            {
                case fazaIgre.okrepitve:
                    mojaIgra.postaviVojaka(indexPolja, 1);
                    // One soldier per tap, and a tap on an enemy field places nothing; a reserve
                    // of 3 takes three taps on own fields before attacking begins.
                    if (mojaIgra.igralci[mojaIgra.naPotezi].naZalogi == 0) mojaIgra.faza = fazaIgre.napadanje;
                    break;
                case fazaIgre.napadanje:
                    // An own field becomes the attacker; tapping an enemy neighbour attacks it,
                    // and napadi itself refuses an attacker with fewer than 2 soldiers. The
                    // selection is cleared whether or not the field fell.
                    if (moje) izbrani = indexPolja;
                    else if (izbrani != -1 && polja[izbrani].indexSoseda.Contains(indexPolja))
                    {
                        mojaIgra.napadi(izbrani, indexPolja);
                        izbrani = -1;
                        preveriKonecIgre();
                    }
                    break;
                case fazaIgre.fortifikacija:
                    // Each tap on an own neighbour of the selection moves one soldier, leaving at
                    // least one behind; the selection stays, so further taps move more. Any other
                    // own field becomes the new source.
                    if (moje && izbrani != -1 && polja[izbrani].indexSoseda.Contains(indexPolja))
                    {
                        if (polja[izbrani].steviloVojakov > 1)
                        {
                            polja[izbrani].steviloVojakov--;
                            polja[indexPolja].steviloVojakov++;
                        }
                    }
                    else if (moje) izbrani = indexPolja;
                    break;
            }
        }
        /// <summary>
        /// Each computer player plays a whole turn through UI, then the human's turn begins.
        /// </summary>
        void konecPoteze()
        {
            izbrani = -1;
            // A copy is walked because napadi can remove players from igralci during this loop,
            // which would break a foreach over that list.
            List<Igralec> vrstniRed = new List<Igralec>(mojaIgra.igralci);
            foreach (Igralec racunalnik in vrstniRed)
            {
                // Skips the human and any player eliminated earlier in this loop.
                if (racunalnik.barva == mojeNastavitve.mojaBarva || indexIgralca(racunalnik.barva) == -1) continue;
                mojaIgra.naPotezi = indexIgralca(racunalnik.barva);
                mojaIgra.faza = fazaIgre.okrepitve;
                mojaIgra.posodobiProizvodnjo();
                UI racunalnikUI = new UI(mojaIgra);
                racunalnikUI.FazaIgre_Okrepitve();
                mojaIgra = racunalnikUI.trenutnaIgra;

                // UI keeps its player's index from construction; an eliminated player moves the
                // later ones down, so each phase gets a new UI.
                mojaIgra.naPotezi = indexIgralca(racunalnik.barva);
                racunalnikUI = new UI(mojaIgra);
                racunalnikUI.FazaIgre_Napadanje();
                mojaIgra = racunalnikUI.trenutnaIgra;
                // A computer's attacks can knock out the human or leave a single player.
                if (preveriKonecIgre()) return;

                mojaIgra.naPotezi = indexIgralca(racunalnik.barva);
                racunalnikUI = new UI(mojaIgra);
                racunalnikUI.FazaIgre_Fortifikacija();
                mojaIgra = racunalnikUI.trenutnaIgra;
            }
            // The human's turn starts with a reserve recomputed from its fields and whole regions.
            mojaIgra.naPotezi = indexIgralca(mojeNastavitve.mojaBarva);
            mojaIgra.faza = fazaIgre.okrepitve;
            mojaIgra.posodobiProizvodnjo();
        }
        /// <summary>
        /// The game ends when the human holds no field or only one player is left.
        /// </summary>
        bool preveriKonecIgre()
        {
            if (indexIgralca(mojeNastavitve.mojaBarva) != -1 && mojaIgra.igralci.Count > 1) return false;
            trenutnaStran = kjeSem.konecIgre;
            return true;
        }
        int indexIgralca(Color barva)
        {
            return mojaIgra.igralci.FindIndex(igralec => igralec.barva == barva);
        }
    }
}
