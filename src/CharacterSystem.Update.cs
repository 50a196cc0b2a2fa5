/*
 * Runs the per-frame work of the character system. OnUpdate first moves visitors and staff and
 * updates their visibility. It then recomputes visitor moods and the tent's economic factors,
 * creates staff queued in the add_ counters, and, only in the indoor view, redraws counter props,
 * vomit puddles, table dirt, icons and selection rings. Icons live in a fixed pool of slots
 * (icon_status, icon_object, icon_mode, icon_counter, icon_size) that icon_create, icon_display
 * and icon_destroy share. Callers keep the slot index they were given, and -1 means they hold no
 * icon.
 */
using UnityEngine;

public partial class CharacterSystem : MonoBehaviour
{
	/// <summary>
	/// Stored as int in besucher_mode. The first six modes place a visitor outside the player's
	/// tent, and calculate_wirtschaftsfaktoren excludes exactly these six; every other mode counts
	/// as being inside the tent.
	/// </summary>
	enum BESUCHER_MODE
	{
		LAUFEN_OUTDOOR,
		IM_KONKURENZZELT,
		RIDE_FAHREN,
		OUTDOOR_KOTZEN,
		RIDE_ANSCHAUEN,
		OUTDOOR_IDLE,
		
		INDOOR_SITZPLATZ_SUCHEN,
		INDOOR_ZUM_SITZPLATZ_GEHEN,
		INDOOR_AUSGANG_SUCHEN,
		INDOOR_ZELT_VERLASSEN,
		INDOOR_SITZEN_INIT,
		INDOOR_SITZEN_IDLE,
		INDOOR_SITZEN_WARTEN,
		INDOOR_KOTZEN,
		INDOOR_RANDALIEREN,
		
		BEKOMMT_BESTELLUNG,
		TRINKT_BIER,
		ISST_HUHN,
		
		BESUCHER_ZIEHT_AB,
		
		BESUCHER_GEHT_ZUR_WC_TUERE,
		BESUCHER_GEHT_RAUS_ZUM_WC,
		BESUCHER_IST_AUF_WC,
		BESUCHER_KOMMT_VOM_WC,
	}
	
	/// <summary>
	/// Stored as int in besucher_bestellt; calculate_wirtschaftsfaktoren counts BIER and HUHN
	/// orders each frame.
	/// </summary>
	enum BESUCHER_BESTELLUNG
	{
		NIX,
		BIER,
		HUHN,
	}
	
	enum CHARACTER_SEX
	{
		MALE,
		FEMALE,
	}
	
	enum MAP_TYPE
	{
		OUTDOOR,
		INDOOR,
		RIDE,
		KONKURENZZELT,
	}
	
	/// <summary>
	/// Stored as int in personal_type and passed to create_new_character. KUENSTLER also decides
	/// how draw_character_markierungen places the ring.
	/// </summary>
	public enum PERSONAL_TYPE
	{
		BEDIENUNG = 0,
		THEKE,
		SECURITY,
		TECHNIK,
		PUTZFRAU,
		KUENSTLER,
	}
	
	/// <summary>
	/// ResetCharacterAction returns each selected state to the state it came from:
	/// CHARACTER_SELECTED to IDLE_INIT, CHARACTER_SELECTED_BIER to BIER_WARTEND, and
	/// CHARACTER_SELECTED_HUHN to HUHN_WARTEND.
	/// </summary>
	enum BEDIENUNG_MODE
	{
		LAUFEN,
		IDLE_INIT,
		IDLE,
		CHARACTER_SELECTED,
		BIER_WARTEND,
		HUHN_WARTEND,
		CHARACTER_SELECTED_BIER,
		CHARACTER_SELECTED_HUHN,
		LAUFEN_BIER,
		LAUFEN_HUHN,
		BIER_SERVIEREN,
		HUHN_SERVIEREN,
		
		KOMMT_VOM_KLO,
	}
	
	/// <summary>
	/// Inserting or reordering members before CHARACTER_SELECTED here, or in the SECURITY,
	/// TECHNIKER or PUTZFRAU enums, changes the numbers that ResetCharacterAction compares against.
	/// </summary>
	enum THEKE_MODE
	{
		LAUFEN,
		IDLE_INIT,
		IDLE,
		CHARACTER_SELECTED,
		GOTO_GRILL,
		GOTO_FASS,
		HUHN_FERTIG_MACHEN,
		BIER_ZAPFEN,
		HUHN_ABSTELLEN,
		BIER_ABSTELLEN,
	}
	
	enum SECURITY_MODE
	{
		LAUFEN,
		IDLE_INIT,
		IDLE,
		CHARACTER_SELECTED,
		GOTO_RANDALIERER,
		RANDALIERER_VERPRUEGELN,
		GOTO_BASE_POS,
		
		KOMMT_VOM_KLO,
	}
	
	enum TECHNIKER_MODE
	{
		LAUFEN,
		IDLE_INIT,
		IDLE,
		CHARACTER_SELECTED,
		GOTO_ZAPFANLAGE,
		GOTO_HAEHNCHENGRILL,
		GOTO_MUSIKANLAGE,
		GOTO_STROMKASTEN,
		
