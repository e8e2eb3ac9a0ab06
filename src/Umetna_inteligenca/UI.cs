/*
 * Plays one side of a turn-based territory game. It tries random moves on copies of the game state
 * within wall-clock budgets and keeps a chosen copy. The constructor stores a new Igra built from
 * the given one and takes the planning player from its naPotezi. Each FazaIgre_ method starts from
 * a copy of trenutnaIgra and assigns its result back to it, so each call sees what the previous
 * one left. Reinforcement scores random placements by counting successful trial attacks, attack
 * runs chained attacks and then a round of the other players through the Simulacija_ methods, and
 * fortification shifts troops between adjacent owned fields. All methods share the timer fields,
 * konecSimulacije, casIzvajanje, rand and the scratch fields, so a nested Simulacija_ call changes
 * them under its caller.
 */
using System;

namespace WindowsPhoneGame1.Umetna_inteligenca
{
    class UI
    {
        /// <summary>
        /// Working game state. Each FazaIgre_ method builds a copy, simulates on the copy and
        /// replaces this field with its result, so callers read the planned move from here after
        /// each call.
        /// </summary>
        public Igra trenutnaIgra;

        /// <summary>
        /// Start of the running timed loop. It is shared, and Simulacija_Okrepitve and
        /// Simulacija_Fortifikacija restart it, so after such a call a caller's elapsed time counts
        /// from that restart.
        /// </summary>
        DateTime zacetekZanke;
        DateTime konecZanke;

        /// <summary>
        /// Time budget in milliseconds that each timed loop compares its elapsed time against. Only
        /// FazaIgre_Napadanje, FazaIgre_Fortifikacija and Simulacija_Fortifikacija set it, to 350,
        /// 300 and 300. Both reinforcement methods read whatever value is left, which is 0 right
        /// after construction, and a budget of 0 stops a loop after its first trial.
        /// </summary>
        int casIzvajanje;
        /// <summary>
        /// Elapsed milliseconds of the running loop, recomputed after every trial and printed by
        /// the reinforcement methods.
        /// </summary>
        double casTrajanjaZanke;

        /// <summary>
        /// Stop flag for whichever timed loop is running. Simulacija_Fortifikacija returns with it
        /// true in every case, and the FazaIgre_ loops leave it true when they end, so a caller
        /// sees that value after a nested call.
        /// </summary>
        bool konecSimulacije;

        /// <summary>
        /// Index into igralci of the player this instance plans for, taken from naPotezi at
        /// construction. A test of igralci.Count &lt;= this index is read as that player having
        /// dropped out of the list, because igralci[igralecNaVrsti] would then be out of range. The
        /// Simulacija_ methods hide this field behind a local taken from their own state's
        /// naPotezi.
        /// </summary>
        int igralecNaVrsti;

        /// <summary>
        /// Scratch fields shared by the methods: the current owned field, the last random draw and
        /// the current neighbour field. They carry nothing between calls.
        /// </summary>
        int index;
        int vrednost;
        int trenutniIndexSoseda;
        /// <summary>
        /// Each method except Simulacija_Napad replaces this with a new Random on entry.
        /// </summary>
        Random rand;

        /// <summary>
        /// Takes the planning player from the given game's naPotezi and zeroes the counters, so
        /// casIzvajanje stays 0 until some method sets it.
        /// </summary>
        public UI(Igra trenutnaIgra)
        {
            this.trenutnaIgra = new Igra(trenutnaIgra);

            igralecNaVrsti = this.trenutnaIgra.naPotezi;

            casTrajanjaZanke = 0;
            casIzvajanje = 0;
            konecSimulacije = false;

            index = 0;
            vrednost = 0;
            trenutniIndexSoseda = 0;

            rand = new Random();
        }

