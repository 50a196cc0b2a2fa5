/*
 * Runs the festival-ground phase as a state machine. OnUpdate advances the in-game clock, rolls
 * random breakdowns, starts and stops the booked band and celebrity shows, and switches between
 * the ground view, the tent view, the office and its sub-menus. OnDrawGUI draws the active view,
 * the shared day, clock, stock and money displays, and the fade-in overlay. A view is entered by
 * activating its GameObject and calling its OnActivate, then polled each frame for a selection
 * state that picks the next view. OnInit must run before StartNewDay or OnUpdate because it
 * allocates the event flags. A day ends through Statistiken, Ranking and SaveGame, which either
 * finish the phase or reopen band selection.
 */
using UnityEngine;

public class Wiesenphase : MonoBehaviour {

	/// <summary>
	/// Screen the phase is in, switched on by OnUpdate and OnDrawGUI. Pause, Finished and GameOver
	/// have no case in either switch, so in them only the sky and the fade run here; IsPaused,
	/// IsFinished and IsGameOver expose them.
	/// </summary>
	public enum State {
		Main = 0,
		Zeltansicht = 1,
		Bueroansicht = 2,
		Einstellungen = 3,
		Labor = 4,
		Personal = 5,
		Einkauf = 6,
		Marketing = 7,
		Hintereingang = 8,
		Pause = 9,
		Finished = 10,
		GameOver = 11,
		BandAuswahl = 12,
		Statistiken = 13,
		Ranking = 14,
		WinningScreen = 15,
		SaveGame = 16,
		HinweisTage = 17,
	}

	/// <summary>
	/// Number of event flags; the indexes 0 to 11 in UpdateEventMessages and in the switch of
	/// DrawEventMessages must stay in step with it.
	/// </summary>
	private const int MAX_EVENT_MESSAGES = 12;

	/// <summary>
	/// Seconds a message stays up before UpdateEventMessages moves on to the next active one.
	/// </summary>
	private const float EVENT_MESSAGE_TIME = 2.0f;   // 2 sec

	/// <summary>
	/// Set back to true by OnActivate each time the phase starts.
	/// </summary>
	[HideInInspector] public bool resetZeltCamera = true;

	/// <summary>
	/// When set, PageUp in Main or in the tent view sells all stock and jumps the clock to the end
	/// of the day.
	/// </summary>
	public bool cheatSkipDay;

	public State			state;

	public Game				game;
	public Festplatz 		festplatz;
	public WiesenphaseZeltAnsicht zeltAnsicht;
	public CharacterSystem 	characterSystem;

	public WiesenphaseMenuBuero menuBuero;
	public WiesenphaseMenuEinstellungen menuEinstellungen;
	public WiesenphaseMenuLabor	menuLabor;
	public WiesenphaseMenuPersonal 	menuPersonal;
	public WiesenphaseMenuEinkauf	menuEinkauf;
	public WiesenphaseMenuMarketing	menuMarketing;
	public WiesenphaseMenuHintereingang	menuHintereingang;
	public WiesenphaseMenuBandAuswahl	menuBandAuswahl;
	public WiesenphaseMenuStatistiken	menuStatistiken;		
	public WiesenphaseMenuRanking	menuRanking;	
	public WiesenphaseMenuSaveGame	menuSaveGame;	

	/// <summary>
	/// Screen rectangles for the four displays drawn by DrawAnzeigeTage, DrawAnzeigeUhrzeit,
	/// DrawAnzeigeBier and DrawAnzeigeHendl.
	/// </summary>
	public Rect rectAnzeigeTage;
	public Rect rectAnzeigeUhrzeit;
	public Rect rectAnzeigeBier;
	public Rect rectAnzeigeHendl;

	/// <summary>
	/// Frames of the three bars; each bar is drawn at an offset of 90,30 inside its frame, with a
	/// full width of 200 and a height of 40.
	/// </summary>
	public Rect rectBarometerBier;
	public Rect rectBarometerHendl;
	public Rect rectBarometerStimmung;

	/// <summary>
	/// The two label rects are relative to rectBoxEventMessages, because DrawEventMessages draws
	/// them inside a GUI group on that box.
	/// </summary>
	public Rect rectBoxEventMessages;
	public Rect rectLabelEventMessage;
	public Rect rectLabelPersonalMessage;

	public Texture textureBarometerBier;
	public Texture textureBarometerHendl;
	public Texture textureBarometerStimmung;
	public Texture textureBarometerRed;
	public Texture textureBarometerWhite;

	public Rect rectButtonAnsichtPlatz;
	public Rect rectButtonAnsichtZelt;
	public Rect rectButtonAnsichtBuero;

	public Texture textureFadeIn;

	public Texture textureAnsichtPlatzDisabled;
	public Texture textureAnsichtZeltDisabled;
	public Texture textureAnsichtBueroDisabled;

	/// <summary>
	/// Taken straight from the skin without a copy, so these are the skin's own style objects.
	/// </summary>
	[HideInInspector]
	public GUIStyle	styleButtonAnsichtPlatz;
	[HideInInspector]
	public GUIStyle	styleButtonAnsichtZelt;
	[HideInInspector]
	public GUIStyle	styleButtonAnsichtBuero;

	/// <summary>
	/// Mark a show that a sound or power failure has stopped; they are reset when the show starts
	/// again and in StartNewDay.
	/// </summary>
	private bool	auftrittBandUnterbrochen = false;
	private bool	auftrittPromiUnterbrochen = false;

	private GUIStyle styleAnzeigeTage;
	private GUIStyle styleAnzeigeUhrzeit;
	private GUIStyle styleAnzeigeBier;
	private GUIStyle styleAnzeigeHendl;

	private GUIStyle styleBoxMessages;
	private GUIStyle styleLabelEventMessage;
	private GUIStyle styleLabelPersonalMessage;

	/// <summary>
	/// fadeInTime counts up to one second in OnUpdate while fadeIn is set; OnDrawGUI fades the
	/// overlay with it and clears fadeIn once it is fully transparent.
	/// </summary>
	private bool fadeIn;
	private float fadeInTime;

	/// <summary>
	/// Set by UpdateTime or by the cheat when the clock reaches the day's last hour, and read in
	/// the same OnUpdate pass to end the day.
	/// </summary>
	private bool dayChanged;

	/// <summary>
	/// Index of the message shown, seconds left before it rotates, and one active flag per message,
	/// all kept by UpdateEventMessages.
	/// </summary>
	private int eventMessageNum;
	private float eventMessageTime;
	private bool[] eventMessages;

	public bool IsPaused() {

		return (state == State.Pause);
	}

	public bool IsFinished() {

		return (state == State.Finished);
	}

	public bool IsGameOver() {

		return (state == State.GameOver);
	}

	//
	// In dieser Wiesenphase verbleibende Tage
	//

	public int VerbleibendeTage() {

		// Days left, never below zero: with 7 configured days, zeitTag 5 gives 2 and zeitTag 8
		// gives 0.
		return Mathf.Max(this.game.config.wiesenphaseTage - this.game.vars.zeitTag, 0);
	}

	public void DrawAnzeigeTage() {

		// Shows twice the remaining day count, as each day here is two festival days (GameConfig,
		// the event planner's "01/02" rows), so the singular label is never reached.
		int days = VerbleibendeTage()*2;

		if(days == 1)
			GUI.Box(rectAnzeigeTage, "" + days + " " + this.game.GetText("ID_TAG"), this.styleAnzeigeTage);
		else
			GUI.Box(rectAnzeigeTage, "" + days + " " + this.game.GetText("ID_TAGE"), this.styleAnzeigeTage);
	}

	public void DrawAnzeigeUhrzeit() {

		int hours = this.game.vars.zeitStunde;
		int minutes = this.game.vars.zeitMinute;

		// Two-digit format, so 9:05 shows as 09 : 05.
		GUI.Box(rectAnzeigeUhrzeit, hours.ToString("00") + " : " + minutes.ToString("00") + " " + this.game.GetText("ID_UHR"), this.styleAnzeigeUhrzeit);
	}