		GOTO_WC_TUERE,
		REPARIEREN_ZAPFANLAGE,
		REPARIEREN_HAEHNCHENGRILL,
		REPARIEREN_MUSIKANLAGE,
		REPARIEREN_STROMKASTEN,
		REPARIEREN_WC_RAUSLAUFEN,
		REPARIEREN_WC_WARTEN,
		REPARIEREN_WC_REINLAUFEN,
		
		GOTO_BASE_POS,
	}
	
	enum PUTZFRAU_MODE
	{
		LAUFEN,
		IDLE_INIT,
		IDLE,
		CHARACTER_SELECTED,
		GOTO_TISCH,
		GOTO_KOTZE,
		PUTZEN_TISCH,
		PUTZEN_KOTZE,
		GOTO_BASE_POS,
		
		KOMMT_VOM_KLO,
	}
	
	enum KUENSTLER_MODE
	{
		AUFTRITT_START,
		GEH_ZUR_BUEHNE,
		IDLE_INIT,
		IDLE_PLAY,
		ZELT_VERLASSEN,
	}
	
	/// <summary>
	/// The order must match the numeric cases in icon_create: BIER is 0 through DEFEKT at 7, and
	/// DRECKIG falls into that method's default case.
	/// </summary>
	enum ICON_TYPE
	{
		BIER,
		HUHN,
		SONNE,
		WOLKE,
		GEWITTER,
		SCHLECHT,
		WC,
		DEFEKT,
		DRECKIG,
	}
	
	/// <summary>
	/// Active puddles are placed at a waypoint taken from the coordinate table for the current tent
	/// size. The x value is at index waypoint*2 and the z value at waypoint*2+1, so waypoint 3
	/// reads entries 6 and 7. Inactive puddles are hidden by moving them far below the floor and
	/// scaling them to zero; they are not deactivated.
	/// </summary>
	void	draw_kotzfuetzen()
	{
		for (int	loop_counter = 0; loop_counter < MAX_KOTZFUETZEN; loop_counter++)
		{
			if (kotzfuetzen_status[loop_counter])					// ist die kotzfuetze aktiv ?
			{
				float	pos_x;
				float	pos_z;
					
				// Tent types 0 to 2 each have their own table, and any other value uses the large
				// tent's table.
				switch (spielerzelttyp)						// je nach spielerzelttyp passenden waypoint table benutzen 
				{
					case	0:
						pos_x = CharacterCreatePathIndoor.ZeltImbissWaypointTable[kotzfuetzen_waypoint[loop_counter] * 2];
						pos_z = CharacterCreatePathIndoor.ZeltImbissWaypointTable[(kotzfuetzen_waypoint[loop_counter] * 2) + 1];
						
						break;
					
					case	1:
						pos_x = CharacterCreatePathIndoor.ZeltKleinWaypointTable[kotzfuetzen_waypoint[loop_counter] * 2];
						pos_z = CharacterCreatePathIndoor.ZeltKleinWaypointTable[(kotzfuetzen_waypoint[loop_counter] * 2) + 1];
						
						break;
					
					case	2:
						pos_x = CharacterCreatePathIndoor.ZeltMittelWaypointTable[kotzfuetzen_waypoint[loop_counter] * 2];
						pos_z = CharacterCreatePathIndoor.ZeltMittelWaypointTable[(kotzfuetzen_waypoint[loop_counter] * 2) + 1];

						break;
						
					default:
						pos_x = CharacterCreatePathIndoor.ZeltGrossWaypointTable[kotzfuetzen_waypoint[loop_counter] * 2];
						pos_z = CharacterCreatePathIndoor.ZeltGrossWaypointTable[(kotzfuetzen_waypoint[loop_counter] * 2) + 1];

						break;
				}
				
				// The height of 0.05 keeps the puddle just above the floor. The scale is uniform
				// and comes from the puddle's own size.
				kotzfuetzen_object[loop_counter].transform.localPosition = new Vector3 (pos_x, 0.05f, pos_z);
				kotzfuetzen_object[loop_counter].transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				kotzfuetzen_object[loop_counter].transform.localScale = new Vector3 (kotzfuetzen_size[loop_counter], kotzfuetzen_size[loop_counter], kotzfuetzen_size[loop_counter]);
			}
			else
			{
				kotzfuetzen_object[loop_counter].transform.localPosition = new Vector3 (0f, -10000f, 0f);
				kotzfuetzen_object[loop_counter].transform.localScale = new Vector3 (0f, 0f, 0f);
			}
		}
	}
	
