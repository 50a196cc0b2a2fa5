using UnityEngine;

public partial class CharacterSystem : MonoBehaviour {

	public Game game; 	// game-script

    public int num_primaerziel_spielerzelt; 			// anzahl der Persohnen die ins Spielerzelt kommen SOLLEN
    public int num_primaerziel_big_ride;			    // anzahl der Persohnen die auf den big-ride sollen

	/// <summary>
	/// This count is private and separate from the public besucher_im_zelt further down. Changing
	/// one does not change the other, so both have to be kept in step wherever guests enter or
	/// leave.
	/// </summary>
	private int besucher_im_spielerzelt;		// anzahl der Persohnen die im Spielerzelt anwesend sind  -> die variable heisst in allen anderen scripts besucher_im_zelt -das ist nur noch wegen der spielmechanik so gebliben

	
	public int menge_bier_gezapft;				// zaehler fuer die gezapfte menge bier. gibt guthaben dem spieler, und setzt es zurueck
	public int menge_huhn_gegrillt;				// zaehler fuer die gegrillte menge huhn. gibt guthaben dem spieler, und setzt es zurueck
	public int menge_wc_besuche;				// zaehler fuer die wc-besuche. gibt guthaben dem spieler, und setzt es zurueck


	public float bier_qualitaet;				// im menue einstellbar
	public float bier_sorte;					// im menue einstellbar
	public float bier_preis;					// im menue einstellbar
	public float bier_fuellstand;				// im menue einstellbar

	public float hendl_sorte;					// im menue einstellbar
	public float hendl_preis; 					// im menue einstellbar


	private CharacterScript character_script;	// script -> wird nicht immer verwendet

	private bool thekeAutomaticEnabled;				// fuer automaticbutton
	private bool character_system_has_been_started;	// hilfsvariable zum checken ob die config_abfrage schon mal durchlaufen wurde

	/// <summary>
	/// This is the length used for an int array of all staff. Whatever sets it has to cover the sum
	/// of the number_ staff counts below.
	/// </summary>
	private int MAX_GESAMTPERSONAL;					// konstante fuer ein int array


	public int besucher_am_tag; 				// anzahl der besucher am tag  - einstellbar im Worldcamp - einstellbar im CharacterSystem zum Testen

	public bool start_kuenstlerauftritt_male;
	public bool start_kuenstlerauftritt_female;
	private bool kuenstler_active;	//kuenstler anwesend?
	public bool stop_kuenstlerauftritt;

	public int anzahl_kotzfuetzen;				// zeigt die anzahl der kotzfuetzen auf dem FP und im Spielerzelt
	public int anzahl_vandalen;					// zeigt die anzahl der vandalen auf dem FP und im Spielerzelt
	public int anzahl_schmutzige_tische;		// zeigt die anzahl der schmutzigen (dreckige) tische an

	public int add_bedienung;
	public int add_theke;
	public int add_techniker;
	public int add_security;
	public int add_putzfrau;

	public bool event_wc;						// true = ein random event wird erzeugt
	public bool event_soundsystem;				// true = ein random event wird erzeugt
	public bool event_grill;					// true = ein random event wird erzeugt
	public bool event_zapfanlage;				// true = ein random event wird erzeugt
	public bool event_stromausfall;				// true = ein random event wird erzeugt

	public float durchschnittsstimmung_festplatz;	// zeigt an wie die stimmung der vorbeilaufenden gaeste ist
	public float durchschnittsstimmung_spielerzelt;	// zeigt an wie die stimmung der gaeste im Spielerzelt ist
	public float gesamtstimmung_im_zelt;			// zeigt an wie die gesamtstimmung im Spielerzelt ist
	public float zeltauslastung;					// zeigt die auslastung im Spielerzelt
	/// <summary>
	/// This is the public guest count that the other scripts read. The private
	/// besucher_im_spielerzelt above is a separate value with the same meaning.
	/// </summary>
	public int besucher_im_zelt;					// zeigt anzahl der besucher im Spielerzelt

	public int besucher_wollen_bier;				// zeigt die anzahl der besucher die bier wollen
	public int besucher_wollen_huhn;				// zeigt die anzahl der besucher die ein hendl wollen



    public Texture bedienungen_dirndl_01;				// textur der bedienung - im inspector zuweisbar
	public Texture bedienungen_dirndl_02;				// textur der bedienung - im inspector zuweisbar
	public Texture bedienungen_dirndl_03;				// textur der bedienung - im inspector zuweisbar

	public GameObject obj_zelt_innenansichten;


    public GameObject scene_camera;
    private GameObject grill_spiess_01;         // ist die textur des sich drehenden hendl-spiesses
    private GameObject grill_spiess_02;         // ist die textur des sich drehenden hendl-spiesses
    private float grill_rot_spiess_01;          // zeigt die rotation des hendl-spiesses an
    private float grill_rot_spiess_02;          // zeigt die rotation des hendl-spiesses an


	private GameObject chr_markierung_rot; 		// dieses objekt setzt man auf einen character um zu markieren
	private GameObject chr_markierung_gruen; 	// dieses objekt setzt man auf einen character um zu markieren
    private float chr_markierung_rotation;      // rotationsvariable