        /// <summary>
        /// Chooses this turn's reinforcement placement. Each trial drops the reserve one soldier at
        /// a time on random fields. It then scores the result by letting every owned field call
        /// napadi on every neighbour and counting the true results. The kept trial's placement,
        /// taken before its attacks, becomes trenutnaIgra, so the attacks serve only as the score.
        /// </summary>
        public void FazaIgre_Okrepitve()
        {
            Igra trenutnoStanje = new Igra(trenutnaIgra);
            trenutnoStanje.faza = fazaIgre.okrepitve;

            // trenutnoStanjeIteracije holds the kept placement, and preveriTrenutnoStanje holds
            // the current trial's placement before scoring.
            Igra trenutnoStanjeIteracije = new Igra(trenutnoStanje);
            Igra preveriTrenutnoStanje = new Igra(trenutnoStanje);

            // The best score starts at int.MinValue, so the first trial is always kept, even with
            // zero wins.
            int stevec_zmagovalnihStanj_temp = int.MinValue;
            int stevec_zmagovalnihStanj = 0;

            rand = new Random();
            casTrajanjaZanke = 400;
            // Resets the flag shared with the other phases, which leave it true.
            konecSimulacije = false;

            // The loop runs until elapsed milliseconds reach casIzvajanje, whatever earlier calls
            // left in it.
            zacetekZanke = DateTime.UtcNow;
            while (!konecSimulacije)
            {
                // Field indices are drawn over the whole map, not just owned fields, so this loop
                // ends only once postaviVojaka has brought naZalogi down to zero.
                while (trenutnoStanje.igralci[igralecNaVrsti].naZalogi > 0)
                {
                    vrednost = rand.Next(0, trenutnoStanje.mapa.polja.Count);
                    trenutnoStanje.postaviVojaka(vrednost, 1);
                }
                // Snapshot of the placement before the trial attacks change the map. This snapshot
                // is what can be kept.
                preveriTrenutnoStanje =
                    new Igra(trenutnoStanje);

                // Every owned field attacks every listed neighbour once on the live trial state,
                // so later attacks see the outcome of earlier ones. Each true result from napadi
                // adds one to the score.
                for (int i = 0;
                     i < trenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count;
                     i++)
                {
                    index = trenutnoStanje.igralci[igralecNaVrsti].indexPolj[i];

                for (int y = 0;
                     y < trenutnoStanje.mapa.polja[index].indexSoseda.Count;
                     y++)
                {
                    

                    trenutniIndexSoseda =
                        trenutnoStanje.mapa.polja[index].indexSoseda[y];

                        if (trenutnoStanje.napadi(index, trenutniIndexSoseda))
                            stevec_zmagovalnihStanj ++;


                        // Stops scoring once the player is no longer in igralci.
                        if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                        break;
                }

                    if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                        break;

                }

                // Uses >=, so a later trial wins a tie: scores of 3, 5 and 5 keep the third
                // placement.
                if (stevec_zmagovalnihStanj >= stevec_zmagovalnihStanj_temp)
                {
                    trenutnoStanjeIteracije =
                        new Igra(preveriTrenutnoStanje);

                    stevec_zmagovalnihStanj_temp =
                        stevec_zmagovalnihStanj;
                }

                konecZanke = DateTime.UtcNow;
                casTrajanjaZanke = 
                    (konecZanke - zacetekZanke).TotalMilliseconds;

                // When the budget is reached the loop stops. Otherwise the next trial restarts
                // from a fresh copy of trenutnaIgra with the score reset to zero.
                if (casTrajanjaZanke >= casIzvajanje)
                    konecSimulacije = true;
                else
                {
                    trenutnoStanje =
                        new Igra(trenutnaIgra);

                    Console.WriteLine("\nŠtevilo zavzetih naselij -> " +
                        stevec_zmagovalnihStanj +
                        " | čas: "
                        + casTrajanjaZanke + "\n");
                    
                    stevec_zmagovalnihStanj = 0;
                }

            }

            // Prints the last trial's score, which need not be the score of the kept placement.
            Console.WriteLine("\nKonec - Število zavzetih naselij -> " +
                        stevec_zmagovalnihStanj +
                        " | čas: "
                        + casTrajanjaZanke);
            // Writes back the kept placement, not the state after its scoring attacks.
            trenutnaIgra = new Igra(trenutnoStanjeIteracije);
        }