	/// <summary>
	/// The number of tables checked grows with the tent type: 4, 8, 12 or 16. Each stain's alpha is
	/// its dirt level times 1.5, so a level of 0.4 gives alpha 0.6. A dirt icon is added once the
	/// level reaches 0.4.
	/// </summary>
	void	draw_tisch_dreckflecken()
	{				
		switch (spielerzelttyp)
		{
			case	0:
				for (int	loop_counter = 0; loop_counter < 4; loop_counter++)
				{
					Color	mat_color = new Color (1, 1, 1, dreckfleck_zustand_tisch[loop_counter] * 1.5f);
			
					dreckfleck_renderer[loop_counter].material.color = mat_color;
			
					// An icon id of -1 means the table has no icon yet, so each dirty table gets
					// one icon. The dirty-table counter only rises when a pool slot was actually
					// free; if the pool is full, the next frame tries again.
					if ((dreckfleck_zustand_tisch[loop_counter] >= 0.4f) && (dreckfleck_icon[loop_counter] == -1))
					{
						dreckfleck_icon[loop_counter] = icon_create ((int)ICON_TYPE.DRECKIG, dreckfleck_object[loop_counter].transform.localPosition.x, 3f, dreckfleck_object[loop_counter].transform.localPosition.z);
						
						if (dreckfleck_icon[loop_counter] != -1)
						{
							anzahl_schmutzige_tische++;
						}
					}
				}
				
				break;
	 
			case	1:
				for (int	loop_counter = 0; loop_counter < 8; loop_counter++)
				{
					Color	mat_color = new Color (1, 1, 1, dreckfleck_zustand_tisch[loop_counter] * 1.5f);
			
					dreckfleck_renderer[loop_counter].material.color = mat_color;
					
					if ((dreckfleck_zustand_tisch[loop_counter] >= 0.4f) && (dreckfleck_icon[loop_counter] == -1))
					{
						dreckfleck_icon[loop_counter] = icon_create ((int)ICON_TYPE.DRECKIG, dreckfleck_object[loop_counter].transform.localPosition.x, 3f, dreckfleck_object[loop_counter].transform.localPosition.z);
						
						if (dreckfleck_icon[loop_counter] != -1)
						{
							anzahl_schmutzige_tische++;
						}
					}
				}
				
				break;
	 
			case	2:
				for (int	loop_counter = 0; loop_counter < 12; loop_counter++)
				{
					Color	mat_color = new Color (1, 1, 1, dreckfleck_zustand_tisch[loop_counter] * 1.5f);
			
					dreckfleck_renderer[loop_counter].material.color = mat_color;
					
					if ((dreckfleck_zustand_tisch[loop_counter] >= 0.4f) && (dreckfleck_icon[loop_counter] == -1))
					{
						dreckfleck_icon[loop_counter] = icon_create ((int)ICON_TYPE.DRECKIG, dreckfleck_object[loop_counter].transform.localPosition.x, 3f, dreckfleck_object[loop_counter].transform.localPosition.z);
						
						if (dreckfleck_icon[loop_counter] != -1)
						{
							anzahl_schmutzige_tische++;
						}
					}
				}
				
				break;
	 
			case	3:
				for (int	loop_counter = 0; loop_counter < 16; loop_counter++)
				{
					Color	mat_color = new Color (1, 1, 1, dreckfleck_zustand_tisch[loop_counter] * 1.5f);
			
					dreckfleck_renderer[loop_counter].material.color = mat_color;
					
					if ((dreckfleck_zustand_tisch[loop_counter] >= 0.4f) && (dreckfleck_icon[loop_counter] == -1))
					{
						// In the large tent the icon is placed at height 1.5 instead of 3.
						dreckfleck_icon[loop_counter] = icon_create ((int)ICON_TYPE.DRECKIG, dreckfleck_object[loop_counter].transform.localPosition.x, 1.5f, dreckfleck_object[loop_counter].transform.localPosition.z);
						
						if (dreckfleck_icon[loop_counter] != -1)
						{
							anzahl_schmutzige_tische++;
						}
					}
				}
				
				break;
		}
	}
	