	/// <summary>
	/// Each event keeps its own icon id here because another script reads it. A single shared id
	/// would mix up the icons of events that are active at the same time.
	/// </summary>
	private int event_icon_id_wc;				// icon-id fuer event-icon - separate variable noetig - chr_script greift auf diese variable zu
	private int event_icon_id_stromausfall;		// icon-id fuer event-icon - separate variable noetig - chr_script greift auf diese variable zu
	private int event_icon_id_soundsystem;		// icon-id fuer event-icon - separate variable noetig - chr_script greift auf diese variable zu
	private int event_icon_id_grill;			// icon-id fuer event-icon - separate variable noetig - chr_script greift auf diese variable zu
	private int event_icon_id_zapfanlage;		// icon-id fuer event-icon - separate variable noetig - chr_script greift auf diese variable zu



	/// <summary>
	/// This flag is kept per event so the repaired popup can tell which breakdown was fixed.
	/// </summary>
	private bool event_fix_active_wc = false;		// hilfsvariable um fuer das repariert-popup unterscheiden zu koennen
	private bool event_fix_active_stromausfall = false;	// hilfsvariable um fuer das repariert-popup unterscheiden zu koennen
	private bool event_fix_active_soundsystem = false;	// hilfsvariable um fuer das repariert-popup unterscheiden zu koennen
	private bool event_fix_active_grill = false;	// hilfsvariable um fuer das repariert-popup unterscheiden zu koennen
	private bool event_fix_active_zapfanlage = false;	// hilfsvariable um fuer das repariert-popup unterscheiden zu koennen


    /// <summary>
    /// wc_in_use counts occupied toilets and is meant to stay between 0 and wc_max. Every increment
    /// needs a matching decrement when the guest leaves.
    /// </summary>
    private int wc_in_use = 0;						// anzahl der besetzen WCs in a-4
	private int wc_max; 							// max anzahl der WCs in a-4 - einstellbar in den zeltsprefabs

	/// <summary>
	/// All besucher_ arrays are parallel. One index is one guest across every array, so they must
	/// be created with the same length and never be reordered on their own.
	/// </summary>
	private bool[] besucher_status; 			// ist das character-array indem es gespeichert wird ob der besucher benutzt wird
	private int[] besucher_map_type; 			// festplatz oder zelt
	private int[] besucher_mode; 				// aktueller modus zb. laufen, automatischer pfad lauefen, pinneln let etc.
	private float[] besucher_xpos; 				// xpos des chars
	private float[] besucher_zpos;				// zpos des chars
	private float[] besucher_exit_xpos; 		// x ziel pos zum exitpoint
	private float[] besucher_exit_zpos; 		// z ziel pos zum exitpoint
	private float[] besucher_xdestpos; 			// xdestpos des chars
	private float[] besucher_zdestpos; 			// zdestpos des chars
	private float[] besucher_yrot; 				// rotation des chars
	private float[] besucher_xadd; 				// wert zum auflasen der bewegungsrechnung fuer die auswertung der richtigen x-wegpunkte
	private float[] besucher_zadd; 				// wert zum auflasen der bewegungsrechnung fuer die auswertung der richtigen z-wegpunkte

	private int[] besucher_zielort; 			// ziel des chars direktzielort oder automatik der pfade
	private int[] besucher_path_index; 			// index der die wegpunkte z erkennen verwaltet.
	private int[] besucher_sex; 				// geschlecht die auswahl der objekte
	
	private float[] besucher_hunger; 			// hungerbedarf des besuechers
	private float[] besucher_durst; 			// durstbedarf des besuechers
	private float[] besucher_uebelkeit; 		// ubelkeitsbedarf des besuechers
	private float[] besucher_stimmung; 			// stimmung des besuechers
	private float[] besucher_counter1; 			// zaehler fuer die fixen ereignisse
	private int[] besucher_on_ride; 			// abspeichern welcher ride grad die warteschlange derzeit verwendet.
	
	private int[] besucher_anim; 				// aktuelle animation in dem der character sich befindet. wird nur angenommen, wenn es eine Animation gibt!
	private float[] besucher_animtimer; 		// bsp: fixer zeitraum einer fahrt wenn besucher auf ride ist.
	
	private int[] besucher_bestellt; 			// ist der character dabei etwas zu bestellen.
	private int[] besucher_bekommt; 			// hat der besucher was zu bekommen bzw ist er dabei es zu verbauchen.
	private bool[] besucher_sitzt; 				// sitzt der besucher auf einem der zelt-tisch-platzen oder nicht.

	/// <summary>
	/// Each entry is the puddle slot chosen by that guest, so it must lie below MAX_KOTZFUETZEN.
	/// </summary>
	private int[] besucher_kotzfuetze; 			// die besucher koennen an eine von 10 pos an die zelt verteilt kotzen.
	private int[] besucher_icon_id; 			// damit kann man auf den Icon-zugriff zugreifen um es kuenstlich zu versetzen

	private GameObject[] besucher_object; 		// referenze/object des gaestes
	private GameObject[] besucher_indoor_object;	// referenze/object des gaestes im zelt
	private GameObject[] besucher_outdoor_object;	// referenze/object des gaestes auf dem FP

