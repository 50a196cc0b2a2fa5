/*
 * Creates, places and shows the characters of the tent simulation: it draws break lengths for
 * staff, fills free staff slots, builds or removes visitor and staff GameObjects when the view
 * switches between outdoor and indoor, turns the grill skewers, and steers outdoor visitors from
 * waypoint to waypoint. All character state lives in parallel arrays indexed by slot number,
 * besucher_* for visitors and personal_* for staff. create_new_character fills a slot's data and
 * instantiates a model only while the indoor view is shown; change_character_visibility later
 * builds or destroys models from that same data. Animations are kept as a clip index plus a
 * remaining timer, so a newly built model resumes mid-clip.
 */
using UnityEngine;
using System;

public partial class CharacterSystem : MonoBehaviour {

    /// <summary>
    /// Sets personal_pausenzeit for staff slot chr from a min/max pair chosen by three keys: the
    /// slot's staff type, the tent size, and that staff type's quality setting. Gross and Riesig
    /// count as large tents and every other ZeltTyp as small. For quality, Gut and Mittel have
    /// their own pairs and any other value uses the SCHLECHT pair. If the slot's type matches no
    /// case here, for example KUENSTLER, no table draw happens, and only the rare override at the
    /// end can change the value.
    /// </summary>
    private void setPausenzeit(int chr ) {
        switch (personal_type[chr]) {
			case (int)PERSONAL_TYPE.THEKE:
			    // The bool operator | evaluates both comparisons but gives the same result as ||,
			    // so the large-tent branch is taken for Gross or Riesig.
			    if(game.vars.zeltTyp == Game.ZeltTyp.Gross | game.vars.zeltTyp == Game.ZeltTyp.Riesig)
				{
					// Counter staff take their quality from kuecheTyp rather than a counter
					// setting, so changing the kitchen quality changes bar staff break lengths.
					if(game.vars.kuecheTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_THEKE_GUT,PAUSENZEIT_GROSS_MAX_THEKE_GUT);
					}else if(game.vars.kuecheTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_THEKE_MITTEL,PAUSENZEIT_GROSS_MAX_THEKE_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_THEKE_SCHLECHT,PAUSENZEIT_GROSS_MAX_THEKE_SCHLECHT);
					}
				}else{
					if(game.vars.kuecheTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_THEKE_GUT,PAUSENZEIT_KLEIN_MAX_THEKE_GUT);
					}else if(game.vars.kuecheTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_THEKE_MITTEL,PAUSENZEIT_KLEIN_MAX_THEKE_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_THEKE_SCHLECHT,PAUSENZEIT_KLEIN_MAX_THEKE_SCHLECHT);
					}
				}
                break;
			case (int)PERSONAL_TYPE.BEDIENUNG:
			    // Same large/small split as for the counter, but with bedienungTyp as the quality
			    // key and the BEDIENUNG constants.
			    if(game.vars.zeltTyp == Game.ZeltTyp.Gross | game.vars.zeltTyp == Game.ZeltTyp.Riesig)
				{
					if(game.vars.bedienungTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_BEDIENUNG_GUT,PAUSENZEIT_GROSS_MAX_BEDIENUNG_GUT);
					}else if(game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_BEDIENUNG_MITTEL,PAUSENZEIT_GROSS_MAX_BEDIENUNG_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_BEDIENUNG_SCHLECHT,PAUSENZEIT_GROSS_MAX_BEDIENUNG_SCHLECHT);
					}
				}else{
					if(game.vars.bedienungTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_BEDIENUNG_GUT,PAUSENZEIT_KLEIN_MAX_BEDIENUNG_GUT);
					}else if(game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_BEDIENUNG_MITTEL,PAUSENZEIT_KLEIN_MAX_BEDIENUNG_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_BEDIENUNG_SCHLECHT,PAUSENZEIT_KLEIN_MAX_BEDIENUNG_SCHLECHT);
					}
				}
                break;
			case (int)PERSONAL_TYPE.PUTZFRAU:
			    // Cleaning staff use reinigungTyp as their quality key.
			    if(game.vars.zeltTyp == Game.ZeltTyp.Gross | game.vars.zeltTyp == Game.ZeltTyp.Riesig)
				{
					if(game.vars.reinigungTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_PUTZFRAU_GUT,PAUSENZEIT_GROSS_MAX_PUTZFRAU_GUT);
					}else if(game.vars.reinigungTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_PUTZFRAU_MITTEL,PAUSENZEIT_GROSS_MAX_PUTZFRAU_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_PUTZFRAU_SCHLECHT,PAUSENZEIT_GROSS_MAX_PUTZFRAU_SCHLECHT);
					}
				}else{
					if(game.vars.reinigungTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_PUTZFRAU_GUT,PAUSENZEIT_KLEIN_MAX_PUTZFRAU_GUT);
					}else if(game.vars.reinigungTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_PUTZFRAU_MITTEL,PAUSENZEIT_KLEIN_MAX_PUTZFRAU_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_PUTZFRAU_SCHLECHT,PAUSENZEIT_KLEIN_MAX_PUTZFRAU_SCHLECHT);
					}
				}
                break;
			case (int)PERSONAL_TYPE.SECURITY:
			    // Security staff use securityTyp as their quality key.
			    if(game.vars.zeltTyp == Game.ZeltTyp.Gross | game.vars.zeltTyp == Game.ZeltTyp.Riesig)
				{
					if(game.vars.securityTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_SECURITY_GUT,PAUSENZEIT_GROSS_MAX_SECURITY_GUT);
					}else if(game.vars.securityTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_SECURITY_MITTEL,PAUSENZEIT_GROSS_MAX_SECURITY_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_SECURITY_SCHLECHT,PAUSENZEIT_GROSS_MAX_SECURITY_SCHLECHT);
					}
				}else{
					if(game.vars.securityTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_SECURITY_GUT,PAUSENZEIT_KLEIN_MAX_SECURITY_GUT);
					}else if(game.vars.securityTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_SECURITY_MITTEL,PAUSENZEIT_KLEIN_MAX_SECURITY_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_SECURITY_SCHLECHT,PAUSENZEIT_KLEIN_MAX_SECURITY_SCHLECHT);
					}
				}
                break;
			case (int)PERSONAL_TYPE.TECHNIK:
			    // Technicians use technikerTyp as their quality key.
			    if(game.vars.zeltTyp == Game.ZeltTyp.Gross | game.vars.zeltTyp == Game.ZeltTyp.Riesig)
				{
					if(game.vars.technikerTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_TECHNIKER_GUT,PAUSENZEIT_GROSS_MAX_TECHNIKER_GUT);
					}else if(game.vars.technikerTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_TECHNIKER_MITTEL,PAUSENZEIT_GROSS_MAX_TECHNIKER_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_GROSS_MIN_TECHNIKER_SCHLECHT,PAUSENZEIT_GROSS_MAX_TECHNIKER_SCHLECHT);
					}
				}else{
					if(game.vars.technikerTyp == Game.PersonalTyp.Gut)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_TECHNIKER_GUT,PAUSENZEIT_KLEIN_MAX_TECHNIKER_GUT);
					}else if(game.vars.technikerTyp == Game.PersonalTyp.Mittel)
					{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_TECHNIKER_MITTEL,PAUSENZEIT_KLEIN_MAX_TECHNIKER_MITTEL);
					}else{
	                    personal_pausenzeit[chr] = UnityEngine.Random.Range(PAUSENZEIT_KLEIN_MIN_TECHNIKER_SCHLECHT,PAUSENZEIT_KLEIN_MAX_TECHNIKER_SCHLECHT);
					}
				}
                break;
        }
        // After the table draw, Random.Range(0, N) with int bounds excludes N, so it returns 0
        // with chance 1 in N and replaces the break with 400. With N = 20 that is 5 percent of
        // calls. Because this check runs last, it overrides every case above.
        if(UnityEngine.Random.Range(0, WAHRSCHEINLICHKEIT_EWIGE_PAUSE) == 0) {
            personal_pausenzeit[chr] = 400f;
        }
    }
	
    /// <summary>
    /// Claims the first slot whose personal_status is false and fills it with a staff member of the
    /// given type. initposition selects a four-float record in the matching start-position table,
    /// laid out as x, y, z, y-rotation; initposition 2 reads entries 8 to 11. If every slot up to
    /// MAX_GESAMTPERSONAL is taken, the loop ends without creating anything and without reporting
    /// it.
    /// </summary>
    private void create_new_character(int type, int initposition)
    {
        bool finished;
		int a;
		
            finished = false;
            // Every switch branch sets finished, so the loop stops after the first free slot. The
            // break statements only leave the switch, not the for loop.
            for (a = 0; a < MAX_GESAMTPERSONAL && finished == false; a++) {
                if (personal_status[a] == false) {
                    // Only the claimed slot gets its icon id reset; occupied slots are skipped by
                    // the status test.
                    personal_icon_id[a] = -1;
                    switch (type) {
                        case (int)PERSONAL_TYPE.BEDIENUNG:
                            personal_status[a] = true;
                            personal_type[a] = (int)PERSONAL_TYPE.BEDIENUNG;
                            // An anim index of -1 means there is no clip to resume, so
                            // create_personal_indoor leaves the model's default animation alone.
                            personal_anim[a] = -1;
				// The model follows bedienungTyp: Billig picks the cheap model, Mittel the sexy
				// one, and anything else the gestanden one. create_personal_indoor looks up a body
				// child whose name depends on the same setting, so the two choices must stay in
				// step.
				if(game.vars.bedienungTyp == Game.PersonalTyp.Billig)
				{
		                personal_indoor_object[a] = obj_bedienung_billig;
				}else if(game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
				{
		                personal_indoor_object[a] = obj_bedienung_sexy;
				}else{
		                personal_indoor_object[a] = obj_bedienung_gestanden;
				}
                            // Each staff type starts in its own mode enum; here and in the other
                            // branches the mode's starting value is IDLE_INIT.
                            personal_mode[a] = (int)BEDIENUNG_MODE.IDLE_INIT;
                            personal_xpos[a] = ausgangspositionen_bedienungen[initposition*4+0];
                            personal_ypos[a] = ausgangspositionen_bedienungen[initposition*4+1];
                            personal_zpos[a] = ausgangspositionen_bedienungen[initposition*4+2];
                            personal_yrot[a] = ausgangspositionen_bedienungen[initposition*4+3];
                            personal_size[a] = 1f;
                            // While the outdoor view is shown, the slot holds data only.
                            // change_character_visibility builds the model once the view turns
                            // indoor again.
                            if (outdoor_view_active == false) {
                                create_personal_indoor(a);
                            }
                            finished = true;
                            break;
                        case (int)PERSONAL_TYPE.THEKE:
                            personal_status[a] = true;
                            personal_type[a] = (int)PERSONAL_TYPE.THEKE;
                            personal_anim[a] = -1;
				// Counter staff reuse the waitress models chosen by bedienungTyp. The body lookup
				// in create_personal_indoor treats THEKE the same way, which keeps the child name
				// valid.
				if(game.vars.bedienungTyp == Game.PersonalTyp.Billig)
				{
		                personal_indoor_object[a] = obj_bedienung_billig;
				}else if(game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
				{
		                personal_indoor_object[a] = obj_bedienung_sexy;
				}else{
		                personal_indoor_object[a] = obj_bedienung_gestanden;
				}
                            personal_mode[a] = (int)THEKE_MODE.IDLE_INIT;
                            personal_xpos[a] = ausgangspositionen_thekenpersonal[initposition*4+0];
                            personal_ypos[a] = ausgangspositionen_thekenpersonal[initposition*4+1];
                            personal_zpos[a] = ausgangspositionen_thekenpersonal[initposition*4+2];
                            personal_yrot[a] = ausgangspositionen_thekenpersonal[initposition*4+3];
                            personal_size[a] = 1f;
                            if (outdoor_view_active == false) {
                                create_personal_indoor(a);
                            }
                            finished = true;
                            break;
                        case (int)PERSONAL_TYPE.SECURITY:
                            personal_status[a] = true;
                            personal_type[a] = (int)PERSONAL_TYPE.SECURITY;
                            personal_anim[a] = -1;
                            personal_indoor_object[a] = obj_security;
                            personal_mode[a] = (int)SECURITY_MODE.IDLE_INIT;
				// Security and performers are the only types whose start table depends on
				// spielerzelttyp: 0 uses the Imbiss table and any other value uses the shared tent
				// table.
				if(spielerzelttyp == 0)
				{
	                            personal_xpos[a] = ausgangspositionen_security_imbiss[initposition*4+0];
	                            personal_ypos[a] = ausgangspositionen_security_imbiss[initposition*4+1];
	                            personal_zpos[a] = ausgangspositionen_security_imbiss[initposition*4+2];
	                            personal_yrot[a] = ausgangspositionen_security_imbiss[initposition*4+3];
				}else{
	                            personal_xpos[a] = ausgangspositionen_security_zelte[initposition*4+0];
	                            personal_ypos[a] = ausgangspositionen_security_zelte[initposition*4+1];
	                            personal_zpos[a] = ausgangspositionen_security_zelte[initposition*4+2];
	                            personal_yrot[a] = ausgangspositionen_security_zelte[initposition*4+3];
				}
                            personal_size[a] = 1f;
                            if (outdoor_view_active == false) {
                                create_personal_indoor(a);
                            }
                            finished = true;
                            break;
                        case (int)PERSONAL_TYPE.TECHNIK:
                            personal_status[a] = true;
                            personal_type[a] = (int)PERSONAL_TYPE.TECHNIK;
                            personal_anim[a] = -1;
                            personal_indoor_object[a] = obj_techniker;
                            personal_mode[a] = (int)TECHNIKER_MODE.IDLE_INIT;
                            personal_xpos[a] = ausgangspositionen_techniker[initposition*4+0];
                            personal_ypos[a] = ausgangspositionen_techniker[initposition*4+1];
                            personal_zpos[a] = ausgangspositionen_techniker[initposition*4+2];
                            personal_yrot[a] = ausgangspositionen_techniker[initposition*4+3];
                            personal_size[a] = 1f;
                            if (outdoor_view_active == false) {
                                create_personal_indoor(a);
                            }
                            finished = true;
                            break;
                        case (int)PERSONAL_TYPE.PUTZFRAU:
                            personal_status[a] = true;
                            personal_type[a] = (int)PERSONAL_TYPE.PUTZFRAU;
                            personal_anim[a] = -1;
                            personal_indoor_object[a] = obj_putzfrau;
                            personal_mode[a] = (int)PUTZFRAU_MODE.IDLE_INIT;
                            personal_xpos[a] = ausgangspositionen_putzfrauen[initposition*4+0];
                            personal_ypos[a] = ausgangspositionen_putzfrauen[initposition*4+1];
                            personal_zpos[a] = ausgangspositionen_putzfrauen[initposition*4+2];
                            personal_yrot[a] = ausgangspositionen_putzfrauen[initposition*4+3];
                            personal_size[a] = 1f;
                            if (outdoor_view_active == false) {
                                create_personal_indoor(a);
                            }
                            finished = true;
                            break;
                        // Any type not matched above lands here and is stored as KUENSTLER. A
                        // performer starts in AUFTRITT_START rather than an idle mode and sets
                        // kuenstler_active.
                        default: //Kuenstler
                            personal_status[a] = true;
                            personal_type[a] = (int)PERSONAL_TYPE.KUENSTLER;
                            personal_anim[a] = -1;
                            // The performer's gender follows start_kuenstlerauftritt_male, which
                            // is read at the moment of creation.
                            if (start_kuenstlerauftritt_male == true) {
                                personal_indoor_object[a] = obj_kuenstler_male;
                            }
                            else {
                                personal_indoor_object[a] = obj_kuenstler_female;
                            }
                            personal_mode[a] = (int)KUENSTLER_MODE.AUFTRITT_START;
				if(spielerzelttyp == 0)
				{
	                            personal_xpos[a] = ausgangspositionen_kuenstler_imbiss[initposition*4+0];
	                            personal_ypos[a] = ausgangspositionen_kuenstler_imbiss[initposition*4+1];
	                            personal_zpos[a] = ausgangspositionen_kuenstler_imbiss[initposition*4+2];
	                            personal_yrot[a] = ausgangspositionen_kuenstler_imbiss[initposition*4+3];
				}else{
	                            personal_xpos[a] = ausgangspositionen_kuenstler_zelte[initposition*4+0];
	                            personal_ypos[a] = ausgangspositionen_kuenstler_zelte[initposition*4+1];
	                            personal_zpos[a] = ausgangspositionen_kuenstler_zelte[initposition*4+2];
	                            personal_yrot[a] = ausgangspositionen_kuenstler_zelte[initposition*4+3];
				}
                            personal_size[a] = 1f;
                            kuenstler_active = true;
                            if (outdoor_view_active == false) {
                                create_personal_indoor(a);
                            }
                            finished = true;
                            break;
                    }
                }
            }
    }
    
    /// <summary>
    /// Turns the two grill skewers around their local z axis once per call. The grill stays frozen
    /// while either the grill event or the power-outage event is active.
    /// </summary>
    private void animate_grill() {
        if (event_grill == true | event_stromausfall == true) {
            return;
        }
        // The stored angles are applied before they are advanced, so each frame shows the angle
        // computed in the previous frame.
        grill_spiess_01.transform.localEulerAngles = new Vector3(0f,0f,grill_rot_spiess_01);
        grill_spiess_02.transform.localEulerAngles = new Vector3(0f,0f,grill_rot_spiess_02);
        // Skewer 1 turns forward at 37 degrees per second and skewer 2 backward at 23 degrees per
        // second. At a 60 fps frame time of about 0.0167 s, that is about 0.62 and 0.38 degrees
        // per frame.
        grill_rot_spiess_01 += (Time.deltaTime*37f);
        // A single wrap keeps the angle within 0 to 360 as long as one frame's step stays below a
        // full turn.
        if(grill_rot_spiess_01 >= 360f) {
            grill_rot_spiess_01 -= 360f;
        }
        grill_rot_spiess_02 -= (Time.deltaTime*23f);
        if(grill_rot_spiess_02 < 0f) {
            grill_rot_spiess_02 += 360f;
        }     
    }

    /// <summary>
    /// Chooses a visitor's first outdoor goal and builds the path to it. Random.value lies in 0 to
    /// 1, so PrimaerzielSpielerzelt is used as a probability. For example, 0.3 sends about 30
    /// percent of visitors to the player's tent.
    /// </summary>
    private void create_primaerziel(int chr) {
       
        if (UnityEngine.Random.value < game.PrimaerzielSpielerzelt()) {
        	
        		// The player's tent goal is 48 + spielerzelt * 3, so spielerzelt 2 gives waypoint
        		// 54. The other outcome uses goal 0.
        		besucher_zielort[chr] = 48 + spielerzelt * 3;
		       	// The counters are increased before the path is requested, so they also count
		       	// visitors that are removed below when no path is found.
		       	num_primaerziel_spielerzelt++;
       	
        } else {
                besucher_zielort[chr] = 0;
                num_primaerziel_big_ride++;
        }
        // GetNewPath returns the visitor's starting index into its path entries; -1 means no path.
        // In that case the slot is freed and its model destroyed.
        besucher_path_index[chr] = CharacterCreatePathOutdoor.GetNewPath(chr, besucher_xpos[chr], besucher_zpos[chr], besucher_zielort[chr]);
        if (besucher_path_index[chr] == -1) {
            besucher_status[chr] = false;
            Destroy(besucher_object[chr]);
            besucher_object[chr] = null;
            Debug.Log("Error 4");
            return;
        }
        // Setting the destination to the current position leaves no movement pending until a
        // waypoint leg is assigned.
        besucher_xdestpos[chr] = besucher_xpos[chr];
        besucher_zdestpos[chr] = besucher_zpos[chr];
    }
    
    /// <summary>
    /// Builds the outdoor model for visitor slot chr from its outdoor prefab and attaches it under
    /// this system's GameObject. Visitor ids are chr + 1000 and staff ids chr + 2000, so the two
    /// kinds stay apart as long as slot numbers stay below 1000.
    /// </summary>
    private void create_besucher_outdoor(int chr) {
        besucher_object[chr] = (GameObject) Instantiate(besucher_outdoor_object[chr]);
        besucher_object[chr].transform.parent = this.gameObject.transform;
        besucher_animation[chr] = besucher_object[chr].GetComponent<Animation>();
        CharacterScript scrpt = besucher_object[chr].GetComponent<CharacterScript>();
        scrpt.character_id = chr + 1000;
        scrpt.character_type = CharacterScript.CharacterType.BESUCHER;
        // Doubling the walk clip speed is done on every new instance because each model starts
        // with default clip settings.
        besucher_animation[chr]["laufen"].speed = 2;
        // Resumes the stored clip. The start time is the clip's full length minus the remaining
        // timer; a length of 3.0 and a timer of 1.2 restart the clip at 1.8.
        if (besucher_anim[chr] != -1) {
            besucher_animation[chr][besucher_anim_name[besucher_anim[chr]]].time = besucher_anim_times[besucher_anim[chr]] - besucher_animtimer[chr];
            besucher_animation[chr].Play(besucher_anim_name[besucher_anim[chr]]);
        }
        return;
    }
    
    /// <summary>
    /// Indoor counterpart of create_besucher_outdoor. It uses the indoor prefab and attaches the
    /// model under obj_zelt_innenansichten, the root for the tent interior that
    /// change_character_visibility relies on.
    /// </summary>
    private void create_besucher_indoor(int chr) {
        besucher_object[chr] = (GameObject) Instantiate(besucher_indoor_object[chr]);
        besucher_object[chr].transform.parent = obj_zelt_innenansichten.transform;
        besucher_animation[chr] = besucher_object[chr].GetComponent<Animation>();
        CharacterScript scrpt = besucher_object[chr].GetComponent<CharacterScript>();
        scrpt.character_id = chr + 1000;
        scrpt.character_type = CharacterScript.CharacterType.BESUCHER;
        besucher_animation[chr]["laufen"].speed = 2;
        if (besucher_anim[chr] != -1) {
            besucher_animation[chr][besucher_anim_name[besucher_anim[chr]]].time = besucher_anim_times[besucher_anim[chr]] - besucher_animtimer[chr];
            besucher_animation[chr].Play(besucher_anim_name[besucher_anim[chr]]);
        }
        return;
    }
    
    /// <summary>
    /// Builds the indoor model for staff slot chr. The steps tag it with id chr + 2000 and its
    /// CharacterScript type, speed up its walking clips, dress waitresses and counter staff, resume
    /// a stored clip, and create a red marker object. It is called from create_new_character and
    /// from change_character_visibility, and both rely on the slot data being filled in first.
    /// </summary>
    private void create_personal_indoor(int chr) {
        personal_object[chr] = (GameObject) Instantiate(personal_indoor_object[chr]);
        personal_object[chr].transform.parent = obj_zelt_innenansichten.transform;
        personal_animation[chr] = personal_object[chr].GetComponent<Animation>();
        CharacterScript scrpt = personal_object[chr].GetComponent<CharacterScript>();
        scrpt.character_id = chr + 2000;
        // Maps the internal staff type to CharacterScript's enum. A type that matches no case
        // leaves character_type at the prefab's value.
        switch (personal_type[chr]) {
		    case (int)PERSONAL_TYPE.BEDIENUNG:
		        scrpt.character_type = CharacterScript.CharacterType.BEDIENUNG;
		        break;
            case (int)PERSONAL_TYPE.KUENSTLER:
                scrpt.character_type = CharacterScript.CharacterType.KUENSTLER;
                break;
            case (int)PERSONAL_TYPE.PUTZFRAU:
                scrpt.character_type = CharacterScript.CharacterType.PUTZFRAU;
                break;
            case (int)PERSONAL_TYPE.SECURITY:
                scrpt.character_type = CharacterScript.CharacterType.SECURITY;
                break;
            case (int)PERSONAL_TYPE.TECHNIK:
                scrpt.character_type = CharacterScript.CharacterType.TECHNIKER;
                break;
            case (int)PERSONAL_TYPE.THEKE:
                scrpt.character_type = CharacterScript.CharacterType.THEKE;
                break;
        }
        // Each branch speeds up every walking clip that the type's model has. The final else
        // covers THEKE, SECURITY and KUENSTLER, so their prefabs must contain a clip named laufen.
        if (personal_type[chr] == (int)PERSONAL_TYPE.TECHNIK) {
            personal_animation[chr]["laufen_puempel"].speed = 2;
            personal_animation[chr]["laufen_schraubenschluessel"].speed = 2;
        }else if (personal_type[chr] == (int)PERSONAL_TYPE.BEDIENUNG) {
            personal_animation[chr]["laufen"].speed = 2;
            personal_animation[chr]["laufen_bier"].speed = 2;
            personal_animation[chr]["laufen_huhn"].speed = 2;
        }else if (personal_type[chr] == (int)PERSONAL_TYPE.PUTZFRAU) {
            personal_animation[chr]["laufen"].speed = 2;
            personal_animation[chr]["laufen_wischmopp"].speed = 2;
        }else { //Theke und andere
            personal_animation[chr]["laufen"].speed = 2;
        }
		// Waitresses and counter staff share models, so both get the body lookup and the dirndl
		// texture.
		if(personal_type[chr] == (int)PERSONAL_TYPE.BEDIENUNG | personal_type[chr] == (int)PERSONAL_TYPE.THEKE)
		{//BEDIENUNG + THEKE
		            GameObject b;
					if(game.vars.bedienungTyp == Game.PersonalTyp.Billig)
					{
			                    // Transform.Find matches the child name exactly. The prefab chosen
			                    // in create_new_character for the same bedienungTyp must contain
			                    // this child, or reading .gameObject fails.
			                    b = personal_object[chr].transform.Find("bedienung_billig [body]").gameObject;
			        }else if(game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
			        {
			                    b = personal_object[chr].transform.Find("bedienung_sexy [body]").gameObject;
			        }else{
			                    b = personal_object[chr].transform.Find("bedienung_gestanden [body]").gameObject;
			        }
					// The texture follows bedienungDirndl: Billig uses dirndl 01, Mittel dirndl
					// 02, and any other value dirndl 03.
					if(game.vars.bedienungDirndl == Game.DirndlTyp.Billig)
					{
			        	// Reading renderer.material gives this renderer its own material copy, so
			        	// the texture change affects only this character.
			        	b.renderer.material.mainTexture = bedienungen_dirndl_01;
			        }else if(game.vars.bedienungDirndl == Game.DirndlTyp.Mittel)
			        {
			        	b.renderer.material.mainTexture = bedienungen_dirndl_02;
			        }else{
			        	b.renderer.material.mainTexture = bedienungen_dirndl_03;
			        }
		}
        
        // Same resume rule as for visitors, using per-type name and length tables. The default
        // branch assumes every other type is a performer.
        if (personal_anim[chr] != -1) {
            switch (personal_type[chr]) {
            case (int)PERSONAL_TYPE.BEDIENUNG:
                personal_animation[chr][personal_bedienung_anim_name[personal_anim[chr]]].time = personal_bedienung_anim_times[personal_anim[chr]] - personal_animtimer[chr];
                personal_animation[chr].Play(personal_bedienung_anim_name[personal_anim[chr]]);
                break;
            case (int)PERSONAL_TYPE.THEKE:
                personal_animation[chr][personal_theke_anim_name[personal_anim[chr]]].time = personal_theke_anim_times[personal_anim[chr]] - personal_animtimer[chr];
                personal_animation[chr].Play(personal_theke_anim_name[personal_anim[chr]]);
                break;
            case (int)PERSONAL_TYPE.PUTZFRAU:
                personal_animation[chr][personal_putzfrau_anim_name[personal_anim[chr]]].time = personal_putzfrau_anim_times[personal_anim[chr]] - personal_animtimer[chr];
                personal_animation[chr].Play(personal_putzfrau_anim_name[personal_anim[chr]]);
                break;
            case (int)PERSONAL_TYPE.SECURITY:
                personal_animation[chr][personal_security_anim_name[personal_anim[chr]]].time = personal_security_anim_times[personal_anim[chr]] - personal_animtimer[chr];
                personal_animation[chr].Play(personal_security_anim_name[personal_anim[chr]]);
                break;
            case (int)PERSONAL_TYPE.TECHNIK:
                personal_animation[chr][personal_techniker_anim_name[personal_anim[chr]]].time = personal_techniker_anim_times[personal_anim[chr]] - personal_animtimer[chr];
                personal_animation[chr].Play(personal_techniker_anim_name[personal_anim[chr]]);
                break;
            default://KUENSTLER
                personal_animation[chr][personal_kuenstler_anim_name[personal_anim[chr]]].time = personal_kuenstler_anim_times[personal_anim[chr]] - personal_animtimer[chr];
                personal_animation[chr].Play(personal_kuenstler_anim_name[personal_anim[chr]]);
                break;
            }
        }
        
        // Status 1 marks the slot's marker as present. change_character_visibility sets it to -1
        // when it destroys the marker for the outdoor view.
        character_markierung_status[chr] = 1;
        character_markierung_object[chr] = (GameObject) Instantiate(chr_markierung_rot);
        character_markierung_object[chr].transform.parent = obj_zelt_innenansichten.transform;
    }

    /// <summary>
    /// Builds or removes models only when outdoor_view_active differs from the value seen on the
    /// last call, so repeated calls in one view do nothing. Visitors with map type 0 exist only
    /// outdoors and those with type 1 only indoors. Visitors with any other map type are left
    /// unchanged. Staff exist only indoors.
    /// </summary>
    private void change_character_visibility() {
        int a;
        if (outdoor_view_active == outdoor_view_was_active) {
            return;
        }
        //Anzeigen/Ausblenden Besucher
        for (a = 0; a < number_besucher; a++) {
            // Switching to outdoor builds models for outdoor visitors and destroys those of indoor
            // visitors; the else branch does the reverse.
            if (outdoor_view_active == true) {
                if (besucher_map_type[a] == 0) {
                    create_besucher_outdoor(a);
                }
                else if (besucher_map_type[a] == 1) {
                    Destroy(besucher_object[a]);
                    besucher_object[a] = null;
                }
            }
            else {
                if (besucher_map_type[a] == 0) {
                    Destroy(besucher_object[a]);
                    besucher_object[a] = null;
                }
                else if (besucher_map_type[a] == 1) {
                    create_besucher_indoor(a);
                }
            }
        }
        //Anzeigen/Ausblenden Personal
        for (a = 0; a < MAX_GESAMTPERSONAL; a++) {
            if (personal_status[a] == true) {
                if (outdoor_view_active == true) {
                    Destroy(personal_object[a]);
                    personal_object[a] = null;
                    character_markierung_status[a] = -1;
                    Destroy(character_markierung_object[a]);
                    character_markierung_object[a] = null;
                }
                else {
                    create_personal_indoor(a);
                }
            }
        }
        // This must run after both loops. The next call then sees no change and returns early
        // instead of creating a second set of models.
        outdoor_view_was_active = outdoor_view_active;
        return;
    }

    /// <summary>
    /// Turns a direction (xdist, zdist) into a yaw in degrees within 0 to 360. Atan2(x, z) measures
    /// the angle from the +z axis toward +x. The result is converted with 180/pi and shifted by -90
    /// to match the models' facing. For example, (1, 0) gives 90 - 90 = 0, and (0, 1) gives 0 - 90
    /// + 360 = 270.
    /// </summary>
    private float get_character_rotation(float xdist, float zdist) {
        float arctang;
		float newyrot;
		
            arctang = Mathf.Atan2(xdist, zdist);
            // Atan2 returns values in -pi to pi, so adding one turn to negatives brings the angle
            // into 0 to 2 pi before the shift.
            if(arctang < 0.00f) {
                arctang += Mathf.PI*2;
            }else if(arctang >= Mathf.PI*2) {
                arctang -= Mathf.PI*2;
            }
            newyrot = arctang*57.29578f;
            newyrot -= 90;
            if(newyrot < 0) {
                newyrot += 360;
            }
            return newyrot;
    }

    /// <summary>
    /// Picks the next outdoor leg for visitor chr and sets its target, heading and step vector. It
    /// returns 1 when a leg was set and -1 when the path is finished or the visitor stops. Each
    /// visitor owns 512 path entries starting at 512*chr, and the path is walked from
    /// besucher_path_index down toward entry 0.
    /// </summary>
    private int besucher_outdoor_create_way_to_next_waypoint(int chr) {
        int waypoint;
        float ziel_xcoor;
        float ziel_zcoor;
        float xdist;
        float zdist;
        float vectorlength;
        int r;
        
        if (besucher_path_index[chr] < 0) {
            return -1;
        }
        // WaypointTable stores x and z pairs, so waypoint w has its coordinates at entries 2w and
        // 2w+1.
        waypoint = CharacterCreatePathOutdoor.character_pathtrees[512*chr + besucher_path_index[chr]];
        ziel_xcoor = CharacterCreatePathOutdoor.WaypointTable[waypoint*2+0];
        ziel_zcoor = CharacterCreatePathOutdoor.WaypointTable[waypoint*2+1];
        xdist = Mathf.Abs(ziel_xcoor - besucher_xpos[chr]);
        zdist = Mathf.Abs(ziel_zcoor - besucher_zpos[chr]);
        // Arrival is a square test of 1 unit on each axis. Reaching the target moves on to the
        // next entry, and moving past entry 0 ends the path.
        if (xdist <= 1f && zdist <= 1f) {
            besucher_path_index[chr]--;
            if (besucher_path_index[chr] == -1) {
                return -1;
            }
            waypoint = CharacterCreatePathOutdoor.character_pathtrees[512*chr + besucher_path_index[chr]];
            ziel_xcoor = CharacterCreatePathOutdoor.WaypointTable[waypoint*2+0];
            ziel_zcoor = CharacterCreatePathOutdoor.WaypointTable[waypoint*2+1];
        }
        // Applies when the target waypoint is below 144 and at least one entry remains after it.
        // Otherwise the target is kept as it is.
        if (waypoint < 144 & besucher_path_index[chr] >= 1) {
            // For waypoints 48 to 143, a visitor with besucher_durst of 250 or more cuts the path
            // short: the waypoint is written into entry 0 and the index set to 1. After the
            // decrement below, this waypoint becomes the final target.
            if (waypoint >= 48) {
                if (besucher_durst[chr] >= 250) {
                    CharacterCreatePathOutdoor.character_pathtrees[512*chr+0] = waypoint;
                    besucher_path_index[chr] = 1;
                }
            }
            else if (waypoint < 48) {
                // Below 48, r lies in 0 to 99. Values 60 or higher, a 40 percent chance, write
                // 500000 into entry 0 and return -1 without setting a new leg. In the other 60
                // percent the path ends at this waypoint, as in the thirst case.
                r = (int)(UnityEngine.Random.value * 100);
                if (r >= 60) {
                    CharacterCreatePathOutdoor.character_pathtrees[512*chr+0] = 500000;
                    return -1;
                }
                CharacterCreatePathOutdoor.character_pathtrees[512*chr+0] = waypoint;
                besucher_path_index[chr] = 1;
            }
            // When no cut was made, this skips past the waypoint below 144 to the next entry. For
            // example, index 5 pointing at waypoint 60 with durst 100 moves to entry 4. With durst
            // 300, entry 0 becomes 60, the index goes from 1 to 0, and 60 stays the target.
            besucher_path_index[chr]--;
            waypoint = CharacterCreatePathOutdoor.character_pathtrees[512*chr + besucher_path_index[chr]];
            ziel_xcoor = CharacterCreatePathOutdoor.WaypointTable[waypoint*2+0];
            ziel_zcoor = CharacterCreatePathOutdoor.WaypointTable[waypoint*2+1];
        }
        xdist = ziel_xcoor - besucher_xpos[chr];
        zdist = ziel_zcoor - besucher_zpos[chr];
        // Normalising the offset gives a unit direction, used for both the heading and the step
        // vector.
        vectorlength = Mathf.Sqrt(xdist*xdist + zdist*zdist);
        xdist /= vectorlength;
        zdist /= vectorlength;
        besucher_xdestpos[chr] = ziel_xcoor;
        besucher_zdestpos[chr] = ziel_zcoor;
        besucher_yrot[chr] = get_character_rotation(xdist,zdist);
        // The step vector has length 5 along the unit direction toward the target.
        besucher_xadd[chr] = xdist*5;
        besucher_zadd[chr] = zdist*5;
        return 1;
    }

    /// <summary>
    /// Returns the x coordinate of an indoor waypoint from the table for the player's tent type: 0
    /// is Imbiss, 1 Klein, 2 Mittel, and any other value the Gross table. Entries are x and z
    /// pairs, so waypoint 7 reads entry 14.
    /// </summary>
    private float get_indoor_waypoint_xcoor(int waypoint) {
        switch (spielerzelttyp) {
        case 0://IMBISS
            return CharacterCreatePathIndoor.ZeltImbissWaypointTable[waypoint*2+0];
        case 1://KLEIN
            return CharacterCreatePathIndoor.ZeltKleinWaypointTable[waypoint*2+0];
        case 2://MITTEL
            return CharacterCreatePathIndoor.ZeltMittelWaypointTable[waypoint*2+0];
        default://GROSS/RIESIG
            return CharacterCreatePathIndoor.ZeltGrossWaypointTable[waypoint*2+0];
        }
    }
    
    /// <summary>
    /// Same tent-type choice as get_indoor_waypoint_xcoor, reading the second value of each pair,
    /// so waypoint 7 reads entry 15.
    /// </summary>
    private float get_indoor_waypoint_zcoor(int waypoint) {
        switch (spielerzelttyp) {
        case 0://IMBISS
            return CharacterCreatePathIndoor.ZeltImbissWaypointTable[waypoint*2+1];
        case 1://KLEIN
            return CharacterCreatePathIndoor.ZeltKleinWaypointTable[waypoint*2+1];
        case 2://MITTEL
            return CharacterCreatePathIndoor.ZeltMittelWaypointTable[waypoint*2+1];
        default://GROSS/RIESIG
            return CharacterCreatePathIndoor.ZeltGrossWaypointTable[waypoint*2+1];
        }
    }
}