	/// <summary>
	/// For each of the five event flags, an icon is created once while the flag is true and
	/// destroyed as soon as it turns false; storing the slot id prevents a new icon every frame.
	/// Afterwards every used pool slot is animated: mode 0 pops in, mode 1 holds, and any other
	/// mode shrinks away and frees the slot.
	/// </summary>
	void	icon_display()
	{	
		if (event_soundsystem == true)
		{
			if (event_icon_id_soundsystem == -1)
			{
				// The sound system and power failure icons use different positions in tent type 0
				// than in all larger tents.
				switch (spielerzelttyp)
				{
					case	0:
						event_icon_id_soundsystem = icon_create ((int)ICON_TYPE.DEFEKT, 2.4f, 5f, -30.7f);
						
						break;
						
					default:
						event_icon_id_soundsystem = icon_create ((int)ICON_TYPE.DEFEKT, 2f, 4f, -27.6f);
						
						break;
				}
			}
		}
		else
		{
			if (event_icon_id_soundsystem != -1)
			{
				icon_destroy (event_icon_id_soundsystem);
				event_icon_id_soundsystem = -1;
			}
		}
		
		if (event_wc == true)
		{
			if (event_icon_id_wc == -1)
			{
				event_icon_id_wc = icon_create ((int)ICON_TYPE.WC, -17.9f, 3.4f, -20.5f);
			}
		}
		else
		{
			if (event_icon_id_wc != -1)
			{
				icon_destroy (event_icon_id_wc);
				event_icon_id_wc = -1;
			}
		}
		
		if (event_zapfanlage == true)
		{
			if (event_icon_id_zapfanlage == -1)
			{
				event_icon_id_zapfanlage = icon_create ((int)ICON_TYPE.DEFEKT, -16.1f, 3.7f, -11.9f);
			}
		}
		else
		{
			if (event_icon_id_zapfanlage != -1)
			{
				icon_destroy (event_icon_id_zapfanlage);
				event_icon_id_zapfanlage = -1;
			}	
		}
		
		if (event_grill == true)
		{
			if (event_icon_id_grill == -1)
			{
				event_icon_id_grill = icon_create ((int)ICON_TYPE.DEFEKT, -19.9f, 2.6f, -9.1f);
			}
		}
		else
		{
			if (event_icon_id_grill != -1)
			{
				icon_destroy (event_icon_id_grill);
				event_icon_id_grill = -1;
			}	
		}
		
		if (event_stromausfall == true)
		{
			if (event_icon_id_stromausfall == -1)
			{
				switch (spielerzelttyp)
				{
					case	0:
						event_icon_id_stromausfall = icon_create ((int)ICON_TYPE.DEFEKT, 0.1f, 3.6f, -30.9f);
						
						break;
						
					default:
						event_icon_id_stromausfall = icon_create ((int)ICON_TYPE.DEFEKT, 3.8f, 3.6f, -30.9f);
						
						break;
				}
			}
		}
		else
		{
			if (event_icon_id_stromausfall != -1)
			{
				icon_destroy (event_icon_id_stromausfall);
				event_icon_id_stromausfall = -1;
			}	
		}
		
		for (int	loop_counter = 0; loop_counter < MAX_ICONS; loop_counter++)
		{
			if (icon_status[loop_counter] == true)
			{
				if (icon_mode[loop_counter] == 0)
				{
					// The size is 1.5 plus a sine wobble whose frequency rises and whose amplitude
					// (1 - counter) falls to zero. Example: counter 0.25 gives
					// |sin(2π·1.5625)|·0.75 ≈ 0.29, so the size is about 1.79. At counter 0 the
					// sine is 0, so the zero size set by icon_create becomes 1.5 on the first
					// frame.
					icon_size[loop_counter] = 1.5f + Mathf.Abs (Mathf.Sin (2f * Mathf.PI * (icon_counter[loop_counter] + 1) * (icon_counter[loop_counter] + 1)) * (1 - icon_counter[loop_counter]));
					
					// The counter rises by 2 per second, so the pop-in takes half a second before
					// the icon switches to the holding mode 1.
					icon_counter[loop_counter] += Time.deltaTime * 2;
					
					if (icon_counter[loop_counter] >= 1f)
					{
						icon_counter[loop_counter] = 0f;
						icon_size[loop_counter] = 1.5f;
						icon_mode[loop_counter] = 1;
					}
				}
				else if (icon_mode[loop_counter] == 1)
				{
					
				}
				else
				{
					// Shrinks by 2.5 per second, so starting from 1.5 the icon disappears after
					// 0.6 s. The slot is then released in the same way icon_destroy releases it.
					icon_size[loop_counter] -= Time.deltaTime * 2.5f;
					
					if (icon_size[loop_counter] <= 0f)
					{
						icon_size[loop_counter] = 0f;
						icon_status[loop_counter] = false;
						icon_mode[loop_counter] = 0;
						Destroy (icon_object[loop_counter]);
						icon_object[loop_counter] = null;
					}
				}
				
				// The object is null here if the slot was freed earlier in this same iteration.
				if (icon_object[loop_counter] != null)
				{
					icon_object[loop_counter].transform.localScale = new Vector3 (icon_size[loop_counter], icon_size[loop_counter], icon_size[loop_counter]);
					// Turning the icon toward the camera every frame keeps it facing the viewer as
					// a billboard.
					icon_object[loop_counter].transform.LookAt (scene_camera.transform);
				}
			}
		}	
	}
	