	private Animation[] besucher_animation;		// hilfsarray um schneller auf die animationen der besucher zugreifen zu koennen auf den FP


	
	/// <summary>
	/// The personal_ arrays follow the same parallel-index rule as the besucher_ arrays. A slot
	/// counts as unused while its status entry is false.
	/// </summary>
	private bool[] personal_status; 			// ist false wenn das character_array nicht benuetzt wird.
	private int[] personal_mode;				// welcher modus im array liegt
	private float[] personal_xpos;  			// xpos des chars
	private float[] personal_ypos;  			// ypos des chars
	private float[] personal_zpos;  			// zpos des chars
	private float[] personal_xdestpos;  		// xdestpos des chars
	private float[] personal_zdestpos;  		// zdestpos des chars
	private float[] personal_yrot;  			// rotation des chars
	private float[] personal_xadd;  			// wert zum auflasen der bewegungsrechnung fuer die auswertung der richtigen x-wegpunkte
	private float[] personal_zadd;  			// wert zum auflasen der bewegungsrechnung fuer die auswertung der richtigen z-wegpunkte
	private int[] personal_zielort; 			// ziel des chars direktzielort oder automatik der pfade
	private int[] personal_path_index;			// index der die wegpunkte z erkennen verwaltet.
	private float[] personal_counter1; 			// zaehler fuer die fixen ereignisse
	private float[] personal_animtimer; 		// bsp: fixer zeitraum einer arbeit
	/// <summary>
	/// personal_type is the only per-staff array that is public. It is read from outside, so its
	/// index must stay aligned with the other personal_ arrays.
	/// </summary>
	public int[] personal_type; 				// persohnaltype / z.B. bedienung - muss public sein weil es im theke script verwendet wird
	private int[] personal_anim; 				// aktuelle animation in dem der character sich befindet. wird nur angenommen, wenn es eine Animation gibt!
	private float[] personal_size; 				// groesse manche chars sind groesser als andere
	private int[] personal_int_buffer; 			// independent variable
	private int[] personal_icon_id; 			// damit kann man auf den Icon-zugriff zugreifen um es kuenstlich zu versetzen
	private int[] personal_ziel_gast;			// auf wen kann er zugreifen - z.B. bedienung wird bedient nur der nichtbediente gast
	private int[] personal_ziel_ort;			// auf welcher seite ist das ziel
	private float[] personal_pausenzeit;			// manchmal pausieren, eine bestimmte zeit
	private GameObject[] personal_object; 		// referenze/object des characters
	private GameObject[] personal_indoor_object; 		// referenze/object des characters indoor
	private Animation[] personal_animation;		// hilfsarray um schneller auf die animationen des personals zugreifen zu koennen


	private GameObject[] theke_bier_object;		// referenze/object des bieres
	private bool[] theke_bier_status;			// leer oder voll? true wenn voll

	private GameObject[] theke_teller_object;	// referenze/object des hendl-tellers
	private bool[] theke_teller_status;			// leer oder voll? true wenn voll


    private GameObject[] kotzfuetzen_object;	// referenze/object der kotzfuetzen
	/// <summary>
	/// A puddle object can exist with its status false. Only a true status counts as an actual
	/// puddle, so counts should follow the status and not the object.
	/// </summary>
	private bool[] kotzfuetzen_status;			// manche kotzfuetzen koenne werden aus performance gruenden zwar dargestellt, aber sind eigentlich nicht da
	private float[] kotzfuetzen_size;			// groesse jedes einzelnen kotzfuetzes
	private int[] kotzfuetzen_waypoint;			// stelle am zelt
	private int[] kotzfuetzen_icon;				// ist das icon das am kotzfuetz haengt - man braucht eine variable da
	private int[] kotzfuetzen_zustaendige_putzfrau;			// bei automatik muessen sinnvolle aufteilung vorgenommen werden - irgendwelche putzfrauen machen andauernd kotzfuetzen sauber


    private GameObject obj_dreckfleck;          // das objekt des dreckflecks
	private float[] dreckfleck_zustand_tisch;	// zustand des dreckfleckes
	private Renderer[] dreckfleck_renderer;		// das renderer objekt
	private GameObject[] dreckfleck_object;		// referenze/object des flecks
	private int[] dreckfleck_icon;				// ist das icon das am dreckfleck haengt - man braucht eine variable da


    private GameObject obj_icon_bier;			// ist im prinzip ein vorgefertigtes GameObjekt das gefunden wird und dann ausgelesen wird auf textur und position
	private GameObject obj_icon_huhn;
	private GameObject obj_icon_sonne;
	private GameObject obj_icon_wolke;
	private GameObject obj_icon_gewitter;
	private GameObject obj_icon_schlecht;
	private GameObject obj_icon_wc;
	private GameObject obj_icon_defekt;
	private GameObject obj_icon_dreckig;

	private bool[] icon_status;					// bestellt der character etwas oder ist er ungeduldig.
	private int[] icon_mode;					// welcher icontype ist es? anzeige soll interpolieren etc.
	private float[] icon_size;					// groesse des icons
	private float[] icon_counter;				// sollen die icons mehrere sekunden haengen bleiben oder blinken?
	private GameObject[] icon_object;			// referenze/object der icons

