/*
 * Runs the per-call behaviour of three kinds of staff: counter workers, waiters and security
 * guards. Each kind is a state machine keyed by personal_mode[chr], and each call moves one
 * character along by Time.deltaTime. Counter workers fill the five beer slots (theke_bier_status)
 * and the five plate slots (theke_teller_status). Waiters take items from those slots and carry
 * them to seated visitors, and guards go after visitors in INDOOR_RANDALIEREN mode. The staff
 * coordinate only through shared state: the es_wird_bier_gemacht and es_wird_huhn_gemacht job
 * claims, per-staff personal_ziel_gast visitor claims, the demand counters besucher_wollen_bier
 * and besucher_wollen_huhn, and anzahl_vandalen. A mode written in one call is acted on in a later
 * call, so every sequence below is spread over many frames.
 */
using UnityEngine;

public partial class CharacterSystem : MonoBehaviour
{
   /// <summary>
   /// Counter-worker state machine. One branch runs per call, chosen by personal_mode[chr], and
   /// most branches finish by writing the next mode. A beer shift therefore runs IDLE, GOTO_FASS,
   /// BIER_ZAPFEN, BIER_ABSTELLEN, back to BIER_ZAPFEN, and repeats until the worker returns to
   /// IDLE_INIT. The chicken shift does the same through GOTO_GRILL, HUHN_FERTIG_MACHEN and
   /// HUHN_ABSTELLEN. The worker moves only along z, between the two fixed work spots.
   /// </summary>
   private void motion_controller_personal_theke_main(int chr)  
   {
       if (personal_mode[chr] == (int)THEKE_MODE.IDLE_INIT)
       {
           // stehenbleiben
		   int rand = UnityEngine.Random.Range(0,4);
            // Random.Range with int arguments excludes the upper bound, so rand is 0..3 and one of
            // idle animations 3 to 6 is started.
            personal_start_animation(chr, (rand+3));
           personal_counter1[chr] = 0;
           personal_mode[chr] = (int)THEKE_MODE.IDLE;

            // The pause is refreshed only when it has run out. IDLE comes back here every time an
            // idle animation ends, and this keeps those returns from restarting a countdown that
            // is still running.
            if (personal_pausenzeit[chr] <= 0)
                setPausenzeit(chr);
       }

       else if (personal_mode[chr] == (int)THEKE_MODE.IDLE)
       {
           // A finished idle animation sends the worker back to IDLE_INIT to pick another random
           // one. The countdown below still runs in this same call.
           if (personal_anim[chr] == -1)
               personal_mode[chr] = (int)THEKE_MODE.IDLE_INIT;

           // Counter workers count their pause down only while thekeAutomaticEnabled is true. The
           // GOTO_GRILL and GOTO_FASS branches set it to true on every call.
           if (thekeAutomaticEnabled)
             personal_pausenzeit[chr] -= Time.deltaTime * 1;

            if (personal_pausenzeit[chr] <= 0)
            {

                // These count how many of the five slots on each counter are already filled. The
                // counts are used both to block a full counter and to choose the emptier one.
                int bier_gefuellt = 0;
                int huhn_gegrillt = 0;

                for (int i = 0; i < 5; i++)
                {
                    if (theke_bier_status[i] == true)
                        bier_gefuellt++;

                    if (theke_teller_status[i] == true)
                        huhn_gegrillt++;
                }

                bool noch_bier_da = game.NochBierDa();
                bool noch_huhn_da = game.NochHendlDa();

                // Beer is ruled out if all five beer slots are full, if another worker already
                // holds the beer job, or if the tap event or the power-cut event is active.
                // Chicken is ruled out the same way just below, using the grill event.
                if (bier_gefuellt >= 5 || es_wird_bier_gemacht == true || event_zapfanlage == true || event_stromausfall == true)
                    noch_bier_da = false;

                if (huhn_gegrillt >= 5 || es_wird_huhn_gemacht == true || event_grill == true || event_stromausfall == true)
                    noch_huhn_da = false;

                bool bier_machen = false;
                bool huhn_machen = false;

                if (noch_bier_da == true && noch_huhn_da == true)
                {
                    // When both are possible, the counter with fewer filled slots is served and a
                    // tie goes to beer. For example, 2 beers and 3 plates picks beer, 3 and 2
                    // picks chicken, and 2 and 2 picks beer. If neither is possible the worker
                    // stays in IDLE with the pause at or below zero and checks again on every
                    // call.
                    if (bier_gefuellt <= huhn_gegrillt)
                        bier_machen = true;
                    else
                        huhn_machen = true;

                }
                else if (noch_bier_da)
                {
                    bier_machen = true;
                }
                else if (noch_huhn_da)
                {
                    huhn_machen = true;
                }

                if (bier_machen == true)
                {
                    // The job is claimed at once, so the other counter worker's IDLE check in this
                    // same frame already sees it and skips beer.
                    es_wird_bier_gemacht = true;

                    // Animation 0 is restarted explicitly so the walk starts from the beginning of
                    // that animation, not in the middle of the idle one.
                    personal_mode[chr] = (int)THEKE_MODE.GOTO_FASS;
                    personal_stop_animation(chr);
                    personal_start_animation(chr, 0);
                }
                else if (huhn_machen == true)
                {
                    es_wird_huhn_gemacht = true;

                    personal_mode[chr] = (int)THEKE_MODE.GOTO_GRILL;
                    personal_stop_animation(chr);
                    personal_start_animation(chr, 0);
                }
            }
       }

       else if (personal_mode[chr] == (int)THEKE_MODE.CHARACTER_SELECTED)
       {
           //nach menschen gucken
           personal_size[chr] = 1 +  Mathf.Abs(Mathf.Sin(2*Mathf.PI * (personal_counter1[chr]+1) * (personal_counter1[chr]+ 1)) * (1 - personal_counter1[chr]));
           // counter1 grows by 2 per second, so the pulse lasts half a second. The size set above
           // is 1 plus |sin(2π(c+1)²)|·(1−c). At c=0 it is 1, at c=0.25 it is about 1 + 0.383·0.75
           // ≈ 1.29, and at c=1 it is back to exactly 1.
           personal_counter1[chr] += Time.deltaTime * 2.0f;

           if (personal_counter1[chr] >= 1.0f)
           {
               // Clamping at 1 holds the size at 1 after the pulse. The mode itself does not
               // change here, so the worker stays selected until other code sets a new mode.
               personal_counter1[chr] = 1.0f;

               
           }
       }
       else if (personal_mode[chr] == (int)THEKE_MODE.GOTO_GRILL)
       {
           //bewegung zu huhn
           thekeAutomaticEnabled = true;

           // The chicken job claim is set again on every walking frame, so a worker who reached
           // this mode by any route still blocks the other worker from choosing chicken.
           es_wird_huhn_gemacht = true;

           // If the walk animation has run out, it is restarted; the movement below does not
           // depend on it.
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 0);

           // Arrival means being within 0.1 of z = −8.5. Otherwise the worker moves 2 units per
           // second toward that spot: from z = −5, z decreases each frame with yrot 90, and from z
           // = −10 it increases with yrot 270.
           if (Mathf.Abs(personal_zpos[chr] - -8.5f) <= 0.1f)
           {
               //hühnchen dreh animation

               bool noch_huhn_da = game.NochHendlDa();

               // Stock and events are checked again on arrival because they can change during the
               // walk. If the check fails, the job claim is released and the worker goes back to
               // IDLE_INIT facing 0.
               if (event_stromausfall == false && event_grill == false && noch_huhn_da == true)
               {
                   personal_stop_animation(chr);
                   personal_yrot[chr] = 180;
                   personal_mode[chr] = (int)THEKE_MODE.HUHN_FERTIG_MACHEN;

                   personal_start_animation(chr, 3);

                   // personal_int_buffer counts the plates placed during this shift.
                   // HUHN_ABSTELLEN compares it with MAX_HUHN_MACHEN to end the shift.
                   personal_int_buffer[chr] = 0;
               }
               else
               {
                   es_wird_huhn_gemacht = false;
                   personal_mode[chr] = (int)THEKE_MODE.IDLE_INIT;
                   personal_counter1[chr] = 0;
                   personal_yrot[chr] = 0;
               }
           }
           
           else if (personal_zpos[chr] > -8.5f)
           {
                // Moving in −z turns the worker to yrot 90. The branch below uses 270 for +z.
                personal_zpos[chr] -= Time.deltaTime * 2;
               personal_yrot[chr] = 90;
           }
           else
           {
               personal_zpos[chr] += Time.deltaTime * 2;
                personal_yrot[chr] = 270;
           }
       }