	/// <summary>
	/// Looks for the first free slot in order, marks it used, creates the prefab for the given type
	/// and returns the slot index. It returns -1 when all MAX_ICONS slots are in use, so callers
	/// must check for -1 before they use the result.
	/// </summary>
	int	icon_create (int type, float xpos, float ypos, float zpos)
	{
		bool found_icon = false;
		
		for (int loop_counter = 0; (loop_counter < MAX_ICONS) && (found_icon == false); loop_counter++)
		{
			if (icon_status[loop_counter] == false)
			{
				icon_status[loop_counter] = true;
				
				switch (type)
				{
					case	0:
						icon_object[loop_counter] = Instantiate (obj_icon_bier) as GameObject;
						
						break;
					
					case	1:
						icon_object[loop_counter] = Instantiate (obj_icon_huhn) as GameObject;
						
						break;
						
					case	2:
						icon_object[loop_counter] = Instantiate (obj_icon_sonne) as GameObject;
						
						break;
						
					case	3:
						icon_object[loop_counter] = Instantiate (obj_icon_wolke) as GameObject;
						
						break;
						
					case	4:
						icon_object[loop_counter] = Instantiate (obj_icon_gewitter) as GameObject;
						
						break;
						
					case	5:
						icon_object[loop_counter] = Instantiate (obj_icon_schlecht) as GameObject;
						
						break;
						
					case	6:
						icon_object[loop_counter] = Instantiate (obj_icon_wc) as GameObject;
						
						break;
						
					case	7:
						icon_object[loop_counter] = Instantiate (obj_icon_defekt) as GameObject;
						
						break;
						
					default:
						icon_object[loop_counter] = Instantiate (obj_icon_dreckig) as GameObject;
						
						break;
				}
				
				// The icon starts in pop-in mode at size 0, and icon_display animates it from
				// there.
				icon_mode[loop_counter] = 0;
				icon_counter[loop_counter] = 0f;
				
				icon_size[loop_counter] = 0f;
				
				// The parent is set before the local position, so xpos/ypos/zpos are coordinates
				// relative to the tent interior.
				icon_object[loop_counter].transform.parent = obj_zelt_innenansichten.transform;
				icon_object[loop_counter].transform.localPosition = new Vector3 (xpos, ypos, zpos);
				icon_object[loop_counter].transform.localScale = new Vector3 (icon_size[loop_counter], icon_size[loop_counter], icon_size[loop_counter]);
				icon_object[loop_counter].transform.LookAt (scene_camera.transform);
				
				found_icon = true;
				
				return loop_counter;
			}
		}
		
		return -1;
	}
	
	void	draw_character_markierungen ()		// malt die roten Kreise unter den angewählten Personen
	{
		// Every staff slot with a nonzero marker status has its ring moved under the character.
		// All rings share one rotation angle.
		for (int	loop_counter = 0; loop_counter < MAX_GESAMTPERSONAL; loop_counter++)
		{
			if (character_markierung_status[loop_counter] != 0)
			{				
				character_markierung_object[loop_counter].transform.localEulerAngles = new Vector3 (0f, chr_markierung_rotation, 0f);
				character_markierung_object[loop_counter].transform.localPosition = new Vector3 (personal_xpos[loop_counter], 0.05f, personal_zpos[loop_counter]);
				
				// The performer's ring is placed at y -5, below the floor, so it is not visible.
				if (personal_type[loop_counter] == (int)PERSONAL_TYPE.KUENSTLER)
				{
					character_markierung_object[loop_counter].transform.localPosition = new Vector3 (personal_xpos[loop_counter], -5f, personal_zpos[loop_counter]);
				}
			}
		}
		
		// The ring turns at 35 degrees per second. Subtracting 360 keeps the angle in range
		// without losing the part past 360.
		chr_markierung_rotation += Time.deltaTime * 35f;
		
		if (chr_markierung_rotation >= 360f)
		{
		 	chr_markierung_rotation -= 360f;
		}
	}
	