	private int[] character_markierung_status;		// man kann sich characters untermalen
	private GameObject[] character_markierung_object;	// referenze/object

	private GameObject main_game; 				// das Gamescript



	private GameObject obj_bedienung_billig;

	private GameObject obj_bedienung_gestanden;

	private GameObject obj_bedienung_sexy;





	private GameObject obj_gast_female_kraeftig_01_indoor;


	private GameObject obj_gast_female_kraeftig_01_outdoor;




	private GameObject obj_gast_female_kraeftig_02_indoor;



	private GameObject obj_gast_female_kraeftig_02_outdoor;



	private GameObject obj_gast_female_kraeftig_03_indoor;


	private GameObject obj_gast_female_kraeftig_03_outdoor;


	private GameObject obj_gast_female_kraeftig_04_indoor;


	private GameObject obj_gast_female_kraeftig_04_outdoor;





	private GameObject obj_gast_female_kraeftig_05_indoor;


	private GameObject obj_gast_female_kraeftig_05_outdoor;






	private GameObject obj_gast_female_normal_01_indoor;


	private GameObject obj_gast_female_normal_01_outdoor;


	private GameObject obj_gast_female_normal_02_indoor;


	private GameObject obj_gast_female_normal_02_outdoor;


	private GameObject obj_gast_female_normal_03_indoor;



	private GameObject obj_gast_female_normal_03_outdoor;


	private GameObject obj_gast_female_normal_04_indoor;





	private GameObject obj_gast_female_normal_04_outdoor;



	private GameObject obj_gast_female_normal_05_indoor;



	private GameObject obj_gast_female_normal_05_outdoor;








	private GameObject obj_gast_female_schlank_01_indoor;



	private GameObject obj_gast_female_schlank_01_outdoor;


	private GameObject obj_gast_female_schlank_02_indoor;



	private GameObject obj_gast_female_schlank_02_outdoor;



	private GameObject obj_gast_female_schlank_03_indoor;



	private GameObject obj_gast_female_schlank_03_outdoor;



	private GameObject obj_gast_female_schlank_04_indoor;




	private GameObject obj_gast_female_schlank_04_outdoor;







	private GameObject obj_gast_female_schlank_05_indoor;




	private GameObject obj_gast_female_schlank_05_outdoor;




	private GameObject obj_gast_female_schlank_06_indoor;



	private GameObject obj_gast_female_schlank_06_outdoor;



	private GameObject obj_gast_female_schlank_07_indoor;



	private GameObject obj_gast_female_schlank_07_outdoor;



	private GameObject obj_gast_female_schlank_08_indoor;



	private GameObject obj_gast_female_schlank_08_outdoor;






	private GameObject obj_gast_male_kraeftig_01_indoor;


	private GameObject obj_gast_male_kraeftig_01_outdoor;


	private GameObject obj_gast_male_kraeftig_02_indoor;


	private GameObject obj_gast_male_kraeftig_02_outdoor;


	private GameObject obj_gast_male_kraeftig_03_indoor;




	private GameObject obj_gast_male_kraeftig_03_outdoor;


	private GameObject obj_gast_male_kraeftig_04_indoor;


	private GameObject obj_gast_male_kraeftig_04_outdoor;







	private GameObject obj_gast_male_kraeftig_05_indoor;


	private GameObject obj_gast_male_kraeftig_05_outdoor;


	private GameObject obj_gast_male_kraeftig_06_indoor;


	private GameObject obj_gast_male_kraeftig_06_outdoor;


	private GameObject obj_gast_male_kraeftig_07_indoor;



	private GameObject obj_gast_male_kraeftig_07_outdoor;


	private GameObject obj_gast_male_kraeftig_08_indoor;


	private GameObject obj_gast_male_kraeftig_08_outdoor;







	private GameObject obj_gast_male_normal_01_indoor;


	private GameObject obj_gast_male_normal_01_outdoor;


	private GameObject obj_gast_male_normal_02_indoor;


	private GameObject obj_gast_male_normal_02_outdoor;


	private GameObject obj_gast_male_normal_03_indoor;



	private GameObject obj_gast_male_normal_03_outdoor;


	private GameObject obj_gast_male_normal_04_indoor;


	private GameObject obj_gast_male_normal_04_outdoor;







	private GameObject obj_gast_male_normal_05_indoor;


	private GameObject obj_gast_male_normal_05_outdoor;


	private GameObject obj_gast_male_normal_06_indoor;


	private GameObject obj_gast_male_normal_06_outdoor;


	private GameObject obj_gast_male_normal_07_indoor;



	private GameObject obj_gast_male_normal_07_outdoor;


	private GameObject obj_gast_male_normal_08_indoor;


	private GameObject obj_gast_male_normal_08_outdoor;







	private GameObject obj_gast_male_normal_09_indoor;


	private GameObject obj_gast_male_normal_09_outdoor;


	private GameObject obj_gast_male_normal_10_indoor;


	private GameObject obj_gast_male_normal_10_outdoor;


	private GameObject obj_gast_male_normal_11_indoor;



