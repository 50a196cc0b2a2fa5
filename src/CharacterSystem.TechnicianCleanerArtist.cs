/*
 * Drives three kinds of staff as per-character state machines and turns player clicks into orders
 * for them. The technician, cleaner and performer controllers each read personal_mode[chr], do one
 * step of work scaled by Time.deltaTime and may switch to the next mode; a finished animation
 * shows up as personal_anim[chr] == -1. Technicians claim jobs through the event_fix_active_*
 * flags, while cleaners claim jobs through kotzfuetzen_zustaendige_putzfrau and personal_ziel_ort.
 * SelectPersonalCharacter must succeed first: it stores character_selected_by_player, which
 * StartCharacterAction then uses to send that character to a clicked target, clearing it on
 * success.
 */
using UnityEngine;
using ObjectType = CharacterSystemObjectDefine.ObjectType;

public partial class CharacterSystem : MonoBehaviour {

	/////////////////////
	
	
	private void motion_controller_personal_techniker_main(int chr)
	{
		// Start of every idle cycle: returning here rolls a new idle animation but keeps whatever
		// break time is left.
		if(personal_mode[chr] == (int)TECHNIKER_MODE.IDLE_INIT)
		{
			
			// Range(0,4) on ints yields 0..3, so idle animations 2 to 5 are used.
			int rand = UnityEngine.Random.Range(0,4);
			
			
			personal_start_animation(chr, rand+2);
			
			personal_counter1[chr]=0;
			personal_mode[chr]=(int)TECHNIKER_MODE.IDLE;
			
			// A new break is drawn only when the old one has run out, so the IDLE to IDLE_INIT hop
			// at the end of each idle animation does not reset the countdown.
			if(personal_pausenzeit[chr]<=0)
			{
				setPausenzeit(chr);
			}
			
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.IDLE)
		{
			
			// When the idle animation ends, the next call starts a new one; the countdown below
			// still runs in this call.
			if(personal_anim[chr] == -1)
			{
				personal_mode[chr] = (int)TECHNIKER_MODE.IDLE_INIT;
			}
			
			//pausenzeit runter zählen
			personal_pausenzeit[chr] -= Time.deltaTime * 1f;
			
			// When the break is over, at most one job is taken, in the order grill, WC, power cut,
			// sound system, tap. A job is free only while its event flag is set and its
			// event_fix_active flag is clear. Setting that flag claims the job, so other
			// technicians skip it.
			if(personal_pausenzeit[chr] <= 0)
			{
				//entweder "loop" beenden oder weglaufen
				
				
				if(event_grill==true && event_fix_active_grill == false)
				{
					//mach grill an
					personal_zielort[chr] = 5;
					personal_create_path(chr);
					personal_mode[chr]=(int)TECHNIKER_MODE.GOTO_HAEHNCHENGRILL;
					personal_size[chr]=1f;
					personal_stop_animation(chr);
					
					event_fix_active_grill=true;
				}
				else if(event_wc==true && event_fix_active_wc == false)
				{
					//geh aufs wc
					personal_zielort[chr] = CharacterCreatePathIndoor.waypoint_wc;
					personal_create_path(chr);
					personal_mode[chr]=(int)TECHNIKER_MODE.GOTO_WC_TUERE;
					personal_size[chr]=1f;
					personal_stop_animation(chr);
					
					event_fix_active_wc=true;
				}
				else if(event_stromausfall==true && event_fix_active_stromausfall == false)
				{
					//geh zum stromausfall
					personal_zielort[chr] = 7;
					personal_create_path(chr);
					personal_mode[chr]=(int)TECHNIKER_MODE.GOTO_STROMKASTEN;
					personal_size[chr]=1f;
					personal_stop_animation(chr);
					
					event_fix_active_stromausfall=true;
				}
				else if(event_soundsystem==true && event_fix_active_soundsystem == false)
				{
					//geh zum soundsystem
					personal_zielort[chr] = 7;
					personal_create_path(chr);
					personal_mode[chr]=(int)TECHNIKER_MODE.GOTO_MUSIKANLAGE;
					personal_size[chr]=1f;
					personal_stop_animation(chr);
					
					event_fix_active_soundsystem=true;
				}
				else if(event_zapfanlage==true && event_fix_active_zapfanlage == false)
				{
					//geh zur zapfanlage
					personal_zielort[chr] = 6;
					personal_create_path(chr);
					personal_mode[chr]=(int)TECHNIKER_MODE.GOTO_ZAPFANLAGE;
					personal_size[chr]=1f;
					personal_stop_animation(chr);
					
					event_fix_active_zapfanlage=true;
				}
				else 
				{
					// With no open job, a fresh break is drawn and the technician keeps idling.
					setPausenzeit(chr);
				}
			}
			
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.CHARACTER_SELECTED)
		{
			// Selection pulse: size = 1 + |sin(2π(c+1)²)·(1−c)|, where c rises by 2 per second.
			// For c = 0.25 the argument is 2π·1.5625, the sine is about −0.38, and times 0.75 that
			// gives a size of about 1.29. At c = 1 the factor (1−c) is zero, so the size rests at
			// 1 after half a second.
			personal_size[chr]=1f + Mathf.Abs(Mathf.Sin(2f*Mathf.PI*(personal_counter1[chr]+1)*(personal_counter1[chr]+1))*(1-personal_counter1[chr]));//counter1 geht bis 1
			personal_counter1[chr]+=Time.deltaTime*2f;
			
			// Clamping keeps (1−c) at zero; above 1 it would turn negative and the absolute value
			// would restart the bounce.
			if(personal_counter1[chr]>=1)
			{
				personal_counter1[chr]=1;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.REPARIEREN_ZAPFANLAGE)
		{
			// One cycle of repair animation 6 has just finished.
			if(personal_anim[chr] == -1)
			{
				personal_counter1[chr]+=1;
				
				float fertig_ab=4;
				if(game.vars.technikerTyp==Game.PersonalTyp.Gut)
				{
					fertig_ab=2;
				}
				else if(game.vars.technikerTyp==Game.PersonalTyp.Mittel)
				{
					fertig_ab=3;
				}
				
				// counter1 is raised twice per finished animation, so the repair loop ends after
				// fertig_ab/2 cycles: 1 cycle for Gut, 2 for Mittel (3 >= 3) and 2 for the default (4 >=
				// 4).
				personal_counter1[chr]+=1;
				if(personal_counter1[chr]>=fertig_ab)
				{
					// Clearing both flags ends the tap event and lets a later tap event be claimed
					// again.
					event_fix_active_zapfanlage=false;
					event_zapfanlage=false;
					
					//gehe aufs wc
					
					personal_mode[chr]=(int)TECHNIKER_MODE.GOTO_BASE_POS;
					// After a tap repair the technician walks to the WC waypoint in GOTO_BASE_POS
					// and starts idling on arrival.
					personal_zielort[chr]=CharacterCreatePathIndoor.waypoint_wc;
					personal_create_path(chr);
				}
				else
				{
					personal_start_animation(chr,6);
				}
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.REPARIEREN_HAEHNCHENGRILL)
		{
			if(personal_anim[chr] == -1)
			{
				// Same double count per finished cycle as the tap repair, so the grill takes 1
				// cycle for Gut and 2 otherwise.
				personal_counter1[chr]+=1;
				
				float fertig_ab=4;
				if(game.vars.technikerTyp==Game.PersonalTyp.Gut)
				{
					fertig_ab=2;
				}
				else if(game.vars.technikerTyp==Game.PersonalTyp.Mittel)
				{
					fertig_ab=3;
				}
				
				personal_counter1[chr]+=1;
				if(personal_counter1[chr]>=fertig_ab)
				{
					// The facing is reset, since the technician faced 180 degrees at the grill.
					personal_yrot[chr]=0;
					event_fix_active_grill=false;
					event_grill=false;
					
					//gehe aufs wc
					
					personal_mode[chr]=(int)TECHNIKER_MODE.GOTO_BASE_POS;
					personal_zielort[chr]=CharacterCreatePathIndoor.waypoint_wc;
					personal_create_path(chr);
				}
				else
				{
					personal_start_animation(chr,6);
				}
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.REPARIEREN_MUSIKANLAGE)
		{
			if(personal_anim[chr] == -1)
			{
				personal_counter1[chr]+=1;
				
				float fertig_ab=4;
				if(game.vars.technikerTyp==Game.PersonalTyp.Gut)
				{
					fertig_ab=2;
				}
				else if(game.vars.technikerTyp==Game.PersonalTyp.Mittel)
				{
					fertig_ab=3;
				}
				
				personal_counter1[chr]+=1;
				if(personal_counter1[chr]>=fertig_ab)
				{
					// Unlike tap and grill, the technician stays at the sound system and idles
					// there. Before that it turns by tent type: 270 degrees for type 0, 330
					// otherwise.
					if(spielerzelttyp==0)
					{personal_yrot[chr]=270;}
					else
					{personal_yrot[chr]=330;}//in den alten Zelten wertlos
					
					personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
					event_fix_active_soundsystem=false;
					event_soundsystem=false;
				}
				else
				{
					personal_start_animation(chr,6);
				}
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.REPARIEREN_STROMKASTEN)
		{
			if(personal_anim[chr] == -1)
			{
				personal_counter1[chr]+=1;
				
				float fertig_ab=4;
				if(game.vars.technikerTyp==Game.PersonalTyp.Gut)
				{
					fertig_ab=2;
				}
				else if(game.vars.technikerTyp==Game.PersonalTyp.Mittel)
				{
					fertig_ab=3;
				}
				
				personal_counter1[chr]+=1;
				if(personal_counter1[chr]>=fertig_ab)
				{
					// Same finish as the sound system repair: stay in place, turn by tent type and
					// clear the power-cut flags.
					if(spielerzelttyp==0)
					{personal_yrot[chr]=270;}
					else
					{personal_yrot[chr]=330;}//in den alten Zelten wertlos
					
					personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
					event_fix_active_stromausfall=false;
					event_stromausfall=false;
				}
				else
				{
					personal_start_animation(chr,6);
				}
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.REPARIEREN_WC_RAUSLAUFEN)
		{
			// The WC repair is scripted along x rather than by path. The technician walks out at 3
			// units per second until x reaches −33.
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			personal_xpos[chr]-=3 * Time.deltaTime;
			
			if(personal_xpos[chr]<=-33)
			{
				personal_stop_animation(chr);
				personal_counter1[chr]=0;
				// counter1 is reset so it can measure the waiting time in seconds.
				personal_mode[chr]=(int)TECHNIKER_MODE.REPARIEREN_WC_WARTEN;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.REPARIEREN_WC_WARTEN)
		{
			// In this mode counter1 adds seconds, not animation cycles.
			personal_counter1[chr]+=Time.deltaTime;
			
			// The waiting time depends on the technician grade: Gut 1 s, Mittel 2 s, anything else
			// 3 s.
			float fertig_ab=3;
			if(game.vars.technikerTyp==Game.PersonalTyp.Gut)
			{
				fertig_ab=1;
			}
			else if(game.vars.technikerTyp==Game.PersonalTyp.Mittel)
			{
				fertig_ab=2;
			}
			
			if(personal_counter1[chr]>=fertig_ab)
			{
				personal_start_animation(chr, 0);
				personal_yrot[chr] = 0;
				personal_mode[chr]=(int)TECHNIKER_MODE.REPARIEREN_WC_REINLAUFEN;
				// The WC event is cleared when the wait ends, before the walk back. A new WC event
				// can therefore be claimed while this technician is still returning.
				event_fix_active_wc=false;
				event_wc=false;
			}
			
			
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.REPARIEREN_WC_REINLAUFEN)
		{
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			// Walk back at 3 units per second until x reaches −19; from −33 that is 14 units,
			// about 4.7 seconds.
			personal_xpos[chr]+=3 * Time.deltaTime;
			
			if(personal_xpos[chr]>=-19)
			{
				personal_stop_animation(chr);
				personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.GOTO_ZAPFANLAGE)
		{
			// The claim is set again on every call. A technician sent here by StartCharacterAction
			// therefore also holds the tap event.
			event_fix_active_zapfanlage=true;
			
			// If the event has already ended, the trip is dropped, the claim is released and the
			// technician goes idle; the return skips the walking below.
			if(event_zapfanlage==false)
			{
				personal_stop_animation(chr);
				personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
				event_fix_active_zapfanlage=false;
				
				return;
			}
			
			// Walk animation 1 is restarted whenever the previous one ends.
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 1);
			}
			
			// The repair starts only when personal_move_to_destination reports arrival, with
			// counter1 set to 0 for counting cycles.
			if(personal_move_to_destination(chr) == true)
			{
				//zielort für die zapfanlage

				personal_yrot[chr] = 0;
				personal_start_animation(chr, 6);

				personal_counter1[chr] = 0;
				
				personal_mode[chr]=(int)TECHNIKER_MODE.REPARIEREN_ZAPFANLAGE;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.GOTO_HAEHNCHENGRILL) 
		{
			// Same claim, abort and arrival pattern as the tap trip; at the grill the technician
			// faces 180 degrees.
			event_fix_active_grill=true;
			
			if(event_grill==false)
			{
				personal_stop_animation(chr);
				personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
				event_fix_active_grill=false;
				
				return;
			}
			
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 1);
			}
			
			if(personal_move_to_destination(chr) == true)
			{
				personal_yrot[chr] = 180f;
				personal_start_animation(chr, 6);

				personal_counter1[chr] = 0;

				personal_mode[chr]=(int)TECHNIKER_MODE.REPARIEREN_HAEHNCHENGRILL;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.GOTO_MUSIKANLAGE) 
		{
			event_fix_active_soundsystem=true;
			
			if(event_soundsystem==false)
			{
				personal_stop_animation(chr);
				personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
				event_fix_active_soundsystem=false;
				
				return;
			}
			
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 1);
			}
			
			if(personal_move_to_destination(chr) == true)
			{
				
				
				// The facing at the sound system depends on the tent type: 45 degrees for type 0,
				// 130 otherwise.
				if(spielerzelttyp==0)
				{personal_yrot[chr] = 45f;}
				else
				{personal_yrot[chr] = 130f;}//in den alten Zelten wertlos
				
			
				personal_start_animation(chr, 6);

				personal_counter1[chr] = 0;

				personal_mode[chr]=(int)TECHNIKER_MODE.REPARIEREN_MUSIKANLAGE;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.GOTO_STROMKASTEN) 
		{
			// Same pattern for the power box, which shares waypoint 7 and the facings with the
			// sound system.
			event_fix_active_stromausfall=true;
			
			if(event_stromausfall==false)
			{
				personal_stop_animation(chr);
				personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
				event_fix_active_stromausfall=false;
				
				return;
			}
			
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 1);
			}
			
			if(personal_move_to_destination(chr) == true)
			{
				
				
				if(spielerzelttyp==0)
				{personal_yrot[chr] = 45f;}
				else
				{personal_yrot[chr] = 130f;}//in den alten Zelten wertlos
				
			
				personal_start_animation(chr, 6);

				personal_counter1[chr] = 0;

				personal_mode[chr]=(int)TECHNIKER_MODE.REPARIEREN_STROMKASTEN;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.GOTO_WC_TUERE) 
		{
			// The WC trip uses walk animation 0 instead of 1. On arrival it only turns to 180
			// degrees; the scripted walk-out happens in the next mode.
			event_fix_active_wc=true;
			
			if(event_wc==false)
			{
				personal_stop_animation(chr);
				personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
				event_fix_active_wc=false;
				
				return;
			}
			
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			
			if(personal_move_to_destination(chr) == true)
			{
				
				
				personal_yrot[chr] = 180f;

				personal_counter1[chr] = 0;

				personal_mode[chr]=(int)TECHNIKER_MODE.REPARIEREN_WC_RAUSLAUFEN;
			}
		}
		else if(personal_mode[chr] == (int)TECHNIKER_MODE.GOTO_BASE_POS) 
		{
			// Return walk after tap or grill repairs. Arrival resets the facing and counter and
			// restarts idling.
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			if(personal_move_to_destination(chr) == true)
			{
				personal_mode[chr]=(int)TECHNIKER_MODE.IDLE_INIT;
				personal_counter1[chr] = 0;
				personal_yrot[chr] = 0;
			}
		}
		

	}
	
	
	//////////
	
	
	private void motion_controller_personal_putzfrau_main(int chr)
	{
		// Besides rolling an idle animation 2..5, an idle start also sets personal_ziel_ort to −1.
		// This drops any table claim that other cleaners check.
		if(personal_mode[chr] == (int)PUTZFRAU_MODE.IDLE_INIT)
		{
			
			int rand = UnityEngine.Random.Range(0,4);
			
			
			personal_start_animation(chr, rand+2);
			
			personal_counter1[chr]=0;
			personal_mode[chr]=(int)PUTZFRAU_MODE.IDLE;
			personal_ziel_ort[chr]=-1;
			
			if(personal_pausenzeit[chr]<=0)
			{
				setPausenzeit(chr);
			}
			
		}
		else if(personal_mode[chr] == (int)PUTZFRAU_MODE.IDLE)
		{
			
			if(personal_anim[chr] == -1)
			{
				personal_mode[chr] = (int)PUTZFRAU_MODE.IDLE_INIT;
			}
			
			
			
			//pausenzeit runter zählen
			personal_pausenzeit[chr] -= Time.deltaTime * 1f;
			
			// Job choice: if puddles and dirty tables differ by more than 5, the larger group
			// wins; otherwise puddles come first whenever any exist. Example: 2 puddles and 9
			// tables differ by 7, so a table; 2 and 6 differ by 4, so a puddle; 0 puddles and 3
			// tables, so a table.
			if(personal_pausenzeit[chr] <= 0)
			{				
				
				
				
				int i;
				
				bool aktion_kotzfuetze = false;
				bool aktion_tisch = false;
				
				
				
				if(Mathf.Abs(anzahl_kotzfuetzen-anzahl_schmutzige_tische) > 5)
				{
					if(anzahl_kotzfuetzen>anzahl_schmutzige_tische)
					{
						aktion_kotzfuetze=true;
					}
					else
					{
						aktion_tisch=true;
					}
				}
				else if(anzahl_kotzfuetzen==0)
				{
					aktion_kotzfuetze=false;
					aktion_tisch=true;
				}
				else if(anzahl_kotzfuetzen!=0)
				{
					aktion_kotzfuetze=true;
					aktion_tisch=false;
				}
				

				
				
				
				
				if(aktion_kotzfuetze==true)
				{
					//suche kotzfleck
					
					bool found = false;
					
					// The first active puddle with no assigned cleaner is taken. If none is found
					// nothing changes, the break stays at or below 0, and the search repeats on
					// the next call.
					for(i=0;i<MAX_KOTZFUETZEN && found == false;i++)
					{
						if(kotzfuetzen_status[i] == true 
							&& kotzfuetzen_zustaendige_putzfrau[i] == -1)
						{
							int waypt = kotzfuetzen_waypoint[i];
							
							// Writing this cleaner's index claims the puddle. GOTO_KOTZE checks
							// this entry and gives up if it changes.
							kotzfuetzen_zustaendige_putzfrau[i] = chr;
							
							personal_zielort[chr] = waypt;
							personal_ziel_ort[chr] = waypt;
							// personal_int_buffer keeps the puddle index for the cleaning mode,
							// while personal_ziel_ort here holds the waypoint.
							personal_int_buffer[chr] = i;
							
							personal_create_path(chr);
							
							
							personal_mode[chr]=(int)PUTZFRAU_MODE.GOTO_KOTZE;
							personal_size[chr]=1f;
							personal_stop_animation(chr);
							
							
							found = true;
							
						}
						
					}
				}
				else if(aktion_tisch==true)
				{
					//suche tisch
					
					
					float tolleranz = 0.5f;
					
					// The grade sets the lowest dirt level worth cleaning: Gut 0.1, Mittel 0.3,
					// anything else 0.5. This value also decides which search passes run below.
					if(game.vars.reinigungTyp==Game.PersonalTyp.Gut)
					{
						tolleranz=0.1f;
					}
					else if(game.vars.reinigungTyp==Game.PersonalTyp.Mittel)
					{
						tolleranz=0.3f;
					}
					
					
					
					bool found = false;
					
					{
					
						// Up to three passes look for dirtier tables first. Gut runs all three,
						// with thresholds 0.5, 0.4 and 0.1. Mittel skips the first and uses 0.4
						// and 0.3. Other grades run only the last pass, at 0.5. Each pass stops at
						// the first table that qualifies.
						if(tolleranz <= 0.1f)
						{
						
							found = false;
							
							// Tables are indexed up to a quarter of MAX_SITZPLAETZE.
							for(i=0;i<MAX_SITZPLAETZE>>2 && found == false;i++)
							{
								if(dreckfleck_zustand_tisch[i] >= 0.5)
								{
									// Each table has two waypoints, i*2+8 and i*2+9; for example,
									// table 3 gives 14 or 15 at random. GOTO_TISCH uses the parity
									// to set the facing.
									int waypt = i*2+8 + UnityEngine.Random.Range(0, 2);
									int j;
									
									bool hat_schon_ein_anderer = false;
									
									// A table is skipped when any other active cleaner has it in
									// personal_ziel_ort.
									for(j=0;j<MAX_GESAMTPERSONAL;j++)
									{
										if(j != chr)
										{
											if(personal_status[j] == true && personal_type[j] == (int)PERSONAL_TYPE.PUTZFRAU && personal_ziel_ort[j] == i)
											{
												hat_schon_ein_anderer = true;
											}
											
										}
									}						
									
									if(hat_schon_ein_anderer == false)
									{								
										personal_zielort[chr] = waypt;
										// Here personal_ziel_ort holds the table index, which is
										// the value the check above compares against.
										personal_ziel_ort[chr] = i;
										personal_int_buffer[chr] = i;
										
										personal_create_path(chr);
										
										
										personal_mode[chr]=(int)PUTZFRAU_MODE.GOTO_TISCH;
										personal_size[chr]=1f;
										personal_stop_animation(chr);
										
										
										found = true;	
									}
								}
							}
						 }
						 
 					}

					
					
					{
					
					
						// The second pass runs only for Gut or Mittel grades, and only if the
						// first pass found nothing or was skipped.
						if(tolleranz <= 0.3f && found == false)
						{
						
							found = false;
							
							for(i=0;i<MAX_SITZPLAETZE>>2 && found == false;i++)
							{
								if(dreckfleck_zustand_tisch[i] >= 0.4)
								{
									int waypt = i*2+8 + UnityEngine.Random.Range(0, 2);
									int j;
									
									bool hat_schon_ein_anderer = false;
									
									for(j=0;j<MAX_GESAMTPERSONAL;j++)
									{
										if(j != chr)
										{
											if(personal_status[j] == true && personal_type[j] == (int)PERSONAL_TYPE.PUTZFRAU && personal_ziel_ort[j] == i)
											{
												hat_schon_ein_anderer = true;
											}
											
										}
									}						
									
									if(hat_schon_ein_anderer == false)
									{									
										personal_zielort[chr] = waypt;
										personal_ziel_ort[chr] = i;
										personal_int_buffer[chr] = i;
										
										personal_create_path(chr);
										
										
										personal_mode[chr]=(int)PUTZFRAU_MODE.GOTO_TISCH;
										personal_size[chr]=1f;
										personal_stop_animation(chr);
										
										
										found = true;
									}
									
								}
								
							}
						}
					
					}
					
					
					
					
					
					{
						
						// The final pass uses the grade threshold itself. It runs whenever nothing
						// has been found yet, so for the default grade it is the only pass.
						if(found == false)
						{
						
							found = false;
							
							for(i=0;i<MAX_SITZPLAETZE>>2 && found == false;i++)
							{
								if(dreckfleck_zustand_tisch[i] >= tolleranz)
								{
									int waypt = i*2+8 + UnityEngine.Random.Range(0, 2);
									int j;
									
									bool hat_schon_ein_anderer = false;
									
									for(j=0;j<MAX_GESAMTPERSONAL;j++)
									{
										if(j != chr)
										{
											if(personal_status[j] == true && personal_type[j] == (int)PERSONAL_TYPE.PUTZFRAU && personal_ziel_ort[j] == i)
											{
												hat_schon_ein_anderer = true;
											}
											
										}
									}						
									
									if(hat_schon_ein_anderer == false)
									{									
										personal_zielort[chr] = waypt;
										personal_ziel_ort[chr] = i;
										personal_int_buffer[chr] = i;
										
										personal_create_path(chr);
										
										
										personal_mode[chr]=(int)PUTZFRAU_MODE.GOTO_TISCH;
										personal_size[chr]=1f;
										personal_stop_animation(chr);
										
										
										found = true;
									}
									
								}
								
							}
						}
					}
					
					
					
					
				}
				else
				{
					//lange warten
					setPausenzeit(chr);
				}
				
			}
			
		}
		else if(personal_mode[chr] == (int)PUTZFRAU_MODE.CHARACTER_SELECTED)
		{
			// Same fading pulse as the technician's selection.
			personal_size[chr]=1f + Mathf.Abs(Mathf.Sin(2f*Mathf.PI*(personal_counter1[chr]+1)*(personal_counter1[chr]+1))*(1-personal_counter1[chr]));//counter1 geht bis 1
			personal_counter1[chr]+=Time.deltaTime*2f;
			
			if(personal_counter1[chr]>=1)
			{
				personal_counter1[chr]=1;
			}
		}
		else if(personal_mode[chr] == (int)PUTZFRAU_MODE.GOTO_TISCH) 
		{
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			// On arrival, even waypoints face 90 degrees and odd ones 270, matching the two sides
			// given by i*2+8 and i*2+9.
			if(personal_move_to_destination(chr) == true)
			{
				//am tisch angekommen
				if(personal_zielort[chr]%2==0)
				{
					personal_yrot[chr]=90f;
				}
				else
				{
					personal_yrot[chr]=270f;
				}
				
				personal_start_animation(chr, 7);

				personal_counter1[chr] = 0;

				personal_mode[chr]=(int)PUTZFRAU_MODE.PUTZEN_TISCH;
			}
		}
		else if(personal_mode[chr] == (int)PUTZFRAU_MODE.PUTZEN_TISCH) 
		{
			
			// personal_int_buffer holds the table index that was set when the job was taken.
			int tisch = personal_int_buffer[chr];
			
			// Dirt drops by 0.2 per second for the whole cleaning and is clamped at 0; from 0.5
			// that takes 2.5 seconds.
			dreckfleck_zustand_tisch[tisch] -= Time.deltaTime * 0.2f;
			
			if(dreckfleck_zustand_tisch[tisch] < 0)
			{
				dreckfleck_zustand_tisch[tisch]=0;
			}
			
			
			
			// Here counter1 counts each finished wipe cycle of animation 7 once. A cleaning needs
			// 1, 2 or 3 cycles, depending on grade.
			if(personal_anim[chr] == -1)
			{
				personal_counter1[chr]+=1;
				
				float fertig_ab=3;
				if(game.vars.reinigungTyp==Game.PersonalTyp.Gut)
				{
					fertig_ab=1;
				}
				else if(game.vars.reinigungTyp==Game.PersonalTyp.Mittel)
				{
					fertig_ab=2;
				}
				
				if(personal_counter1[chr]>=fertig_ab)
				{
					personal_mode[chr]=(int)PUTZFRAU_MODE.IDLE_INIT;
					
					// The icon, the dirty-table count and the claim are updated only if the table
					// still has an icon. The count is kept from going below 0.
					if(dreckfleck_icon[tisch] != -1)
					{
						icon_mode[dreckfleck_icon[tisch]]=2;
						
						
						dreckfleck_icon[tisch]=-1;
						
						anzahl_schmutzige_tische--;
						if(anzahl_schmutzige_tische<0)
						{anzahl_schmutzige_tische=0;}
						
						personal_ziel_ort[chr]=-1;
					}
				}
				else
				{
					personal_start_animation(chr, 7);
				}
			}
			
			
		}
		else if(personal_mode[chr] == (int)PUTZFRAU_MODE.GOTO_KOTZE) 
		{
						
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 1);
			}
			
			// If the puddle's assigned cleaner is no longer this character, the trip is dropped
			// and the cleaner goes idle.
			if(kotzfuetzen_zustaendige_putzfrau[personal_int_buffer[chr]]!=chr)
			{
				personal_mode[chr]=(int)PUTZFRAU_MODE.IDLE_INIT;
				personal_stop_animation(chr);
				personal_counter1[chr]=0;
				
				return;
			}
			
			if(personal_move_to_destination(chr) == true)
			{
				
				personal_start_animation(chr, 6);

				personal_counter1[chr] = 0;

				personal_mode[chr]=(int)PUTZFRAU_MODE.PUTZEN_KOTZE;
			}
		}
		else if(personal_mode[chr] == (int)PUTZFRAU_MODE.PUTZEN_KOTZE) 
		{
			int kotzfuetze = personal_int_buffer[chr];
			
			// The puddle shrinks by 0.2 per second and never goes below 0.
			kotzfuetzen_size[kotzfuetze]=Mathf.Max(kotzfuetzen_size[kotzfuetze]-0.2f * Time.deltaTime, 0f);
			
			if(personal_anim[chr] == -1)
			{
				personal_counter1[chr]+=1;
				
				float fertig_ab=3;
				if(game.vars.reinigungTyp==Game.PersonalTyp.Gut)
				{
					fertig_ab=1;
				}
				else if(game.vars.reinigungTyp==Game.PersonalTyp.Mittel)
				{
					fertig_ab=2;
				}
				
				// When done, the icon, the puddle count (kept at 0 or above) and personal_ziel_ort
				// are updated, and the puddle is switched off.
				if(personal_counter1[chr]>=fertig_ab)
				{
					icon_mode[kotzfuetzen_icon[kotzfuetze]]=2;
					kotzfuetzen_icon[kotzfuetze]=-1;
					
					
					anzahl_kotzfuetzen--;
					if(anzahl_kotzfuetzen<0)
					{anzahl_kotzfuetzen=0;}
					
					personal_ziel_ort[chr]=-1;
					
					personal_mode[chr]=(int)PUTZFRAU_MODE.IDLE_INIT;
					
					kotzfuetzen_status[kotzfuetze]=false;
				}
				else
				{
					personal_start_animation(chr, 6);
				}
			}
		}
		else if(personal_mode[chr] == (int)PUTZFRAU_MODE.KOMMT_VOM_KLO) 
		{
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			// Same scripted walk back to x = −19 as the technician's return from the WC.
			personal_xpos[chr]+=3 * Time.deltaTime;
			
			if(personal_xpos[chr]>=-19)
			{
				personal_stop_animation(chr);
				personal_mode[chr]=(int)PUTZFRAU_MODE.IDLE_INIT;
			}
		}
		
	}
	
	////
	
	
	private void motion_controller_personal_kuenstler_main(int chr)
	{
		// Performer flow: walk onto the stage, loop random dances, then leave the tent and free
		// the slot.
		if(personal_mode[chr] == (int)KUENSTLER_MODE.AUFTRITT_START) 
		{
			
			personal_counter1[chr]=0;
			
			personal_start_animation(chr, 0);
			
			personal_mode[chr]=(int)KUENSTLER_MODE.GEH_ZUR_BUEHNE;
		}
		else if(personal_mode[chr] == (int)KUENSTLER_MODE.GEH_ZUR_BUEHNE) 
		{
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			// Tent type 0 stages along x: the performer walks toward −x at 2.5 per second until x
			// ≤ −2.31, then faces 270 degrees. Other tent types walk along +z until z ≥ −28 and
			// keep the current facing.
			if(spielerzelttyp==0)
			{
				personal_xpos[chr] -= Time.deltaTime * 2.5f;

				if(personal_xpos[chr]<=-2.31)
				{
					personal_yrot[chr]=270;
					
					personal_mode[chr]=(int)KUENSTLER_MODE.IDLE_INIT;
				}
				
			}
			else
			{
				personal_zpos[chr] += Time.deltaTime * 2.5f;

				if(personal_zpos[chr]>=-28)
				{
					
					personal_mode[chr]=(int)KUENSTLER_MODE.IDLE_INIT;
				}
				
			}
		}
		else if(personal_mode[chr] == (int)KUENSTLER_MODE.IDLE_INIT) 
		{
			
			// Range(0,5) yields 0..4, so dance animations 1 to 5 are used.
			int rand = UnityEngine.Random.Range(0,5);
			
			personal_start_animation(chr, rand+1);
			
			personal_mode[chr]=(int)KUENSTLER_MODE.IDLE_PLAY;
			
		}
		else if(personal_mode[chr] == (int)KUENSTLER_MODE.IDLE_PLAY) 
		{
			// Each finished dance goes back to IDLE_INIT to roll another one.
			if(personal_anim[chr] == -1)
			{
				personal_mode[chr]=(int)KUENSTLER_MODE.IDLE_INIT;
				
				
				// Exits are checked only between dances, so a show always finishes its current
				// animation. The bitwise | evaluates all three comparisons; any one being true sends
				// the performer off.
				if(stop_kuenstlerauftritt == true | event_stromausfall==true | event_soundsystem==true)
				{
				
					personal_mode[chr]=(int)KUENSTLER_MODE.ZELT_VERLASSEN;
					
					if(spielerzelttyp==0)
					{
						personal_yrot[chr]=0;
					}
					else
					{
						personal_yrot[chr]=90;
					}
				}
			}
		}
		else if(personal_mode[chr] == (int)KUENSTLER_MODE.ZELT_VERLASSEN) 
		{
			if(personal_anim[chr] == -1)
			{
				personal_start_animation(chr, 0);
			}
			
			if(spielerzelttyp==0)
			{
				// The exit runs along +x to 18 in tent type 0, or along −z to −33 otherwise.
				personal_xpos[chr] += Time.deltaTime * 2.5f;

				if(personal_xpos[chr]>=18)
				{
				
					// Reaching the exit frees the slot, destroys the model if one exists and
					// clears kuenstler_active. This branch also resets the stop and start request
					// flags; the other tent branch clears only kuenstler_active.
					personal_status[chr]=false;
					
					personal_anim[chr]=-1;
					
					if(personal_object[chr]!=null)
					{
						GameObject.Destroy(personal_object[chr]);
						
						personal_object[chr]=null;
					}
					
					kuenstler_active = false;
					stop_kuenstlerauftritt = false;
					start_kuenstlerauftritt_female=false;
					start_kuenstlerauftritt_male=false;
				}
			}
			else
			{
				personal_zpos[chr] -= Time.deltaTime * 2.5f;

				if(personal_zpos[chr]<=-33)
				{
				
					personal_status[chr]=false;
					
					personal_anim[chr]=-1;
					
					if(personal_object[chr]!=null)
					{
						GameObject.Destroy(personal_object[chr]);
						
						personal_object[chr]=null;
					}
					
					kuenstler_active = false;
				}
			}
		}
	}
	
	//////////////////
	
	public bool SelectPersonalCharacter(int character_id)
	{
		// Only one character can be selected at a time, and none while the outdoor view is shown.
		if(character_selected_by_player != -1)
		{
			return false;
		}
		
		if(outdoor_view_active == true)
		{
			return false;
		}
		
		bool aktion = false;
		
		// Staff click ids run from 2000 to 2999, and the staff index is id − 2000; for example,
		// 2003 is staff 3. Any other id selects nothing.
		if(character_id >= 2000 && character_id < 3000)
		{
			int i = character_id - 2000;
			
			


			switch(personal_type[i])
			{
				case (int)PERSONAL_TYPE.BEDIENUNG:
					
					// The | operator evaluates both comparisons; either idle mode allows
					// selection.
					if(personal_mode[i] == (int)BEDIENUNG_MODE.IDLE | personal_mode[i] == (int)BEDIENUNG_MODE.IDLE_INIT)
					{
						personal_mode[i] = (int)BEDIENUNG_MODE.CHARACTER_SELECTED;
						personal_stop_animation(i);
						
						
						character_selected_by_player = i;
						game.PlaySfx(game.sfxCharacterSelektiert);
						
						aktion = true;
					}
					else if(personal_mode[i] == (int)BEDIENUNG_MODE.BIER_WARTEND)
					{
						
						// A waiter who is waiting with a beer or chicken is selected without
						// stopping its animation, into a mode that remembers what is carried.
						// StartCharacterAction then accepts only a seated guest as the target.
						personal_mode[i] = (int)BEDIENUNG_MODE.CHARACTER_SELECTED_BIER;
						character_selected_by_player = i;
						game.PlaySfx(game.sfxCharacterSelektiert);
						
						aktion = true;
					}
					else if(personal_mode[i] == (int)BEDIENUNG_MODE.HUHN_WARTEND)
					{
						
						personal_mode[i] = (int)BEDIENUNG_MODE.CHARACTER_SELECTED_HUHN;
						character_selected_by_player = i;
						game.PlaySfx(game.sfxCharacterSelektiert);
						
						aktion = true;
					}
					
					break;
					
				case (int)PERSONAL_TYPE.THEKE:
					
					if(personal_mode[i] == (int)THEKE_MODE.IDLE | personal_mode[i] == (int)THEKE_MODE.IDLE_INIT)
					{
						
						personal_mode[i] = (int)THEKE_MODE.CHARACTER_SELECTED;
						personal_stop_animation(i);
						character_selected_by_player = i;
						game.PlaySfx(game.sfxCharacterSelektiert);
						
						aktion = true;
					}
					
					break;
					
					
					
				case (int)PERSONAL_TYPE.PUTZFRAU:
					
					if(personal_mode[i] == (int)PUTZFRAU_MODE.IDLE | personal_mode[i] == (int)PUTZFRAU_MODE.IDLE_INIT)
					{
						
						personal_mode[i] = (int)PUTZFRAU_MODE.CHARACTER_SELECTED;
						personal_stop_animation(i);
						character_selected_by_player = i;
						
						game.PlaySfx(game.sfxCharacterSelektiert);
						
						aktion = true;
					}
					
					break;
					
					
					
				case (int)PERSONAL_TYPE.SECURITY:
									
					if(personal_mode[i] == (int)SECURITY_MODE.IDLE | personal_mode[i] == (int)SECURITY_MODE.IDLE_INIT)
					{
						
						personal_mode[i] = (int)SECURITY_MODE.CHARACTER_SELECTED;
						personal_stop_animation(i);
						character_selected_by_player = i;
						
						game.PlaySfx(game.sfxCharacterSelektiert);
						
						aktion = true;
					}
					
					break;
					
				case (int)PERSONAL_TYPE.TECHNIK:
					if(personal_mode[i] == (int)TECHNIKER_MODE.IDLE | personal_mode[i] == (int)TECHNIKER_MODE.IDLE_INIT)
					{
						
						personal_mode[i] = (int)TECHNIKER_MODE.CHARACTER_SELECTED;
						personal_stop_animation(i);
						character_selected_by_player = i;
						
						game.PlaySfx(game.sfxCharacterSelektiert);
						
						aktion = true;
					}
					break;
					
				// Any other staff type cannot be selected.
				default:
					aktion = false;
				break;
					

					
			}
		}
		
		
		// On success, that staff member's marker is replaced by a new green one, parented under
		// the interior object.
		if(aktion == true)
		{
			Destroy(character_markierung_object[character_id-2000]);
			character_markierung_object[character_id-2000]=Instantiate(chr_markierung_gruen) as GameObject;
			
			character_markierung_object[character_id-2000].transform.parent = obj_zelt_innenansichten.transform;
			
			character_markierung_status[character_id-2000] = 2;
		}
		
		return aktion;
	}
	
	public bool StartCharacterAction(int destination_id)
	{
		// A successful SelectPersonalCharacter must come first.
		if(character_selected_by_player == -1)
		{
			return false;
		}
		
		// Accepted targets are object ids below 1000 and guest ids 1000..1999; staff ids of 2000
		// and above, and negative ids, are refused.
		if(destination_id >= 2000 | destination_id < 0)
		{
			return false;
		}
		
		bool aktion = false;
		
		switch(personal_type[character_selected_by_player])
		{
			case (int)PERSONAL_TYPE.BEDIENUNG:
			
				if(destination_id == (int)ObjectType.BIER_01 | destination_id == (int)ObjectType.BIER_02 | destination_id == (int)ObjectType.BIER_03 | destination_id == (int)ObjectType.BIER_04 | destination_id == (int)ObjectType.BIER_05)
				{
					// A beer or plate click starts a fetch only from plain CHARACTER_SELECTED. A
					// waiter already carrying something stays selected.
					if(personal_mode[character_selected_by_player]==(int)BEDIENUNG_MODE.CHARACTER_SELECTED)
					{
						personal_zielort[character_selected_by_player] = CharacterCreatePathIndoor.waypoint_biertheke;
						personal_create_path(character_selected_by_player);
						personal_mode[character_selected_by_player] = (int)BEDIENUNG_MODE.LAUFEN;
						personal_size[character_selected_by_player] = 1f;
						
						aktion = true;
					}
					else
					{
						aktion = false;
					}
				}
				else if(destination_id == (int)ObjectType.TELLER_01 | destination_id == (int)ObjectType.TELLER_02 | destination_id == (int)ObjectType.TELLER_03 | destination_id == (int)ObjectType.TELLER_04 | destination_id == (int)ObjectType.TELLER_05)
				{
					if(personal_mode[character_selected_by_player]==(int)BEDIENUNG_MODE.CHARACTER_SELECTED)
					{
						personal_zielort[character_selected_by_player] = CharacterCreatePathIndoor.waypoint_huhntheke;
						personal_create_path(character_selected_by_player);
						personal_mode[character_selected_by_player] = (int)BEDIENUNG_MODE.LAUFEN;
						personal_size[character_selected_by_player] = 1f;
						
						aktion = true;
					}
					else
					{
						aktion = false;
					}
				}
				else if(destination_id >= 1000 && destination_id < 2000)
				{
					// The guest index is id − 1000, and only a seated guest can be served.
					int k = destination_id-1000;
					
					if(besucher_sitzt[k] == true)
					{

						// The guest's seat is found as besucher_zielort minus the first seat
						// waypoint. sitz_to_table_pos maps that seat to a value, and adding 8
						// gives the waypoint.
						int tisch_waypoint = sitz_to_table_pos[besucher_zielort[k] - CharacterCreatePathIndoor.waypoint_first_seat]+8;
						
					
						if(personal_mode[character_selected_by_player] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED_BIER)
						{
							personal_zielort[character_selected_by_player] = tisch_waypoint;
							personal_create_path(character_selected_by_player);
							personal_mode[character_selected_by_player] = (int)BEDIENUNG_MODE.LAUFEN_BIER;
							personal_size[character_selected_by_player] = 1f;
							// personal_ziel_gast remembers which guest is to be served.
							personal_ziel_gast[character_selected_by_player] = destination_id-1000;
							
							aktion = true;
						}
						else if(personal_mode[character_selected_by_player] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED_HUHN)
						{
							personal_zielort[character_selected_by_player] = tisch_waypoint;
							personal_create_path(character_selected_by_player);
							personal_mode[character_selected_by_player] = (int)BEDIENUNG_MODE.LAUFEN_HUHN;
							personal_size[character_selected_by_player] = 1f;
							personal_ziel_gast[character_selected_by_player] = destination_id-1000;
							
							aktion = true;
						}
						else
						{
							aktion = false;
						}
					}
					else
					{
						aktion = false;
					}
					
					
				}
			
			break;
			
			case (int)PERSONAL_TYPE.THEKE:
			
				// Counter staff get only a mode change here; no path or target waypoint is set.
				if(destination_id == (int)ObjectType.HAEHNCHENGRILL)
				{
					personal_mode[character_selected_by_player] = (int)THEKE_MODE.GOTO_GRILL;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
				}
				else if(destination_id == (int)ObjectType.ZAPFANLAGE)
				{
					personal_mode[character_selected_by_player] = (int)THEKE_MODE.GOTO_FASS;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
				}
			
			break;
			
			case (int)PERSONAL_TYPE.PUTZFRAU:
			
				if(destination_id >= (int)ObjectType.TISCH_00 && destination_id <= (int)ObjectType.TISCH_15)
				{
					// The clicked id itself serves as the table index, giving waypoint i*2+8 or
					// i*2+9 at random, as in the automatic search. personal_ziel_ort is not set on
					// this path.
					int i = destination_id;
					
					//waypoint finden
					if(UnityEngine.Random.Range(0, 2) == 0)
					{
						personal_zielort[character_selected_by_player] = i*2+8;
					}
					else
					{
						personal_zielort[character_selected_by_player] = i*2+8+1;
					}
					
					
					personal_int_buffer[character_selected_by_player]=i;
					
					//los gehts
					personal_create_path(character_selected_by_player);
					personal_mode[character_selected_by_player] = (int)PUTZFRAU_MODE.GOTO_TISCH;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
					
				}
				else if(destination_id >= (int)ObjectType.KOTZFUETZE_01 && destination_id <= (int)ObjectType.KOTZFUETZE_08)
				{
					int i = destination_id-(int)ObjectType.KOTZFUETZE_01;
					
					// A puddle that already has a cleaner is refused, and the selection stays.
					if(kotzfuetzen_zustaendige_putzfrau[i] == -1)
					{
						personal_zielort[character_selected_by_player] = kotzfuetzen_waypoint[i];
						kotzfuetzen_zustaendige_putzfrau[i] = character_selected_by_player;
						
						personal_int_buffer[character_selected_by_player]=i;
						
						personal_create_path(character_selected_by_player);
						personal_mode[character_selected_by_player] = (int)PUTZFRAU_MODE.GOTO_KOTZE;
						personal_size[character_selected_by_player] = 1f;
						
						aktion = true;
					}
				}
				
			break;
			
			case (int)PERSONAL_TYPE.SECURITY:
			
				// The guest index is id − 1000; the id 2000 itself was already refused above.
				if(destination_id >= 1000 && destination_id <= 2000)
				{
					int i = destination_id-1000;
					
					// Only a rioting guest can be chased. The target is the next node of the
					// guest's current path, read from character_pathtrees, where each guest owns a
					// block of 512 entries starting at i*512.
					if(besucher_mode[i] == (int)BESUCHER_MODE.INDOOR_RANDALIEREN)
					{
						personal_int_buffer[character_selected_by_player]=i;
					
						//verfolgs direkt
						personal_zielort[character_selected_by_player] = CharacterCreatePathIndoor.character_pathtrees[i*512+besucher_path_index[i]+1];
						
						//los gehts
						personal_create_path(character_selected_by_player);
						personal_mode[character_selected_by_player] = (int)SECURITY_MODE.GOTO_RANDALIERER;
						personal_size[character_selected_by_player] = 1f;					
						
						aktion = true;
					}
					
					
				}
			
			break;
			
			// TECHNIK has no case of its own, so technicians and any other type land here. These
			// orders do not set the event_fix_active flags; the GOTO modes set them on their next
			// call, and go back to IDLE_INIT if the event is not active.
			default:
			
				if(destination_id == (int)ObjectType.ZAPFANLAGE)
				{
					personal_zielort[character_selected_by_player] = 6;
					personal_create_path(character_selected_by_player);
					personal_mode[character_selected_by_player] = (int)TECHNIKER_MODE.GOTO_ZAPFANLAGE;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
				}
				else if(destination_id == (int)ObjectType.HAEHNCHENGRILL)
				{
					personal_zielort[character_selected_by_player] = 5;
					personal_create_path(character_selected_by_player);
					personal_mode[character_selected_by_player] = (int)TECHNIKER_MODE.GOTO_HAEHNCHENGRILL;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
				}
				else if(destination_id == (int)ObjectType.WC_TUERE)
				{
					personal_zielort[character_selected_by_player] = CharacterCreatePathIndoor.waypoint_wc;
					personal_create_path(character_selected_by_player);
					personal_mode[character_selected_by_player] = (int)TECHNIKER_MODE.GOTO_WC_TUERE;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
				}
				else if(destination_id == (int)ObjectType.MUSIKANLAGE)
				{
					personal_zielort[character_selected_by_player] = 7;
					personal_create_path(character_selected_by_player);
					personal_mode[character_selected_by_player] = (int)TECHNIKER_MODE.GOTO_MUSIKANLAGE;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
				}
				else if(destination_id == (int)ObjectType.STROMKASTEN)
				{
					personal_zielort[character_selected_by_player] = 7;
					personal_create_path(character_selected_by_player);
					personal_mode[character_selected_by_player] = (int)TECHNIKER_MODE.GOTO_STROMKASTEN;
					personal_size[character_selected_by_player] = 1f;
					
					aktion = true;
				}
			
			break;
			
		}
		
		
		
		// On success the marker turns red and the selection is cleared. On failure the character
		// stays selected, so another target can be clicked.
		if(aktion == true)
		{
			
			Destroy(character_markierung_object[character_selected_by_player]);
			character_markierung_object[character_selected_by_player]=Instantiate(chr_markierung_rot) as GameObject;
			
			character_markierung_object[character_selected_by_player].transform.parent = obj_zelt_innenansichten.transform;
			
			character_markierung_status[character_selected_by_player] = 2;
			
			
			character_selected_by_player = -1;
			return true;
		}
		
		
		return false;
	}
	
}
