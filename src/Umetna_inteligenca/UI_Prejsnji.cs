/*
 * Picks moves for the player to move by trying random choices on copies of the game until a time
 * budget runs out. Each timed phase reads trenutnoStanje when simulating and trenutnaIgra
 * otherwise, works on tmpIgra, and leaves its result in koncnoStanje or trenutnaIgra. Napad reads
 * trenutnoStanje and leaves its result in tmpIgra. FazaIgre_Napadanje chains these calls, copies
 * each result back into trenutnoStanje before the next call, and sets igralecNaVrsti, which every
 * phase uses as the acting player. The timed phases also share konecSimulacije, zacetekZanke,
 * casIzvajanje and rand, and each resets them on entry.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
 
namespace WindowsPhoneGame1.Umetna_inteligenca
{
    class UI_Prejsnji
    {
        /// <summary>
        /// The real game state; the non-simulated phases read it and replace it with their result.
        /// </summary>
        public Igra trenutnaIgra;
        public Igra tmpIgra;
        public Igra najboljsaPostavitev;
        public Igra shranjeneNastavitve;
        /// <summary>
        /// Input of the simulated phases and of Napad.
        /// </summary>
        public Igra trenutnoStanje;
        /// <summary>
        /// Output of the simulated phases.
        /// </summary>
        public Igra koncnoStanje;
        public bool konecSimulacije = false;
        public int index = -1;
        public int trenutniIndexSoseda = -1;
        public DateTime zacetekZanke;
        public DateTime konecZanke;
        public int casIzvajanje = 0;
        public int igralecNaVrsti = -1;
        public double casTrajanjaZanke = 0.0;
        public System.Random rand;
        public UI_Prejsnji(Igra TrenutnaIgra)
        {
            // Each state is a separate Igra built from the given game; the phases later replace
            // these with fresh copies rather than editing one another's.
            trenutnaIgra = new Igra(TrenutnaIgra);

            trenutnoStanje = new Igra(TrenutnaIgra);
            tmpIgra = new Igra(TrenutnaIgra);
            najboljsaPostavitev = new Igra(TrenutnaIgra);
            shranjeneNastavitve = new Igra(TrenutnaIgra);
            koncnoStanje = new Igra(TrenutnaIgra);

            // The player to move at construction; FazaIgre_Napadanje sets it again before each
            // phase.
            igralecNaVrsti = trenutnaIgra.naPotezi;
        }
        /// <summary>
        /// Tries random placements of the player's reserve for 500 ms and keeps the placement whose
        /// follow-up attacks captured the most. Each trial places troops, snapshots the game, then
        /// attacks from every owned field into every neighbour and counts the captures napadi
        /// reports. The snapshot, not the state after the attacks, is what can become the result.
        /// </summary>
        public void FazaIgre_Okrepitve(bool simulacija)
        {

            if (simulacija)
            {
                tmpIgra = new Igra(trenutnoStanje);
                najboljsaPostavitev = new Igra(trenutnoStanje);
                shranjeneNastavitve = new Igra(trenutnoStanje);
            }
            else
            {
                tmpIgra = new Igra(trenutnaIgra);
                najboljsaPostavitev = new Igra(tmpIgra);
                shranjeneNastavitve = new Igra(trenutnaIgra);
            }
            int nakljucnoPolje = 0;
            konecSimulacije = false;
            int steviloZmag = 0;
            int steviloZmagTemp = 0;
            casIzvajanje = 500; //v ms
            rand = new System.Random();
            System.Console.WriteLine("\nIgralec na potezi: " + igralecNaVrsti);
            zacetekZanke = System.DateTime.UtcNow;

            while (!konecSimulacije)
            {

                // Drops one troop at a time on a random field until the reserve is empty. Draws
                // that hit another player's field are retried, so this loop ends only if the
                // player owns at least one field.
                while (tmpIgra.igralci[igralecNaVrsti].naZalogi > 0)
                {
                    nakljucnoPolje = rand.Next(0, tmpIgra.mapa.polja.Count);
                    if (tmpIgra.mapa.polja[nakljucnoPolje].indexLastnika == igralecNaVrsti)
                    {
                        tmpIgra.mapa.polja[nakljucnoPolje].steviloVojakov++;
                        tmpIgra.igralci[igralecNaVrsti].naZalogi--;
                    }
                }
                
                
                shranjeneNastavitve = new Igra(tmpIgra);
                for (int i = 0; i < tmpIgra.igralci[igralecNaVrsti].indexPolj.Count; i++)
                {
                    index = tmpIgra.igralci[igralecNaVrsti].indexPolj[i];
                    for (int j = 0; j < tmpIgra.mapa.polja[index].indexSoseda.Count; j++)
                    {
                        trenutniIndexSoseda = tmpIgra.mapa.polja[index].indexSoseda[j];
                        if (tmpIgra.napadi(index, trenutniIndexSoseda)) steviloZmagTemp++;
                        // Stops once igralecNaVrsti is no longer a valid index, as when igralci
                        // has shrunk below it.
                        if (tmpIgra.igralci.Count <= igralecNaVrsti) break;
                    }
                    if (tmpIgra.igralci.Count <= igralecNaVrsti) break;
                }

                // A strictly better count keeps the snapshot taken before the attacks; a tie may
                // take it on a coin flip.
                if (steviloZmagTemp > steviloZmag)
                {
                    najboljsaPostavitev = new Igra(shranjeneNastavitve);
                    steviloZmag = steviloZmagTemp;
                }
                else if (steviloZmagTemp == steviloZmag)
                {
                    nakljucnoPolje = rand.Next(0, 2);
                    if (nakljucnoPolje == 0) najboljsaPostavitev = new Igra(shranjeneNastavitve);
                }

                konecZanke = System.DateTime.UtcNow;
                casTrajanjaZanke = (konecZanke - zacetekZanke).TotalMilliseconds;
                // The clock is read only after a whole trial, so a trial that starts at 499 ms
                // still finishes and the phase can run past 500 ms.
                if (casTrajanjaZanke >= casIzvajanje) konecSimulacije = true;
                else
                {
                    // Each trial restarts from the unreinforced state the phase started from, which
                    // gets the full reserve again.
                    tmpIgra = new Igra(simulacija ? trenutnoStanje : trenutnaIgra);
                    System.Console.WriteLine("\nŠtevilo zavzetih naselij -> " + steviloZmagTemp + " | čas: " + casTrajanjaZanke + "\n");
                    steviloZmagTemp = 0;
                }
            }
            // steviloZmagTemp is not reset after the last trial, so this prints that trial's
            // count, not the best one.
            System.Console.WriteLine("\nKonec - Število zavzetih naselij -> " + steviloZmagTemp + " | čas: " + casTrajanjaZanke);
            if (simulacija)
            {
                koncnoStanje.igralci[igralecNaVrsti].naZalogi = 0;
                // The result is a copy of the best snapshot, taken after its whole reserve was
                // placed.
                koncnoStanje = new Igra(najboljsaPostavitev);
            }
            else
            {
                trenutnaIgra.igralci[igralecNaVrsti].naZalogi = 0;
                trenutnaIgra = new Igra(najboljsaPostavitev);
            }
        }
        /// <summary>
        /// Rebalances troops between adjacent fields the player owns, passing repeatedly over every
        /// owned field and each same-owner neighbour for 400 ms. For each pair it asks
        /// poisciNajboljsegaSoseda for a field to measure each side against, and acts only when
        /// neither answer is -1. Every branch below keeps the pair's total troop count unchanged.
        /// </summary>
        public void FazaIgre_Fortifikacija(bool simulacija)
        {
            if (simulacija) tmpIgra = new Igra(trenutnoStanje);
            else tmpIgra = new Igra(trenutnaIgra);

            int najboljsiSosedIndex = -1;
            int najboljsiSosedIndex2 = -1;
            int tempVojaki;
            int nakljucnoPolje=0;
            konecSimulacije = false;
            casIzvajanje = 400; //v ms
            rand = new System.Random();
            zacetekZanke = System.DateTime.UtcNow;
            while (!konecSimulacije)
            {
                for (int i = 0; i < tmpIgra.igralci[igralecNaVrsti].indexPolj.Count; i++)
                {
                    index = tmpIgra.igralci[igralecNaVrsti].indexPolj[i];
                    for (int j = 0; j < tmpIgra.mapa.polja[index].indexSoseda.Count; j++)
                    {
                        trenutniIndexSoseda = tmpIgra.mapa.polja[index].indexSoseda[j];
                        if (tmpIgra.mapa.polja[index].indexLastnika == tmpIgra.mapa.polja[trenutniIndexSoseda].indexLastnika)
                        {
                            najboljsiSosedIndex = tmpIgra.poisciNajboljsegaSoseda(index, igralecNaVrsti);
                            najboljsiSosedIndex2 = tmpIgra.poisciNajboljsegaSoseda(trenutniIndexSoseda, igralecNaVrsti);
                            if (najboljsiSosedIndex != -1 && najboljsiSosedIndex2 != -1)
                            {
                                System.Console.WriteLine("V lasti trenutnega igralca -> trenutno ozemlje: " + index + " | sosednje ozemlje: " + trenutniIndexSoseda);
                                System.Console.WriteLine("Najboljsi sosed -> trenutno ozemlje - sosed: " + najboljsiSosedIndex + " | sosednje ozemlje - sosed: " + najboljsiSosedIndex2);

                                // Margin of each field over the field it is measured against; a
                                // negative value means that field has more troops.
                                int razlikaZmagovalca1 = tmpIgra.mapa.polja[index].steviloVojakov - tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov;
                                int razlikaZmagovalca2 = tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov - tmpIgra.mapa.polja[najboljsiSosedIndex2].steviloVojakov;


                                if (najboljsiSosedIndex == najboljsiSosedIndex2)
                                {
                                    tempVojaki = tmpIgra.mapa.polja[index].steviloVojakov + tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                    // When both sides face the same field, an even split is used
                                    // if half the pool still matches that field, and any odd troop
                                    // goes to the neighbour. For example, 7 troops pooled against
                                    // 3 become 3 and 4.
                                    if (tempVojaki / 2 >= tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov)
                                    {
                                        tmpIgra.mapa.polja[index].steviloVojakov=tempVojaki/2;
                                        tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov=tempVojaki-tempVojaki/2;
                                    }
                                    else if (tempVojaki > tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov)
                                    {
                                        // Otherwise, if the pool still beats that field, one side
                                        // chosen at random gets exactly its count and the other
                                        // side gets the rest. For example, 9 pooled against 6
                                        // gives 3 and 6.
                                        nakljucnoPolje = rand.Next(0, 2);
                                        if(nakljucnoPolje==0){
                                            tmpIgra.mapa.polja[index].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov;
                                            tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[index].steviloVojakov;
                                        }else{
                                            tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov;
                                            tmpIgra.mapa.polja[index].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                        }
                                    }
                                    else
                                    {
                                        // The fields are cleared first, then the pooled troops are
                                        // dealt between them at random.
                                        tmpIgra.mapa.polja[index].steviloVojakov=tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov=0;
                                        for (int k = 0; k < tempVojaki; k++)
                                        {
                                            nakljucnoPolje = rand.Next(0, 2);
                                            if(nakljucnoPolje==0) tmpIgra.mapa.polja[index].steviloVojakov+=1;
                                            else tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov+=1;
                                        }
                                    }
                                }
                                else
                                {
                                    // When one side is behind and the other ahead, troops move one
                                    // at a time from the leading side until its margin reaches
                                    // zero or the trailing side's margin turns positive. Margins
                                    // of -3 and 2 move 2 troops and leave -1 and 0. If both sides
                                    // are ahead, or either margin is zero, no branch matches and
                                    // the pair stays as it is.
                                    if (razlikaZmagovalca1 < 0 && razlikaZmagovalca2 > 0)
                                    {
                                        int temp = 0;
                                        while (razlikaZmagovalca2 > 0 && !(razlikaZmagovalca1 > 0))
                                        {
                                            razlikaZmagovalca2 -= 1;
                                            temp++;
                                            razlikaZmagovalca1 += 1;

                                        }
                                        tmpIgra.mapa.polja[index].steviloVojakov += temp;
                                        tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov -= temp;
                                    }
                                    else if (razlikaZmagovalca1 > 0 && razlikaZmagovalca2 < 0)
                                    {
                                        int temp = 0;
                                        // Mirror of the case above, moving troops from index to
                                        // the neighbour.
                                        while (razlikaZmagovalca1 > 0 && !(razlikaZmagovalca2 > 0))
                                        {
                                            razlikaZmagovalca1 -= 1;
                                            temp++;
                                            razlikaZmagovalca2 += 1;

                                        }
                                        tmpIgra.mapa.polja[index].steviloVojakov -= temp;
                                        tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov += temp;
                                    }
                                    else if (razlikaZmagovalca1 < 0 && razlikaZmagovalca2 < 0)
                                    {
                                        // When both sides are behind, the pool is measured against
                                        // the stronger of the two fields. If the pool beats it,
                                        // the side facing the weaker field gets exactly the
                                        // stronger field's count and the other side gets the
                                        // remainder; otherwise the pool is dealt at random.
                                        if (tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov >= tmpIgra.mapa.polja[najboljsiSosedIndex2].steviloVojakov)
                                        {
                                            tempVojaki = tmpIgra.mapa.polja[index].steviloVojakov + tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                            if (tempVojaki > tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov)
                                            {
                                                tmpIgra.mapa.polja[index].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov;
                                                tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[index].steviloVojakov;
                                            }
                                            else
                                            {
                                                tmpIgra.mapa.polja[index].steviloVojakov=tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov=0;
                                                for (int k = 0; k < tempVojaki; k++)
                                                {
                                                    nakljucnoPolje = rand.Next(0, 2);
                                                    if(nakljucnoPolje==0)tmpIgra.mapa.polja[index].steviloVojakov += 1;
                                                    else tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            tempVojaki = tmpIgra.mapa.polja[index].steviloVojakov + tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                            if (tempVojaki > tmpIgra.mapa.polja[najboljsiSosedIndex2].steviloVojakov)
                                            {
                                                tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[najboljsiSosedIndex2].steviloVojakov;
                                                tmpIgra.mapa.polja[index].steviloVojakov = tempVojaki - tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                            }
                                            else
                                            {
                                                tmpIgra.mapa.polja[index].steviloVojakov=tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov=0;
                                                for (int k = 0; k < tempVojaki; k++)
                                                {
                                                    nakljucnoPolje = rand.Next(0, 2);
                                                    if (nakljucnoPolje == 0) tmpIgra.mapa.polja[index].steviloVojakov += 1;
                                                    else tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                                }
                                            }
                                        }
                                        razlikaZmagovalca1 = tmpIgra.mapa.polja[index].steviloVojakov - tmpIgra.mapa.polja[najboljsiSosedIndex].steviloVojakov;
                                        razlikaZmagovalca2 = tmpIgra.mapa.polja[trenutniIndexSoseda].steviloVojakov - tmpIgra.mapa.polja[najboljsiSosedIndex2].steviloVojakov;
                                    }
                                    
                                }

                            }
                        }
                    }
                }


                konecZanke = System.DateTime.UtcNow;

                casTrajanjaZanke = (konecZanke - zacetekZanke).TotalMilliseconds;
                // A full pass over all owned fields always completes before the clock is read.
                if (casTrajanjaZanke >= casIzvajanje) konecSimulacije = true;
            }
            if (simulacija) koncnoStanje = new Igra(tmpIgra);
            else trenutnaIgra = new Igra(tmpIgra);


        }
        /// <summary>
        /// Plays one attack turn on a copy of trenutnoStanje. From each owned field it attacks the
        /// neighbour vrniSoseda returns, and after every capture it attacks onward from the
        /// captured field. A chain ends when napadi reports no capture or vrniSoseda returns -1.
        /// Returns the number of captures and leaves the resulting state in tmpIgra for the caller
        /// to copy.
        /// </summary>
        public int Napad()
        { 
            bool zavzel = false;
            int prejsnjiNapad = -1;
            int steviloZavzetih = 0;
            tmpIgra = new Igra(trenutnoStanje);

            for (int i = 0; i < tmpIgra.igralci[igralecNaVrsti].indexPolj.Count; i++)
            {
                trenutniIndexSoseda = tmpIgra.vrniSoseda(tmpIgra.igralci[igralecNaVrsti].indexPolj[i]);
                if (trenutniIndexSoseda != -1)
                {
                    System.Console.WriteLine("Ozemlje -> " + tmpIgra.igralci[igralecNaVrsti].indexPolj[i] + " | Sosed -> " + trenutniIndexSoseda);
                    zavzel = tmpIgra.napadi(tmpIgra.igralci[igralecNaVrsti].indexPolj[i], trenutniIndexSoseda);

                    while (zavzel)
                    {
                        steviloZavzetih++;
                        prejsnjiNapad = trenutniIndexSoseda;
                        trenutniIndexSoseda = tmpIgra.vrniSoseda(prejsnjiNapad);
                        if (trenutniIndexSoseda != -1)
                        {
                            System.Console.WriteLine("Ozemlje -> " + prejsnjiNapad + " | Sosed -> " + trenutniIndexSoseda);
                            zavzel = tmpIgra.napadi(prejsnjiNapad, trenutniIndexSoseda);
                        }
                        else zavzel = false;
                    }
                }
                // Same guard as in the reinforcement trials: stop once igralecNaVrsti is out of
                // range.
                if (tmpIgra.igralci.Count <= igralecNaVrsti) break;
            }
            System.Console.WriteLine("Zavzetih ozemlij: " + steviloZavzetih);
            return steviloZavzetih;
        }
        /// <summary>
        /// Chooses the attack for the real player to move. Each pass plays Napad from the real game
        /// and keeps that result as the candidate. It then simulates a fortification and 2n - 1
        /// further turns of reinforcement, attack and fortification, with n the player count at
        /// entry. Candidates are compared by how many fields the player owns, and the first
        /// candidate always wins because best_score starts at -1.
        /// </summary>
        public void FazaIgre_Napadanje()
        {
            int igralecNaPotezi = trenutnaIgra.naPotezi;
            igralecNaVrsti = igralecNaPotezi;
            int steviloIgralcev = trenutnaIgra.igralci.Count;
            rand = new System.Random();
            konecSimulacije = false;
            casIzvajanje = 200; //v ms
            trenutnoStanje = new Igra(trenutnaIgra);
            int best_score = -1;
            // The simulated reinforcements use shranjeneNastavitve and najboljsaPostavitev, so the
            // candidate and the best one are kept here.
            Igra kandidat = new Igra(trenutnaIgra);
            Igra najboljsiKandidat = new Igra(trenutnaIgra);
            zacetekZanke = System.DateTime.UtcNow;


            // The timed phases called inside leave the shared konecSimulacije true when they
            // return, so the while test ends the loop after the first pass. That pass alone lasts
            // at least 400 + (2n - 1) * 900 ms, which is 4900 ms for three players.
            while (!konecSimulacije)
            {
                // Every pass attacks from the real game, for the player to move.
                trenutnoStanje = new Igra(trenutnaIgra);
                igralecNaVrsti = igralecNaPotezi;
                Napad();
                
                kandidat = new Igra(tmpIgra);

                trenutnoStanje = new Igra(tmpIgra);
                FazaIgre_Fortifikacija(true);
                trenutnoStanje = new Igra(koncnoStanje);

                // The current count keeps the index in range after players drop out.
                igralecNaVrsti = (igralecNaPotezi + 1) % trenutnoStanje.igralci.Count;

                // With 3 players at entry this runs 5 simulated turns, starting with the player
                // after the one to move.
                for(int i=0;i<2*steviloIgralcev-1;i++)
                {
                    FazaIgre_Okrepitve(true);
                    trenutnoStanje = new Igra(koncnoStanje);

                    Napad();
                    trenutnoStanje = new Igra(tmpIgra);
                    FazaIgre_Fortifikacija(true);
                    trenutnoStanje = new Igra(koncnoStanje);
                    igralecNaVrsti = (igralecNaVrsti + 1) % trenutnoStanje.igralci.Count;
                    trenutnoStanje.posodobiProizvodnjo();
                }

                // The score is the number of entries in the player's indexPolj in the candidate.
                if (kandidat.igralci[igralecNaPotezi].indexPolj.Count > best_score)
                {
                    best_score = kandidat.igralci[igralecNaPotezi].indexPolj.Count;
                    najboljsiKandidat = new Igra(kandidat);
                }


                konecZanke = System.DateTime.UtcNow;
                casTrajanjaZanke = (konecZanke - zacetekZanke).TotalMilliseconds;
                if (casTrajanjaZanke >= casIzvajanje) konecSimulacije = true;
                
            }
            if (kandidat.igralci[igralecNaPotezi].indexPolj.Count > best_score)
            {
                best_score = kandidat.igralci[igralecNaPotezi].indexPolj.Count;
                najboljsiKandidat = new Igra(kandidat);
            }

            // The real game becomes the best candidate, with production then recomputed on it.
            trenutnaIgra = new Igra(najboljsiKandidat);
            trenutnaIgra.posodobiProizvodnjo();
        }
        
    }
}