	private GameObject obj_gast_male_normal_11_outdoor;


	private GameObject obj_gast_male_normal_12_indoor;


	private GameObject obj_gast_male_normal_12_outdoor;







	private GameObject obj_gast_male_normal_13_indoor;


	private GameObject obj_gast_male_normal_13_outdoor;


	private GameObject obj_gast_male_normal_14_indoor;


	private GameObject obj_gast_male_normal_14_outdoor;


	private GameObject obj_gast_male_normal_15_indoor;



	private GameObject obj_gast_male_normal_15_outdoor;


	private GameObject obj_gast_male_normal_16_indoor;


	private GameObject obj_gast_male_normal_16_outdoor;





	private GameObject obj_kuenstler_female;

	private GameObject obj_kuenstler_male;


	private GameObject obj_putzfrau;


	private GameObject obj_techniker;


	private GameObject obj_security;





	private int spielerzelt; 					// welches zelt ist ausgewaehlt wird in der funktion bereich_setzen festgelegt
	private int spielerzelttyp; 				// welcher ride ist in deinem spielerzelt

	private int spielerzeltdesign;
	
	private int spielerzelttoilettentyp; 		// welche wc beschreibung im spielerzelt
	private int spielerzelttoilettenanzahl;		// wieviele wcs im spielerzelt  - entspricht normal der wc_max;



	/// <summary>
	/// This holds the rides in play; the entries use the ride id constants at the bottom of the
	/// class.
	/// </summary>
	private int[] rides; 						// array fuer die rides im spiel


	/// <summary>
	/// indoor_sitzplatz_status has one entry per seat. Its length has to match MAX_SITZPLAETZE, or
	/// seat indices run past the array.
	/// </summary>
	private int MAX_SITZPLAETZE; 				// anzahl der sitzplaetze im spielerzelt
	private bool[] indoor_sitzplatz_status; 	// fuer jeden sitzplatz einen status im array

	private bool es_wird_bier_gemacht;
	private bool es_wird_huhn_gemacht;



	/// <summary>
	/// This is read as a chance out of 100. With 20, one draw in five falls under it.
	/// </summary>
	public int WAHRSCHEINLICHKEIT_EWIGE_PAUSE = 20;		// eine zahl aus 100 - angelehnt an einen xml-wert

	/// <summary>
	/// These are the maximum random additions for the bad, medium and good quality levels. Better
	/// staff get smaller values: 4, then 2, then 0.3.
	/// </summary>
	private float personal_add_rand_max_schlecht = 4; 	// einstellbarer wert - schlecht - derzeit auf 4 gesetzt
	private float personal_add_rand_max_mittel = 2; 	// einstellbarer wert - mittel - derzeit auf 2 gesetzt
	private float personal_add_rand_max_gut = 0.3f; 	// einstellbarer wert - gut - derzeit auf 0.3 gesetzt

    /// <summary>
    /// Walking raises hunger and thirst and lowers nausea. With the defaults, thirst rises twice as
    /// fast as hunger (2 against 1).
    /// </summary>
    public float LAUFEN_STEIGERT_HUNGER = 1; 			// einstellbarer wert
    public float LAUFEN_STEIGERT_DURST = 2; 			// einstellbarer wert
    public float LAUFEN_SENKT_UEBELKEIT = 0.5f; 		// einstellbarer wert

    /// <summary>
    /// This is the time window for placing an order, 5 to 15 by default. The minimum should not
    /// exceed the maximum.
    /// </summary>
    public float MIN_ZEIT_BESTELLUNG_AUFGEBEN = 5; 		// einstellbarer wert
    public float MAX_ZEIT_BESTELLUNG_AUFGEBEN = 15; 	// einstellbarer wert


    /// <summary>
    /// These are the bounds for waiting on an order, 80 to 110 by default, despite the comment
    /// about staff breaks.
    /// </summary>
    public float MIN_ZEIT_AUF_BESTELLUNG_WARTEN = 80;   // einstellbarer wert fuer die dauer der personalpause
    public float MAX_ZEIT_AUF_BESTELLUNG_WARTEN = 110;  // einstellbarer wert fuer die dauer der personalpause

    public float ZEIT_BIS_UNGEDULDIG_WERDEN = 30; 			// einstellbarer wert
    public float DELAY_BIS_NAECHSTE_BESTELLUNG = 10; 		// einstellbarer wert fuer den zeitraum der bestellungsabfrage

