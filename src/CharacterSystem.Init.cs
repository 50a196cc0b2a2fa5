/*
 * Builds all the character-simulation state at once: it resets counters and event flags, allocates
 * parallel besucher_* and personal_* arrays, and looks up scene presets by hierarchy path. It then
 * derives limits from the tent type and the kitchen PersonalTyp and clones one invisible
 * dreckfleck per table. After initializing both path systems, it fills every besucher slot with a
 * random sex, a waypoint start and a matched outdoor/indoor preset pair, and finally creates the
 * hired personal kind by kind. State for each character lives at the same index across many arrays
 * rather than in one object. The order of steps matters: main_game is found before its children,
 * arrays are allocated before they are written, and the path systems are initialized before any
 * besucher or personal is placed.
 */
using UnityEngine;

public partial class CharacterSystem : MonoBehaviour
{
	/// <summary>
	/// Reads game.config and game.vars and also uses obj_zelt_innenansichten,
	/// spielerzelt_translate, the four dreckfleck_*_pos tables and STIMMUNG_START without checking
	/// them, so all of these must be assigned before this runs. Each Transform.Find below that
	/// finds no object returns null, and the following .gameObject then throws a
	/// NullReferenceException, which stops the remaining setup partway through.
	/// </summary>
	public void OnInit()
	{
		// Set first, before any allocation or lookup, so the flag is already true even if a later
		// step throws.
		character_system_has_been_started = true;
		
		// GameObject.Find only finds an active object with this exact name. Every
		// main_game.transform.Find below depends on this result, so the lookup has to stay ahead
		// of them.
		main_game = GameObject.Find("game");

		// Staff arrays are sized from the configured maxima of all five staff kinds plus one extra
		// slot, not from the hired counts read further down. For example, maxima of 4, 3, 2, 2 and
		// 2 give 4+3+2+2+2+1 = 14 slots.
		MAX_GESAMTPERSONAL = game.config.maxMitarbeiterBedienung + game.config.maxMitarbeiterKueche + game.config.maxMitarbeiterTechniker + game.config.maxMitarbeiterSecurity + game.config.maxMitarbeiterReinigung + 1;
		
		// Running tallies of open kotzfuetzen, vandalen and dirty tables all start at zero.
		anzahl_kotzfuetzen = 0;
		anzahl_vandalen = 0;
		anzahl_schmutzige_tische = 0;
		
		// Per-run statistics restart at zero here: besucher count, beer tapped, huhn grilled and
		// WC visits.
		besucher_am_tag = 0;
		menge_bier_gezapft = 0;
		menge_huhn_gegrillt = 0;
		menge_wc_besuche = 0;
		
		// Parallel layout: index i in every besucher_* array belongs to the same besucher, so a
		// new per-besucher field needs an array of length number_besucher allocated here. Fields
		// that no loop below assigns keep the C# defaults of 0, 0.0f, false or null.
		besucher_status = new bool[number_besucher];
		besucher_mode = new int[number_besucher];
		besucher_xpos = new float[number_besucher];
		besucher_zpos = new float[number_besucher];
		besucher_yrot = new float[number_besucher];
		besucher_xadd = new float[number_besucher];
		besucher_zadd = new float[number_besucher];
		besucher_exit_xpos = new float[number_besucher];
		besucher_exit_zpos = new float[number_besucher];
		besucher_xdestpos = new float[number_besucher];
		besucher_zdestpos = new float[number_besucher];
		besucher_outdoor_object = new GameObject[number_besucher];
		besucher_indoor_object = new GameObject[number_besucher];
		besucher_object = new GameObject[number_besucher];
		besucher_animation = new Animation[number_besucher];
		besucher_map_type = new int[number_besucher];
		besucher_path_index = new int[number_besucher];
		besucher_sex = new int[number_besucher];
		besucher_zielort = new int[number_besucher];
		// hunger, durst and uebelkeit are set to 0.0f in the fill loop further down, while
		// stimmung starts at STIMMUNG_START instead.
		besucher_hunger = new float[number_besucher];
		besucher_durst = new float[number_besucher];
		besucher_uebelkeit = new float[number_besucher];
		besucher_stimmung = new float[number_besucher];
		besucher_counter1 = new float[number_besucher];
		besucher_on_ride = new int[number_besucher];
		besucher_anim = new int[number_besucher];
		besucher_animtimer = new float[number_besucher];
		besucher_bestellt = new int[number_besucher];
		besucher_bekommt = new int[number_besucher];
		besucher_sitzt = new bool[number_besucher];
		besucher_kotzfuetze = new int[number_besucher];
		besucher_icon_id = new int[number_besucher];
		
		// Personal arrays use the same parallel layout, indexed by staff slot from 0 to
		// MAX_GESAMTPERSONAL - 1.
		personal_status = new bool[MAX_GESAMTPERSONAL];
		personal_mode = new int[MAX_GESAMTPERSONAL];
		personal_xpos = new float[MAX_GESAMTPERSONAL];
		personal_ypos = new float[MAX_GESAMTPERSONAL];
		personal_zpos = new float[MAX_GESAMTPERSONAL];
		personal_xdestpos = new float[MAX_GESAMTPERSONAL];
		personal_zdestpos = new float[MAX_GESAMTPERSONAL];
		personal_yrot = new float[MAX_GESAMTPERSONAL];
		personal_xadd = new float[MAX_GESAMTPERSONAL];
		personal_zadd = new float[MAX_GESAMTPERSONAL];
		personal_zielort = new int[MAX_GESAMTPERSONAL];
		personal_path_index = new int[MAX_GESAMTPERSONAL];
		personal_counter1 = new float[MAX_GESAMTPERSONAL];
		personal_object = new GameObject[MAX_GESAMTPERSONAL];
		personal_indoor_object = new GameObject[MAX_GESAMTPERSONAL];
		personal_animation = new Animation[MAX_GESAMTPERSONAL];
		personal_animtimer = new float[MAX_GESAMTPERSONAL];
		personal_type = new int[MAX_GESAMTPERSONAL];
		personal_anim = new int[MAX_GESAMTPERSONAL];
		personal_size = new float[MAX_GESAMTPERSONAL];
		personal_int_buffer = new int[MAX_GESAMTPERSONAL];
		personal_icon_id = new int[MAX_GESAMTPERSONAL];
		personal_ziel_gast = new int[MAX_GESAMTPERSONAL];
		personal_ziel_ort = new int[MAX_GESAMTPERSONAL];
		personal_pausenzeit = new float[MAX_GESAMTPERSONAL];
		
		// Markierung state is kept per staff slot, so it shares the MAX_GESAMTPERSONAL length.
		character_markierung_status = new int[MAX_GESAMTPERSONAL];
		character_markierung_object = new GameObject[MAX_GESAMTPERSONAL];
		
		// The theke has five bier and five teller slots, matching the five objects found further
		// down. The reset loop for them is hardcoded to 5, so changing the size means changing
		// both places.
		theke_bier_status = new bool[5];
		theke_bier_object = new GameObject[5];
		theke_teller_status = new bool[5];
		theke_teller_object = new GameObject[5];
		
		// One fix flag per event kind. The matching event_* flags and event_icon_id_* values are
		// reset further down, after the path systems.
		event_fix_active_wc = false;
		event_fix_active_stromausfall = false;
		event_fix_active_soundsystem = false;
		event_fix_active_grill = false;
		event_fix_active_zapfanlage = false;
		
		// Occupancy starts at zero, and wc_max is the toilet count stored in game.vars.
		wc_in_use = 0;
		wc_max = game.vars.anzahlToiletten;

		// The kitchen PersonalTyp sets MAX_HUHN_MACHEN and MAX_BIER_ZAPFEN to the same value:
		// Billig gives 3 and Mittel gives 4. Any other PersonalTyp falls through to the else
		// branch and gives 5.
		if(game.vars.kuecheTyp == Game.PersonalTyp.Billig)
		{
			MAX_HUHN_MACHEN = 3;
			MAX_BIER_ZAPFEN = 3;
		}
		else if(game.vars.kuecheTyp == Game.PersonalTyp.Mittel)
		{
			MAX_HUHN_MACHEN = 4;
			MAX_BIER_ZAPFEN = 4;
		}
		else
		{
			MAX_HUHN_MACHEN = 5;
			MAX_BIER_ZAPFEN = 5;
		}
		
		// At start, neither beer nor huhn preparation is marked as running.
		es_wird_bier_gemacht = false;
		es_wird_huhn_gemacht = false;

        // All kotzfuetzen arrays share MAX_KOTZFUETZEN as their length. The eight fixed lookups
        // below write indices 0 to 7, so MAX_KOTZFUETZEN must be at least 8 or those writes throw
        // IndexOutOfRangeException.
        kotzfuetzen_object = new GameObject[MAX_KOTZFUETZEN];
        kotzfuetzen_status = new bool[MAX_KOTZFUETZEN];
        kotzfuetzen_size = new float[MAX_KOTZFUETZEN];
        kotzfuetzen_waypoint = new int[MAX_KOTZFUETZEN];
		kotzfuetzen_icon = new int[MAX_KOTZFUETZEN];
		kotzfuetzen_zustaendige_putzfrau = new int[MAX_KOTZFUETZEN];
		
		// Dreckfleck data has 16 fixed slots, the most that any tent type uses. Smaller tents
		// leave the upper slots null, as the reset loop and the tent-type branches below show.
		dreckfleck_zustand_tisch = new float[16];
		dreckfleck_renderer = new Renderer[16];
		dreckfleck_object = new GameObject[16];
		dreckfleck_icon = new int[16];
		
		// The kotzfuetzen objects already exist inside the tent interior and are looked up by name
		// here rather than instantiated.
		kotzfuetzen_object[0] = obj_zelt_innenansichten.transform.Find("kotzfuetze_01").gameObject;
        kotzfuetzen_object[1] = obj_zelt_innenansichten.transform.Find("kotzfuetze_02").gameObject;
        kotzfuetzen_object[2] = obj_zelt_innenansichten.transform.Find("kotzfuetze_03").gameObject;
        kotzfuetzen_object[3] = obj_zelt_innenansichten.transform.Find("kotzfuetze_04").gameObject;
        kotzfuetzen_object[4] = obj_zelt_innenansichten.transform.Find("kotzfuetze_05").gameObject;
        kotzfuetzen_object[5] = obj_zelt_innenansichten.transform.Find("kotzfuetze_06").gameObject;
        kotzfuetzen_object[6] = obj_zelt_innenansichten.transform.Find("kotzfuetze_07").gameObject;
        kotzfuetzen_object[7] = obj_zelt_innenansichten.transform.Find("kotzfuetze_08").gameObject;
		
		// Both markierung objects sit directly under the game root, not under the tent interior.
		chr_markierung_rot = main_game.transform.Find("markierung_rot").gameObject;
		chr_markierung_gruen = main_game.transform.Find("markierung_gruen").gameObject;
		
		// All presets below live under character_presets in the game root. A missing path throws
		// at this point rather than later, when a character is created.
		obj_bedienung_billig = main_game.transform.Find("character_presets/bedienung_billig").gameObject;
		obj_bedienung_gestanden = main_game.transform.Find("character_presets/bedienung_gestanden").gameObject;
		obj_bedienung_sexy = main_game.transform.Find("character_presets/bedienung_sexy").gameObject;
		
		// Indoor besucher presets come in these groups: 5 kraeftig, 5 normal and 8 schlank for
		// female, and 8 kraeftig and 16 normal for male. Each one has an outdoor twin with the
		// same number, found below.
		obj_gast_female_kraeftig_01_indoor = main_game.transform.Find("character_presets/gast_female_kraeftig_01_indoor").gameObject;
		obj_gast_female_kraeftig_02_indoor = main_game.transform.Find("character_presets/gast_female_kraeftig_02_indoor").gameObject;
		obj_gast_female_kraeftig_03_indoor = main_game.transform.Find("character_presets/gast_female_kraeftig_03_indoor").gameObject;
		obj_gast_female_kraeftig_04_indoor = main_game.transform.Find("character_presets/gast_female_kraeftig_04_indoor").gameObject;
		obj_gast_female_kraeftig_05_indoor = main_game.transform.Find("character_presets/gast_female_kraeftig_05_indoor").gameObject;
		
		obj_gast_female_normal_01_indoor = main_game.transform.Find("character_presets/gast_female_normal_01_indoor").gameObject;
		obj_gast_female_normal_02_indoor = main_game.transform.Find("character_presets/gast_female_normal_02_indoor").gameObject;
		obj_gast_female_normal_03_indoor = main_game.transform.Find("character_presets/gast_female_normal_03_indoor").gameObject;
		obj_gast_female_normal_04_indoor = main_game.transform.Find("character_presets/gast_female_normal_04_indoor").gameObject;
		obj_gast_female_normal_05_indoor = main_game.transform.Find("character_presets/gast_female_normal_05_indoor").gameObject;
		
		obj_gast_female_schlank_01_indoor = main_game.transform.Find("character_presets/gast_female_schlank_01_indoor").gameObject;
		obj_gast_female_schlank_02_indoor = main_game.transform.Find("character_presets/gast_female_schlank_02_indoor").gameObject;
		obj_gast_female_schlank_03_indoor = main_game.transform.Find("character_presets/gast_female_schlank_03_indoor").gameObject;
		obj_gast_female_schlank_04_indoor = main_game.transform.Find("character_presets/gast_female_schlank_04_indoor").gameObject;
		obj_gast_female_schlank_05_indoor = main_game.transform.Find("character_presets/gast_female_schlank_05_indoor").gameObject;
		obj_gast_female_schlank_06_indoor = main_game.transform.Find("character_presets/gast_female_schlank_06_indoor").gameObject;
		obj_gast_female_schlank_07_indoor = main_game.transform.Find("character_presets/gast_female_schlank_07_indoor").gameObject;
		obj_gast_female_schlank_08_indoor = main_game.transform.Find("character_presets/gast_female_schlank_08_indoor").gameObject;
		
		obj_gast_male_kraeftig_01_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_01_indoor").gameObject;
		obj_gast_male_kraeftig_02_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_02_indoor").gameObject;
		obj_gast_male_kraeftig_03_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_03_indoor").gameObject;
		obj_gast_male_kraeftig_04_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_04_indoor").gameObject;
		obj_gast_male_kraeftig_05_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_05_indoor").gameObject;
		obj_gast_male_kraeftig_06_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_06_indoor").gameObject;
		obj_gast_male_kraeftig_07_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_07_indoor").gameObject;
		obj_gast_male_kraeftig_08_indoor = main_game.transform.Find("character_presets/gast_male_kraeftig_08_indoor").gameObject;
		
		obj_gast_male_normal_01_indoor = main_game.transform.Find("character_presets/gast_male_normal_01_indoor").gameObject;
		obj_gast_male_normal_02_indoor = main_game.transform.Find("character_presets/gast_male_normal_02_indoor").gameObject;
		obj_gast_male_normal_03_indoor = main_game.transform.Find("character_presets/gast_male_normal_03_indoor").gameObject;
		obj_gast_male_normal_04_indoor = main_game.transform.Find("character_presets/gast_male_normal_04_indoor").gameObject;
		obj_gast_male_normal_05_indoor = main_game.transform.Find("character_presets/gast_male_normal_05_indoor").gameObject;
		obj_gast_male_normal_06_indoor = main_game.transform.Find("character_presets/gast_male_normal_06_indoor").gameObject;
		obj_gast_male_normal_07_indoor = main_game.transform.Find("character_presets/gast_male_normal_07_indoor").gameObject;
		obj_gast_male_normal_08_indoor = main_game.transform.Find("character_presets/gast_male_normal_08_indoor").gameObject;
		obj_gast_male_normal_09_indoor = main_game.transform.Find("character_presets/gast_male_normal_09_indoor").gameObject;
		obj_gast_male_normal_10_indoor = main_game.transform.Find("character_presets/gast_male_normal_10_indoor").gameObject;
		obj_gast_male_normal_11_indoor = main_game.transform.Find("character_presets/gast_male_normal_11_indoor").gameObject;
		obj_gast_male_normal_12_indoor = main_game.transform.Find("character_presets/gast_male_normal_12_indoor").gameObject;
		obj_gast_male_normal_13_indoor = main_game.transform.Find("character_presets/gast_male_normal_13_indoor").gameObject;
		obj_gast_male_normal_14_indoor = main_game.transform.Find("character_presets/gast_male_normal_14_indoor").gameObject;
		obj_gast_male_normal_15_indoor = main_game.transform.Find("character_presets/gast_male_normal_15_indoor").gameObject;
		obj_gast_male_normal_16_indoor = main_game.transform.Find("character_presets/gast_male_normal_16_indoor").gameObject;
		
		// Outdoor presets mirror the indoor list one to one. The numbering must stay aligned,
		// because the besucher switches always assign the outdoor and indoor preset with the same
		// number as a pair.
		obj_gast_female_kraeftig_01_outdoor = main_game.transform.Find("character_presets/gast_female_kraeftig_01_outdoor").gameObject;
		obj_gast_female_kraeftig_02_outdoor = main_game.transform.Find("character_presets/gast_female_kraeftig_02_outdoor").gameObject;
		obj_gast_female_kraeftig_03_outdoor = main_game.transform.Find("character_presets/gast_female_kraeftig_03_outdoor").gameObject;
		obj_gast_female_kraeftig_04_outdoor = main_game.transform.Find("character_presets/gast_female_kraeftig_04_outdoor").gameObject;
		obj_gast_female_kraeftig_05_outdoor = main_game.transform.Find("character_presets/gast_female_kraeftig_05_outdoor").gameObject;
		
		obj_gast_female_normal_01_outdoor = main_game.transform.Find("character_presets/gast_female_normal_01_outdoor").gameObject;
		obj_gast_female_normal_02_outdoor = main_game.transform.Find("character_presets/gast_female_normal_02_outdoor").gameObject;
		obj_gast_female_normal_03_outdoor = main_game.transform.Find("character_presets/gast_female_normal_03_outdoor").gameObject;
		obj_gast_female_normal_04_outdoor = main_game.transform.Find("character_presets/gast_female_normal_04_outdoor").gameObject;
		obj_gast_female_normal_05_outdoor = main_game.transform.Find("character_presets/gast_female_normal_05_outdoor").gameObject;
		
		obj_gast_female_schlank_01_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_01_outdoor").gameObject;
		obj_gast_female_schlank_02_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_02_outdoor").gameObject;
		obj_gast_female_schlank_03_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_03_outdoor").gameObject;
		obj_gast_female_schlank_04_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_04_outdoor").gameObject;
		obj_gast_female_schlank_05_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_05_outdoor").gameObject;
		obj_gast_female_schlank_06_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_06_outdoor").gameObject;
		obj_gast_female_schlank_07_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_07_outdoor").gameObject;
		obj_gast_female_schlank_08_outdoor = main_game.transform.Find("character_presets/gast_female_schlank_08_outdoor").gameObject;
		
		obj_gast_male_kraeftig_01_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_01_outdoor").gameObject;
		obj_gast_male_kraeftig_02_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_02_outdoor").gameObject;
		obj_gast_male_kraeftig_03_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_03_outdoor").gameObject;
		obj_gast_male_kraeftig_04_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_04_outdoor").gameObject;
		obj_gast_male_kraeftig_05_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_05_outdoor").gameObject;
		obj_gast_male_kraeftig_06_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_06_outdoor").gameObject;
		obj_gast_male_kraeftig_07_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_07_outdoor").gameObject;
		obj_gast_male_kraeftig_08_outdoor = main_game.transform.Find("character_presets/gast_male_kraeftig_08_outdoor").gameObject;
		
		obj_gast_male_normal_01_outdoor = main_game.transform.Find("character_presets/gast_male_normal_01_outdoor").gameObject;
		obj_gast_male_normal_02_outdoor = main_game.transform.Find("character_presets/gast_male_normal_02_outdoor").gameObject;
		obj_gast_male_normal_03_outdoor = main_game.transform.Find("character_presets/gast_male_normal_03_outdoor").gameObject;
		obj_gast_male_normal_04_outdoor = main_game.transform.Find("character_presets/gast_male_normal_04_outdoor").gameObject;
		obj_gast_male_normal_05_outdoor = main_game.transform.Find("character_presets/gast_male_normal_05_outdoor").gameObject;
		obj_gast_male_normal_06_outdoor = main_game.transform.Find("character_presets/gast_male_normal_06_outdoor").gameObject;
		obj_gast_male_normal_07_outdoor = main_game.transform.Find("character_presets/gast_male_normal_07_outdoor").gameObject;
		obj_gast_male_normal_08_outdoor = main_game.transform.Find("character_presets/gast_male_normal_08_outdoor").gameObject;
		obj_gast_male_normal_09_outdoor = main_game.transform.Find("character_presets/gast_male_normal_09_outdoor").gameObject;
		obj_gast_male_normal_10_outdoor = main_game.transform.Find("character_presets/gast_male_normal_10_outdoor").gameObject;
		obj_gast_male_normal_11_outdoor = main_game.transform.Find("character_presets/gast_male_normal_11_outdoor").gameObject;
		obj_gast_male_normal_12_outdoor = main_game.transform.Find("character_presets/gast_male_normal_12_outdoor").gameObject;
		obj_gast_male_normal_13_outdoor = main_game.transform.Find("character_presets/gast_male_normal_13_outdoor").gameObject;
		obj_gast_male_normal_14_outdoor = main_game.transform.Find("character_presets/gast_male_normal_14_outdoor").gameObject;
		obj_gast_male_normal_15_outdoor = main_game.transform.Find("character_presets/gast_male_normal_15_outdoor").gameObject;
		obj_gast_male_normal_16_outdoor = main_game.transform.Find("character_presets/gast_male_normal_16_outdoor").gameObject;
		
		obj_kuenstler_female = main_game.transform.Find("character_presets/kuenstler_female").gameObject;
		obj_kuenstler_male = main_game.transform.Find("character_presets/kuenstler_male").gameObject;
		obj_putzfrau = main_game.transform.Find("character_presets/putzfrau").gameObject;
		obj_techniker = main_game.transform.Find("character_presets/techniker").gameObject;
		obj_security = main_game.transform.Find("character_presets/security").gameObject;
		
		// obj_dreckfleck is the template that gets cloned once for each table slot in the
		// tent-type branches below.
		obj_dreckfleck = obj_zelt_innenansichten.transform.Find("dreckfleck").gameObject;
		
		// Slot indices 0 to 4 here line up with theke_bier_status and theke_teller_status at the
		// same index.
		theke_bier_object[0] = obj_zelt_innenansichten.transform.Find("theke/bier_01").gameObject;
        theke_bier_object[1] = obj_zelt_innenansichten.transform.Find("theke/bier_02").gameObject;
        theke_bier_object[2] = obj_zelt_innenansichten.transform.Find("theke/bier_03").gameObject;
        theke_bier_object[3] = obj_zelt_innenansichten.transform.Find("theke/bier_04").gameObject;
        theke_bier_object[4] = obj_zelt_innenansichten.transform.Find("theke/bier_05").gameObject;
        theke_teller_object[0] = obj_zelt_innenansichten.transform.Find("theke/teller_01").gameObject;
        theke_teller_object[1] = obj_zelt_innenansichten.transform.Find("theke/teller_02").gameObject;
        theke_teller_object[2] = obj_zelt_innenansichten.transform.Find("theke/teller_03").gameObject;
        theke_teller_object[3] = obj_zelt_innenansichten.transform.Find("theke/teller_04").gameObject;
        theke_teller_object[4] = obj_zelt_innenansichten.transform.Find("theke/teller_05").gameObject;
		
		// Icon templates under icons. The icon_* arrays that follow hold MAX_ICONS slots, and all
		// of them are marked unused further down.
		obj_icon_bier = main_game.transform.Find("icons/icon_bier").gameObject;
		obj_icon_huhn = main_game.transform.Find("icons/icon_huhn").gameObject;
		obj_icon_sonne = main_game.transform.Find("icons/icon_sonne").gameObject;
		obj_icon_wolke = main_game.transform.Find("icons/icon_wolke").gameObject;
		obj_icon_gewitter = main_game.transform.Find("icons/icon_gewitter").gameObject;
		obj_icon_schlecht = main_game.transform.Find("icons/icon_schlecht").gameObject;
		obj_icon_wc = main_game.transform.Find("icons/icon_wc").gameObject;
		obj_icon_defekt = main_game.transform.Find("icons/icon_defekt").gameObject;
		obj_icon_dreckig = main_game.transform.Find("icons/icon_dreckig").gameObject;
		
		icon_status = new bool[MAX_ICONS];
		icon_mode = new int[MAX_ICONS];
		icon_size = new float[MAX_ICONS];
		icon_counter = new float[MAX_ICONS];
		icon_object = new GameObject[MAX_ICONS];
		
		// Two grill spiess objects; their rotation values grill_rot_spiess_01 and
		// grill_rot_spiess_02 are zeroed further down.
		grill_spiess_01 = obj_zelt_innenansichten.transform.Find("grill/spiess_01").gameObject;
		grill_spiess_02 = obj_zelt_innenansichten.transform.Find("grill/spiess_02").gameObject;
		
		outdoor_view_active = true; // standardmäßig ist die aussenansicht aktiv
		outdoor_view_was_active = true;
		character_selected_by_player = -1; // kein character zum markieren
		
		// Hired counts for each staff kind. These set how many times each creation loop at the end
		// runs, and a count of zero means that kind gets no character.
		number_bedienungen = game.vars.anzahlBedienung;
		number_thekenpersonal = game.vars.anzahlKueche;
		number_security = game.vars.anzahlSecurity;
		number_putzfrauen = game.vars.anzahlReinigung;
		number_techniker = game.vars.anzahlTechniker;

		// One entry per ride placement, 16 in all.
		rides = new int[16];
		
		// stellplatzIndex selects both the translated tent id and the stellplaetzeZelte entry
		// whose type and design are read. spielerzelttyp is stored as an int and later chooses the
		// seat count, the dreckfleck count and the indoor path layout.
		spielerzelt = spielerzelt_translate[game.vars.stellplatzIndex];
		spielerzelttyp = (int)game.vars.stellplaetzeZelte[game.vars.stellplatzIndex].zeltTyp;
		spielerzeltdesign = game.vars.stellplaetzeZelte[game.vars.stellplatzIndex].zeltDesign;
		spielerzelttoilettentyp = (int)game.vars.toiletteTyp;
		spielerzelttoilettenanzahl = game.vars.anzahlToiletten;
		
		rides[0] = game.vars.stellplaetzeRides[0].ridePrefabIndex;
		rides[1] = game.vars.stellplaetzeRides[1].ridePrefabIndex;
		rides[2] = game.vars.stellplaetzeRides[2].ridePrefabIndex;
		rides[3] = game.vars.stellplaetzeRides[3].ridePrefabIndex;
		
		rides[4] = game.vars.stellplaetzeRides[4].ridePrefabIndex;
		rides[5] = game.vars.stellplaetzeRides[5].ridePrefabIndex;
		rides[6] = game.vars.stellplaetzeRides[6].ridePrefabIndex;
		rides[7] = game.vars.stellplaetzeRides[7].ridePrefabIndex;
		
		rides[8] = game.vars.stellplaetzeRides[8].ridePrefabIndex;
		rides[9] = game.vars.stellplaetzeRides[9].ridePrefabIndex;
		rides[10] = game.vars.stellplaetzeRides[10].ridePrefabIndex;
		rides[11] = game.vars.stellplaetzeRides[11].ridePrefabIndex;
		
		rides[12] = game.vars.stellplaetzeRides[12].ridePrefabIndex;
		rides[13] = game.vars.stellplaetzeRides[13].ridePrefabIndex;
		rides[14] = game.vars.stellplaetzeRides[14].ridePrefabIndex;
		rides[15] = game.vars.stellplaetzeRides[15].ridePrefabIndex;
		
		rides[0] = LOOPINGBAHN;
		rides[1] = BREAKDANCE;
		rides[2] = BOOSTER;
		rides[3] = FREEFALL;
		
		rides[4] = FRISBEE;
		rides[5] = TAKEOFF;
		rides[6] = TOPSPIN;
		rides[7] = WILDEMAUS;
		
		rides[8] = DAMPFKARUSSELL;
		rides[9] = AUTOSCOOTER;
		rides[10] = CONDOR;
		rides[11] = FLYAWAY;
		
		rides[12] = FLYINGCIRCUS;
		rides[13] = OCTOPUS;
		rides[14] = SCHIFFSCHAUKEL;
		rides[15] = TOPSCAN;
		
		// Kuenstler state starts idle, with no start or stop of a performance requested.
		kuenstler_active = false;
		stop_kuenstlerauftritt = false;
		start_kuenstlerauftritt_female = false;
		start_kuenstlerauftritt_male = false;
		
		// Seat count follows the tent type: 0 gives 16, 1 gives 32 and 2 gives 48. A value of 3,
		// or any other value, falls through to 64.
		if(spielerzelttyp == 0) MAX_SITZPLAETZE = 16;
		else if(spielerzelttyp == 1) MAX_SITZPLAETZE = 32;
		else if(spielerzelttyp == 2) MAX_SITZPLAETZE = 48;
		else MAX_SITZPLAETZE = 64;
		// Every seat starts free.
		indoor_sitzplatz_status = new bool[MAX_SITZPLAETZE];
		for(int a = 0; a < MAX_SITZPLAETZE; a++) indoor_sitzplatz_status[a] = false;
		
		// Both path systems are initialized before the besucher loop reads
		// CharacterCreatePathOutdoor.WaypointTable and calls create_primaerziel, and before any
		// personal is created. The indoor system also receives the staff slot count and the tent
		// type.
		CharacterCreatePathOutdoor.InitPathSystem(number_besucher);
		CharacterCreatePathIndoor.InitPathSystem(number_besucher, MAX_GESAMTPERSONAL, spielerzelttyp);
		
		// -1 marks that no event icon is held. The event flags below all start false.
		event_icon_id_wc = -1;
		event_icon_id_stromausfall = -1;
		event_icon_id_soundsystem = -1;
		event_icon_id_grill = -1;
		event_icon_id_zapfanlage = -1;
		
		event_wc = false;
		event_stromausfall = false;
		event_soundsystem = false;
		event_grill = false;
		event_zapfanlage = false;
		
		// Every theke slot starts empty.
		for(int t = 0; t < 5; t++)
        {
            theke_bier_status[t] = false;
            theke_teller_status[t] = false;
        }
		// Every kotzfuetze slot starts inactive. -1 is the empty value both for its icon and for
		// zustaendige_putzfrau.
		for(int k = 0; k < MAX_KOTZFUETZEN; k++)
        {
            kotzfuetzen_status[k] = false;
			kotzfuetzen_icon[k] = -1;
			kotzfuetzen_zustaendige_putzfrau[k] = -1;
        }
		// All 16 dreckfleck slots are cleared first. Slots above the tent's table count therefore
		// stay null, with state 0.0f and icon -1.
		for(int k = 0; k < 16; k++)
        {
			dreckfleck_object[k] = null;
			dreckfleck_zustand_tisch[k] = 0.0f;
			dreckfleck_icon[k] = -1;
        }
		
		// White with alpha 0, so each freshly placed dreckfleck is fully transparent.
		Color dreckfleck_color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		
		// The dreckfleck count rises with tent type: 4, 8, 12 or 16, each taken from its own
		// position table as x,z pairs. A table for k stains must therefore hold 2*k floats; for
		// example, stain 3 in the klein tent reads dreckfleck_zelt_klein_pos[6] and [7]. The y
		// value is the same in all four branches.
		if(spielerzelttyp == 0)
		{
			for(int k = 0; k < 4; k++)
			{
				// Each clone is parented under the tent interior, so the localPosition set next is
				// relative to the interior and not to world space.
				dreckfleck_object[k] = (GameObject)(Object.Instantiate(obj_dreckfleck));
				dreckfleck_object[k].transform.parent = obj_zelt_innenansichten.transform;
				dreckfleck_object[k].transform.localPosition = new Vector3(dreckfleck_imbiss_pos[k*2], 0.9942f, dreckfleck_imbiss_pos[k*2 + 1]);
				// Reading .material gives this renderer its own material instance, so colouring
				// one dreckfleck leaves the others unchanged.
				dreckfleck_renderer[k] = dreckfleck_object[k].GetComponent<Renderer>();
				dreckfleck_renderer[k].material.color = dreckfleck_color;
			}
		}
		else if(spielerzelttyp == 1)
		{
			for(int k = 0; k < 8; k++)
			{
				dreckfleck_object[k] = (GameObject)(Object.Instantiate(obj_dreckfleck));
				dreckfleck_object[k].transform.parent = obj_zelt_innenansichten.transform;
				dreckfleck_object[k].transform.localPosition = new Vector3(dreckfleck_zelt_klein_pos[k*2], 0.9942f, dreckfleck_zelt_klein_pos[k*2 + 1]);
				dreckfleck_renderer[k] = dreckfleck_object[k].GetComponent<Renderer>();
				dreckfleck_renderer[k].material.color = dreckfleck_color;
			}
		}
		else if(spielerzelttyp == 2)
		{
			for(int k = 0; k < 12; k++)
			{
				dreckfleck_object[k] = (GameObject)(Object.Instantiate(obj_dreckfleck));
				dreckfleck_object[k].transform.parent = obj_zelt_innenansichten.transform;
				dreckfleck_object[k].transform.localPosition = new Vector3(dreckfleck_zelt_mittel_pos[k*2], 0.9942f, dreckfleck_zelt_mittel_pos[k*2 + 1]);
				dreckfleck_renderer[k] = dreckfleck_object[k].GetComponent<Renderer>();
				dreckfleck_renderer[k].material.color = dreckfleck_color;
			}
		}
		else
		{
			for(int k = 0; k < 16; k++)
			{
				dreckfleck_object[k] = (GameObject)(Object.Instantiate(obj_dreckfleck));
				dreckfleck_object[k].transform.parent = obj_zelt_innenansichten.transform;
				dreckfleck_object[k].transform.localPosition = new Vector3(dreckfleck_zelt_gross_pos[k*2], 0.9942f, dreckfleck_zelt_gross_pos[k*2 + 1]);
				dreckfleck_renderer[k] = dreckfleck_object[k].GetComponent<Renderer>();
				dreckfleck_renderer[k].material.color = dreckfleck_color;
			}
		}
		
		// All MAX_ICONS icon slots start unused.
		for(int k = 0; k < MAX_ICONS; k++)
		{
			icon_status[k] = false;
		}
		
        // Sets every besucher slot to empty defaults: mode, anim and icon id are -1, and position
        // and rotation are zero. The fill loop further down then overwrites status, mode and
        // position for every slot.
        for (int i = 0; i < number_besucher; i++)
        {
			besucher_status[i] = false;
			besucher_mode[i] = -1;
			besucher_xpos[i] = 0.0f;
			besucher_zpos[i] = 0.0f;
			besucher_yrot[i] = 0.0f;
			if(besucher_object[i] != null) Object.Destroy (besucher_object[i]);
			besucher_object[i] = null;
			besucher_animation[i] = null;
			besucher_map_type[i] = 0;
			besucher_counter1[i] = 0.0f;
			besucher_anim[i] = -1;
			besucher_icon_id[i] = -1;
		}
		
		// Same reset for the personal slots. ziel_gast and ziel_ort use -1 as their empty value,
		// and pausenzeit starts at 0.0f.
		for (int i = 0; i < MAX_GESAMTPERSONAL; i++)
        {
			personal_status[i] = false;
			personal_mode[i] = -1;
			personal_xpos[i] = 0.0f;
			personal_zpos[i] = 0.0f;
			personal_yrot[i] = 0.0f;
			if(personal_object[i] != null) Object.Destroy(personal_object[i]);
			personal_object[i] = null;
			personal_animation[i] = null;
			personal_counter1[i] = 0.0f;
			personal_anim[i] = -1;
			personal_icon_id[i] = -1;
			personal_pausenzeit[i] = 0.0f;
			
			personal_ziel_gast[i] = -1;
			personal_ziel_ort[i] = -1;
        }
		
		// Both grill spiess rotations start at zero.
		grill_rot_spiess_01 = 0.0f;
		grill_rot_spiess_02 = 0.0f;
		
        // Every besucher slot from 0 to number_besucher - 1 is activated and placed outdoors, so
        // the run starts with no partly filled range.
        for (int i = 0; i < number_besucher; i++)
        {
			besucher_status[i] = true;
			besucher_map_type[i] = 0; // outdoor map
			besucher_hunger[i] = 0.0f;
			besucher_durst[i] = 0.0f;
			besucher_uebelkeit[i] = 0.0f;
			besucher_stimmung[i] = STIMMUNG_START;
			besucher_bestellt[i] = 0;
			besucher_bekommt[i] = 0;
			besucher_sitzt[i] = false;
			
			// Random.Range with int arguments excludes the upper bound, so this gives 0 or 1 with
			// equal chance. A value of 1 selects from the female presets below, and 0 selects from
			// the male presets.
			if(Random.Range(0,2) == 0) besucher_sex[i] = 1;
			else besucher_sex[i] = 0;
			
			besucher_mode[i] = (int)BESUCHER_MODE.LAUFEN_OUTDOOR;

			// zuficall lies in 0 to 780, and the start position is read as an x,z pair starting at
			// WaypointTable index 288, so the reads span indices 288 to 1849. For example,
			// zuficall 10 gives x from [308] and z from [309].
			int zuficall = Random.Range(0, 781);
			besucher_xpos[i] = CharacterCreatePathOutdoor.WaypointTable[288+zuficall*2];
			besucher_zpos[i] = CharacterCreatePathOutdoor.WaypointTable[288+zuficall*2+1];
			besucher_yrot[i] = 0.0f;
			// create_primaerziel is called only after this slot's start position, rotation and
			// mode are set.
			create_primaerziel(i);
			
			if(besucher_sex[i] == 0)
			{
				// There are 24 equally likely values from 0 to 23. Values 0 to 7 pick kraeftig 01
				// to 08, 8 to 22 pick normal 01 to 15, and 23 reaches the default case, which
				// picks normal 16.
				switch(Random.Range(0,24))
				{
					case 0: besucher_outdoor_object[i] = obj_gast_male_kraeftig_01_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_01_indoor;
					break;
					
					case 1: besucher_outdoor_object[i] = obj_gast_male_kraeftig_02_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_02_indoor;
					break;
					
					case 2: besucher_outdoor_object[i] = obj_gast_male_kraeftig_03_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_03_indoor;
					break;
					
					case 3: besucher_outdoor_object[i] = obj_gast_male_kraeftig_04_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_04_indoor;
					break;
					
					case 4: besucher_outdoor_object[i] = obj_gast_male_kraeftig_05_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_05_indoor;
					break;
					
					case 5: besucher_outdoor_object[i] = obj_gast_male_kraeftig_06_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_06_indoor;
					break;
					
					case 6: besucher_outdoor_object[i] = obj_gast_male_kraeftig_07_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_07_indoor;
					break;
					
					case 7: besucher_outdoor_object[i] = obj_gast_male_kraeftig_08_outdoor;
					besucher_indoor_object[i] = obj_gast_male_kraeftig_08_indoor;
					break;
					
					case 8: besucher_outdoor_object[i] = obj_gast_male_normal_01_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_01_indoor;
					break;
					
					case 9: besucher_outdoor_object[i] = obj_gast_male_normal_02_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_02_indoor;
					break;
					
					case 10: besucher_outdoor_object[i] = obj_gast_male_normal_03_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_03_indoor;
					break;
					
					case 11: besucher_outdoor_object[i] = obj_gast_male_normal_04_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_04_indoor;
					break;
					
					case 12: besucher_outdoor_object[i] = obj_gast_male_normal_05_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_05_indoor;
					break;
					
					case 13: besucher_outdoor_object[i] = obj_gast_male_normal_06_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_06_indoor;
					break;
					
					case 14: besucher_outdoor_object[i] = obj_gast_male_normal_07_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_07_indoor;
					break;
					
					case 15: besucher_outdoor_object[i] = obj_gast_male_normal_08_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_08_indoor;
					break;
					
					case 16: besucher_outdoor_object[i] = obj_gast_male_normal_09_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_09_indoor;
					break;
					
					case 17: besucher_outdoor_object[i] = obj_gast_male_normal_10_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_10_indoor;
					break;
					
					case 18: besucher_outdoor_object[i] = obj_gast_male_normal_11_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_11_indoor;
					break;
					
					case 19: besucher_outdoor_object[i] = obj_gast_male_normal_12_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_12_indoor;
					break;
					
					case 20: besucher_outdoor_object[i] = obj_gast_male_normal_13_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_13_indoor;
					break;
					
					case 21: besucher_outdoor_object[i] = obj_gast_male_normal_14_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_14_indoor;
					break;
					
					case 22: besucher_outdoor_object[i] = obj_gast_male_normal_15_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_15_indoor;
					break;

					default: besucher_outdoor_object[i] = obj_gast_male_normal_16_outdoor;
					besucher_indoor_object[i] = obj_gast_male_normal_16_indoor;
					break;
				}
			}
			else
			{
				// There are 18 values from 0 to 17: 0 to 4 pick kraeftig, 5 to 9 pick normal, and
				// 10 to 16 pick schlank 01 to 07. Value 17 reaches the default case, which picks
				// schlank 08. A new preset is only ever chosen if the range is widened and a case
				// is added for it.
				switch(Random.Range(0,18))
				{
					case 0: besucher_outdoor_object[i] = obj_gast_female_kraeftig_01_outdoor;
					besucher_indoor_object[i] = obj_gast_female_kraeftig_01_indoor;
					break;
					
					case 1: besucher_outdoor_object[i] = obj_gast_female_kraeftig_02_outdoor;
					besucher_indoor_object[i] = obj_gast_female_kraeftig_02_indoor;
					break;
					
					case 2: besucher_outdoor_object[i] = obj_gast_female_kraeftig_03_outdoor;
					besucher_indoor_object[i] = obj_gast_female_kraeftig_03_indoor;
					break;
					
					case 3: besucher_outdoor_object[i] = obj_gast_female_kraeftig_04_outdoor;
					besucher_indoor_object[i] = obj_gast_female_kraeftig_04_indoor;
					break;
					
					case 4: besucher_outdoor_object[i] = obj_gast_female_kraeftig_05_outdoor;
					besucher_indoor_object[i] = obj_gast_female_kraeftig_05_indoor;
					break;
					
					case 5: besucher_outdoor_object[i] = obj_gast_female_normal_01_outdoor;
					besucher_indoor_object[i] = obj_gast_female_normal_01_indoor;
					break;
					
					case 6: besucher_outdoor_object[i] = obj_gast_female_normal_02_outdoor;
					besucher_indoor_object[i] = obj_gast_female_normal_02_indoor;
					break;
					
					case 7: besucher_outdoor_object[i] = obj_gast_female_normal_03_outdoor;
					besucher_indoor_object[i] = obj_gast_female_normal_03_indoor;
					break;
					
					case 8: besucher_outdoor_object[i] = obj_gast_female_normal_04_outdoor;
					besucher_indoor_object[i] = obj_gast_female_normal_04_indoor;
					break;
					
					case 9: besucher_outdoor_object[i] = obj_gast_female_normal_05_outdoor;
					besucher_indoor_object[i] = obj_gast_female_normal_05_indoor;
					break;
					
					case 10: besucher_outdoor_object[i] = obj_gast_female_schlank_01_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_01_indoor;
					break;
					
					case 11: besucher_outdoor_object[i] = obj_gast_female_schlank_02_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_02_indoor;
					break;
					
					case 12: besucher_outdoor_object[i] = obj_gast_female_schlank_03_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_03_indoor;
					break;
					
					case 13: besucher_outdoor_object[i] = obj_gast_female_schlank_04_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_04_indoor;
					break;
					
					case 14: besucher_outdoor_object[i] = obj_gast_female_schlank_05_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_05_indoor;
					break;
					
					case 15: besucher_outdoor_object[i] = obj_gast_female_schlank_06_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_06_indoor;
					break;
					
					case 16: besucher_outdoor_object[i] = obj_gast_female_schlank_07_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_07_indoor;
					break;

					default: besucher_outdoor_object[i] = obj_gast_female_schlank_08_outdoor;
					besucher_indoor_object[i] = obj_gast_female_schlank_08_indoor;
					break;
				}
			}
			
			// Runs last in each iteration, once position, mode, goal and both presets for slot i
			// are set.
			create_besucher_outdoor(i);
        }
		
        // Every markierung slot is cleared before any personal is created.
        for (int i = 0; i < MAX_GESAMTPERSONAL; i++)
        {
			character_markierung_status[i] = 0;
			character_markierung_object[i] = null;
        }
		
		// Personal are created kind by kind in this order: THEKE, BEDIENUNG, TECHNIK, PUTZFRAU,
		// SECURITY. The index i restarts at 0 for each kind instead of counting across kinds, and
		// each loop runs the number_* count taken from game.vars.
		for(int i = 0; i < number_thekenpersonal; i++)
		{
			create_new_character((int)PERSONAL_TYPE.THEKE, i);
		}
		for(int i = 0; i < number_bedienungen; i++)
		{
			create_new_character((int)PERSONAL_TYPE.BEDIENUNG, i);
		}
		for(int i = 0; i < number_techniker; i++)
		{
			create_new_character((int)PERSONAL_TYPE.TECHNIK, i);
		}
		for(int i = 0; i < number_putzfrauen; i++)
		{
			create_new_character((int)PERSONAL_TYPE.PUTZFRAU, i);
		}
		for(int i = 0; i < number_security; i++)
		{
			create_new_character((int)PERSONAL_TYPE.SECURITY, i);
		}
	}
}