        /// <summary>
        /// Plans the attack phase. A trial runs Simulacija_Napad for this player and records the
        /// post-attack state. It then fortifies and plays one full turn of each other player
        /// through the three Simulacija_ methods. Finally it compares this player's territory count
        /// with that of the kept candidate, and the kept candidate becomes trenutnaIgra.
        /// </summary>
        public void FazaIgre_Napadanje()
        {
            // Turn index that rotates through the other players during the simulated round.
            int igralecNaPotezi = igralecNaVrsti;

            rand = new Random();

            konecSimulacije = false;
            casIzvajanje = 350;

            // trenutnoStanje is the running trial, trenutnoStanjeIteracije is this trial's state
            // right after our attacks, and preveriTrenutnoStanje is the kept candidate.
            Igra trenutnoStanje = new Igra(trenutnaIgra);
            Igra trenutnoStanjeIteracije = new Igra(trenutnoStanje);
            Igra preveriTrenutnoStanje = new Igra(trenutnoStanje);

            zacetekZanke = DateTime.UtcNow;
            while (!konecSimulacije)
            {
                trenutnoStanje.faza = fazaIgre.napadanje;
                // Simulacija_Napad acts for the state's naPotezi, which here is the value copied
                // from trenutnaIgra.
                trenutnoStanje = new Igra
                    (Simulacija_Napad(trenutnoStanje));

                trenutnoStanjeIteracije = new Igra(trenutnoStanje);
                // Keeps the post-attack state if our player's territory count is unchanged from
                // the current best candidate, or if the attack took out an earlier player, so that
                // our index is past the end of the shrunken list.
                if (trenutnoStanjeIteracije.igralci.Count <= igralecNaVrsti ||
                    preveriTrenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count ==
                    trenutnoStanjeIteracije.igralci[igralecNaVrsti].indexPolj.Count)
                    preveriTrenutnoStanje = new Igra(trenutnoStanjeIteracije);

                // Simulacija_Fortifikacija sets the shared casIzvajanje to 300, restarts
                // zacetekZanke and returns with konecSimulacije true. The checks below in this
                // loop read those values.
                trenutnoStanje.faza = fazaIgre.fortifikacija;
                trenutnoStanje = new Igra
                    (Simulacija_Fortifikacija(trenutnoStanje));

                // Runs Count - 1 turns, one per other player, advancing modulo the current list
                // size. On the first trial, with four players and ours at index 1, the turns go to
                // 2, 3 and 0.
                for (int i = 0;
                      i < trenutnoStanje.igralci.Count - 1;
                      i++)
                {
                    igralecNaPotezi = (igralecNaPotezi + 1) %
                        trenutnoStanje.igralci.Count;

                    // Each opponent turn runs reinforcement, attack and fortification in order,
                    // rebuilding trenutnoStanje from each result.
                    trenutnoStanje.naPotezi = igralecNaPotezi;
                    trenutnoStanje.faza = fazaIgre.okrepitve;
                    trenutnoStanje = new Igra
                        (Simulacija_Okrepitve(trenutnoStanje));

                    trenutnoStanje.faza = fazaIgre.napadanje;
                    trenutnoStanje = new Igra
                        (Simulacija_Napad(trenutnoStanje));

                    trenutnoStanje.faza = fazaIgre.fortifikacija;
                    trenutnoStanje = new Igra
                        (Simulacija_Fortifikacija(trenutnoStanje));
                }

                // If this player has dropped out, the search ends. Otherwise the post-attack state
                // replaces the candidate when this player holds more fields after the round than
                // the candidate holds. For example, a candidate with 8 fields and 10 held after
                // the round takes this trial's state.
                if(trenutnoStanje.igralci.Count <= igralecNaVrsti)
                    konecSimulacije = true;
                else
                    if (preveriTrenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count < 
                        trenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count)
                        preveriTrenutnoStanje = new Igra(trenutnoStanjeIteracije);


                konecZanke = DateTime.UtcNow;
                casTrajanjaZanke =
                    (konecZanke - zacetekZanke).TotalMilliseconds;

                // Within budget the next trial restarts from trenutnaIgra. Past the budget,
                // trenutnoStanje keeps the last trial's end state for the check below.
                if (casTrajanjaZanke >= casIzvajanje)
                    konecSimulacije = true;
                else
                    trenutnoStanje = new Igra(trenutnaIgra);
            }

            // The same comparison on the last trial's end state, made only while this player is
            // still in that state's list.
            if (trenutnoStanje.igralci.Count > igralecNaVrsti &&
                preveriTrenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count <
                trenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count)
                preveriTrenutnoStanje = new Igra(trenutnoStanjeIteracije);

            // Writes back the candidate. naPotezi points at this player if it is still in the last
            // trial's list, and at 0 otherwise.
            trenutnaIgra = new Igra(preveriTrenutnoStanje);
            if (trenutnoStanje.igralci.Count > igralecNaVrsti)
                trenutnaIgra.naPotezi = igralecNaVrsti;
            else
                trenutnaIgra.naPotezi = 0;
        }