    /// <summary>
    /// The STIMMUNG_ values change mood in steps on the same scale as STIMMUNG_START (0.5). For
    /// example, one beer at 0.3 raises 0.5 to 0.8, and one wrong order at 0.2 lowers 0.5 to 0.3.
    /// </summary>
    public float STIMMUNG_SENKEN_AUF_BESTELLUNG_WARTEN = 0.1f; 	 // : einstellbarer wert - senkt die stimmung wenn er warten muss
    public float STIMMUNG_SENKEN_FALSCHE_BESTELLUNG = 0.2f; 	// : einstellbarer wert - senkt die stimmung wenn er ungeduldig wird
    public float STIMMUNG_SENKEN_SOUNDAUSFALL = 0.01f; 			// : einstellbarer wert - senkt die stimmung wenn kein sound mehr vorhanden ist
    public float STIMMUNG_SENKEN_ZELT_ZU_DRECKIG = 0.1f; 		// : einstellbarer wert - senkt die stimmung wenn im zelt zuviel dreck ist
    public float STIMMUNG_SENKEN_KANN_NICHT_AUFS_WC = 0.2f; 	// : einstellbarer wert - senkt die stimmung wenn er nicht pinkeln kann
    public float STIMMUNG_SENKEN_MUSS_KOTZEN = 0.2f; 			// : einstellbarer wert - senkt die stimmung wenn er nicht kotzen kann
    public float STIMMUNG_SENKEN_TEMPERATUR = 0.005f; 			// : einstellbarer wert - senkt die stimmung wenn die temperatur nicht stimmt
    public float STIMMUNG_SENKEN_MUSIK = 0.015f; 				// : einstellbarer wert - senkt die stimmung wenn der musikgeschmack nicht passt

    public float STIMMUNG_HEBEN_BIER_TRINKEN = 0.3f; 			// : einstellbarer wert - hebt die stimmung wenn er bier bekommt
    public float STIMMUNG_HEBEN_HUHN_ESSEN = 0.2f; 				// : einstellbarer wert - hebt die stimmung wenn er hendl bekommt
    public float STIMMUNG_HEBEN_KONKURENZZELT_BETRETEN = 0.05f; // : einstellbarer wert - hebt die stimmung wenn er in ein konkurenzzelt geht
    public float STIMMUNG_HEBEN_RIDE_FAHREN = 0.05f; 			// : einstellbarer wert - hebt die stimmung wenn er auf einen ride geht
    public float STIMMUNG_HEBEN_RIDE_ANSCHAUEN = 0.025f; 		// : einstellbarer wert - hebt die stimmung wenn er einem ride zuschaut
    public float STIMMUNG_HEBEN_WC_BESUCH = 0.1f; 				// : einstellbarer wert - hebt die stimmung wenn er aufs wc geht
    public float STIMMUNG_HEBEN_MUSIK = 0.01f; 					// : einstellbarer wert - hebt die stimmung wenn der musikgeschmack stimmt
    public float STIMMUNG_HEBEN_KUENSTLER = 0.02f; 				// : einstellbarer wert - hebt die stimmung wenn ein Kuenstler auftritt




	/// <summary>
	/// At the default of 0.25, a guest starting at 0.5 crosses this threshold after two lost-order
	/// drops of 0.1 plus one wrong-order drop of 0.2, falling from 0.5 to 0.1.
	/// </summary>
	public float TOLERANZGRENZE_STIMMUNG_AGRESSION = 0.25f; 	// einstellbarer wert - zeitpunkt in der die agressionsschwelle erreicht ist



	// gewichtungen im durchschnittsstimmungsindex im Zelt

	public float MULTIPLIKATOR_MIN_ZELTAUSLASTUNG = 0.5f; 		// einstellbarer wert - stufe 1 zardel stimmungsgewichtung bei grosser luecke des Zeltes
	/// <summary>
	/// These weights belong to the tent's average mood index. With each at 0.1, crowding, vandals
	/// and puddles weigh equally.
	/// </summary>
	public float GEWICHTUNG_ZELTAUSLASTUNG = 0.1f; 				// einstellbarer wert - gewichtung im Zelt
	public float GEWICHTUNG_VANDALEN = 0.1f; 					// einstellbarer wert - gewichtung im Zelt
	public float GEWICHTUNG_KOTZFUETZEN = 0.1f; 				// einstellbarer wert - gewichtung im Zelt


	/// <summary>
	/// This is the amount a table gets dirtier per step. At 0.002 it takes 500 steps to add a full
	/// 1.0.
	/// </summary>
	public float SPEED_TISCH_VERDRECKEN = 0.002f;	// eintellbarer wert - wie schnell verdreckt ein tisch
	
	/// <summary>
	/// Nausea between the lower bound of 30 and the upper bound of 50 is the range named for
	/// vomiting. The chance value of 80 is read as out of 100.
	/// </summary>
	public float UEBELKEITS_KOTZ_UNTERGRENZE = 30; 				// einstellbarer wert  - unter welchem betrag faengt ihn an schlecht zu sein
	public float UEBELKEITS_KOTZ_OBERGRENZE = 50; 				// einstellbarer wert  - ab welchem betrag faengt sein leben an gefaehrlich zu werden
	public int UEBELKEITS_KOTZ_WAHRSCHEINLICHKEIT = 80; 		// einstellbarer wert  - wie gross ist die wahrscheinlichkeit dass er kotzt

	/// <summary>
	/// These nausea amounts are on the same scale as the 30/50 bounds. For example, three wrong
	/// chickens at 7 each (21) plus one beer mix at 7 brings a guest from 0 to 28, just under the
	/// lower bound.
	/// </summary>
	public float UEBELKEIT_HEBEN_BIER_SORTE = 5; 				// einstellbarer wert  - wieviel uebelkeit wird erzeugt wenn er das falsche bier kriegt
	public float UEBELKEIT_HEBEN_BIER_MIX = 7; 					// einstellbarer wert  - wieviel uebelkeit wird erzeugt wenn er im mix trinkt
	public float UEBELKEIT_HEBEN_HUHN_SORTE = 7; 				// einstellbarer wert  - wieviel uebelkeit wird erzeugt wenn er das falsche huhn riecht