	/// <summary>
	/// First maps the game settings to 0..1 with (value - min) / (max - min), clamped. For example,
	/// with a price range of 5 to 10, a price of 8 gives 0.6. Then, for each visitor inside the
	/// tent, it counts orders, applies mood effects scaled by deltaTime, and clamps the mood.
	/// Finally it derives the average moods and the overall tent mood.
	/// </summary>
	void	calculate_wirtschaftsfaktoren ()
	{
		durchschnittsstimmung_festplatz = 0f;
		durchschnittsstimmung_spielerzelt = 0f;
				
		
		besucher_im_zelt = 0;
		besucher_wollen_bier = 0;
		besucher_wollen_huhn = 0;
		
		
		float	tmpstimmung_im_zelt = 0f;
					
		bier_qualitaet = Mathf.Clamp (game.BierMixQuality() / 100f, 0.0f, 1.0f);
		// The variety index is divided by 3, so indices 0 to 3 map to 0, 0.33, 0.67 and 1, and
		// larger indices are clamped to 1.
		bier_sorte = Mathf.Clamp ((float)(int)game.vars.bierSorte / 3f, 0.0f, 1.0f);
		bier_preis = Mathf.Clamp ((float)(game.vars.bierVerkaufspreis - game.config.bierVerkaufspreisMin) / (float)(game.config.bierVerkaufspreisMax - game.config.bierVerkaufspreisMin), 0.0f, 1.0f);
		bier_fuellstand = Mathf.Clamp ((float)(game.vars.bierFuellstand - game.config.bierFuellstandMin) / (float)(game.config.bierFuellstandMax - game.config.bierFuellstandMin), 0.0f, 1.0f);
		
		hendl_sorte = Mathf.Clamp ((float)(int)game.vars.hendlSorte / 3f, 0.0f, 1.0f);
		hendl_preis = Mathf.Clamp ((float)(game.vars.hendlVerkaufspreis - game.config.hendlVerkaufspreisMin) / (float)(game.config.hendlVerkaufspreisMax - game.config.hendlVerkaufspreisMin), 0.0f, 1.0f);
					
		float	zeltlautstaerke = Mathf.Clamp ((float)(game.vars.zeltLautstaerke - game.config.zeltLautstaerkeMin) / (float)(game.config.zeltLautstaerkeMax - game.config.zeltLautstaerkeMin), 0.0f, 1.0f);
		float	zelttemperatur = Mathf.Clamp ((float)(game.vars.zeltTemperatur - game.config.zeltTemperaturMin) / (float)(game.config.zeltTemperaturMax - game.config.zeltTemperaturMin), 0.0f, 1.0f);
				
		// anzahl besucher > stimmungsaenderungs-aktionen wie sound, temperatur, kuenstler...
		
		for (int	loop_counter = 0; loop_counter < number_besucher; loop_counter++)
		{
			// The fairground average adds up every visitor slot, whatever its status or location,
			// and is divided by number_besucher after the loop.
			durchschnittsstimmung_festplatz += besucher_stimmung[loop_counter];
			
			if ((besucher_status[loop_counter] == true) && (besucher_mode[loop_counter] != (int)BESUCHER_MODE.OUTDOOR_IDLE) && (besucher_mode[loop_counter] != (int)BESUCHER_MODE.LAUFEN_OUTDOOR) && (besucher_mode[loop_counter] != (int)BESUCHER_MODE.OUTDOOR_KOTZEN) && (besucher_mode[loop_counter] != (int)BESUCHER_MODE.RIDE_ANSCHAUEN) && (besucher_mode[loop_counter] != (int)BESUCHER_MODE.RIDE_FAHREN) && (besucher_mode[loop_counter] != (int)BESUCHER_MODE.IM_KONKURENZZELT))
			{
				if (besucher_bestellt[loop_counter] == (int)BESUCHER_BESTELLUNG.BIER)
				{
					besucher_wollen_bier++;
				}
				
				if (besucher_bestellt[loop_counter] == (int)BESUCHER_BESTELLUNG.HUHN)
				{
					besucher_wollen_huhn++;
				}
			
				// Uses the overall tent mood from the previous frame, because it is only
				// recomputed after this loop. At an overall mood of 0.4, each visitor loses 0.0006
				// per second.
				besucher_stimmung[loop_counter] -=  ((1f - gesamtstimmung_im_zelt) / 1000f) * Time.deltaTime;
				
				if ((event_soundsystem == true) || (event_stromausfall == true))
				{
					besucher_stimmung[loop_counter] -= Time.deltaTime * STIMMUNG_SENKEN_SOUNDAUSFALL;
				}
				
				// temperatur
				if (zelttemperatur <= 0.33f)
				{
					// Only temperatures in the outer thirds change mood; values between 0.33 and
					// 0.66 leave it unchanged. On the cold side the remapped value is inverted
					// before it weights the penalty.
					float	tmptemp = 1f - MathUtil.RemapInterval (zelttemperatur, 0f, 0.33f, 0f, 1f);
					
					besucher_stimmung[loop_counter] -= Time.deltaTime * tmptemp * STIMMUNG_SENKEN_TEMPERATUR;
				}
				else if (zelttemperatur >= 0.66f)
				{
					float	tmptemp = MathUtil.RemapInterval (zelttemperatur, 0.66f, 1f, 0f, 1f);
					
					besucher_stimmung[loop_counter] -= Time.deltaTime * tmptemp * STIMMUNG_SENKEN_TEMPERATUR;
				}

				// lautstaerke
				if (gesamtstimmung_im_zelt <= 0.4f)
				{
					// Music is judged by the crowd's mood, not by volume alone. With mood at 0.4
					// or below and volume at 0.5 or above, the bonus factor (0.5 + volume) runs
					// from 1.0 to 1.5. Between moods of 0.4 and 0.6, music has no effect.
					float	tmpsound = 1f - MathUtil.RemapInterval (gesamtstimmung_im_zelt, 0f, 0.4f, 0f, 1f);
		
					// bonus positiver ladeneffekt
					if (zeltlautstaerke >= 0.5f)
					{
						besucher_stimmung[loop_counter] += Time.deltaTime * tmpsound * (0.5f + zeltlautstaerke) * STIMMUNG_HEBEN_MUSIK;
					}
				}
				else if (gesamtstimmung_im_zelt >= 0.6f)
				{
					float	tmpsound = 1f - MathUtil.RemapInterval (gesamtstimmung_im_zelt, 0.6f, 1f, 0f, 1f);
					
					// malus negativer ladeneffekt
					if (zeltlautstaerke >= 0.75f)
					{
						// The penalty only applies to a good crowd (mood 0.6 or above) when volume
						// is at least 0.75. Its factor (0.25 + volume) then runs from 1.0 to 1.25.
						besucher_stimmung[loop_counter] -= Time.deltaTime * tmpsound * (0.25f + zeltlautstaerke) * STIMMUNG_SENKEN_MUSIK;
					}
				}
				
				// kuenstler
				if (kuenstler_active == true)
				{
					// The performer bonus scales from 0.5 at zero volume to 1.0 at full volume.
					besucher_stimmung[loop_counter] += Time.deltaTime * (0.5f + (0.5f * zeltlautstaerke)) * STIMMUNG_HEBEN_KUENSTLER;
				}
				
				// Clamping after all effects keeps every visitor's mood in 0..1 from frame to
				// frame.
				besucher_stimmung[loop_counter] = Mathf.Clamp (besucher_stimmung[loop_counter], 0.0f, 1.0f);
				
				besucher_im_zelt++;
				
				// Both sums receive the same values. The overall tent mood later gets penalties
				// and the occupancy factor, while durchschnittsstimmung_spielerzelt stays the
				// plain average.
				tmpstimmung_im_zelt += besucher_stimmung[loop_counter];
				
				durchschnittsstimmung_spielerzelt += besucher_stimmung[loop_counter];
			}
		}
		
		durchschnittsstimmung_festplatz /= number_besucher;
		
		if (besucher_im_zelt == 0)
		{
			// With nobody inside, the overall mood is 0, the tent average stays 0, and
			// zeltauslastung keeps its previous value.
			gesamtstimmung_im_zelt = 0;
		}
		else
		{
			gesamtstimmung_im_zelt = tmpstimmung_im_zelt / (float)besucher_im_zelt;
			
			durchschnittsstimmung_spielerzelt /= (float)besucher_im_zelt;
			
			if (anzahl_vandalen != 0)
			{
				// Each vandal subtracts one eighth of the weight, so two vandals remove
				// GEWICHTUNG_VANDALEN / 4. Each puddle is handled the same way below.
				gesamtstimmung_im_zelt -= ((GEWICHTUNG_VANDALEN / 8f) * (float)anzahl_vandalen);
			}			
			
			if (anzahl_kotzfuetzen != 0)
			{
				gesamtstimmung_im_zelt -= ((GEWICHTUNG_KOTZFUETZEN / 8f) * (float)anzahl_kotzfuetzen);	
			}
			
			// Occupancy is the share of occupied seats, kept between
			// MULTIPLIKATOR_MIN_ZELTAUSLASTUNG and 1. For example, 30 visitors in 120 seats gives
			// 0.25 unless the minimum is higher.
			zeltauslastung = Mathf.Clamp ((float)besucher_im_zelt / (float)MAX_SITZPLAETZE, MULTIPLIKATOR_MIN_ZELTAUSLASTUNG, 1.0f);
			
			if (gesamtstimmung_im_zelt > 0)
			{
				gesamtstimmung_im_zelt *= zeltauslastung;
			}
			
			// Any value pushed below 0 by the penalties ends up as 0 here.
			gesamtstimmung_im_zelt = Mathf.Clamp (gesamtstimmung_im_zelt, 0.0f, 1.0f);
		}
	}
	
	
	/// <summary>
	/// Frees the slot at once, without the shrink animation. icon_id must be a real slot index,
	/// since -1 would be out of range. The caller must reset its stored id to -1 itself, as
	/// icon_display does.
	/// </summary>
	void icon_destroy (int icon_id)
	{		
		icon_size[icon_id] = 0f;
		icon_status[icon_id] = false;
		icon_mode[icon_id] = 0;
		Destroy (icon_object[icon_id]);
		icon_object[icon_id] = null;
	}
	