	public void DrawAnzeigeBier() {

		// A stock below the visitor multiplier of the current tent type is shown as 0: with a
		// multiplier of 10, 7 litres left reads 0.
		int multi = this.game.config.besucherMultiplikator[(int)this.game.vars.zeltTyp];
		int vorrat = this.game.vars.bierVorrat;

		if(vorrat < multi) vorrat = 0;

		GUI.Box(rectAnzeigeBier, "" + StringUtil.FormatAmount(vorrat) + " " + this.game.GetText("ID_LITER") + " " + this.game.GetText("ID_BIER"), this.styleAnzeigeBier);
	}

	public void DrawAnzeigeHendl() {

		// Same rule as DrawAnzeigeBier: a stock below the tent type's multiplier is shown as 0.
		int multi = this.game.config.besucherMultiplikator[(int)this.game.vars.zeltTyp];
		int vorrat = this.game.vars.hendlVorrat;

		if(vorrat < multi) vorrat = 0;

		GUI.Box(rectAnzeigeHendl, "" + StringUtil.FormatAmount(vorrat) + " " + this.game.GetText("ID_STUECK") + " " + this.game.GetText("ID_HENDL"), this.styleAnzeigeHendl);
	}

	/// <summary>
	/// Draws one box with two labels: the current event from the rotation in UpdateEventMessages on
	/// top, and below it a hint for the staff member the player has selected.
	/// </summary>
	public void DrawEventMessages() {

		string eventMessage = string.Empty;
		string personalMessage = string.Empty;

		//
		// Event Infos
		//

		if(this.eventMessages[this.eventMessageNum]) {

			switch(eventMessageNum) {
				// Message 0 appends the booked event's name, with the text key offset by one:
				// promiNum 2 reads ID_EVENT_03.
				case 0:	eventMessage = this.game.GetText("ID_INGAME_EVENT_00") + " " + this.game.GetText("ID_EVENT_" + (this.game.vars.promiNum+1).ToString("00")); break;  
				// Message 1 appends the band name, keyed by bandNum without an offset: bandNum 4
				// reads ID_BAND_04.
				case 1:	eventMessage = this.game.GetText("ID_INGAME_EVENT_01") + " " + this.game.GetText("ID_BAND_" + this.game.vars.bandNum.ToString("00")); break; 
				case 2:	eventMessage = this.game.GetText("ID_INGAME_EVENT_02"); break;                             
				case 3:	eventMessage = this.game.GetText("ID_INGAME_EVENT_03"); break;                         
				case 4:	eventMessage = this.game.GetText("ID_INGAME_EVENT_04"); break;                         
				case 5:	eventMessage = this.game.GetText("ID_INGAME_EVENT_05"); break;                  
				case 6:	eventMessage = this.game.GetText("ID_INGAME_EVENT_06"); break;                     
				case 7:	eventMessage = this.game.GetText("ID_INGAME_EVENT_07"); break;                   
				case 8:	eventMessage = this.game.GetText("ID_INGAME_EVENT_08"); break;                    
				case 9:	eventMessage = this.game.GetText("ID_INGAME_EVENT_09"); break;                   
				case 10:eventMessage = this.game.GetText("ID_INGAME_EVENT_10"); break;                     
				case 11:eventMessage = this.game.GetText("ID_INGAME_EVENT_11"); break;                  
			}  
		}

		//
		// Vermittlung
		//

		if(this.characterSystem.character_selected_by_player != -1) {

			// -1 means no character is selected. Any other value indexes personal_type, and a type
			// not listed here leaves the hint empty.
			switch(this.characterSystem.personal_type[this.characterSystem.character_selected_by_player]) {
				case (int)CharacterSystem.PERSONAL_TYPE.BEDIENUNG:	personalMessage = this.game.GetText("ID_INGAME_PERSONAL_001"); break;
				case (int)CharacterSystem.PERSONAL_TYPE.THEKE:	personalMessage = this.game.GetText("ID_INGAME_PERSONAL_004"); break;
				case (int)CharacterSystem.PERSONAL_TYPE.SECURITY:	personalMessage = this.game.GetText("ID_INGAME_PERSONAL_003"); break;
				case (int)CharacterSystem.PERSONAL_TYPE.TECHNIK:	personalMessage = this.game.GetText("ID_INGAME_PERSONAL_005"); break;
				case (int)CharacterSystem.PERSONAL_TYPE.PUTZFRAU: personalMessage = this.game.GetText("ID_INGAME_PERSONAL_002"); break;
			}
		}

		// The box is drawn first as the background; the group then moves the origin to the box so
		// the label rects are box-relative.
		GUI.Box(this.rectBoxEventMessages, string.Empty, this.styleBoxMessages);

		GUI.BeginGroup(this.rectBoxEventMessages);

		GUI.Label(this.rectLabelEventMessage, eventMessage, this.styleLabelEventMessage);  
		GUI.Label(this.rectLabelPersonalMessage, personalMessage, this.styleLabelPersonalMessage);  

		GUI.EndGroup();
	}