	/// <summary>
	/// The BIER_, HUHN_ and BETRUG_ amounts work on the hunger, thirst and mood needs. A beer
	/// removes 50 thirst but adds 10 hunger; a chicken removes 70 hunger but adds 15 thirst.
	/// </summary>
	public float BIER_SENKT_DURST = 50; 						// einstellbarer wert  - hebt oder senkt den betrag im durst-bedarf
	public float BIER_HEBT_STIMMUNG = 20; 						// einstellbarer wert  - hebt oder senkt den betrag im stimmungs-bedarf
	public float HUHN_SENKT_HUNGER = 70; 						// einstellbarer wert  - hebt oder senkt den betrag im hunger-bedarf
	public float BIER_HEBT_HUNGER = 10; 						// einstellbarer wert  - hebt oder senkt den betrag im hunger-bedarf
	public float HUHN_HEBT_DURST = 15; 							// einstellbarer wert  - hebt oder senkt den betrag im durst-bedarf
	public float HUHN_HEBT_STIMMUNG = 10; 						// einstellbarer wert  - hebt oder senkt den betrag im stimmungs-bedarf
	public float BETRUG_SENKT_STIMMUNG = 30; 					// einstellbarer wert  - senkt den betrag im stimmungs-bedarf		  - wenn er das ware nicht bekommt

	/// <summary>
	/// This is the mood every guest starts with, the midpoint between the aggression threshold at
	/// 0.25 and the beer lift of 0.3.
	/// </summary>
	public float STIMMUNG_START = 0.5f; 						// einstellbarer wert

	/// <summary>
	/// Short-break bounds, given as a min/max pair per staff role and quality. Each pair should
	/// keep min at or below max; for example, a good bar worker's short break is 2 to 6.
	/// </summary>
	public float PAUSENZEIT_KLEIN_MIN_THEKE_SCHLECHT = 10;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_THEKE_SCHLECHT = 14;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_THEKE_MITTEL = 5;			// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_THEKE_MITTEL = 10;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_THEKE_GUT = 2;			// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_THEKE_GUT = 6;			// einstellbarer wert

	public float PAUSENZEIT_KLEIN_MIN_BEDIENUNG_SCHLECHT = 4;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_BEDIENUNG_SCHLECHT = 10;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_BEDIENUNG_MITTEL = 3;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_BEDIENUNG_MITTEL = 6;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_BEDIENUNG_GUT = 1;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_BEDIENUNG_GUT = 3;		// einstellbarer wert

	public float PAUSENZEIT_KLEIN_MIN_SECURITY_SCHLECHT = 25;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_SECURITY_SCHLECHT = 30;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_SECURITY_MITTEL = 15;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_SECURITY_MITTEL = 20;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_SECURITY_GUT = 5;			// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_SECURITY_GUT = 10;		// einstellbarer wert

	public float PAUSENZEIT_KLEIN_MIN_PUTZFRAU_SCHLECHT = 10;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_PUTZFRAU_SCHLECHT = 15;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_PUTZFRAU_MITTEL = 6;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_PUTZFRAU_MITTEL = 8;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_PUTZFRAU_GUT = 3;			// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_PUTZFRAU_GUT = 4;			// einstellbarer wert

    public float PAUSENZEIT_KLEIN_MIN_TECHNIKER_SCHLECHT = 40;	// einstellbarer wert
    public float PAUSENZEIT_KLEIN_MAX_TECHNIKER_SCHLECHT = 50;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_TECHNIKER_MITTEL = 30;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_TECHNIKER_MITTEL = 40;	// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MIN_TECHNIKER_GUT = 15;		// einstellbarer wert
	public float PAUSENZEIT_KLEIN_MAX_TECHNIKER_GUT = 25;		// einstellbarer wert




	/// <summary>
	/// Long-break bounds follow the same scheme. The good bar pair, 1 to 1.3, is the narrowest
	/// range of all.
	/// </summary>
	public float PAUSENZEIT_GROSS_MIN_THEKE_SCHLECHT = 10;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_THEKE_SCHLECHT = 14;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_THEKE_MITTEL = 5;			// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_THEKE_MITTEL = 7;			// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_THEKE_GUT = 1;			// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_THEKE_GUT = 1.3f;			// einstellbarer wert

	public float PAUSENZEIT_GROSS_MIN_BEDIENUNG_SCHLECHT = 4;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_BEDIENUNG_SCHLECHT = 8;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_BEDIENUNG_MITTEL = 2;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_BEDIENUNG_MITTEL = 4;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_BEDIENUNG_GUT = 1;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_BEDIENUNG_GUT = 2;		// einstellbarer wert

	public float PAUSENZEIT_GROSS_MIN_SECURITY_SCHLECHT = 20;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_SECURITY_SCHLECHT = 25;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_SECURITY_MITTEL = 10;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_SECURITY_MITTEL = 15;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_SECURITY_GUT = 5;			// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_SECURITY_GUT = 10;		// einstellbarer wert