        /// <summary>
        /// Moves troops between pairs of adjacent fields this player owns. Each field is judged by
        /// its troops minus those of the field poisciNajboljsegaSoseda returns for it. Unlike the
        /// other phases it never restarts: every pass works on the same state until 300 ms have
        /// passed, and that state becomes trenutnaIgra.
        /// </summary>
        public void FazaIgre_Fortifikacija()
        {
            Igra trenutnoStanje = new Igra(trenutnaIgra);
            trenutnoStanje.faza = fazaIgre.fortifikacija;

            // -1 is treated as no best neighbour, and a pair where either side has none is
            // skipped.
            int indexNajboljsegaSosedaLokacija = -1;
            int indexNajboljsegaSosedaOkolica = -1;

            int stanjePremika;
            int stanjePremikaOkolica;
            int stanjePremikaSkupno = 0;
            int splosnoStanjePremika = 0;

            rand = new Random();

            konecSimulacije = false;
            casIzvajanje = 300;

            zacetekZanke = DateTime.UtcNow;
            while (!konecSimulacije)
            {
                // Each pair is visited from both ends, once from each owned field, so a later
                // visit can change an earlier move.
                for (int j = 0;
                    j < trenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count;
                    j++)
                {
                    index = trenutnoStanje.igralci[igralecNaVrsti].indexPolj[j];
                    for (int i = 0;
                        i < trenutnoStanje.mapa.polja[index].indexSoseda.Count;
                        i++)
                    {
                        trenutniIndexSoseda = trenutnoStanje.mapa.polja[index].indexSoseda[i];
                        // Only neighbours with the same indexLastnika as the current field take
                        // part, so troops never leave the owner's fields.
                        if (trenutnoStanje.mapa.polja[index].indexLastnika ==
                            trenutnoStanje.mapa.polja[trenutniIndexSoseda].indexLastnika)
                        {
                            indexNajboljsegaSosedaLokacija =
                                trenutnoStanje.poisciNajboljsegaSoseda(index, igralecNaVrsti);
                            indexNajboljsegaSosedaOkolica =
                                trenutnoStanje.poisciNajboljsegaSoseda(trenutniIndexSoseda, igralecNaVrsti);

                            if (indexNajboljsegaSosedaLokacija != -1 &&
                                indexNajboljsegaSosedaOkolica != -1)
                            {
                                Console.WriteLine("V lasti trenutnega igralca -> " +
                                    "trenutno ozemlje: " + index + " | sosednje ozemlje: " + trenutniIndexSoseda);

                                Console.WriteLine("Najboljsi sosed -> trenutno ozemlje - sosed: " +
                                    indexNajboljsegaSosedaLokacija + " | sosednje ozemlje - sosed: " + indexNajboljsegaSosedaOkolica);

                                // A positive difference means the field holds more troops than its
                                // best neighbour; for example, 4 troops against 6 gives -2.
                                stanjePremika = trenutnoStanje.mapa.polja[index].steviloVojakov
                                    - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;
                                stanjePremikaOkolica = trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov
                                    - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov;

                                if (indexNajboljsegaSosedaLokacija ==
                                    indexNajboljsegaSosedaOkolica)
                                {
                                    // Both fields share the same best neighbour, so the pair's
                                    // troops are pooled and redistributed. The total stays the
                                    // same.
                                    stanjePremikaSkupno = trenutnoStanje.mapa.polja[index].steviloVojakov +
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;

                                    if (stanjePremikaSkupno / 2 >= trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov)
                                    {
                                        // An odd soldier goes to the neighbour: a total of 7 gives
                                        // 3 and 4.
                                        trenutnoStanje.mapa.polja[index].steviloVojakov =
                                            stanjePremikaSkupno / 2;

                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                            stanjePremikaSkupno - stanjePremikaSkupno / 2;
                                    }
                                    else if (stanjePremikaSkupno > trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov)
                                    {
                                        // The pool exceeds the best neighbour's count but is less
                                        // than twice it, so a coin flip picks which field gets
                                        // exactly that count; the other field keeps the rest. With
                                        // 7 pooled against 5, one field gets 5 and the other 2.
                                        splosnoStanjePremika = rand.Next(0, 2);

                                        if (splosnoStanjePremika == 0)
                                        {
                                            trenutnoStanje.mapa.polja[index].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;

                                            trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[index].steviloVojakov;
                                        }
                                        else
                                        {
                                            trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;

                                            trenutnoStanje.mapa.polja[index].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                        }
                                    }
                                    else
                                    {
                                        // The pool is no larger than the best neighbour's count,
                                        // so the troops are scattered one by one with a coin flip
                                        // each, keeping the total.
                                        trenutnoStanje.mapa.polja[index].steviloVojakov = 0;
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov = 0;

                                        for (int y = 0; y < stanjePremikaSkupno; y++)
                                        {
                                            splosnoStanjePremika = rand.Next(0, 2);

                                            if (splosnoStanjePremika == 0)
                                                trenutnoStanje.mapa.polja[index].steviloVojakov += 1;
                                            else
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                        }
                                    }
                                }
                                else
                                {
                                    // This branch handles two different best neighbours, with this
                                    // field behind and the neighbour field ahead. Soldiers move
                                    // over one at a time until this field is one ahead or the
                                    // neighbour's lead is used up: differences of -2 and 5 move 3
                                    // soldiers, and -5 and 2 move 2. When either difference is
                                    // zero or both are positive, nothing moves.
                                    if (stanjePremika < 0 && stanjePremikaOkolica > 0)
                                    {
                                        int y = 0;
                                        while (stanjePremikaOkolica > 0 && stanjePremika <= 0)
                                        {
                                            stanjePremikaOkolica--;
                                            y++;
                                            stanjePremika++;
                                        }
                                        trenutnoStanje.mapa.polja[index].steviloVojakov += y;
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov -= y;
                                    }
                                    else if (stanjePremika > 0 && stanjePremikaOkolica < 0)
                                    {
                                        // Mirror case: this field is ahead and the neighbour field
                                        // behind, so soldiers flow the other way by the same rule.
                                        int y = 0;
                                        while (stanjePremika > 0 && stanjePremikaOkolica <= 0)
                                        {
                                            stanjePremika--;
                                            y++;
                                            stanjePremikaOkolica++;
                                        }
                                        trenutnoStanje.mapa.polja[index].steviloVojakov -= y;
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += y;
                                    }
                                    else if (stanjePremika < 0 && stanjePremikaOkolica < 0)
                                    {
                                        // Both fields are behind, so the field whose best
                                        // neighbour is stronger decides the split, with ties going
                                        // to this field.
                                        if (trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov >=
                                            trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov)
                                        {
                                            stanjePremikaSkupno = trenutnoStanje.mapa.polja[index].steviloVojakov +
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;

                                            // If the pair's total exceeds that count, the
                                            // neighbour field gets exactly that count and this
                                            // field the rest: 9 pooled against 6 gives this field
                                            // 3 and the neighbour field 6. Otherwise the troops
                                            // are scattered at random.
                                            if (stanjePremikaSkupno > trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov)
                                            {
                                                trenutnoStanje.mapa.polja[index].steviloVojakov = 
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[index].steviloVojakov;
                                            }
                                            else
                                            {
                                                trenutnoStanje.mapa.polja[index].steviloVojakov = 0;
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov = 0;

                                                for (int y = 0; y < stanjePremikaSkupno; y++)
                                                {
                                                    splosnoStanjePremika = rand.Next(0, 2);

                                                    if (splosnoStanjePremika == 0)
                                                        trenutnoStanje.mapa.polja[index].steviloVojakov += 1;
                                                    else
                                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Mirror split against the neighbour field's best
                                            // neighbour: this field gets that count and the
                                            // neighbour field gets the rest.
                                            stanjePremikaSkupno = trenutnoStanje.mapa.polja[index].steviloVojakov +
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;

                                            if (stanjePremikaSkupno > trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov)
                                            {
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov = 
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov;
                                                trenutnoStanje.mapa.polja[index].steviloVojakov =
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                            }
                                            else
                                            {
                                                trenutnoStanje.mapa.polja[index].steviloVojakov = 0;
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov = 0;

                                                for (int y = 0; y < stanjePremikaSkupno; y++)
                                                {
                                                    splosnoStanjePremika = rand.Next(0, 2);

                                                    if (splosnoStanjePremika == 0)
                                                        trenutnoStanje.mapa.polja[index].steviloVojakov += 1;
                                                    else
                                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                                }
                                            }
                                        }

                                        stanjePremika = trenutnoStanje.mapa.polja[index].steviloVojakov
                                            - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;
                                        stanjePremikaOkolica = trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov
                                            - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov;
                                    }
                                }
                            }
                        }
                    }

                    // Ends the pass if the player is missing from igralci.
                    if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                        break;
                }

                // Passes repeat on the same state until elapsed time reaches the 300 ms set above.
                konecZanke = DateTime.UtcNow;
                casTrajanjaZanke =
                    (konecZanke - zacetekZanke).TotalMilliseconds;

                if (casTrajanjaZanke >= casIzvajanje)
                    konecSimulacije = true;
            }

            trenutnaIgra = new Igra(trenutnoStanje);
        }

        /// <summary>
        /// Reinforcement for the state's naPotezi player, used for the opponents in the simulated
        /// round. It works like FazaIgre_Okrepitve, but it settles ties at random and returns the
        /// chosen placement instead of storing it. The first trial changes the passed-in state
        /// itself, and later trials restart from iteriranoStanje, a copy taken on entry.
        /// </summary>
        public Igra Simulacija_Okrepitve(Igra trenutnoStanje)
        {
            trenutnoStanje.faza = fazaIgre.okrepitve;

            Igra iteriranoStanje = new Igra(trenutnoStanje);
            Igra izberiStanje = new Igra(trenutnoStanje);
            Igra preveriTrenutnoStanje = new Igra(trenutnoStanje);

            int stevec_zmagovalnihStanj_temp = int.MinValue;
            int stevec_zmagovalnihStanj = 0;

            rand = new Random();
            // The budget is the shared field, left by the caller's last phase. The shared stop
            // flag is reset, as the fortification before this call leaves it true.
            casTrajanjaZanke = 300;
            konecSimulacije = false;

            // Local that hides the field, so the calls below act for this state's player.
            int igralecNaVrsti = trenutnoStanje.naPotezi;

            zacetekZanke = DateTime.UtcNow;
            while (!konecSimulacije)
            {
                // Returns the state unchanged when its player is missing from igralci.
                if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                    return trenutnoStanje;

                // As in FazaIgre_Okrepitve, this ends only once postaviVojaka has used up the
                // reserve.
                while (trenutnoStanje.igralci[igralecNaVrsti].naZalogi > 0)
                {
                    vrednost = rand.Next(0, trenutnoStanje.mapa.polja.Count);
                    trenutnoStanje.postaviVojaka(vrednost, 1);
                }
                preveriTrenutnoStanje =
                    new Igra(trenutnoStanje);

                // Same scoring as FazaIgre_Okrepitve: one napadi call per owned field and
                // neighbour, counting true results.
                for (int i = 0;
                     i < trenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count;
                     i++)
                {
                    index = trenutnoStanje.igralci[igralecNaVrsti].indexPolj[i];

                    for (int y = 0;
                         y < trenutnoStanje.mapa.polja[index].indexSoseda.Count;
                         y++)
                    {

                        trenutniIndexSoseda =
                            trenutnoStanje.mapa.polja[index].indexSoseda[y];

                        if (trenutnoStanje.napadi(index, trenutniIndexSoseda))
                            stevec_zmagovalnihStanj++;

                        if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                            break;
                    }

                    if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                        break;

                }

                // A strictly better trial replaces the choice. On a tie, a coin flip may take this
                // trial's placement snapshot instead.
                if (stevec_zmagovalnihStanj > stevec_zmagovalnihStanj_temp)
                {
                    izberiStanje = new Igra(preveriTrenutnoStanje);
                    stevec_zmagovalnihStanj_temp =
                        stevec_zmagovalnihStanj;
                }
                else if (stevec_zmagovalnihStanj == stevec_zmagovalnihStanj_temp)
                {
                    // On a tie, each tied trial has a one-in-two chance to replace the kept
                    // placement. With three equal scores, the last trial is kept with probability
                    // one half.
                    vrednost = rand.Next(0, 2);
                    if (vrednost == 0)
                        izberiStanje = new Igra(preveriTrenutnoStanje);
                }

                konecZanke = DateTime.UtcNow;
                casTrajanjaZanke =
                    (konecZanke - zacetekZanke).TotalMilliseconds;

                // Past the budget the loop stops. Otherwise the next trial restarts from the entry
                // copy with the score reset to zero.
                if (casTrajanjaZanke >= casIzvajanje)
                    konecSimulacije = true;
                else
                {
                    trenutnoStanje =
                        new Igra(iteriranoStanje);

                    Console.WriteLine("\nŠtevilo zavzetih naselij -> " +
                        stevec_zmagovalnihStanj +
                        " | čas: "
                        + casTrajanjaZanke + "\n");

                    stevec_zmagovalnihStanj = 0;
                }

            }

            Console.WriteLine("\nKonec - Število zavzetih naselij -> " +
                        stevec_zmagovalnihStanj +
                        " | čas: "
                        + casTrajanjaZanke);

            // Returns the kept snapshot, a new Igra rather than the passed-in object.
            return izberiStanje;
        }

        /// <summary>
        /// Runs one untimed attack pass for the state's naPotezi player and returns the same object
        /// it was given. Each owned field attacks the target vrniSoseda gives it. After a true
        /// result from napadi, the attacked field becomes the attacker, and the chain goes on until
        /// an attack fails or no target is left.
        /// </summary>
        public Igra Simulacija_Napad(Igra trenutnoStanje)
        {
            trenutnoStanje.faza = fazaIgre.napadanje;

            bool zaroNapada = false;
            int index_temp = -1;

            // Local that hides the field, so the pass acts for this state's player.
            int igralecNaVrsti = trenutnoStanje.naPotezi;

            if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                return trenutnoStanje;
            else
            {
                for (int j = 0;
                    j < trenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count;
                    j++)
                {
                    trenutniIndexSoseda =
                        trenutnoStanje.vrniSoseda
                        (trenutnoStanje.igralci[igralecNaVrsti].indexPolj[j]);

                    // A value of -1 from vrniSoseda is treated as no target, and the field is
                    // skipped.
                    if (trenutniIndexSoseda != -1)
                    {
                        Console.WriteLine("Ozemlje -> "
                            + trenutnoStanje.igralci[igralecNaVrsti].indexPolj[j] +
                            " | Sosed -> " + trenutniIndexSoseda);

                        zaroNapada =
                            trenutnoStanje.napadi
                            (trenutnoStanje.igralci[igralecNaVrsti].indexPolj[j],
                            trenutniIndexSoseda);

                        // For example, field A beats B, then B beats C, then C gets -1; the chain
                        // ends and the outer loop moves to the next owned field.
                        while (zaroNapada)
                        {
                            index_temp = trenutniIndexSoseda;

                            trenutniIndexSoseda =
                                trenutnoStanje.vrniSoseda
                                (index_temp);

                            if (trenutniIndexSoseda != -1)
                            {
                                Console.WriteLine("Ozemlje -> "
                                + index_temp +
                                " | Sosed -> " + trenutniIndexSoseda);

                                zaroNapada =
                                    trenutnoStanje.napadi
                                    (index_temp,
                                    trenutniIndexSoseda);
                            }
                            else
                                zaroNapada = false;
                        }
                    }

                    // Stops the pass once this player is no longer in igralci.
                    if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                        break;
                }

                return trenutnoStanje;
            }
        }

        /// <summary>
        /// Fortification for the state's naPotezi player, using the same pair rules as
        /// FazaIgre_Fortifikacija. The rules are applied in passes to the given state until 300 ms
        /// have passed. The method returns that same object and leaves casIzvajanje at 300,
        /// zacetekZanke restarted and konecSimulacije true.
        /// </summary>
        public Igra Simulacija_Fortifikacija(Igra trenutnoStanje)
        {
            trenutnoStanje.faza = fazaIgre.fortifikacija;

            int indexNajboljsegaSosedaLokacija = -1;
            int indexNajboljsegaSosedaOkolica = -1;

            int stanjePremika;
            int stanjePremikaOkolica;
            int stanjePremikaSkupno = 0;
            int splosnoStanjePremika = 0;

            int igralecNaVrsti = trenutnoStanje.naPotezi;

            rand = new Random();

            konecSimulacije = false;
            casIzvajanje = 300;

            zacetekZanke = DateTime.UtcNow;
            while (!konecSimulacije)
            {
                // Ends at once if the player is missing, setting the flag just as the budget check
                // would.
                if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                {
                    konecSimulacije = true;
                    break;
                }

                for (int j = 0;
                    j < trenutnoStanje.igralci[igralecNaVrsti].indexPolj.Count;
                    j++)
                {
                    index = trenutnoStanje.igralci[igralecNaVrsti].indexPolj[j];
                    for (int i = 0;
                        i < trenutnoStanje.mapa.polja[index].indexSoseda.Count;
                        i++)
                    {
                        trenutniIndexSoseda = trenutnoStanje.mapa.polja[index].indexSoseda[i];
                        // Same owned-pair rule as FazaIgre_Fortifikacija. Each branch below moves
                        // troops only within the pair, so the pair's total is kept.
                        if (trenutnoStanje.mapa.polja[index].indexLastnika ==
                            trenutnoStanje.mapa.polja[trenutniIndexSoseda].indexLastnika)
                        {
                            indexNajboljsegaSosedaLokacija =
                                trenutnoStanje.poisciNajboljsegaSoseda(index, igralecNaVrsti);
                            indexNajboljsegaSosedaOkolica =
                                trenutnoStanje.poisciNajboljsegaSoseda(trenutniIndexSoseda, igralecNaVrsti);

                            if (indexNajboljsegaSosedaLokacija != -1 &&
                                indexNajboljsegaSosedaOkolica != -1)
                            {
                                Console.WriteLine("V lasti trenutnega igralca -> " +
                                    "trenutno ozemlje: " + index + " | sosednje ozemlje: " + trenutniIndexSoseda);

                                Console.WriteLine("Najboljsi sosed -> trenutno ozemlje - sosed: " +
                                    indexNajboljsegaSosedaLokacija + " | sosednje ozemlje - sosed: " + indexNajboljsegaSosedaOkolica);

                                stanjePremika = trenutnoStanje.mapa.polja[index].steviloVojakov
                                    - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;
                                stanjePremikaOkolica = trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov
                                    - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov;

                                // Shared best neighbour: the pair's troops are pooled and split by
                                // the same three cases as in FazaIgre_Fortifikacija.
                                if (indexNajboljsegaSosedaLokacija ==
                                    indexNajboljsegaSosedaOkolica)
                                {
                                    stanjePremikaSkupno = trenutnoStanje.mapa.polja[index].steviloVojakov +
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;

                                    // Halving the pooled troops gives an odd soldier to the neighbour.
                                    if (stanjePremikaSkupno / 2 >= trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov)
                                    {
                                        trenutnoStanje.mapa.polja[index].steviloVojakov =
                                            stanjePremikaSkupno / 2;

                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                            stanjePremikaSkupno - stanjePremikaSkupno / 2;
                                    }
                                    else if (stanjePremikaSkupno > trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov)
                                    {
                                        // A coin flip picks which field gets exactly the best
                                        // neighbour's count; the other field keeps the remainder.
                                        splosnoStanjePremika = rand.Next(0, 2);

                                        if (splosnoStanjePremika == 0)
                                        {
                                            trenutnoStanje.mapa.polja[index].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;

                                            trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[index].steviloVojakov;
                                        }
                                        else
                                        {
                                            trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;

                                            trenutnoStanje.mapa.polja[index].steviloVojakov =
                                                stanjePremikaSkupno -
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                        }
                                    }
                                    else
                                    {
                                        // The pool is no larger than the best neighbour's count,
                                        // so it is scattered one soldier at a time.
                                        trenutnoStanje.mapa.polja[index].steviloVojakov = 0;
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov = 0;

                                        for (int y = 0; y < stanjePremikaSkupno; y++)
                                        {
                                            splosnoStanjePremika = rand.Next(0, 2);

                                            if (splosnoStanjePremika == 0)
                                                trenutnoStanje.mapa.polja[index].steviloVojakov += 1;
                                            else
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                        }
                                    }
                                }
                                else
                                {
                                    // The same one-at-a-time transfer as in
                                    // FazaIgre_Fortifikacija, stopping when this field is one
                                    // ahead or the neighbour's lead is used up.
                                    if (stanjePremika < 0 && stanjePremikaOkolica > 0)
                                    {
                                        int y = 0;
                                        while (stanjePremikaOkolica > 0 && stanjePremika <= 0)
                                        {
                                            stanjePremikaOkolica--;
                                            y++;
                                            stanjePremika++;
                                        }
                                        trenutnoStanje.mapa.polja[index].steviloVojakov += y;
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov -= y;
                                    }
                                    else if (stanjePremika > 0 && stanjePremikaOkolica < 0)
                                    {
                                        int y = 0;
                                        while (stanjePremika > 0 && stanjePremikaOkolica <= 0)
                                        {
                                            stanjePremika--;
                                            y++;
                                            stanjePremikaOkolica++;
                                        }
                                        trenutnoStanje.mapa.polja[index].steviloVojakov -= y;
                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += y;
                                    }
                                    else if (stanjePremika < 0 && stanjePremikaOkolica < 0)
                                    {
                                        // Both fields are behind: the stronger best neighbour
                                        // decides the split, with ties going to this field's side.
                                        if (trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov >=
                                            trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov)
                                        {
                                            stanjePremikaSkupno = trenutnoStanje.mapa.polja[index].steviloVojakov +
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;

                                            if (stanjePremikaSkupno > trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov)
                                            {
                                                trenutnoStanje.mapa.polja[index].steviloVojakov =
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[index].steviloVojakov;
                                            }
                                            else
                                            {
                                                trenutnoStanje.mapa.polja[index].steviloVojakov = 0;
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov = 0;

                                                for (int y = 0; y < stanjePremikaSkupno; y++)
                                                {
                                                    splosnoStanjePremika = rand.Next(0, 2);

                                                    if (splosnoStanjePremika == 0)
                                                        trenutnoStanje.mapa.polja[index].steviloVojakov += 1;
                                                    else
                                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            stanjePremikaSkupno = trenutnoStanje.mapa.polja[index].steviloVojakov +
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;

                                            if (stanjePremikaSkupno > trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov)
                                            {
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov =
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov;
                                                trenutnoStanje.mapa.polja[index].steviloVojakov =
                                                    stanjePremikaSkupno -
                                                    trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov;
                                            }
                                            else
                                            {
                                                trenutnoStanje.mapa.polja[index].steviloVojakov = 0;
                                                trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov = 0;

                                                for (int y = 0; y < stanjePremikaSkupno; y++)
                                                {
                                                    splosnoStanjePremika = rand.Next(0, 2);

                                                    if (splosnoStanjePremika == 0)
                                                        trenutnoStanje.mapa.polja[index].steviloVojakov += 1;
                                                    else
                                                        trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov += 1;
                                                }
                                            }
                                        }

                                        stanjePremika = trenutnoStanje.mapa.polja[index].steviloVojakov
                                            - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaLokacija].steviloVojakov;
                                        stanjePremikaOkolica = trenutnoStanje.mapa.polja[trenutniIndexSoseda].steviloVojakov
                                            - trenutnoStanje.mapa.polja[indexNajboljsegaSosedaOkolica].steviloVojakov;
                                    }
                                }
                            }
                        }
                    }

                    if (trenutnoStanje.igralci.Count <= igralecNaVrsti)
                        break;
                }

                // Passes continue on the same state until elapsed time reaches casIzvajanje.
                konecZanke = DateTime.UtcNow;
                casTrajanjaZanke =
                    (konecZanke - zacetekZanke).TotalMilliseconds;

                if (casTrajanjaZanke >= casIzvajanje)
                    konecSimulacije = true;
            }

            // Returns the passed-in object, now changed by every pass.
            return trenutnoStanje;
        }
    }
}