       else if (personal_mode[chr] == (int)THEKE_MODE.GOTO_FASS) // bewegung zu bier
       {
           thekeAutomaticEnabled = true;

           es_wird_bier_gemacht = true;

           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 0);

           // Same approach as the grill walk, but the target is the tap at z = −12.8. At 2 units
           // per second, a worker arriving from z = −8.5 needs a little over two seconds.
           if (Mathf.Abs(personal_zpos[chr] - -12.8f) <= 0.1f)
           {
               //dreh animation

               bool noch_bier_da = game.NochBierDa();

               // Stock, tap event and power-cut event are checked again on arrival. Any failure
               // drops the beer claim and sends the worker back to IDLE_INIT.
               if (event_stromausfall == false && event_zapfanlage == false && noch_bier_da == true)
               {
                   personal_stop_animation(chr);
                   personal_yrot[chr] = 0;
                   personal_mode[chr] = (int)THEKE_MODE.BIER_ZAPFEN;

                   personal_start_animation(chr, 3);

                   // This starts the count of beers placed during this shift. BIER_ABSTELLEN
                   // increments it and ends the shift at MAX_BIER_ZAPFEN.
                   personal_int_buffer[chr] = 0;

               }
               else
               {
                   es_wird_bier_gemacht = false;
                   personal_mode[chr] = (int)THEKE_MODE.IDLE_INIT;
                   personal_counter1[chr] = 0;
                   personal_yrot[chr] = 0;
               }
           }
           else if (personal_zpos[chr] > -12.8f)
           {
               personal_zpos[chr] -= Time.deltaTime * 2;
               personal_yrot[chr] = 90;
           }
           else
           {
               personal_zpos[chr] += Time.deltaTime * 2;
               personal_yrot[chr] = 270;
           }
       }
       else if (personal_mode[chr] == (int)THEKE_MODE.BIER_ZAPFEN)
       {
           //biehahn aufstell
           if (personal_anim[chr] == -1)
           {
               // This block runs only after the tap animation has ended. It then decides whether
               // another beer can be drawn.
               bool noch_freie_stelle = false;
               for (int i = 0; i < 5; i++)
               {
                   if (theke_bier_status[i] == false)
                       noch_freie_stelle = true;
               }

               bool noch_bier_da = game.NochBierDa();

               // A full counter, a power cut, a tap event or empty stock ends the shift. The beer
               // claim is released so either worker can pick beer again later.
               if (noch_freie_stelle == false || event_stromausfall == true || event_zapfanlage == true || noch_bier_da == false)
               {
                   es_wird_bier_gemacht = false;
                   personal_mode[chr] = (int)THEKE_MODE.IDLE_INIT;
                   personal_counter1[chr] = 0;
                   personal_yrot[chr] = 0;
               }
               else
               {
                   // The drawn count and the game's stock change here, before the beer appears in
                   // a slot. The slot itself is filled partway through animation 7 in
                   // BIER_ABSTELLEN.
                   menge_bier_gezapft++;
                   game.VerringereBierVorrat();



                   personal_mode[chr] = (int)THEKE_MODE.BIER_ABSTELLEN;
                   personal_yrot[chr] = 0;
                   // counter1 is reset to 0 together with the animation start. BIER_ABSTELLEN uses
                   // that 0 as its "not placed yet" marker.
                   personal_start_animation(chr, 7);
                   personal_counter1[chr] = 0;
               }
           }
       }
       else if (personal_mode[chr] == (int)THEKE_MODE.BIER_ABSTELLEN)
       {
           // Setting counter1 to 1 makes the slot fill happen only once per serving animation: the
           // first call in which personal_animtimer is 0.833 or less.
           if (personal_animtimer[chr] <= 0.833f && personal_counter1[chr] == 0)
           {
               personal_counter1[chr] = 1;

               bool noch_freie_stelle = false;
               for (int i = 0; i < 5; i++)
               {
                   // Only the first free slot is set. If every slot has been filled in the
                   // meantime, the loop places nothing, while the stock reduced in BIER_ZAPFEN
                   // stays reduced.
                   if (theke_bier_status[i] == false && noch_freie_stelle == false)
                   {
                       theke_bier_status[i] = true;
                       noch_freie_stelle = true;
                   }
               }
           }

           if (personal_anim[chr] == -1)
           {
               // When the animation ends, the worker goes back to BIER_ZAPFEN for another round,
               // facing 0 with animation 3 restarted.
               personal_mode[chr] = (int)THEKE_MODE.BIER_ZAPFEN;
                personal_yrot[chr] = 0;
               personal_start_animation(chr, 3);

               personal_int_buffer[chr]++;

               // After MAX_BIER_ZAPFEN placements the shift ends even if there is still room and
               // stock, and the claim is released for the next choice in IDLE.
               if (personal_int_buffer[chr] >= MAX_BIER_ZAPFEN)
               {
                   es_wird_bier_gemacht = false;
                   personal_mode[chr] = (int)THEKE_MODE.IDLE_INIT;
                   personal_counter1[chr] = 0;
                   personal_yrot[chr] = 0;
               }
           }
       }

       else if (personal_mode[chr] == (int)THEKE_MODE.HUHN_FERTIG_MACHEN)
           {
                //huhn an theke court
              if (personal_anim[chr] == -1)
               {
                   //zahl freie stellen an hühnchen
                   bool noch_freie_stelle = false;
                   //anzahl freiere huhnstellen zählen
                   for (int i = 0; i < 5; i++)
                   {
                       // Any empty plate slot is enough to continue. The loop only checks for room
                       // and does not pick a slot.
                       if (theke_teller_status[i] == false)
                           noch_freie_stelle = true;
                   }

                   bool noch_huhn_da = game.NochHendlDa();

                   // A full plate counter, a power cut, a grill event or no chicken stock ends the
                   // chicken shift and drops the claim.
                   if (noch_freie_stelle == false || event_stromausfall == true || event_grill == true || noch_huhn_da == false)
                   {
                       es_wird_huhn_gemacht = false;
                       personal_mode[chr] = (int)THEKE_MODE.IDLE_INIT;
                       personal_counter1[chr] = 0;
                       personal_yrot[chr] = 0;
                   }
                   else
                   {
                       // The grilled count and the chicken stock change before the plate is placed
                       // in HUHN_ABSTELLEN.
                       menge_huhn_gegrillt++;
                       game.VerringereHendlVorrat();



                       personal_mode[chr] = (int)THEKE_MODE.HUHN_ABSTELLEN;
                       personal_yrot[chr] = 0;
                       personal_start_animation(chr, 8);
                       personal_counter1[chr] = 0;
                   }
              }
            }

            else if (personal_mode[chr] == (int)THEKE_MODE.HUHN_ABSTELLEN)
            {
                // As for beer, counter1 going from 0 to 1 makes the plate placement happen once,
                // when personal_animtimer first reaches 0.833 or less.
                if (personal_animtimer[chr] <= 0.833f && personal_counter1[chr] == 0)
                {
                    personal_counter1[chr] = 1;

                    bool noch_freie_stelle = false;
                    //anzahl freiere huhnstellen zählen
                    for (int i = 0; i < 5; i++)
                    {
                        // The first empty plate slot is filled and the loop stops setting slots
                        // after that.
                        if (theke_teller_status[i] == false && noch_freie_stelle == false)
                        {
                            theke_teller_status[i] = true;
                            noch_freie_stelle = true;
                        }
                    }
                }

                if (personal_anim[chr] == -1)
                {
                    // The next round goes back to HUHN_FERTIG_MACHEN facing 180, which is the
                    // direction the grill arrival uses.
                    personal_mode[chr] = (int)THEKE_MODE.HUHN_FERTIG_MACHEN;
                    personal_yrot[chr] = 180;
                    personal_start_animation(chr, 3);

                    personal_int_buffer[chr]++;

                    // Reaching MAX_HUHN_MACHEN plates ends the shift and releases
                    // es_wird_huhn_gemacht.
                    if (personal_int_buffer[chr] >= MAX_HUHN_MACHEN)
                    {
                        es_wird_huhn_gemacht = false;
                        personal_mode[chr] = (int)THEKE_MODE.IDLE_INIT;
                        personal_counter1[chr] = 0;
                        personal_yrot[chr] = 0;
                    }
                }
            }
   }

   /// <summary>
   /// Waiter state machine. An idle waiter walks to whichever counter has an item that guests want,
   /// takes one slot's item and waits holding it. The waiter then picks a seated visitor who
   /// ordered that item and carries it over. On arrival the visitor's mode is changed to receive,
   /// consume or leave. personal_ziel_gast records the visitor a waiter is heading to, so other
   /// staff skip that visitor.
   /// </summary>
   private void motion_controller_personal_bedienung_main(int chr)
   {
       if (personal_mode[chr] == (int)BEDIENUNG_MODE.IDLE_INIT)
       {
           // stehenbleiben
		   int rand = UnityEngine.Random.Range(0,4);
            // rand is 0..3, so one of idle animations 3 to 6 is started, the same set the counter
            // workers use.
            personal_start_animation(chr, (rand+3));
           personal_counter1[chr] = 0;
           personal_mode[chr] = (int)BEDIENUNG_MODE.IDLE;
           // Clearing the target releases this waiter's claim on any visitor, so other staff can
           // choose that visitor again.
           personal_ziel_gast[chr] = -1;

            if (personal_pausenzeit[chr] <= 0)
            {
                setPausenzeit(chr);

                // Range(0,10) yields 0..9. For Gut, values 4..9 pass, so the new pause is dropped
                // to 0 six times in ten. For Mittel, only 8 and 9 pass, two times in ten. Any
                // other type always keeps the full pause from setPausenzeit.
                if (game.vars.bedienungTyp == Game.PersonalTyp.Gut)
                {
                    if (UnityEngine.Random.Range(0, 10) > 3)
                    {
                        personal_pausenzeit[chr] = 0;
                    }
                }
                else if (game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
                {
                    if (UnityEngine.Random.Range(0, 10) > 7)
                    {
                        personal_pausenzeit[chr] = 0;
                    }
                }
            }
       }

       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.IDLE)
       {
           if (personal_anim[chr] == -1)
               personal_mode[chr] = (int)BEDIENUNG_MODE.IDLE_INIT;

           // Unlike the counter workers, a waiter's pause always counts down, whatever
           // thekeAutomaticEnabled says.
           personal_pausenzeit[chr] -= Time.deltaTime * 1;

            if (personal_pausenzeit[chr] <= 0)
            {

                // These flags are true when at least one beer or plate is ready on the counter.
                bool bier_auf_theke = false;
                bool huhn_auf_theke = false;

                for (int i = 0; i < 5; i++)
                {
                    if (theke_bier_status[i] == true)
                        bier_auf_theke = true;

                    if (theke_teller_status[i] == true)
                        huhn_auf_theke = true;
                }

                // A counter is worth a trip only if it holds at least one item and at least one
                // guest wants that item.
                bool freie_biertheke_vorhanden = false;
                bool freie_hendltheke_vorhanden = false;

                if (bier_auf_theke == true && besucher_wollen_bier > 0)
                    freie_biertheke_vorhanden = true;

                if (huhn_auf_theke == true && besucher_wollen_huhn > 0)
                    freie_hendltheke_vorhanden = true;

                if (freie_biertheke_vorhanden == true)
                {
                    if (freie_hendltheke_vorhanden == true)
                    {
                        // When both trips are worth it, a demand gap above 5 sends the waiter to
                        // the larger demand. For example, 8 beer and 2 chicken gives a gap of 6,
                        // so chicken is dropped. A gap of 5 or less, such as 4 and 2, is settled
                        // by the coin flip below.
                        if (Mathf.Abs(besucher_wollen_bier - besucher_wollen_huhn) > 5)
                        {
                            if (besucher_wollen_bier > besucher_wollen_huhn)
                                freie_hendltheke_vorhanden = false;
                            else
                                freie_biertheke_vorhanden = false;
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0,2) == 0)
                                freie_hendltheke_vorhanden = false;
                            else
                                freie_biertheke_vorhanden = false;
                        }
                    }
                }

                // By now at most one of the two flags is true, so at most one of the two dispatch
                // blocks runs.
                if (freie_biertheke_vorhanden == true)
                {
                    personal_zielort[chr] = CharacterCreatePathIndoor.waypoint_biertheke;
                    // The path is built from personal_zielort, so the target must be set before
                    // personal_create_path is called.
                    personal_create_path(chr);
                    personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN;
                    personal_size[chr] = 1.0f;
                    personal_stop_animation(chr);
                    personal_start_animation(chr, 0);

                    // A fresh pause starts at dispatch. BIER_WARTEND counts it down after the
                    // pickup before the waiter looks for a guest.
                    setPausenzeit(chr);
                }

                if (freie_hendltheke_vorhanden == true)
                {
                    personal_zielort[chr] = CharacterCreatePathIndoor.waypoint_huhntheke;
                    personal_create_path(chr);
                    personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN;
                    personal_size[chr] = 1.0f;
                    personal_stop_animation(chr);
                    personal_start_animation(chr, 0);


                    setPausenzeit(chr);
                }


            }
       }
       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED)
       {
           //nach menschen gucken
           personal_size[chr] = 1 + Mathf.Abs(Mathf.Sin(2 * Mathf.PI * (personal_counter1[chr] + 1) * (personal_counter1[chr] + 1)) * (1 - personal_counter1[chr]));
           personal_counter1[chr] += Time.deltaTime * 2.0f;

           if (personal_counter1[chr] >= 1.0f)
           {
               personal_counter1[chr] = 1.0f;


           }
       }
       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.LAUFEN)
       {

           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 0);


           // personal_move_to_destination returns true once the waiter has reached the end of the
           // path built at dispatch.
           if (personal_move_to_destination(chr) == true)
           {
               personal_stop_animation(chr);

               // Another waiter may have emptied the plates during the walk. If no filled slot is
               // found, the waiter just goes back to IDLE_INIT holding nothing.
               if (personal_zielort[chr] == CharacterCreatePathIndoor.waypoint_huhntheke)//theke is leer
               {
                   bool teller_genommen = false;

                   // Only the first filled plate slot is cleared. The teller_genommen test in the
                   // loop condition stops the loop after that one pickup.
                   for (int i = 0; i < 5 && teller_genommen == false; i++)
                   {
                       if (theke_teller_status[i] == true)
                       {
                           theke_teller_status[i] = false;
                           teller_genommen = true;
                       }
                   }


                   if (teller_genommen == false)
                   {
                       personal_mode[chr] = (int)BEDIENUNG_MODE.IDLE_INIT;
                   }
                   else
                   {
                       personal_mode[chr] = (int)BEDIENUNG_MODE.HUHN_WARTEND;
                       personal_yrot[chr] = 0;
                        // Animation 10 is the one restarted throughout HUHN_WARTEND and
                        // CHARACTER_SELECTED_HUHN, so it is tied to holding a plate.
                        personal_start_animation(chr, 10);
                   }
               }
               if (personal_zielort[chr] == CharacterCreatePathIndoor.waypoint_biertheke)//theke is leer
               {
                   bool bier_genommen = false;

                   // The beer pickup mirrors the plate pickup: the first filled beer slot is
                   // cleared and the waiter moves to BIER_WARTEND with animation 9.
                   for (int i = 0; i < 5 && bier_genommen == false; i++)
                   {
                       if (theke_bier_status[i] == true)
                       {
                           theke_bier_status[i] = false;
                           bier_genommen = true;
                       }
                   }


                   if (bier_genommen == false)
                   {
                       personal_mode[chr] = (int)BEDIENUNG_MODE.IDLE_INIT;
                   }
                   else
                   {
                       personal_mode[chr] = (int)BEDIENUNG_MODE.BIER_WARTEND;
                       personal_yrot[chr] = 0;
                       personal_start_animation(chr, 9);
                   }
               }

           }

       }
       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.BIER_WARTEND)
       {
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 9);

           // While holding beer, counter1 and the visitor claim are reset on every call, so a
           // waiting waiter never blocks a visitor for other staff.
           personal_counter1[chr] = 0;
           personal_ziel_gast[chr] = -1;
           personal_pausenzeit[chr] -= Time.deltaTime * 1;

           // No guest is chosen before the pause set at pickup has run out.
           if (personal_pausenzeit[chr] <= 0)
           {
               if (besucher_wollen_bier > 0)
               {
                   //gucken wer angepisst ist
                   bool wird_bedient = false;

                   // The first pass serves a beer order (order code 1) from a seated visitor who
                   // is in INDOOR_SITZEN_WARTEN and whose besucher_counter1 is still below
                   // ZEIT_BIS_UNGEDULDIG_WERDEN. The second pass, below, takes any seated visitor
                   // with that order.
                   for (int i = 0; i < number_besucher && wird_bedient == false; i++)
                   {
                       if (besucher_sitzt[i] == true && besucher_bestellt[i] == 1 &&
                                   besucher_mode[i] == (int)BESUCHER_MODE.INDOOR_SITZEN_WARTEN && besucher_counter1[i] < ZEIT_BIS_UNGEDULDIG_WERDEN)
                       {
                           // erstmal gucken, ob der gast nicht vielleicht schon von einem anderen bedient wird
                           bool bedient = false;

                           // A visitor counts as taken if any other active staff member has it as
                           // personal_ziel_gast. Guards set the same field, so this includes a
                           // guard currently chasing that visitor.
                           for (int other = 0; other < MAX_GESAMTPERSONAL; other++)
                           {
                               if (other != chr && personal_status[other] == true)
                               {
                                   if (personal_ziel_gast[other] == i)
                                   {
                                       bedient = true;
                                   }
                               }
                           }

                           if (bedient == false)
                           {

                               // The walk target is looked up in sitz_to_table_pos by the
                               // visitor's seat, given as an offset from waypoint_first_seat, and
                               // then shifted by 8.
                               personal_zielort[chr] = sitz_to_table_pos[besucher_zielort[i] - CharacterCreatePathIndoor.waypoint_first_seat] + 8;

                               personal_create_path(chr);
                               personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN_BIER;
                               personal_size[chr] = 1.0f;
                               // The claim is written in the same call as the dispatch, so any
                               // other staff member updated later in this frame already skips this
                               // visitor.
                               personal_ziel_gast[chr] = i;

                               wird_bedient = true;

                           }



                       }

                   }

                   // The fallback pass ignores the visitor's mode and patience, so any seated
                   // visitor with a beer order who is not claimed can be chosen.
                   if (wird_bedient == false)
                   {
                       //die besucher die nicht angepisst sind

                       for (int i = 0; i < number_besucher && wird_bedient == false; i++)
                       {
                           if (besucher_sitzt[i] == true && besucher_bestellt[i] == 1)
                           {
                               // erstmal gucken, ob der gast nicht vielleicht schon von einem anderen bedient wird
                               bool bedient = false;

                               for (int other = 0; other < MAX_GESAMTPERSONAL; other++)
                               {
                                   if (other != chr && personal_status[other] == true)
                                   {
                                       if (personal_ziel_gast[other] == i)
                                       {
                                           bedient = true;
                                       }
                                   }
                               }

                               if (bedient == false)
                               {

                                   personal_zielort[chr] = sitz_to_table_pos[besucher_zielort[i] - CharacterCreatePathIndoor.waypoint_first_seat] + 8;

                                   personal_create_path(chr);
                                   personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN_BIER;
                                   personal_size[chr] = 1.0f;
                                   personal_ziel_gast[chr] = i;

                                   wird_bedient = true;

                               }
                           }
                       }
                   }
               }
               else
               {
                   // With no beer demand, a fresh pause is rolled with the same Gut and Mittel
                   // chances as in IDLE_INIT. Then the waiter looks for other work.
                   setPausenzeit(chr);

                   if (game.vars.bedienungTyp == Game.PersonalTyp.Gut)
                   {
                       if (UnityEngine.Random.Range(0, 10) > 3)
                       {
                           personal_pausenzeit[chr] = 0;
                       }
                   }
                   else if (game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
                   {
                       if (UnityEngine.Random.Range(0, 10) > 7)
                       {
                           personal_pausenzeit[chr] = 0;
                       }
                   }

                   //andere arbeit suchen
                    bool arbeit_ausgeführt = false;

                    if (arbeit_ausgeführt == false)
                    {
                        // Counts empty beer slots. With none, the waiter simply keeps holding the
                        // beer and tries again after the new pause.
                        int anzahl_freie_biertheke = 0;

                        for (int i = 0; i < 5; i++)
                        {
                            if (theke_bier_status[i] == false)
                                anzahl_freie_biertheke++;
                        }

                       
                        
                        if (anzahl_freie_biertheke != 0)
                        {
                            arbeit_ausgeführt = false;

                            // If an active counter worker is in BIER_ZAPFEN or BIER_ABSTELLEN,
                            // that worker may be about to fill a slot, so one free slot is not
                            // enough.
                            for (int i = 0; i < MAX_GESAMTPERSONAL; i++)
                            {
                                if ((personal_type[i] == (int)PERSONAL_TYPE.THEKE) && (personal_status[i] == true))
                                {

                                        if (personal_mode[i] == (int)THEKE_MODE.BIER_ZAPFEN || personal_mode[i] == (int)THEKE_MODE.BIER_ABSTELLEN)
                                        {
                                            arbeit_ausgeführt = true;
                                        }
                                }
                            }

                            if (arbeit_ausgeführt == true)
                            {
                                // With a beer worker busy, at least 2 free slots are needed;
                                // otherwise 1 is enough. For example, 1 free slot with a worker in
                                // BIER_ZAPFEN fails, while the same slot with no busy worker
                                // passes.
                                if (anzahl_freie_biertheke >= 2)
                                {
                                    arbeit_ausgeführt = true;
                                }
                                else
                                    arbeit_ausgeführt = false;
                            }

                            else
                            {
                                if (anzahl_freie_biertheke >= 1)
                                {
                                    arbeit_ausgeführt = true;
                                }
                                else
                                    arbeit_ausgeführt = false;
                            }

                            if (arbeit_ausgeführt == true)
                            {

                                // The switch to chicken happens only while some guest wants
                                // chicken. If not, the waiter keeps the beer and waits out the new
                                // pause.
                                if (besucher_wollen_huhn > 0)
                                {
                                    arbeit_ausgeführt = false;

                                    // This puts the beer back on one free beer spot, then sends
                                    // the waiter to the chicken counter.
                                    for (int i = 0; i < 5; i++)
                                    {
                                        if (theke_bier_status[i] == false)
                                        {
                                            theke_bier_status[i] = true;
                                            arbeit_ausgeführt = true;
                                            break;
                                        }
                                    }

                                    // Same counter dispatch as in IDLE. The LAUFEN branch then
                                    // takes a plate on arrival and moves on to HUHN_WARTEND.
                                    personal_zielort[chr] = CharacterCreatePathIndoor.waypoint_huhntheke;
                                    personal_create_path(chr);
                                    personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN;
                                    personal_size[chr] = 1.0f;
                                    personal_stop_animation(chr);
                                    personal_start_animation(chr, 0);
                                }
                            }
                            else if (besucher_wollen_huhn > 0)
                            {

                                        // Reached when the free-slot test failed and chicken is
                                        // wanted. The waiter walks to the chicken counter without
                                        // changing any beer slot.
                                        personal_zielort[chr] = CharacterCreatePathIndoor.waypoint_huhntheke;
                                        personal_create_path(chr);
                                        personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN;
                                        personal_size[chr] = 1.0f;
                                        personal_stop_animation(chr);
                                        personal_start_animation(chr, 0);
                                }
                        }
                    }
               }
           }
       }

       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED_BIER)
       {

           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 9);

           // Same half-second size pulse as CHARACTER_SELECTED, while holding animation 9, which
           // is the beer-holding pose.
           personal_size[chr] = 1 + Mathf.Abs(Mathf.Sin(2 * Mathf.PI * (personal_counter1[chr] + 1) * (personal_counter1[chr] + 1)) * (1 - personal_counter1[chr]));
           personal_counter1[chr] += Time.deltaTime * 2.0f;

           if (personal_counter1[chr] >= 1.0f)
           {
               personal_counter1[chr] = 1.0f;


           }
       }

       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.HUHN_WARTEND)
       {
           //animation
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 10);

           // Mirrors BIER_WARTEND for plates: the claim is cleared on every call and the pause is
           // counted down before a chicken guest is chosen.
           personal_counter1[chr] = 0;
           personal_ziel_gast[chr] = -1;
           personal_pausenzeit[chr] -= Time.deltaTime * 1;

           if (personal_pausenzeit[chr] <= 0)
           {
               if (besucher_wollen_huhn > 0)
               {
                   //gucken wer angepisst ist
                   bool wird_bedient = false;

                   for (int i = 0; i < number_besucher && wird_bedient == false; i++)
                   {
                       // A chicken order is order code 2 here. As with beer, the first pass
                       // prefers visitors still waiting in their seat and below the patience
                       // limit.
                       if (besucher_sitzt[i] == true && besucher_bestellt[i] == 2 &&
                               besucher_mode[i] == (int)BESUCHER_MODE.INDOOR_SITZEN_WARTEN && besucher_counter1[i] < ZEIT_BIS_UNGEDULDIG_WERDEN)
                       {
                           // erstmal gucken, ob der gast nicht vielleicht schon von einem anderen bedient wird
                           bool bedient = false;

                           for (int other = 0; other < MAX_GESAMTPERSONAL; other++)
                           {
                               if (other != chr && personal_status[other] == true)
                               {
                                   if (personal_ziel_gast[other] == i)
                                   {
                                       bedient = true;
                                   }
                               }
                           }

                           if (bedient == false)
                           {

                               // Same table lookup as for beer. The mode becomes LAUFEN_HUHN,
                               // which is what leads to HUHN_SERVIEREN on arrival.
                               personal_zielort[chr] = sitz_to_table_pos[besucher_zielort[i] - CharacterCreatePathIndoor.waypoint_first_seat] + 8;

                               personal_create_path(chr);
                               personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN_HUHN;
                               personal_size[chr] = 1.0f;
                               personal_ziel_gast[chr] = i;

                               wird_bedient = true;

                           }



                       }

                   }

                   if (wird_bedient == false)
                   {
                       //die besucher die nicht angepisst sind

                       for (int i = 0; i < number_besucher && wird_bedient == false; i++)
                       {
                           // The fallback pass takes any seated, unclaimed visitor with order code
                           // 2, whatever that visitor's mode or patience.
                           if (besucher_sitzt[i] == true && besucher_bestellt[i] == 2)
                           {
                               // erstmal gucken, ob der gast nicht vielleicht schon von einem anderen bedient wird
                               bool bedient = false;

                               for (int other = 0; other < MAX_GESAMTPERSONAL; other++)
                               {
                                   if (other != chr && personal_status[other] == true)
                                   {
                                       if (personal_ziel_gast[other] == i)
                                       {
                                           bedient = true;
                                       }
                                   }
                               }

                               if (bedient == false)
                               {

                                   personal_zielort[chr] = sitz_to_table_pos[besucher_zielort[i] - CharacterCreatePathIndoor.waypoint_first_seat] + 8;

                                   personal_create_path(chr);
                                   personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN_HUHN;
                                   personal_size[chr] = 1.0f;
                                   personal_ziel_gast[chr] = i;

                                   wird_bedient = true;


                               }
                           }
                       }
                   }
               }
               else
               {
                   // No chicken demand: roll a new pause with the same type-based chances, then
                   // check whether the plate can go back.
                   setPausenzeit(chr);

                   if (game.vars.bedienungTyp == Game.PersonalTyp.Gut)
                   {
                       if (UnityEngine.Random.Range(0, 10) > 3)
                       {
                           personal_pausenzeit[chr] = 0;
                       }
                   }
                   else if (game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
                   {
                       if (UnityEngine.Random.Range(0, 10) > 7)
                       {
                           personal_pausenzeit[chr] = 0;
                       }
                   }


                   bool arbeit_ausgeführt = false;

                   //andere arbeit suchen

                   if (arbeit_ausgeführt == false)
                   {
                       int anzahl_freie_teller = 0;

                       // Counts empty plate slots. If there are none, nothing below runs and the
                       // waiter keeps the plate.
                       for (int i = 0; i < 5; i++)
                       {
                           if (theke_teller_status[i] == false)
                               anzahl_freie_teller++;
                       }



                       if (anzahl_freie_teller != 0)
                       {
                           arbeit_ausgeführt = false;

                           for (int i = 0; i < MAX_GESAMTPERSONAL; i++)
                           {
                               if ((personal_type[i] == (int)PERSONAL_TYPE.THEKE) && (personal_status[i] == true))
                               {

                                   // An active counter worker in HUHN_ABSTELLEN or
                                   // HUHN_FERTIG_MACHEN raises the requirement to 2 free plate
                                   // slots, as on the beer side.
                                   if (personal_mode[i] == (int)THEKE_MODE.HUHN_ABSTELLEN || personal_mode[i] == (int)THEKE_MODE.HUHN_FERTIG_MACHEN)
                                   {
                                       arbeit_ausgeführt = true;
                                   }
                               }
                           }

                           if (arbeit_ausgeführt == true)
                           {
                               if (anzahl_freie_teller >= 2)
                               {
                                   arbeit_ausgeführt = true;
                               }
                               else
                                   arbeit_ausgeführt = false;
                           }

                           else
                           {
                               if (anzahl_freie_teller >= 1)
                               {
                                   arbeit_ausgeführt = true;
                               }
                               else
                                   arbeit_ausgeführt = false;
                           }

                           if (arbeit_ausgeführt == true)
                           {

                               // With room and beer demand, the plate goes back into the first
                               // free plate slot and the waiter heads for the beer counter.
                               if (besucher_wollen_bier > 0)
                               {
                                   arbeit_ausgeführt = false;

                                   // This puts the plate back on one free plate spot, then sends
                                   // the waiter to the beer counter.
                                   for (int i = 0; i < 5; i++)
                                   {
                                       if (theke_teller_status[i] == false)
                                       {
                                           theke_teller_status[i] = true;
                                           arbeit_ausgeführt = true;
                                           break;
                                       }
                                   }

                                   personal_zielort[chr] = CharacterCreatePathIndoor.waypoint_biertheke;
                                   personal_create_path(chr);
                                   personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN;
                                   personal_size[chr] = 1.0f;
                                   personal_stop_animation(chr);
                                   personal_start_animation(chr, 0);
                               }
                           }
                           else if (besucher_wollen_bier > 0)
                           {

                               // The room test failed but beer is wanted. The waiter walks to the
                               // beer counter without changing any plate slot.
                               personal_zielort[chr] = CharacterCreatePathIndoor.waypoint_biertheke;
                               personal_create_path(chr);
                               personal_mode[chr] = (int)BEDIENUNG_MODE.LAUFEN;
                               personal_size[chr] = 1.0f;
                               personal_stop_animation(chr);
                               personal_start_animation(chr, 0);
                           }
                       }
                   }
               }
           }
       }

       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED_HUHN)
       {
           // Same selection pulse as the other selected modes, while keeping animation 10 running.
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 10);

           personal_size[chr] = 1 + Mathf.Abs(Mathf.Sin(2 * Mathf.PI * (personal_counter1[chr] + 1) * (personal_counter1[chr] + 1)) * (1 - personal_counter1[chr]));
           personal_counter1[chr] += Time.deltaTime * 2.0f;

           if (personal_counter1[chr] >= 1.0f)
           {
               personal_counter1[chr] = 1.0f;


           }
       }
       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.LAUFEN_BIER)
       {
           // Animation 1 is restarted throughout the walk to a beer guest.
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 1);


           if (personal_move_to_destination(chr) == true)
           {
               personal_stop_animation(chr);

               // The facing on arrival depends only on whether the target waypoint is even or odd.
               // For example, waypoint 12 gives yrot 90 and 13 gives 270.
               if ((personal_zielort[chr] & 1) == 0)
               {
                   personal_yrot[chr] = 90;
               }
               else
               {
                   personal_yrot[chr] = 270;
               }

               // If the visitor stood up during the walk, the waiter goes back to BIER_WARTEND
               // still holding the beer. The pause was already at or below zero when the waiter
               // was dispatched, so a new guest search runs on the next call.
               if (besucher_sitzt[personal_ziel_gast[chr]] == true)
               {
                   game.PlaySfx(game.sfxCharacterServieren);
                   personal_start_animation(chr, 7);
                   personal_mode[chr] = (int)BEDIENUNG_MODE.BIER_SERVIEREN;
                   // Setting the visitor to BEKOMMT_BESTELLUNG here, while the serving animation
                   // plays, changes the mode the first guest pass looks for.
                   besucher_mode[personal_ziel_gast[chr]] = (int)BESUCHER_MODE.BEKOMMT_BESTELLUNG;
               }
               else
               {
                   personal_mode[chr] = (int)BEDIENUNG_MODE.BIER_WARTEND;
               }
           }
       }

       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.LAUFEN_HUHN)
       {

           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 2);

           if (personal_move_to_destination(chr) == true)
           {
               personal_stop_animation(chr);
               // Same parity rule for facing as in LAUFEN_BIER, applied to the chicken target.
               if ((personal_zielort[chr] & 1) == 0)
               {
                   personal_yrot[chr] = 90;
               }
               else
               {
                   personal_yrot[chr] = 270;
               }

               // A visitor who left during the walk sends the waiter back to HUHN_WARTEND, where
               // the guest search runs again at once because the pause is still at or below zero.
               if (besucher_sitzt[personal_ziel_gast[chr]] == true)
               {
                   game.PlaySfx(game.sfxCharacterServieren);
                   personal_start_animation(chr, 8);
                   personal_mode[chr] = (int)BEDIENUNG_MODE.HUHN_SERVIEREN;
                   besucher_mode[personal_ziel_gast[chr]] = (int)BESUCHER_MODE.BEKOMMT_BESTELLUNG; //huhn holen
               }
               else
               {
                   personal_mode[chr] = (int)BEDIENUNG_MODE.HUHN_WARTEND;
               }
           }
       }

       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.BIER_SERVIEREN)
       {
           // If the visitor stops sitting before the animation ends, the waiter falls back to
           // BIER_WARTEND instead of finishing the serve.
           if (besucher_sitzt[personal_ziel_gast[chr]] == true)
           {
               if (personal_anim[chr] == -1)
               {

                   personal_mode[chr] = (int)BEDIENUNG_MODE.IDLE_INIT;

                   // When the animation ends, the visitor is checked again. If the order is still
                   // 1, the beer is paid for, handed over and drunk. Any other order value sends
                   // the visitor to BESUCHER_ZIEHT_AB. In both cases the waiter returns to
                   // IDLE_INIT.
                   if (besucher_bestellt[personal_ziel_gast[chr]] == 1)
                   {
                       game.PlaySfx(game.sfxCharacterKassieren);
                       game.GibBierAnBesucher();
                       besucher_mode[personal_ziel_gast[chr]] = (int)BESUCHER_MODE.TRINKT_BIER;
                       besucher_start_animation(personal_ziel_gast[chr], 10);
                   }
                   else
                   {
                       besucher_mode[personal_ziel_gast[chr]] = (int)BESUCHER_MODE.BESUCHER_ZIEHT_AB;
                   }
               }
           }
           else
           {
               personal_mode[chr] = (int)BEDIENUNG_MODE.BIER_WARTEND;
           }
       }
       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.HUHN_SERVIEREN)
       {
           if (besucher_sitzt[personal_ziel_gast[chr]] == true)
           {
               if (personal_anim[chr] == -1)
               {
                   personal_mode[chr] = (int)BEDIENUNG_MODE.IDLE_INIT;

                   // For chicken the check is on order code 2. On a match, the sale goes through
                   // GibHendlAnBesucher and the visitor starts eating with animation 11.
                   if (besucher_bestellt[personal_ziel_gast[chr]] == 2)
                   {
                       game.PlaySfx(game.sfxCharacterKassieren);
                       game.GibHendlAnBesucher();
                       besucher_mode[personal_ziel_gast[chr]] = (int)BESUCHER_MODE.ISST_HUHN;
                       besucher_start_animation(personal_ziel_gast[chr], 11);
                   }
                   else
                   {
                       besucher_mode[personal_ziel_gast[chr]] = (int)BESUCHER_MODE.BESUCHER_ZIEHT_AB;
                   }
               }
           }
           else
           {
               // The visitor left mid-serve: the waiter goes back to HUHN_WARTEND, still counted
               // as holding a plate.
               personal_mode[chr] = (int)BEDIENUNG_MODE.HUHN_WARTEND;
           }
       }

       else if (personal_mode[chr] == (int)BEDIENUNG_MODE.KOMMT_VOM_KLO)
       {
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 0);

           // Moves the waiter along +x at 3 units per second until x reaches −19. For example,
           // starting from −25 takes 2 seconds.
           personal_xpos[chr] += 3*Time.deltaTime;

           if (personal_xpos[chr] >= -19)
           {
               personal_stop_animation(chr);
               personal_mode[chr] = (int)BEDIENUNG_MODE.IDLE_INIT;
           }
       }






   }

   /// <summary>
   /// Security state machine. An idle guard waits out a pause, then claims the first rioting
   /// visitor not already targeted by other active staff. The guard walks to that visitor and
   /// strikes a number of times set by securityTyp. The hit visitor is then switched to leaving,
   /// and anzahl_vandalen is decremented.
   /// </summary>
   private void motion_controller_personal_security_main(int chr)
   {
       if (personal_mode[chr] == (int)SECURITY_MODE.IDLE_INIT)
       {
           // stehenbleiben
		   int rand = UnityEngine.Random.Range(0,3);
		    // rand is 0..2 and picks one of idle animations 1, 3 or 4.
		    if(rand == 0){
				personal_start_animation(chr, 1);
			}
			else if(rand == 1){
				personal_start_animation(chr, 3);
			}
			else{
				personal_start_animation(chr, 4);
			}
           personal_counter1[chr] = 0;
           personal_mode[chr] = (int)SECURITY_MODE.IDLE;
           // Clearing personal_ziel_gast ends any claim left over from a finished or abandoned
           // fight.
           personal_ziel_gast[chr] = -1;

            if (personal_pausenzeit[chr] <= 0)
                setPausenzeit(chr);
       }

       else if (personal_mode[chr] == (int)SECURITY_MODE.IDLE)
       {
		   //Guard
           if (personal_anim[chr] == -1)
               personal_mode[chr] = (int)SECURITY_MODE.IDLE_INIT;

           // The pause keeps counting below zero while there are no vandals, so the guard reacts
           // on the first call in which anzahl_vandalen is above zero.
           personal_pausenzeit[chr] -= Time.deltaTime * 1;

           // The scan runs only when the pause has expired and the counter reports at least one
           // vandal. The visitor's mode alone decides who counts as a rioter.
           if (personal_pausenzeit[chr] <= 0 && anzahl_vandalen > 0)
           {
               bool vandale_gefunden = false;

               for (int i = 0; i < number_besucher && vandale_gefunden == false; i++)
               {
                   if (besucher_mode[i] == (int)BESUCHER_MODE.INDOOR_RANDALIEREN)
                   {
                       //erstmal gucken, ob der vandale nicht vielleicht schon von einem anderen anbgegriffen wird
                       bool hat_schon_ein_anderer = false;

                       // Any active staff member whose personal_ziel_gast equals i blocks this
                       // rioter, so two guards do not chase the same visitor.
                       for (int other = 0; other < MAX_GESAMTPERSONAL; other++)
                       {
                           if (other != chr && personal_status[other] == true)
                           {
                               if (personal_ziel_gast[other] == i)
                               {
                                   hat_schon_ein_anderer = true;
                               }
                           }
                       }

                       if (hat_schon_ein_anderer == false)
                       {
                           // The target is stored twice. personal_int_buffer drives this guard's
                           // chase and fight, and personal_ziel_gast is the claim other staff
                           // check.
                           personal_int_buffer[chr] = i;
                           personal_ziel_gast[chr] = i;

                           // The destination is read from the visitor's block of 512 entries in
                           // character_pathtrees, one entry past that visitor's current path
                           // index.
                           personal_zielort[chr] = CharacterCreatePathIndoor.character_pathtrees[i * 512 + besucher_path_index[i]+1];

                           personal_create_path(chr);
                           personal_mode[chr] = (int)SECURITY_MODE.GOTO_RANDALIERER;
                           personal_size[chr] = 1.0f;
                           // anim
                           personal_stop_animation(chr);
                           personal_start_animation(chr, 0);

                           vandale_gefunden = true;
                       }                     

                   }

               }



           }
       }
       else if (personal_mode[chr] == (int)SECURITY_MODE.CHARACTER_SELECTED)
       {
           //nach menschen gucken
           personal_size[chr] = 1 + Mathf.Abs(Mathf.Sin(2 * Mathf.PI * (personal_counter1[chr] + 1) * (personal_counter1[chr] + 1)) * (1 - personal_counter1[chr]));
           personal_counter1[chr] += Time.deltaTime * 2.0f;

           if (personal_counter1[chr] >= 1.0f)
           {
               personal_counter1[chr] = 1.0f;


           }
       }
       else if (personal_mode[chr] == (int)SECURITY_MODE.GOTO_RANDALIERER)
       {

           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 0);


           // personal_move_to_destination_character is given the visitor index, so arrival is
           // checked against that visitor.
           if (personal_move_to_destination_character(chr,personal_int_buffer[chr]) == true)
           {
               // The first strike starts on arrival, with counter1 at 0 for counting strikes.
               personal_start_animation(chr, 5);
               personal_counter1[chr] = 0;
               personal_mode[chr] = (int)SECURITY_MODE.RANDALIERER_VERPRUEGELN;
			   game.PlaySfx(game.sfxCharacterSchlagen);
           }


       }

       else if (personal_mode[chr] == (int)SECURITY_MODE.RANDALIERER_VERPRUEGELN)
       {
           // The target comes from personal_int_buffer, set when the rioter was claimed.
           int besucher_angriff_ziel = personal_int_buffer[chr];

           //gucken ob besucher immer nöch da ist
           if (besucher_mode[besucher_angriff_ziel] != (int)BESUCHER_MODE.INDOOR_RANDALIEREN)
           {
               // If the visitor stopped rioting for any reason, the guard stops and goes back to
               // IDLE_INIT, which also clears the claim.
               personal_mode[chr] = (int)SECURITY_MODE.IDLE_INIT;
               personal_stop_animation(chr);
           }
           else
           {
               if (personal_anim[chr] == -1)
               {

                   // One strike is counted each time the strike animation ends.
                   personal_counter1[chr] += 1;

                   float number_personal_schläge = 3;

                   if (game.vars.securityTyp == Game.PersonalTyp.Gut)
                   {
                       number_personal_schläge = 1;
                   }
                   else if (game.vars.securityTyp == Game.PersonalTyp.Mittel)
                   {
                       number_personal_schläge = 2;
                   }

                   // Gut needs 1 counted strike, Mittel 2 and any other type 3, and each strike is
                   // one full animation 5. With Mittel, the first strike ends with a count of 1,
                   // which is below 2, so a second strike with sound starts. When that one ends
                   // the count is 2 and the fight is over.
                   if (personal_counter1[chr] >= number_personal_schläge)
                   {
                       personal_mode[chr] = (int)SECURITY_MODE.IDLE_INIT;
                       besucher_mode[besucher_angriff_ziel] = (int)BESUCHER_MODE.INDOOR_ZELT_VERLASSEN; // das ist nur für wenn der angreifende besucher irgendwo hin geht und dann wieder der normale besucher wird

                       // The beaten visitor's besucher_stimmung goes up by 5 as it is sent off.
                       besucher_stimmung[besucher_angriff_ziel] += 5;

                       //vorbereitungen für den animations restart ^^
                       besucher_anim[besucher_angriff_ziel] = -1; // status nu am start animieren

                       // The visitor's icon, if it has one, gets icon_mode 2 and is unlinked from
                       // the visitor by setting its id to −1.
                       if (besucher_icon_id[besucher_angriff_ziel] != -1)
                       {
                           icon_mode[besucher_icon_id[besucher_angriff_ziel]] = 2; //beobachten
                           besucher_icon_id[besucher_angriff_ziel] = -1;
                       }

                       // One vandal fewer. When this reaches 0, idle guards stop scanning
                       // visitors.
                       anzahl_vandalen -= 1;
                   }
                   else
                   {
                       game.PlaySfx(game.sfxCharacterSchlagen);
                       personal_start_animation(chr, 5);
                   }
               }
           }


       }

       else if (personal_mode[chr] == (int)SECURITY_MODE.GOTO_BASE_POS)
       {
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 0);

           // On arrival the guard goes idle facing yrot 90, with counter1 reset.
           if (personal_move_to_destination(chr) == true)
           {
               personal_mode[chr] = (int)SECURITY_MODE.IDLE_INIT;
               personal_counter1[chr] = 0;
                personal_yrot[chr] = 90;
           }

       }

       else if (personal_mode[chr] == (int)SECURITY_MODE.KOMMT_VOM_KLO)
       {
           if (personal_anim[chr] == -1)
               personal_start_animation(chr, 0);

           // Same walk as the waiter's return: +x at 3 units per second, then IDLE_INIT once x is
           // −19 or more.
           personal_xpos[chr] += 3 * Time.deltaTime;

           if (personal_xpos[chr] >= -19)
           {
               personal_stop_animation(chr);
               personal_mode[chr] = (int)SECURITY_MODE.IDLE_INIT;
           }

       }


   }
}