	public float PAUSENZEIT_GROSS_MIN_PUTZFRAU_SCHLECHT = 10;	// einstellbarer wert
    public float PAUSENZEIT_GROSS_MAX_PUTZFRAU_SCHLECHT = 14;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_PUTZFRAU_MITTEL = 5;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_PUTZFRAU_MITTEL = 7;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_PUTZFRAU_GUT = 2;			// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_PUTZFRAU_GUT = 4;			// einstellbarer wert

	public float PAUSENZEIT_GROSS_MIN_TECHNIKER_SCHLECHT = 40;	// einstellbarer wert
    public float PAUSENZEIT_GROSS_MAX_TECHNIKER_SCHLECHT = 50;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_TECHNIKER_MITTEL = 30;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_TECHNIKER_MITTEL = 40;	// einstellbarer wert
	public float PAUSENZEIT_GROSS_MIN_TECHNIKER_GUT = 20;		// einstellbarer wert
	public float PAUSENZEIT_GROSS_MAX_TECHNIKER_GUT = 30;		// einstellbarer wert








	/// <summary>
	/// This is the fixed number of puddle slots; all kotzfuetzen_ arrays are indexed 0 to 7. A
	/// guest's besucher_kotzfuetze value has to stay inside that range.
	/// </summary>
	private int MAX_KOTZFUETZEN = 8;				// einstellung der MAX KOTZFUETZEN die in array angelegt werden
	/// <summary>
	/// All icon_ arrays share this length. Guests, staff, puddles, dirt spots and events all draw
	/// their icon ids from the same 128 slots, so the total of those has to fit.
	/// </summary>
	private int MAX_ICONS = 128;					// setzt fest wieviele Icons fuer die chars zur Verfuegung stehen

	/// <summary>
	/// These are the starting staff counts of one each. The add_ fields above are public, separate
	/// counters.
	/// </summary>
	private int number_bedienungen = 1;				// wieviele Bedienungen im Zelt zur verfuegung stehen
	private int number_thekenpersonal = 1;			// wieviel Theken-personal im Zelt zur verfuerung steht

	private int number_security = 1;				// wieviel Security im Zelt zur verfuerung steht
	private int number_putzfrauen = 1;				// wieviel Putzfrauen im Zelt zur verfuerung steht
	private int number_techniker = 1;				// wieviel Techniker im Zelt zur verfuerung steht

	/// <summary>
	/// This is the upper bound on guests in the tent. It is public, so it can be changed in the
	/// Inspector.
	/// </summary>
	public int number_besucher = 10; 				// wieviel Besucher maximal die du im Zelt hast

	/// <summary>
	/// How many chickens or beers a bar worker makes in one go before going idle again; OnInit sets
	/// 3, 4 or 5 by kitchen quality. The es_wird_ flags let only one worker at a time grill or tap.
	/// </summary>
	private int MAX_HUHN_MACHEN = 1;				// wieviele Huehner stehen maximal zur Zubereitung bereit.
	private int MAX_BIER_ZAPFEN = 1;				// wieviel Bier gezapft werden darf.

	/// <summary>
	/// outdoor_view_was_active keeps the previous state, so a change of view can be noticed by
	/// comparing the two values.
	/// </summary>
	public bool outdoor_view_active = true;			// zeigt an ob zelt sichtbar ist
	private bool outdoor_view_was_active = true;	// hilfsvariable fuer Characters - ganz fuer die anzeige der characters auf FP
    /// <summary>
    /// The value -1 means no character is selected. Any value of 0 or more is an index into the
    /// character arrays.
    /// </summary>
    public int character_selected_by_player = -1;   // hilfsvariable selektierung der characters, sodas updates eingespielt werden.

	// parameter fuer rides - leider so implementiert
	
	private int WASSERBAHN = 1;	// speicherort whatever
	private int ACHTERBAHN = 2;	// speicherort whatever
	private int LOOPINGBAHN = 3;// speicherort whatever
	private int BOOSTER = 1;	// speicherort whatever
	private int FREEFALL = 2;	// speicherort whatever
	private int FRISBEE = 3;	// speicherort whatever
	private int TAKEOFF = 4;	// speicherort whatever
	private int TOPSPIN = 5;	// speicherort whatever
	private int WILDEMAUS = 6;	// speicherort whatever
	private int DAMPFKARUSSELL = 7;	// speicherort whatever
	private int AUTOSCOOTER = 8;	// speicherort whatever
	private int CONDOR = 9;	// speicherort whatever
	private int FLYAWAY = 10;	// speicherort whatever
	private int FLYINGCIRCUS = 11;	// speicherort whatever
	private int OCTOPUS = 12;	// speicherort whatever
	private int SCHIFFSCHAUKEL = 13;	// speicherort whatever
	/// <summary>
	/// RIESENRAD and BREAKDANCE have no initializer, so as fields they hold 0 until something
	/// assigns them. Any comparison against them here is a comparison against 0.
	/// </summary>
	private int RIESENRAD; // speicherort whatever
	private int BREAKDANCE; // speicherort whatever
	private int TOPSCAN = 14;	// speicherort whatever
	
}