	/// <summary>
	/// Deselects the character the player has chosen, if any. Its ring is replaced with a fresh red
	/// marker, its mode goes back to the state it had before selection, and its size returns to 1.
	/// character_selected_by_player ends as -1 in every case.
	/// </summary>
	public void ResetCharacterAction ()
	{	
		if (character_selected_by_player != -1)
		{
			// The old marker object is destroyed and a new one is created. Status 2 is nonzero, so
			// draw_character_markierungen keeps positioning the new one.
			Destroy (character_markierung_object[character_selected_by_player]);
			character_markierung_object[character_selected_by_player] = Instantiate (chr_markierung_rot) as GameObject;
			character_markierung_object[character_selected_by_player].transform.parent = obj_zelt_innenansichten.transform;				
			character_markierung_status[character_selected_by_player] = 2;
			
			if (personal_type[character_selected_by_player] == (int)PERSONAL_TYPE.BEDIENUNG)
			{
				if (personal_mode[character_selected_by_player] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED)
				{
					personal_mode[character_selected_by_player] = (int)BEDIENUNG_MODE.IDLE_INIT;				
				}
				
				if (personal_mode[character_selected_by_player] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED_BIER)
				{
					personal_mode[character_selected_by_player] = (int)BEDIENUNG_MODE.BIER_WARTEND;				
				}
				
				if (personal_mode[character_selected_by_player] == (int)BEDIENUNG_MODE.CHARACTER_SELECTED_HUHN)
				{
					personal_mode[character_selected_by_player] = (int)BEDIENUNG_MODE.HUHN_WARTEND;				
				}
			}
			else 
			{
				// Non-waiter staff are reset via THEKE_MODE values; this relies on
				// CHARACTER_SELECTED and IDLE_INIT having the same numbers in the mode enums of
				// all staff that can be selected (the performer cannot).
				if (personal_mode[character_selected_by_player] == (int)THEKE_MODE.CHARACTER_SELECTED)
				{
					personal_mode[character_selected_by_player] = (int)THEKE_MODE.IDLE_INIT;
				}
			}
			
			personal_size[character_selected_by_player] = 1f;
		}
		
		character_selected_by_player = -1;
	} 
	
	
	public void OnUpdate ()
	{
		// The loop body runs exactly once per call.
		for (int start = 0; start < 1; start++)
		{
			character_motion_control_besucher ();
			
			character_motion_control_personal ();
			
			change_character_visibility ();
		}
		
		// Runs after the motion updates, so the in-tent counts and orders reflect this frame's
		// visitor modes.
		calculate_wirtschaftsfaktoren ();
		
		/////////////////////////////////////
		///// änderungen (benutzer: neue personalen hinzufügen)
		/////////////////////////////////////
		
		///// künstlerauftritte..
		if ((start_kuenstlerauftritt_male == true) || (start_kuenstlerauftritt_female == true))
		{
			// A performer is only created when none is active. Both request flags are cleared
			// every frame, so a request made while a performer is on stage is dropped, not queued.
			if (kuenstler_active == false)
			{
				create_new_character ((int)PERSONAL_TYPE.KUENSTLER, 0);
			}
		}
		
		start_kuenstlerauftritt_male = false;
		start_kuenstlerauftritt_female = false;
		
		
		///// änderung: anzahl bedienungen habe sich geändert
		if (add_bedienung != 0)
		{
			// Each requested waiter receives the current count as its index, and the count then
			// increases by one. Requests beyond the configured maximum are dropped. For example,
			// with 2 waiters, a maximum of 3 and a request for 2, only one is created. The request
			// counter is always cleared afterwards; the other staff types below work the same way.
			for (int loop_counter = 0; loop_counter < add_bedienung; loop_counter++)
			{
				if (number_bedienungen < game.config.maxMitarbeiterBedienung)
				{
					create_new_character ((int)PERSONAL_TYPE.BEDIENUNG, number_bedienungen);
					
					number_bedienungen++;
				}
			}
			
			add_bedienung = 0;
		}
		
		
		///// änderung: anzahl thekenpersonal habe sich geändert
		if (add_theke != 0)
		{
			for (int loop_counter = 0; loop_counter < add_theke; loop_counter++)
			{
				if (number_thekenpersonal < game.config.maxMitarbeiterKueche)
				{
					create_new_character ((int)PERSONAL_TYPE.THEKE, number_thekenpersonal);
				
					number_thekenpersonal++;
				}
			}

			add_theke = 0;
		}
		
		
		///// änderung: anzahl security habe sich geändert
		if (add_security != 0)
		{
			for (int loop_counter = 0; loop_counter < add_security; loop_counter++)
			{
				if (number_security < game.config.maxMitarbeiterSecurity)
				{
					create_new_character ((int)PERSONAL_TYPE.SECURITY, number_security);
					
					number_security++;
				}
			}
			
			add_security = 0;
		}
		
		
		///// änderung: anzahl techniker habe sich geändert
		if (add_techniker != 0)
		{
			for (int loop_counter = 0; loop_counter < add_techniker; loop_counter++)
			{
				if (number_techniker < game.config.maxMitarbeiterTechniker)
				{
					create_new_character ((int)PERSONAL_TYPE.TECHNIK, number_techniker);
				
					number_techniker++;
				}
			}
			
			add_techniker = 0;
		}
		
		
		///// änderung: anzahl putzfrau hat sich geändert
		if (add_putzfrau != 0)
		{
			for (int loop_counter = 0; loop_counter < add_putzfrau; loop_counter++)
			{
				if (number_putzfrauen < game.config.maxMitarbeiterReinigung)
				{
					create_new_character ((int)PERSONAL_TYPE.PUTZFRAU, number_putzfrauen);
				
					number_putzfrauen++;
				}
			}
			
			add_putzfrau = 0;
		}

		
		
		// All interior drawing is skipped in the outdoor view. This includes icon_display, so
		// event icons are only created or removed once the interior is shown again.
		if (outdoor_view_active == false)
		{
			// theke bier/teller sichtbar machen
			for (int loop_counter = 0; loop_counter < 5; loop_counter++)
			{
				// Five counter slots each show or hide their beer and plate according to the
				// status arrays.
				theke_bier_object[loop_counter].SetActiveRecursively (theke_bier_status[loop_counter]);

				theke_teller_object[loop_counter].SetActiveRecursively (theke_teller_status[loop_counter]);
			}
			
			
			draw_kotzfuetzen ();
		
				
			animate_grill ();
		
				
			draw_tisch_dreckflecken ();	
			
		
			// draw icons
			icon_display ();
				
		
			draw_character_markierungen ();
		}
	}
}