	public void DrawBarometerBier() {

		// Values written by CalcBierNachfrage are clamped to 0..1, so the red fill stays within
		// the 200-pixel track.
		float fill = this.game.vars.bierNachfrage;

		// Drawing order matters: the white track, then a red fill 200*fill pixels wide, then the
		// frame texture on top. A demand of 0.25 fills 50 of the 200 pixels.
		GUI.DrawTexture(new Rect(this.rectBarometerBier.x+90,this.rectBarometerBier.y+30,200,40), this.textureBarometerWhite);

		if(fill > 0)
			GUI.DrawTexture(new Rect(this.rectBarometerBier.x+90,this.rectBarometerBier.y+30,200*fill,40), this.textureBarometerRed);
	
		GUI.DrawTexture(this.rectBarometerBier, this.textureBarometerBier);

		// An empty label over the whole frame only carries the tooltip text.
		GUI.Label(this.rectBarometerBier, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_022")));
	}

	public void DrawBarometerHendl() {

		// Same layout as DrawBarometerBier, fed by CalcHendlNachfrage.
		float fill = this.game.vars.hendlNachfrage;
	
		GUI.DrawTexture(new Rect(this.rectBarometerHendl.x+90,this.rectBarometerHendl.y+30,200,40), this.textureBarometerWhite);
		
		if(fill > 0)
			GUI.DrawTexture(new Rect(this.rectBarometerHendl.x+90,this.rectBarometerHendl.y+30,200*fill,40), this.textureBarometerRed);

		GUI.DrawTexture(this.rectBarometerHendl, this.textureBarometerHendl);

		GUI.Label(this.rectBarometerHendl, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_023")));
	}

	public void DrawBarometerStimmung() {

		// The mood value is clamped here because it is read straight from the character system.
		float fill = Mathf.Clamp01(this.characterSystem.gesamtstimmung_im_zelt);

		GUI.DrawTexture(new Rect(this.rectBarometerStimmung.x+90,this.rectBarometerStimmung.y+30,200,40), this.textureBarometerWhite);
		
		if(fill > 0)
			GUI.DrawTexture(new Rect(this.rectBarometerStimmung.x+90,this.rectBarometerStimmung.y+30,200*fill,40), this.textureBarometerRed);

		GUI.DrawTexture(this.rectBarometerStimmung, this.textureBarometerStimmung);

		GUI.Label(this.rectBarometerStimmung, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_024")));
	}
	
	/// <summary>
	/// Allocates the event flag array used by StartNewDay and UpdateEventMessages, builds the
	/// display styles, then initialises the tent view and every menu.
	/// </summary>
	public void OnInit() {

		this.eventMessages = new bool[MAX_EVENT_MESSAGES];

		this.styleButtonAnsichtPlatz = this.game.guiSkin.FindStyle("button_ansicht_platz");
		this.styleButtonAnsichtZelt = this.game.guiSkin.FindStyle("button_ansicht_zelt");
		this.styleButtonAnsichtBuero = this.game.guiSkin.FindStyle("button_ansicht_buero");

		// new GUIStyle copies the skin style, so the font, colour and padding changes below stay
		// local and do not alter the shared skin.
		this.styleAnzeigeTage = new GUIStyle(this.game.guiSkin.FindStyle("box_frame_orange"));
		this.styleAnzeigeTage.font = this.game.fontMediumBold;
		this.styleAnzeigeTage.normal.textColor = this.game.textColorDark;
		this.styleAnzeigeTage.alignment = TextAnchor.MiddleCenter;
		this.styleAnzeigeTage.padding = new RectOffset(0,0,0,0);

		this.styleAnzeigeUhrzeit = new GUIStyle(this.game.guiSkin.FindStyle("box_frame_orange"));
		this.styleAnzeigeUhrzeit.font = this.game.fontMediumBold;
		this.styleAnzeigeUhrzeit.normal.textColor = this.game.textColorDark;
		this.styleAnzeigeUhrzeit.alignment = TextAnchor.MiddleCenter;
		this.styleAnzeigeUhrzeit.padding = new RectOffset(0,0,0,0);
		 		 
		// The beer and food displays keep the skin's alignment, unlike the day and clock displays,
		// which are centred.
		this.styleAnzeigeBier = new GUIStyle(this.game.guiSkin.FindStyle("box_frame_orange"));
		this.styleAnzeigeBier.padding = new RectOffset(0,0,0,0);
		this.styleAnzeigeBier.font = this.game.fontMediumBold;
		this.styleAnzeigeBier.normal.textColor = this.game.textColorDark;

		this.styleAnzeigeHendl = new GUIStyle(this.game.guiSkin.FindStyle("box_frame_orange"));
		this.styleAnzeigeHendl.padding = new RectOffset(0,0,0,0);
		this.styleAnzeigeHendl.font = this.game.fontMediumBold;
		this.styleAnzeigeHendl.normal.textColor = this.game.textColorDark;
		   
		// Used as is, without a copy, since nothing here changes it.
		this.styleBoxMessages = this.game.guiSkin.FindStyle("box_frame");

		this.styleLabelEventMessage = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleLabelEventMessage.font = this.game.fontSmallBold;
		this.styleLabelEventMessage.wordWrap = true;
		this.styleLabelEventMessage.alignment = TextAnchor.UpperLeft;
		this.styleLabelEventMessage.normal.textColor = this.game.textColorRed;
		
		this.styleLabelPersonalMessage = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleLabelPersonalMessage.font = this.game.fontSmallNormal;
		this.styleLabelPersonalMessage.wordWrap = true;
		this.styleLabelPersonalMessage.alignment = TextAnchor.LowerLeft;
		
		this.zeltAnsicht.OnInit();

		this.menuBuero.OnInit();
		this.menuEinstellungen.OnInit();
		this.menuLabor.OnInit();
		this.menuMarketing.OnInit();
		this.menuPersonal.OnInit();
		this.menuEinkauf.OnInit();
		this.menuHintereingang.OnInit();
		this.menuBandAuswahl.OnInit();
		this.menuStatistiken.OnInit();
		this.menuRanking.OnInit();
		this.menuSaveGame.OnInit();
	}

	/// <summary>
	/// Starts the phase: restarts the fade-in and hides every menu and the tent view. It then opens
	/// the band selection when the music market is flagged, otherwise the ground view.
	/// </summary>
	public void OnActivate() {

		this.fadeInTime = 0.0f;
		this.fadeIn = true;

		this.dayChanged = false;

		this.eventMessageTime = 0.0f;

		this.resetZeltCamera = true;

		this.menuBuero.gameObject.SetActiveRecursively(false);
		this.menuEinstellungen.gameObject.SetActiveRecursively(false);
		this.menuLabor.gameObject.SetActiveRecursively(false);
		this.menuPersonal.gameObject.SetActiveRecursively(false);
		this.menuEinkauf.gameObject.SetActiveRecursively(false);
		this.menuMarketing.gameObject.SetActiveRecursively(false);
		this.menuHintereingang.gameObject.SetActiveRecursively(false);
		this.menuStatistiken.gameObject.SetActiveRecursively(false);
		this.menuRanking.gameObject.SetActiveRecursively(false);
		this.menuBandAuswahl.gameObject.SetActiveRecursively(false);
		this.menuSaveGame.gameObject.SetActiveRecursively(false);

		this.zeltAnsicht.gameObject.SetActiveRecursively(false);

		// showMusikboerse picks the first screen. During band selection the ground and characters
		// stay hidden and are shown again when it closes in OnUpdate.
		if(this.game.vars.showMusikboerse) {
			
			this.festplatz.gameObject.SetActiveRecursively(false);
			this.characterSystem.gameObject.SetActiveRecursively(false);
			this.menuBandAuswahl.gameObject.SetActiveRecursively(true);

			this.menuBandAuswahl.OnActivate(); 
			this.state = State.BandAuswahl;

		} else {
			
			this.festplatz.gameObject.SetActiveRecursively(true);
			this.characterSystem.gameObject.SetActiveRecursively(true);
			// outdoor_view_active is true whenever the ground view is shown and false for the tent
			// view; every transition below keeps that pairing.
			this.characterSystem.outdoor_view_active = true;

			this.menuBandAuswahl.gameObject.SetActiveRecursively(false);

			this.state = State.Main;
		}
	}

	/// <summary>
	/// Resets per-day state: both interruption flags, the message rotation, and the sky, which goes
	/// back to the first hour of the day and is halted until the clock runs.
	/// </summary>
	public void StartNewDay() {
		
		//
		// Inits
		//

		this.auftrittBandUnterbrochen = false;
		this.auftrittPromiUnterbrochen = false;

		this.eventMessageNum = 0;
		this.eventMessageTime = 0.0f;

		for(int i=0; i<MAX_EVENT_MESSAGES; i++)
			this.eventMessages[i] = false;
		
		this.game.sky.timeMinutes = 0; 
		this.game.sky.timeHour = this.game.config.wiesenphaseStundeMin;   
		this.game.sky.timeSpeed = 0.0f;      
	}

	/// <summary>
	/// Called each frame. The sky's time speed is zeroed first and only UpdateTime sets it again,
	/// so the sun moves only on frames where the game clock runs: in Main, and in the tent view
	/// while it is in its own Main state.
	/// </summary>
	public void OnUpdate() {

		this.game.sky.timeSpeed = 0.0f;

		switch(state) {

		// The day-count hint also closes on Escape; the clock is frozen while it is up.
		case State.HinweisTage:

			if(Input.GetKeyDown(KeyCode.Escape))
				this.state = State.Main;

		break;
		case State.Main:
		{
			// The cheat sells the whole stock at current prices, sets the clock to the last hour
			// and forces the end of the day in this same pass.
			if(this.cheatSkipDay && Input.GetKeyDown(KeyCode.PageUp)) {

				//
				// Cheat gedrückt: Bier/Hendl verkaufen, Tag beenden
				//
	
				this.SellAllBier();
				this.SellAllHendl();

				this.game.vars.zeitStunde = this.game.config.wiesenphaseStundeMax;
				this.game.vars.zeitMinute = 0;
				this.game.vars.zeitSekunde = 0;

				this.dayChanged = true;
	
			} else {
				this.UpdateTime();
			}

			if(dayChanged) {	// Uhrzeit hat das Tagesende erreicht: Aktion beenden, Tag ist zu ende
				
				// All three band tracks are stopped and the background music restarted, because a
				// show may still be running when the day ends.
				this.game.StopMusicBand01();
				this.game.StopMusicBand02();
				this.game.StopMusicBand03();
				this.game.PlayMusic();
	
				//
				// Statistik für heute übernehmen
				//
		
				this.game.vars.statsBesucher = this.characterSystem.besucher_am_tag;					
		
				// statsBesucher is taken before OnDayEnds and OnInit run on the character system.
				this.characterSystem.OnDayEnds();
				this.characterSystem.OnInit();
			
				this.festplatz.gameObject.SetActiveRecursively(false);
				this.characterSystem.gameObject.SetActiveRecursively(false);
				this.menuStatistiken.gameObject.SetActiveRecursively(true);
	
				// The statistics screen opens the end-of-day chain Statistiken, Ranking, SaveGame.
				this.menuStatistiken.OnActivate();
				this.state = State.Statistiken;

			} else {

				// Order each frame: ground update, show start and stop checks, the characters,
				// then the message flags read from the characters.
				this.festplatz.OnUpdate();

				this.TriggerBandAuftritt();
				this.TriggerPromiAuftritt();

				this.characterSystem.OnUpdate();
				this.UpdateEventMessages();
	
				// Pause is entered only from Main; the tent view does not check Escape here.
				if(Input.GetKeyDown(KeyCode.Escape))
					this.state = State.Pause;
			}

		}

		break;
		case State.Zeltansicht:
		{
			
			// Time, show triggers and characters advance only while the tent view is in its Main
			// state, so any sub-screen it opens freezes the day.
			if(this.zeltAnsicht.state == WiesenphaseZeltAnsicht.State.Main) {

				//
				// Zeit läuft nur weiter, wenn der Zelt-Shader nicht offen ist
				//

				if(this.cheatSkipDay && Input.GetKeyDown(KeyCode.PageUp)) {

					//
					// Cheat gedrückt: Bier/Hendl verkaufen, Tag beenden
					//
					
					this.SellAllBier();
					this.SellAllHendl();
	
					this.game.vars.zeitStunde = this.game.config.wiesenphaseStundeMax;
					this.game.vars.zeitMinute = 0;
					this.game.vars.zeitSekunde = 0;
	
					this.dayChanged = true;
			
				} else {
					this.UpdateTime();
				}
			}

			// Same end-of-day sequence as in Main, except that it hides the tent view instead of
			// the ground.
			if(this.zeltAnsicht.state == WiesenphaseZeltAnsicht.State.Main && dayChanged) {	// Uhrzeit hat das Tagesende erreicht: Aktion beenden, Tag zu Ende

				this.game.StopMusicBand01();
				this.game.StopMusicBand02();
				this.game.StopMusicBand03();
				this.game.PlayMusic();

				//
				// Statistik für heute übernehmen
				//

				this.game.vars.statsBesucher = this.characterSystem.besucher_am_tag;

				this.characterSystem.OnDayEnds();
				this.characterSystem.OnInit();	

				this.zeltAnsicht.gameObject.SetActiveRecursively(false);
				this.characterSystem.gameObject.SetActiveRecursively(false);
				this.menuStatistiken.gameObject.SetActiveRecursively(true);

				this.menuStatistiken.OnActivate();
				this.state = State.Statistiken;

			} else {

				//
				// Ansicht vom Zelt auf den Festplatz
				//
	
				this.zeltAnsicht.OnUpdate();
						
				// zeltAnsicht.OnUpdate may change its state, so the state is checked again before
				// the simulation runs.
				if(this.zeltAnsicht.state == WiesenphaseZeltAnsicht.State.Main) {
			
					this.TriggerBandAuftritt();
					this.TriggerPromiAuftritt();
						
					this.characterSystem.OnUpdate();
					this.UpdateEventMessages();
				}
				
				if(this.zeltAnsicht.state == WiesenphaseZeltAnsicht.State.AnsichtPlatzSelected) {

					// Leaving the tent pauses, rather than stops, the band track in play and
					// resumes the background music; the show itself keeps its state.
					if(this.game.vars.bandMusik == 0) {
						this.game.PauseMusicBand01();
					} else
					if(this.game.vars.bandMusik == 1) {
						this.game.PauseMusicBand02();
					} else
					if(this.game.vars.bandMusik == 2) {
						this.game.PauseMusicBand03();
					}
					this.game.PlayMusic();

					this.zeltAnsicht.gameObject.SetActiveRecursively(false);

					this.characterSystem.outdoor_view_active = true;

					this.festplatz.gameObject.SetActiveRecursively(true);
					this.festplatz.OnActivate();
					this.state = State.Main;

				} else
				if(this.zeltAnsicht.state == WiesenphaseZeltAnsicht.State.AnsichtBueroSelected) {

					if(this.game.vars.bandMusik == 0) {
						this.game.PauseMusicBand01();
					} else
					if(this.game.vars.bandMusik == 1) {
						this.game.PauseMusicBand02();
					} else
					if(this.game.vars.bandMusik == 2) {
						this.game.PauseMusicBand03();
					}
					this.game.PlayMusic();

					// Going to the office from the tent keeps the characters active, unlike the
					// office button in OnDrawGUI, which deactivates them.
					this.characterSystem.gameObject.SetActiveRecursively(true);

					this.zeltAnsicht.gameObject.SetActiveRecursively(false);

					this.menuBuero.gameObject.SetActiveRecursively(true);
					this.menuBuero.OnActivate();
					this.state = State.Bueroansicht;
				}
			}
		}

		break;
		case State.Bueroansicht:

			// Office hub: each selection deactivates the office and activates the chosen view.
			// Going to the ground or the tent reactivates the characters, since the office button
			// in OnDrawGUI may have deactivated them.
			this.menuBuero.OnUpdate();
				
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.AnsichtPlatzSelected) {

				this.menuBuero.gameObject.SetActiveRecursively(false);

				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();

				this.state = State.Main;
				
			} else
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.AnsichtZeltSelected) {

				this.menuBuero.gameObject.SetActiveRecursively(false);
				
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
					
				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			} else	
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.EinstellungenSelected) {
				
				this.menuBuero.gameObject.SetActiveRecursively(false);
				
				this.menuEinstellungen.gameObject.SetActiveRecursively(true);
				this.menuEinstellungen.OnActivate();
				
				this.state = State.Einstellungen;
			} else	
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.LaborSelected) {
				
				this.menuBuero.gameObject.SetActiveRecursively(false);

				this.menuLabor.gameObject.SetActiveRecursively(true);
				this.menuLabor.OnActivate();
				
				this.state = State.Labor;
			} else	
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.PersonalSelected) {
				
				this.menuBuero.gameObject.SetActiveRecursively(false);

				this.menuPersonal.gameObject.SetActiveRecursively(true);
				this.menuPersonal.OnActivate();
				
				this.state = State.Personal;
			} else	
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.EinkaufSelected) {
				
				this.menuBuero.gameObject.SetActiveRecursively(false);
				
				this.menuEinkauf.gameObject.SetActiveRecursively(true);
				this.menuEinkauf.OnActivate();
				
				this.state = State.Einkauf;
			} else	
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.MarketingSelected) {
				
				this.menuBuero.gameObject.SetActiveRecursively(false);
				
				this.menuMarketing.gameObject.SetActiveRecursively(true);
				this.menuMarketing.OnActivate();
				
				this.state = State.Marketing;
			} else	
			if(this.menuBuero.state == WiesenphaseMenuBuero.State.HintereingangSelected) {
				
				this.menuBuero.gameObject.SetActiveRecursively(false);
				
				this.menuHintereingang.gameObject.SetActiveRecursively(true);
				this.menuHintereingang.OnActivate();
				
				this.state = State.Hintereingang;
			}
				
		break;
		case State.Einstellungen:
		
			// Each office sub-menu has the same three exits: back to the office, to the ground or
			// to the tent. Any other state keeps the menu open.
			this.menuEinstellungen.OnUpdate();
		
			if(this.menuEinstellungen.state == WiesenphaseMenuEinstellungen.State.AnsichtBueroSelected) {

				this.menuEinstellungen.gameObject.SetActiveRecursively(false);
				
				this.menuBuero.gameObject.SetActiveRecursively(true);
				this.menuBuero.OnActivate();

				this.state = State.Bueroansicht;
			} else
			if(this.menuEinstellungen.state == WiesenphaseMenuEinstellungen.State.AnsichtPlatzSelected) {

				this.menuEinstellungen.gameObject.SetActiveRecursively(false);

				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();

				this.state = State.Main;
				
			} else
			if(this.menuEinstellungen.state == WiesenphaseMenuEinstellungen.State.AnsichtZeltSelected) {
				
				this.menuEinstellungen.gameObject.SetActiveRecursively(false);
				
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
					
				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			}
		
		break;
		case State.Labor:
		
			this.menuLabor.OnUpdate();
		
			// No clock runs in the menus, so time passes only after the player returns to the
			// ground or the tent.
			if(this.menuLabor.state == WiesenphaseMenuLabor.State.AnsichtBueroSelected) {

				this.menuLabor.gameObject.SetActiveRecursively(false);
				
				this.menuBuero.gameObject.SetActiveRecursively(true);
				this.menuBuero.OnActivate();

				this.state = State.Bueroansicht;
			} else
			if(this.menuLabor.state == WiesenphaseMenuLabor.State.AnsichtPlatzSelected) {

				this.menuLabor.gameObject.SetActiveRecursively(false);

				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();

				this.state = State.Main;
				
			} else
			if(this.menuLabor.state == WiesenphaseMenuLabor.State.AnsichtZeltSelected) {
				
				this.menuLabor.gameObject.SetActiveRecursively(false);
				
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
					
				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			}
		
		break;
		case State.Personal:
		
			// Same three exits as the other office sub-menus.
			this.menuPersonal.OnUpdate();
		
			if(this.menuPersonal.state == WiesenphaseMenuPersonal.State.AnsichtBueroSelected) {

				this.menuPersonal.gameObject.SetActiveRecursively(false);
				
				this.menuBuero.gameObject.SetActiveRecursively(true);
				this.menuBuero.OnActivate();

				this.state = State.Bueroansicht;
			} else
			if(this.menuPersonal.state == WiesenphaseMenuPersonal.State.AnsichtPlatzSelected) {

				this.menuPersonal.gameObject.SetActiveRecursively(false);

				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();

				this.state = State.Main;
				
			} else
			if(this.menuPersonal.state == WiesenphaseMenuPersonal.State.AnsichtZeltSelected) {
				
				this.menuPersonal.gameObject.SetActiveRecursively(false);
				
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
					
				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			}
			
		break;
		case State.Einkauf:
		
			this.menuEinkauf.OnUpdate();
		
			if(this.menuEinkauf.state == WiesenphaseMenuEinkauf.State.AnsichtBueroSelected) {

				this.menuEinkauf.gameObject.SetActiveRecursively(false);
				
				this.menuBuero.gameObject.SetActiveRecursively(true);
				this.menuBuero.OnActivate();

				this.state = State.Bueroansicht;
			} else
			if(this.menuEinkauf.state == WiesenphaseMenuEinkauf.State.AnsichtPlatzSelected) {

				this.menuEinkauf.gameObject.SetActiveRecursively(false);

				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();

				this.state = State.Main;
				
			} else
			if(this.menuEinkauf.state == WiesenphaseMenuEinkauf.State.AnsichtZeltSelected) {
				
				this.menuEinkauf.gameObject.SetActiveRecursively(false);
				
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
					
				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			}
		
		break;
		case State.Hintereingang:
		
			this.menuHintereingang.OnUpdate();
		
			if(this.menuHintereingang.state == WiesenphaseMenuHintereingang.State.AnsichtBueroSelected) {

				this.menuHintereingang.gameObject.SetActiveRecursively(false);
				
				this.menuBuero.gameObject.SetActiveRecursively(true);
				this.menuBuero.OnActivate();

				this.state = State.Bueroansicht;
			} else
			if(this.menuHintereingang.state == WiesenphaseMenuHintereingang.State.AnsichtPlatzSelected) {

				this.menuHintereingang.gameObject.SetActiveRecursively(false);

				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();

				this.state = State.Main;
				
			} else
			if(this.menuHintereingang.state == WiesenphaseMenuHintereingang.State.AnsichtZeltSelected) {
				
				this.menuHintereingang.gameObject.SetActiveRecursively(false);
				
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
					
				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			}
		
		break;
		case State.Marketing:
		
			this.menuMarketing.OnUpdate();
		
			if(this.menuMarketing.state == WiesenphaseMenuMarketing.State.AnsichtBueroSelected) {

				this.menuMarketing.gameObject.SetActiveRecursively(false);
				
				this.menuBuero.gameObject.SetActiveRecursively(true);
				this.menuBuero.OnActivate();

				this.state = State.Bueroansicht;
			} else
			if(this.menuMarketing.state == WiesenphaseMenuMarketing.State.AnsichtPlatzSelected) {

				this.menuMarketing.gameObject.SetActiveRecursively(false);
					
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();

				this.state = State.Main;
				
			} else
			if(this.menuMarketing.state == WiesenphaseMenuMarketing.State.AnsichtZeltSelected) {
				
				this.menuMarketing.gameObject.SetActiveRecursively(false);
				
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
					
				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			}
		
		break;
		case State.BandAuswahl:
		
			// Band selection opens at the start of the phase and again after each saved day.
			this.menuBandAuswahl.OnUpdate();

			if(this.menuBandAuswahl.IsClosed()) {

				// Show data is set from the selection before the ground view appears, so
				// TriggerBandAuftritt and TriggerPromiAuftritt see it from the first frame.
				this.game.vars.InitBandPromiAuftritt(game);

				this.game.vars.showMusikboerse = false;					// Markt ist ab jetzt geschlossen

				this.menuBandAuswahl.gameObject.SetActiveRecursively(false);

				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = true;
			
				this.festplatz.gameObject.SetActiveRecursively(true);
				this.festplatz.OnActivate();
							
				// With 1 to 3 days left a hint screen comes first: with 2 days left, OnDrawGUI
				// shows ID_MSG_WIESENPHASE_TAGE_02.
				if(VerbleibendeTage() >= 1 && VerbleibendeTage() <= 3)
					this.state = State.HinweisTage;
				else
					this.state = State.Main;
			}

		break;
		case State.Statistiken:
		
			this.menuStatistiken.OnUpdate();
		
			if(this.menuStatistiken.IsClosed()) {

				this.menuStatistiken.gameObject.SetActiveRecursively(false);

				this.menuRanking.gameObject.SetActiveRecursively(true);
				this.menuRanking.OnActivate();

				this.state = State.Ranking;
			}
		
		break;
		case State.Ranking:
		
			this.menuRanking.OnUpdate();
		
			if(this.menuRanking.IsClosed()) {

				this.menuRanking.gameObject.SetActiveRecursively(false);

				// The day counter rises once per completed day, here, before the remaining days
				// are checked.
				this.game.vars.zeitTag++;

				// Game over happens only when no days remain and money is below the cheapest cost
				// for the last tent type; with days left, any balance continues.
				if(VerbleibendeTage() == 0 && this.game.vars.vermoegen < game.MinKostenOhneZeltMitStellplatz(this.game.vars.zeltTypLast)) {
					
					this.state = State.GameOver;
				}
				else	
				{
					// continueWiesenphase records whether another day follows;
					// ResetNewDayWiesenphase is called only when one does.
					if(VerbleibendeTage() > 0) {
						this.game.vars.ResetNewDayWiesenphase(this.game);
						this.game.vars.continueWiesenphase = true;
					} else {
						this.game.vars.continueWiesenphase = false;
					}

					this.menuSaveGame.gameObject.SetActiveRecursively(true);
					this.menuSaveGame.OnActivate();

					this.state = State.SaveGame;
				}
			}
		
		break;
		case State.SaveGame:
			
			this.menuSaveGame.OnUpdate();

			if(this.menuSaveGame.IsClosed()) {

				this.menuSaveGame.gameObject.SetActiveRecursively(false);

				// With no days left the phase ends. Otherwise the message and sky reset of
				// StartNewDay is repeated here, without clearing the show interruption flags, and
				// band selection reopens.
				if(VerbleibendeTage() == 0) {

					state = State.Finished;

				} else {

					this.eventMessageNum = 0;
					this.eventMessageTime = 0.0f;
	
					for(int i=0; i<MAX_EVENT_MESSAGES; i++)
						this.eventMessages[i] = false;
				
					this.game.sky.timeMinutes = 0; 
					this.game.sky.timeHour = this.game.config.wiesenphaseStundeMin;   
					this.game.sky.timeSpeed = 0.0f;      

					this.characterSystem.gameObject.SetActiveRecursively(false);
					this.festplatz.gameObject.SetActiveRecursively(false);
	
					this.menuBandAuswahl.gameObject.SetActiveRecursively(true);
					this.menuBandAuswahl.OnActivate();
					this.state = State.BandAuswahl;
				}
			}

		break;
		}
		

		//
		// Hintergrund Tag-/Nachtwechsel
		//
		
		if(VerbleibendeTage() > 0)
			this.game.sky.OnUpdate();

		//
		// Fade In
		//

		if(this.fadeIn) {
			
			// fadeInTime stops at 1, which is where the alpha in OnDrawGUI reaches 0.
			this.fadeInTime += Time.deltaTime;

			if(this.fadeInTime > 1.0f) {
				this.fadeInTime = 1.0f;
			}
		}
	}

	/// <summary>
	/// Called in the GUI pass. Each state draws its own view and then the shared displays; the
	/// result screens show only money, and the hint screen draws a message box over the displays.
	/// The fade-in overlay is drawn last, on top of everything.
	/// </summary>
	public void OnDrawGUI() {

		switch(this.state) {

		case State.Main:

			// In the ground view its own button is only a disabled texture; only the tent and
			// office buttons react.
			GUI.DrawTexture(rectButtonAnsichtPlatz, this.textureAnsichtPlatzDisabled);

			// These switches happen in the GUI pass rather than in OnUpdate, and the next OnUpdate
			// already runs the new state.
			if(GUI.Button(rectButtonAnsichtZelt, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_018")), this.styleButtonAnsichtZelt)) {

				this.game.PlaySfx(this.game.sfxButton);

				this.menuBuero.gameObject.SetActiveRecursively(false);
			
				this.characterSystem.gameObject.SetActiveRecursively(true);
				this.characterSystem.outdoor_view_active = false;
			
				this.festplatz.gameObject.SetActiveRecursively(false);

				this.zeltAnsicht.gameObject.SetActiveRecursively(true);
				this.zeltAnsicht.OnActivate();

				this.state = State.Zeltansicht;
			}

			if(GUI.Button(rectButtonAnsichtBuero, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_019")), this.styleButtonAnsichtBuero)) {

				this.game.PlaySfx(this.game.sfxButton);

				// The office hides the characters entirely, while the tent view keeps them active.
				this.characterSystem.gameObject.SetActiveRecursively(false);
				
				this.festplatz.gameObject.SetActiveRecursively(false);

				this.zeltAnsicht.gameObject.SetActiveRecursively(false);

				this.menuBuero.gameObject.SetActiveRecursively(true);
				this.menuBuero.OnActivate();
					
				this.state = State.Bueroansicht;
			}
			
			this.festplatz.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Zeltansicht:

			this.zeltAnsicht.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.DrawBarometerBier();
			this.DrawBarometerHendl();
			this.DrawBarometerStimmung();

			this.DrawEventMessages();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Bueroansicht:

			this.menuBuero.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Einstellungen:

			this.menuEinstellungen.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();
				
			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Labor:

			this.menuLabor.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Personal:

			this.menuPersonal.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Einkauf:

			this.menuEinkauf.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Marketing:

			this.menuMarketing.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Hintereingang:

			this.menuHintereingang.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.BandAuswahl:

			this.menuBandAuswahl.OnDrawGUI();

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.HinweisTage:

			this.DrawAnzeigeTage();
			this.DrawAnzeigeUhrzeit();
			this.DrawAnzeigeBier();
			this.DrawAnzeigeHendl();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);
			
			// Closing the box returns to Main; a count outside 1 to 3 goes straight to Main.
			if(VerbleibendeTage() == 3) {
				if(this.game.DrawMessageBox("ID_MSG_WIESENPHASE_TAGE_03"))
					this.state = State.Main;
			}
			else
			if(VerbleibendeTage() == 2) {
				if(this.game.DrawMessageBox("ID_MSG_WIESENPHASE_TAGE_02"))
					this.state = State.Main;
			}
			else
			if(VerbleibendeTage() == 1) {
				if(this.game.DrawMessageBox("ID_MSG_WIESENPHASE_TAGE_01"))
					this.state = State.Main;
			}	
			else
				this.state = State.Main;

		break;
		case State.Statistiken:

			this.menuStatistiken.OnDrawGUI();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.Ranking:
		
			this.menuRanking.OnDrawGUI();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		case State.SaveGame:

			this.menuSaveGame.OnDrawGUI();

			this.game.DrawAnzeigeGeld(this.game.vars.vermoegen);

		break;
		}
		
		//
		// Fade In
		//

		if(this.fadeIn) {
				
			// Alpha falls from 1 to 0 over the first second: fadeInTime 0.25 draws the overlay at
			// 0.75 alpha.
			float alpha = Mathf.Clamp01(1.0f - this.fadeInTime);
			// GUI.color applies to the whole GUI pass, so it is saved and restored to keep the
			// tint off later drawing.
			Color save = GUI.color;

			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(0,0,Game.GUI_WIDTH,Game.GUI_HEIGHT), this.textureFadeIn);

			// fadeIn is cleared only after a frame drawn fully transparent, and OnUpdate stops
			// counting after that.
			if(alpha == 0.0f)
				this.fadeIn = false;

			GUI.color = save;
		}
	}

	/// <summary>
	/// Advances the game clock. Real seconds times wiesenphaseZeitFaktor build up in zeitMSecs;
	/// each whole unit becomes one game second, carried into minutes and hours.
	/// </summary>
	private void UpdateTime() {

		//
		// Zeitablauf
		//

		this.dayChanged = false;

		// With a factor of 60 and 0.02 s per frame this adds 1.2, giving one game second and
		// leaving 0.2 for the next frame.
		this.game.vars.zeitMSecs += Time.deltaTime * this.game.config.wiesenphaseZeitFaktor;

		if(this.game.vars.zeitMSecs >= 1.0) {
			 
			while(this.game.vars.zeitMSecs >= 1.0) {				
				this.game.vars.zeitMSecs--;
				this.game.vars.zeitSekunde++;
			}

			// Each whole minute crossed, even several in one frame, runs the random events and
			// refreshes both demand values once.
			if(this.game.vars.zeitSekunde >= 60) {

				while(this.game.vars.zeitSekunde >= 60) {
					this.game.vars.zeitSekunde -= 60;
					this.game.vars.zeitMinute++;		// jede minute auch Event prüfen

					this.TriggerEvents();

					this.CalcBierNachfrage();
					this.CalcHendlNachfrage();
				}
							
				if(this.game.vars.zeitMinute >= 60) {

					while(this.game.vars.zeitMinute >= 60) {
						this.game.vars.zeitMinute -= 60;
						this.game.vars.zeitStunde++;
					}
				
					// The day ends only when an hour rollover reaches wiesenphaseStundeMax.
					if(this.game.vars.zeitStunde >= this.game.config.wiesenphaseStundeMax) {		// Zeit fuer diesen Tag abgelaufen
						this.dayChanged = true;
					}
				}
			}
		}
		
		// Clamps the clock to exactly the last hour, so a large frame step cannot show a time past
		// it.
		if(this.game.vars.zeitStunde >= this.game.config.wiesenphaseStundeMax) {
			
			this.game.vars.zeitSekunde = 0;
			this.game.vars.zeitMinute = 0;
			this.game.vars.zeitStunde = this.game.config.wiesenphaseStundeMax;
		}

		//
		// Sonnenstand vorspulen
		//

		this.game.sky.timeSpeed = this.game.config.wiesenphaseZeitFaktor;
	}

	//
	// Anteil der Besucher im Zelt, die Bier wollen
	//

	private void CalcBierNachfrage() {

		// Share of tent visitors who want beer, set to 0 in an empty tent to avoid dividing by
		// zero: 30 of 120 gives 0.25.
		if(this.characterSystem.besucher_im_zelt == 0) { 
			this.game.vars.bierNachfrage = 0.0f;
		} else {
			this.game.vars.bierNachfrage = Mathf.Clamp01((float)this.characterSystem.besucher_wollen_bier / (float)this.characterSystem.besucher_im_zelt);
		}
	}

	//
	// Anteil der Besucher im Zelt, die Hendl wollen
	//

	private void CalcHendlNachfrage() {

		// Same ratio for food, using besucher_wollen_huhn.
		if(this.characterSystem.besucher_im_zelt == 0) { 
			this.game.vars.hendlNachfrage = 0.0f;
		} else {
			this.game.vars.hendlNachfrage = Mathf.Clamp01((float)this.characterSystem.besucher_wollen_huhn / (float)this.characterSystem.besucher_im_zelt);
		}
	}

	//
	// Zufällige Events
	//

	private void TriggerEvents() {
	
		// Runs once per game minute from UpdateTime. A breakdown that is already active is not
		// checked again, and the thresholds are drawn afresh every minute.
		if(!this.characterSystem.event_wc) {
				
			//
			// WC
			//

			int eintritte = (this.characterSystem.menge_wc_besuche - this.game.vars.anzahlWCBesuche);
			// Uses since the last breakage. The limit is drawn per toilet type with max+1 because
			// the int Range excludes its upper end, then scaled by the number of toilets: limits
			// 100..150 with 2 toilets give 200 to 300 visits.
			int maxEintritte = UnityEngine.Random.Range(this.game.config.minAnzahlWCBesucheBisKaputt[(int)this.game.vars.toiletteTyp], this.game.config.maxAnzahlWCBesucheBisKaputt[(int)this.game.vars.toiletteTyp]+1);
	
			maxEintritte *= this.game.vars.anzahlToiletten;
			if(eintritte > maxEintritte) {
	
				// The baseline moves to the current total, so the next breakage counts from here.
				this.game.vars.anzahlWCBesuche = this.characterSystem.menge_wc_besuche;
				this.characterSystem.event_wc = true;
				
				this.game.PlaySfxEvent(this.game.sfxEventWC);
			}
		}
		
		// Tap and grill wear is measured the same way, using tent design, and is not checked
		// during a power outage.
		if(!this.characterSystem.event_zapfanlage && !this.characterSystem.event_stromausfall) {
		
			//
			// Zapfanlage
			//
		
			int gezapft = (this.characterSystem.menge_bier_gezapft - this.game.vars.anzahlBierGezapft);
			int maxGezapft = UnityEngine.Random.Range(this.game.config.minAnzahlBierlBisZapfanlageKaputt[(int)this.game.vars.zeltDesign], this.game.config.maxAnzahlBierlBisZapfanlageKaputt[(int)this.game.vars.zeltDesign]+1);
			
			if(gezapft > maxGezapft) {
					
				this.game.vars.anzahlBierGezapft = this.characterSystem.menge_bier_gezapft;
				this.characterSystem.event_zapfanlage = true;
					
				this.game.PlaySfxEvent(this.game.sfxEventZapfanlage);
			}
		}
		
		if(!this.characterSystem.event_grill && !this.characterSystem.event_stromausfall) {

			//
			// Grill
			//

			int gegrillt = (this.characterSystem.menge_huhn_gegrillt - this.game.vars.anzahlHendlGegrillt);
			int maxGegrillt = UnityEngine.Random.Range(this.game.config.minAnzahlHendlBisGrillKaputt[(int)this.game.vars.zeltDesign], this.game.config.maxAnzahlHendlBisGrillKaputt[(int)this.game.vars.zeltDesign]+1);
			
			if(gegrillt > maxGegrillt) {
					
				this.game.vars.anzahlHendlGegrillt = this.characterSystem.menge_huhn_gegrillt;
				this.characterSystem.event_grill = true;
					
				this.game.PlaySfxEvent(this.game.sfxEventGrill);
			}
		}
		
		// Minutes in one day: hours 10 to 24 give 840.
		int toleranz = (this.game.config.wiesenphaseStundeMax - this.game.config.wiesenphaseStundeMin) * 60;		// toleranz für max wiesenphase

		// A 1 in (minutes / eventsSoundsystem) roll each minute gives about eventsSoundsystem
		// rolls a day: 840 and 4 give a 1 in 210 chance. Mathf.Max avoids a division by zero.
		if(UnityEngine.Random.Range(0, (toleranz/Mathf.Max(this.game.config.eventsSoundsystem,1))) == 0) {		// n mal am tag wird wuerfel gemacht

			// dif is 1 at minimum volume and 0 at maximum. The second roll is 1 in
			// round(10*dif)+1, so full volume always triggers the failure and half volume triggers
			// it 1 in 6 times.
			float dif = 1.0f - Mathf.Clamp01((float)(this.game.vars.zeltLautstaerke - this.game.config.zeltLautstaerkeMin) / (float)(this.game.config.zeltLautstaerkeMax-this.game.config.zeltLautstaerkeMin));

			if(this.game.vars.zeltLautstaerke > this.game.config.zeltLautstaerkeMin && UnityEngine.Random.Range(0, Mathf.RoundToInt(10.0f * dif) + 1) == 0 && !this.characterSystem.event_soundsystem && !this.characterSystem.event_stromausfall) {
					
				this.characterSystem.event_soundsystem = true;

				this.game.PlaySfxEvent(this.game.sfxEventSoundanlage);
			}
		}

		if(UnityEngine.Random.Range(0, (toleranz/Mathf.Max(this.game.config.eventsStromausfall,1))) == 0) {		// n mal am tag wird wuerfel gemacht
			
			// A higher tent design lowers the chance to 1 in 2*(1+design): 1 in 2 for design 0, 1
			// in 4 for design 1.
			if(UnityEngine.Random.Range(0,2*(1+(int)this.game.vars.zeltDesign)) == 0 && !this.characterSystem.event_stromausfall) {
					
				this.game.PlaySfxEvent(this.game.sfxEventStromausfall);
				this.characterSystem.event_stromausfall = true;
			}
		}
	}

	/// <summary>
	/// Starts the booked band once its start hour is reached and no sound or power failure is
	/// active, ends it at the end hour, and stops it on a failure. While stopped, bandAuftritt is
	/// false and bandAuftrittDone stays false, so the start block runs again once the failures
	/// clear.
	/// </summary>
	private void TriggerBandAuftritt() {

		// bandNum -1 means no band is booked.
		if(this.game.vars.bandNum != -1) {
			
			if(!this.game.vars.bandAuftritt && !this.game.vars.bandAuftrittDone) {

				if(this.game.vars.zeitStunde >= this.game.vars.bandStundeMin) {

					if(!this.characterSystem.event_stromausfall && !this.characterSystem.event_soundsystem) {

						this.game.vars.bandMusik = 2;

						// The band track starts only when the tent view is on screen; otherwise
						// the background music keeps playing.
						if(this.state == State.Zeltansicht) {
							if(this.game.vars.bandMusik == 0) {
								this.game.PauseMusic();
								this.game.StartMusicBand01();
							} else		
							if(this.game.vars.bandMusik == 1) {
								this.game.PauseMusic();
								this.game.StartMusicBand02();
							} else
							if(this.game.vars.bandMusik == 2) {
								this.game.PauseMusic();
								this.game.StartMusicBand03();
							}
						}

						// figurBand picks the performer model: 0 female, 1 male. Any other value
						// sets no flags and leaves bandAuftritt false, so the check repeats on the
						// next frame.
						int figur = GameConfig.figurBand[this.game.vars.bandNum];
						
						if(figur == 0) {

							this.game.vars.bandAuftritt = true;
							this.game.vars.bandAuftrittDone = false;

							this.characterSystem.stop_kuenstlerauftritt = false;
							this.characterSystem.start_kuenstlerauftritt_female = true;
						}
						else
						if(figur == 1) {

							this.game.vars.bandAuftritt = true;
							this.game.vars.bandAuftrittDone = false;

							this.characterSystem.stop_kuenstlerauftritt = false;
							this.characterSystem.start_kuenstlerauftritt_male = true;
						}

						this.auftrittBandUnterbrochen = false;
					}

				}
			}
		}

		// If a restart happens after the end hour, this block ends the show in the same call.
		if(this.game.vars.bandAuftritt && !this.game.vars.bandAuftrittDone) {
			
			if(this.game.vars.zeitStunde >= this.game.vars.bandStundeMax) {

				this.characterSystem.stop_kuenstlerauftritt = true;

				if(this.game.vars.bandMusik == 0) {
					this.game.StopMusicBand01();
				} else		
				if(this.game.vars.bandMusik == 1) {
					this.game.StopMusicBand02();
				} else
				if(this.game.vars.bandMusik == 2) {
					this.game.StopMusicBand03();
				}
				this.game.PlayMusic();

				// Clearing the booking and its hours keeps the start block from firing again.
				this.game.vars.bandNum = -1;
				this.game.vars.bandMusik = -1;
				this.game.vars.bandStundeMin = -1;
				this.game.vars.bandStundeMax = -1;
					
				this.game.vars.bandAuftritt = false;
				this.game.vars.bandAuftrittDone = true;
			}
			else
			if(!this.auftrittBandUnterbrochen) {
				
				//
				// Auftritt unterbrechen
				//
				
				if(this.characterSystem.event_soundsystem || this.characterSystem.event_stromausfall) {
			
					this.game.vars.bandAuftritt = false;			// Auftritt stoppen gerade eben
					this.game.vars.bandAuftrittDone = false;		// aber noch nicht endgültig fertig, kann beim nächsten mal wieder anfangen

					if(this.game.vars.bandMusik == 0) {
						this.game.StopMusicBand01();
					} else		
					if(this.game.vars.bandMusik == 1) {
						this.game.StopMusicBand02();
					} else
					if(this.game.vars.bandMusik == 2) {
						this.game.StopMusicBand03();
					}
					this.game.PlayMusic();
					
					this.auftrittBandUnterbrochen = true;
				}
			}
		}
	}

	/// <summary>
	/// Same start, end and interruption rules as TriggerBandAuftritt, applied to the celebrity
	/// event.
	/// </summary>
	private void TriggerPromiAuftritt() {

		// Unlike the band check this needs promiNum above zero; event 0 is the Fassanstich, which
		// Aufbauphase.PrepareEventplaner never puts in the calendar, so it is never a show.
		if(this.game.vars.promiNum > 0) {
			
			if(!this.game.vars.promiAuftritt && !this.game.vars.promiAuftrittDone) {

				if(this.game.vars.zeitStunde >= this.game.vars.promiStundeMin) {

					if(!this.characterSystem.event_stromausfall && !this.characterSystem.event_soundsystem) {

						// Random.Range with ints excludes the upper bound, so the track here is 0
						// or 1.
						this.game.vars.bandMusik = UnityEngine.Random.Range(0,2);

						if(this.state == State.Zeltansicht) {
							if(this.game.vars.bandMusik == 0) {
								this.game.PauseMusic();
								this.game.StartMusicBand01();
							} else		
							if(this.game.vars.bandMusik == 1) {
								this.game.PauseMusic();
								this.game.StartMusicBand02();
							} else
							if(this.game.vars.bandMusik == 2) {
								this.game.PauseMusic();
								this.game.StartMusicBand03();
							}
						}

						// figurPromi 0 and 1 fix the model; any other value picks female or male
						// at random with equal odds.
						int figur = GameConfig.figurPromi[this.game.vars.promiNum];
						
						if(figur == 0) {

							this.game.vars.promiAuftritt = true;
							this.game.vars.promiAuftrittDone = false;

							this.characterSystem.start_kuenstlerauftritt_female = true;
						}
						else
						if(figur == 1) {

							this.game.vars.promiAuftritt = true;
							this.game.vars.promiAuftrittDone = false;

							this.characterSystem.stop_kuenstlerauftritt = false;
							this.characterSystem.start_kuenstlerauftritt_male = true;
						}
						else {
						
							if(UnityEngine.Random.Range(0,2) == 0) {

								this.game.vars.promiAuftritt = true;
								this.game.vars.promiAuftrittDone = false;

								this.characterSystem.stop_kuenstlerauftritt = false;
								this.characterSystem.start_kuenstlerauftritt_female = true;
							} else {

								this.game.vars.promiAuftritt = true;
								this.game.vars.promiAuftrittDone = false;

								this.characterSystem.start_kuenstlerauftritt_male = true;
							}
						}
								
						this.auftrittPromiUnterbrochen = false;
					}

				}
			}
		}

		if(this.game.vars.promiAuftritt && !this.game.vars.promiAuftrittDone) {
			
			if(this.game.vars.zeitStunde >= this.game.vars.promiStundeMax) {

				this.characterSystem.stop_kuenstlerauftritt = true;

				if(this.game.vars.bandMusik == 0) {
					this.game.StopMusicBand01();
				} else		
				if(this.game.vars.bandMusik == 1) {
					this.game.StopMusicBand02();
				} else
				if(this.game.vars.bandMusik == 2) {
					this.game.StopMusicBand03();
				}
				this.game.PlayMusic();

				this.game.vars.bandMusik = -1;
				// promiNum -1 keeps the start block above from firing again.
				this.game.vars.promiNum = -1;
				this.game.vars.promiStundeMin = -1;
				this.game.vars.promiStundeMax = -1;
					
				this.game.vars.promiAuftritt = false;
				this.game.vars.promiAuftrittDone = true;
			} else
			if(!this.auftrittPromiUnterbrochen) {
				
				//
				// Auftritt unterbrechen
				//
				
				if(this.characterSystem.event_soundsystem || this.characterSystem.event_stromausfall) {
			
					this.game.vars.promiAuftritt = false;			// Auftritt stoppen gerade eben
					this.game.vars.promiAuftrittDone = false;		// aber noch nicht endgültig fertig, kann beim nächsten mal wieder anfangen

					if(this.game.vars.bandMusik == 0) {
						this.game.StopMusicBand01();
					} else		
					if(this.game.vars.bandMusik == 1) {
						this.game.StopMusicBand02();
					} else
					if(this.game.vars.bandMusik == 2) {
						this.game.StopMusicBand03();
					}
					this.game.PlayMusic();
					
					this.auftrittPromiUnterbrochen = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Refreshes the twelve flags each frame and rotates the shown message, moving on when the
	/// 2-second timer has run out or the shown event has ended.
	/// </summary>
	private void UpdateEventMessages() {

		//
		// Reihenfolge der Event Messages entspricht der Reihenfolge der Checkfunktion!
		//
		
		eventMessages[0] = this.game.vars.promiAuftritt;
		eventMessages[1] = this.game.vars.bandAuftritt;
		eventMessages[2] = this.characterSystem.event_wc;
		eventMessages[3] = this.characterSystem.event_soundsystem;
		eventMessages[4] = this.characterSystem.event_grill;
		eventMessages[5] = this.characterSystem.event_zapfanlage;
		eventMessages[6] = this.characterSystem.event_stromausfall;
		// Integer division: with 10 visitors in the tent the limit is 3, so 4 or more wanting beer
		// raise the flag.
		eventMessages[7] = (characterSystem.besucher_wollen_bier > this.characterSystem.besucher_im_zelt/3);
		eventMessages[8] = (characterSystem.besucher_wollen_huhn > this.characterSystem.besucher_im_zelt/3);
		eventMessages[9] = (characterSystem.anzahl_kotzfuetzen > 0);
		eventMessages[10] = (characterSystem.anzahl_vandalen > 0);
		eventMessages[11] = (characterSystem.anzahl_schmutzige_tische > 0);
		
		if(this.eventMessageTime == 0.0f || !eventMessages[this.eventMessageNum]) {

			//
			// nächste Message suchen
			//

			for(int i=1; i<=MAX_EVENT_MESSAGES; i++) {

				// The search starts after the current index and wraps, checking the current one
				// last: from 3, with flags 5 and 9 set, it picks 5. If none is set, the index
				// stays and the timer stays at zero, so the search repeats on the next frame.
				int n = (this.eventMessageNum + i) % MAX_EVENT_MESSAGES;

				if(eventMessages[n]) {
					this.eventMessageNum = n;
					this.eventMessageTime = EVENT_MESSAGE_TIME;
					break;
				}
			}
		}

		// The timer is clamped at zero, which the check above treats as expired.
		this.eventMessageTime -= Time.deltaTime;

		if(this.eventMessageTime < 0.0f)
			this.eventMessageTime = 0.0f;
	}

	/// <summary>
	/// Cheat helper: sells the whole beer stock at the current price and books it into money and
	/// stats; 500 litres at 8 give 4000.
	/// </summary>
	private void SellAllBier() {

		int mengeAlt;
		int einnahmen;

		mengeAlt = this.game.vars.bierVorrat;
		einnahmen = this.game.vars.bierVerkaufspreis * mengeAlt;
		
		this.game.vars.vermoegen += einnahmen;
		this.game.vars.bierVorrat = 0;

		this.game.vars.statsBier += mengeAlt;
		this.game.vars.statsUmsatzProTag += einnahmen;
		this.game.vars.statsUmsatzGesamt += einnahmen;
	}

	/// <summary>
	/// Same for the food stock at the food price.
	/// </summary>
	private void SellAllHendl() {

		int mengeAlt;
		int einnahmen;

		mengeAlt = this.game.vars.hendlVorrat;
		einnahmen = this.game.vars.hendlVerkaufspreis * mengeAlt;
		
		this.game.vars.vermoegen += einnahmen;
		this.game.vars.hendlVorrat = 0;

		this.game.vars.statsHendl += mengeAlt;
		this.game.vars.statsUmsatzProTag += einnahmen;
		this.game.vars.statsUmsatzGesamt += einnahmen;
	}
}
