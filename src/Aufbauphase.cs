/*
 * Runs the build-up phase of the fair: a state machine where OnUpdate does the per-frame logic and
 * OnDrawGUI draws and reacts to buttons and message boxes for the same `state`, so a transition
 * may be triggered from either one. The player sets up through the sub-menus, the Zelt menu, the
 * Stellplatz picker and the purchase dialog, while the day clock, competitor pitches, ride spawns
 * and the event auction advance in Main. The Kosten methods price the current choices from
 * `game.config` and `game.vars`. Those prices are shown in the info box and the money display,
 * checked by IsStartPossible, and deducted once when the Wiesenphase is started.
 */
using UnityEngine;

public class Aufbauphase : MonoBehaviour
{
	/// <summary>
	/// Every value is handled by a case in OnUpdate and/or OnDrawGUI. Pause, WiesenphaseStarted and
	/// Finished have no drawing case, so in those states only the fade overlay can be drawn.
	/// WiesenphaseStarted is a one-frame transfer state that always leaves itself in the same
	/// OnUpdate call.
	/// </summary>
	public enum State
	{
		Tutorial01,
		Tutorial02,
		Tutorial03,
		HinweisNeueSaison,
		Main,
		Pause,
		TutorialStellplatz,
		StellplatzAuswahl,
		StellplatzDialog,
		MenuZelt,
		MenuBier,
		MenuHendl,
		MenuToilette,
		MenuBedienung,
		MenuSecurity,
		MenuKueche,
		MenuTechniker,
		MenuReinigung,
		MenuEventboerse,
		MenuEventplaner,
		WinningScreen,
		WiesenphaseMessageBox,
		WiesenphaseMessageBox2,			// !IsStartPossible()
		WiesenphaseStarted,
		Finished,
	};
	
	private const int STELLPLATZ_LAYER_MASK			= 1 << 29;
	
	// content
	
	public bool cheatEnabled;
	
	/// <summary>
	/// Current phase step; public so callers can read it through IsPaused/IsFinished and so the
	/// menu bar, message boxes and sub-menu exits can switch it directly.
	/// </summary>
	public State state;
	
	public Game game;
	public Festplatz festplatz;
	public AufbauphaseMenuZelt menuZelt;
	public AufbauphaseMenuToilette menuToilette;
	public AufbauphaseMenuBedienung menuBedienung;
	public AufbauphaseMenuBier menuBier;
	public AufbauphaseMenuHendl menuHendl;
	public AufbauphaseMenuKueche menuKueche;
	public AufbauphaseMenuReinigung menuReinigung;
	public AufbauphaseMenuSecurity menuSecurity;
	public AufbauphaseMenuTechniker menuTechniker;
	public AufbauphaseMenuEventboerse menuEventboerse;
	public AufbauphaseMenuEventplaner menuEventplaner;
	public WinningScreen winningScreen;
	
	public Texture textureFadeIn;
	public Texture textureHaekchen;
	public Texture textureButtonZeltDisabled;
	public Texture textureButtonStellplatzDisabled;
	public Texture textureButtonEventboerseDisabled;
	public Texture textureButtonStartDisabled;
	
	// editor layout
	
	public Rect rectBoxInfo;
	public Rect rectButtonInfoBoxUnfold;
	public Rect rectButtonInfoBoxFold;
	
	public Rect rectBoxMenuleiste;
	public Rect rectButtonAusgaben;
	public Rect rectButtonZelt;
	public Rect rectButtonStellplatz;
	public Rect rectButtonToiletten;
	public Rect rectButtonBier;
	public Rect rectButtonHendl;
	public Rect rectButtonBedienung;
	public Rect rectButtonSecurity;
	public Rect rectButtonKueche;
	public Rect rectButtonTechniker;
	public Rect rectButtonReinigung;
	public Rect rectButtonEventboerse;
	public Rect rectButtonStart;
	
	// runtime layout
	
	public Rect rectAnzeigeTage = new Rect(5f, 5f, 350f, 80f);
	public Rect rectAnzeigeUhrzeit = new Rect(5f, 5f, 350f, 80f);
	
	/// <summary>
	/// Static, so the value is shared by all instances and survives between activations. It is
	/// reset to false in OnActivate, and while false the Stellplatz button in DrawMenuBar stays
	/// disabled.
	/// </summary>
	[HideInInspector] public static bool zeltBestaetigt;
	/// <summary>
	/// Read once in OnActivate to choose between the new-season hint and going straight to Main. It
	/// is cleared there only on the branch taken after the first tutorial is done.
	/// </summary>
	[HideInInspector] public static bool activatedFromPause;
	
	// internal
	
	private bool fadeIn;
	/// <summary>
	/// fadeInTime counts seconds since activation, capped at 1 in OnUpdate. OnDrawGUI turns it into
	/// overlay alpha 1 - fadeInTime and clears fadeIn once the alpha reaches 0.
	/// </summary>
	private float fadeInTime;
	/// <summary>
	/// Index of the pitch under the cursor while in StellplatzAuswahl, or -1 for none. It is kept
	/// unchanged through StellplatzDialog so the dialog result is applied to the pitch that was
	/// clicked.
	/// </summary>
	private int selectedStellplatz;
	/// <summary>
	/// Set by UpdateTime when the hour rolls up to aufbauphaseStundeMax. It is consumed in the Main
	/// case, which advances zeitTag and starts the next day.
	/// </summary>
	private bool dayChanged;
	
	private GUIStyle styleAnzeigeTage;
	private GUIStyle styleAnzeigeUhrzeit;
	
	private GUIStyle styleBoxZeit;
	private GUIStyle styleBoxInfo;
	private GUIStyle styleButtonInfoBoxFold;
	private GUIStyle styleButtonInfoBoxUnfold;
	private GUIStyle styleBoxMenuleiste;
	private GUIStyle styleButtonAusgaben;
	private GUIStyle styleButtonAusgaben2;
	private GUIStyle styleButtonZelt;
	private GUIStyle styleButtonStellplatz;
	private GUIStyle styleButtonToiletten;
	private GUIStyle styleButtonBier;
	private GUIStyle styleButtonEssen;
	private GUIStyle styleButtonBedienung;
	private GUIStyle styleButtonSecurity;
	private GUIStyle styleButtonKueche;
	private GUIStyle styleButtonTechniker;
	private GUIStyle styleButtonReinigung;
	private GUIStyle styleButtonEventboerse;
	private GUIStyle styleButtonStart;
	private GUIStyle styleLabelInfoLeft;
	private GUIStyle styleLabelInfoRight;
	private GUIStyle styleLabelInfoLeftBold;
	private GUIStyle styleLabelInfoRightBold;
	private GUIStyle styleMenuLabel;
	
	private Rect rectLabelMenuAusgaben;
	private Rect rectLabelMenuZelt;
	private Rect rectLabelMenuSpeisen;
	private Rect rectLabelMenuPersonal;
	private Rect rectLabelMenuEvents;
	private Rect rectLabelMenuStart;
	
	/// <summary>
	/// Taken from the same GameObject in OnInit; it runs the pitch purchase conversation in
	/// StellplatzDialog.
	/// </summary>
	private DialogSystem dialogSystem;
	
	// events
	
	public bool IsPaused ()
	{
		return state == State.Pause;
	}
	
	public bool IsFinished ()
	{
		return state == State.Finished;
	}
		
	// functions
	
	public int VerbleibendeTage ()
	{
		// Days left of the build-up phase, never negative. For example, aufbauphaseTage 5 with
		// zeitTag 3 gives 2, and zeitTag 7 gives 0. Several features (Eventboerse button and
		// updates, sky updates, day display) switch off at 0.
		return Mathf.Max (game.config.aufbauphaseTage - game.vars.zeitTag, 0);
	}
	
	/// <summary>
	/// Only acts while days remain. It resets the day variables and puts the sky clock at minute 0
	/// of aufbauphaseStundeMin, with its speed at 0 until UpdateTime sets it again.
	/// </summary>
	public void StartNewDay ()
	{
		if (VerbleibendeTage () > 0)
		{
			game.vars.ResetNewDayAufbauphase (game);
			game.sky.timeMinutes = 0;
			game.sky.timeHour = game.config.aufbauphaseStundeMin;
			game.sky.timeSpeed = 0f;
		}
	}
	
	public int KostenGesamt ()
	{
		// Sum of all nine cost items. The money display shows vermoegen minus this value,
		// IsStartPossible needs it to stay non-negative, and WiesenphaseStarted deducts it once.
		return KostenZelt () + KostenToiletten () + KostenBier () + KostenHendl () + KostenBedienung () + KostenKueche () + KostenReinigung () + KostenSecurity () + KostenTechniker ();
	}
	
	/// <summary>
	/// Prices the currently selected tent against the one from last season (`zeltTypLast`,
	/// `zeltDesignLast`), so keeping what was owned costs less.
	/// </summary>
	public int KostenZelt ()
	{
		int zeltPreis;
		int designAufpreis;
		
		// Same type as last time means no base price.
		if (game.vars.zeltTyp == game.vars.zeltTypLast)
		{
			zeltPreis = 0;
		}
		else
		{
			zeltPreis = game.config.zeltPreise[(int) game.vars.zeltTyp];
		}
		
		// The design surcharge is waived only when type and design are both unchanged. Keeping the
		// type but switching design charges zeltPreis 0 plus zeltDesignAufpreise[type, design].
		// Switching type charges both the base price and the surcharge even for the old design.
		if (game.vars.zeltTyp == game.vars.zeltTypLast && game.vars.zeltDesign == game.vars.zeltDesignLast)
		{
			designAufpreis = 0;
		}
		else
		{
			designAufpreis = game.config.zeltDesignAufpreise[(int) game.vars.zeltTyp, (int) game.vars.zeltDesign];
		}
		return zeltPreis + designAufpreis;
	}
	
	/// <summary>
	/// Same rule as the parameterless KostenZelt, applied to an arbitrary type/design pair instead
	/// of the selected one, so a caller can price an option before it is chosen.
	/// </summary>
	public int KostenZelt (Game.ZeltTyp zeltTyp, Game.ZeltDesign zeltDesign)
	{
		int zeltPreis;
		int designAufpreis;
		
		if (zeltTyp == game.vars.zeltTypLast)
		{
			zeltPreis = 0;
		}
		else
		{
			zeltPreis = game.config.zeltPreise[(int) zeltTyp];
		}
		
		if (zeltTyp == game.vars.zeltTypLast && zeltDesign == game.vars.zeltDesignLast)
		{
			designAufpreis = 0;
		}
		else
		{
			designAufpreis = game.config.zeltDesignAufpreise[(int) zeltTyp, (int) zeltDesign];
		}
		return zeltPreis + designAufpreis;
	}
	
	public int KostenToiletten ()
	{
		// Rent per toilet per day, taken from the selected toilet type, times count, times the
		// number of Wiesenphase days.
		int toilettenMiete = game.config.mieteToiletten[(int) game.vars.toiletteTyp];
		int kosten = toilettenMiete * game.vars.anzahlToiletten * game.config.wiesenphaseTage;
		return kosten;
	}
	
	public int KostenBier ()
	{
		// Purchase price per unit from the selected beer kind. The player profile `spielerWirt` 1
		// gets the configured percentage off.
		int einkaufspreisBier = game.config.aufbauphaseEinkaufspreisBier[(int) game.vars.bierSorte];
		if (game.vars.spielerWirt == 1)
		{
			// The discount is rounded to whole money units and the price is floored at 0. For
			// example, a price of 101 with rabattBier 15 gives 15.15, which rounds to 15, so 86 is
			// charged per unit.
			int abzug = Mathf.RoundToInt (einkaufspreisBier * game.config.rabattBier / 100f);
			einkaufspreisBier -= abzug;
			if (einkaufspreisBier < 0)
			{
				einkaufspreisBier = 0;
			}
		}
		// The quantity is priced for every Wiesenphase day. For example, 2000 units at 86 over 16
		// days gives 2,752,000.
		int kosten = game.vars.aufbauphaseMengeBier * einkaufspreisBier * game.config.wiesenphaseTage;
		return kosten;
	}
	
	public int KostenHendl ()
	{
		int einkaufspreisHendl = game.config.aufbauphaseEinkaufspreisHendl[(int) game.vars.hendlSorte];
		// Same scheme as KostenBier, but here the discount applies to `spielerWirt` 0 and uses
		// rabattHendl.
		if (game.vars.spielerWirt == 0)
		{
			int abzug = Mathf.RoundToInt (einkaufspreisHendl * game.config.rabattHendl / 100f);
			einkaufspreisHendl -= abzug;
			if (einkaufspreisHendl < 0)
			{
				einkaufspreisHendl = 0;
			}
		}
		int kosten = game.vars.aufbauphaseMengeHendl * einkaufspreisHendl * game.config.wiesenphaseTage;
		return kosten;
	}
	
	public int KostenBedienung ()
	{
		// Daily wage by staff type, discounted for `spielerWirt` 2 with the same round-and-floor
		// scheme as beer and Hendl.
		int gehaltBedienung = game.config.aufbauphaseGehaltBedienung[(int) game.vars.bedienungTyp];
		if (game.vars.spielerWirt == 2)
		{
			int abzug = Mathf.RoundToInt (gehaltBedienung * game.config.rabattBedienungen / 100f);
			gehaltBedienung -= abzug;
			if (gehaltBedienung < 0)
			{
				gehaltBedienung = 0;
			}
		}
		int gehaltKosten = gehaltBedienung * game.vars.anzahlBedienung * game.config.wiesenphaseTage;
		// The dirndl surcharge is charged once per person, not per day, unlike the wage. For
		// example, 4 staff with a surcharge of 50 add 200 regardless of the number of days.
		int dirndlKosten = game.config.dirndlAufpreise[(int) game.vars.bedienungDirndl] * game.vars.anzahlBedienung;
		return gehaltKosten + dirndlKosten;
	}
	
	public int KostenKueche ()
	{
		int gehaltKueche = game.config.aufbauphaseGehaltKueche[(int) game.vars.kuecheTyp];
		// Wage per person per day times head count times Wiesenphase days; the Reinigung, Security
		// and Techniker items below use the same formula with their own tables.
		int kosten = gehaltKueche * game.vars.anzahlKueche * game.config.wiesenphaseTage;
		return kosten;
	}
	
	public int KostenReinigung ()
	{
		int gehaltReinigung = game.config.aufbauphaseGehaltReinigung[(int) game.vars.reinigungTyp];
		int kosten = gehaltReinigung * game.vars.anzahlReinigung * game.config.wiesenphaseTage;
		return kosten;
	}
	
	public int KostenSecurity ()
	{
		int gehaltSecurity = game.config.aufbauphaseGehaltSecurity[(int) game.vars.securityTyp];
		int kosten = gehaltSecurity * game.vars.anzahlSecurity * game.config.wiesenphaseTage;
		return kosten;
	}
	
	public int KostenTechniker ()
	{
		int gehaltTechniker = game.config.aufbauphaseGehaltTechniker[(int) game.vars.technikerTyp];
		int kosten = gehaltTechniker * game.vars.anzahlTechniker * game.config.wiesenphaseTage;
		return kosten;
	}
	
	// layout and content
    	
	public void DrawAnzeigeTage ()
	{
		// Draws nothing once no days are left. Otherwise it picks the singular text for exactly 1
		// and the plural text for any other count.
		int tage = VerbleibendeTage ();
		if (tage > 0)
		{
			if (tage == 1)
			{
				GUI.Box (rectAnzeigeTage, tage + " " + game.GetText ("ID_TAG"), styleAnzeigeTage);
			}
			else
			{
				GUI.Box (rectAnzeigeTage, tage + " " + game.GetText ("ID_TAGE"), styleAnzeigeTage);
			}
		}
	}
	
	public void DrawAnzeigeUhrzeit ()
	{
		int stunde = game.vars.zeitStunde;
		int minute = game.vars.zeitMinute;
		// Both parts are zero-padded to two digits, so 9 hours 5 minutes is shown as "09 : 05"
		// followed by the localized suffix.
		GUI.Box (rectAnzeigeUhrzeit, stunde.ToString ("00") + " : " + minute.ToString ("00") + " " + game.GetText ("ID_UHR"), styleAnzeigeUhrzeit);
	}
	
	// events
	
	public void OnInit ()
	{
		// Must run once before any drawing, since the Draw methods use these styles and label
		// rects without null checks. It also initialises every sub-menu and the dialog system.
		styleBoxInfo = game.guiSkin.FindStyle ("box_frame");
		styleButtonInfoBoxFold = game.guiSkin.FindStyle ("button_fold");
		styleButtonInfoBoxUnfold = game.guiSkin.FindStyle ("button_unfold");
		styleBoxMenuleiste = game.guiSkin.FindStyle ("box_frame");
		styleButtonAusgaben = game.guiSkin.FindStyle ("button_aufbau_ausgaben");
		styleButtonAusgaben2 = game.guiSkin.FindStyle ("button_aufbau_ausgaben2");
		styleButtonZelt = game.guiSkin.FindStyle ("button_aufbau_zelt");
		styleButtonStellplatz = game.guiSkin.FindStyle ("button_aufbau_stellplatz");
		styleButtonToiletten = game.guiSkin.FindStyle ("button_aufbau_toiletten");
		styleButtonBier = game.guiSkin.FindStyle ("button_aufbau_bier");
		styleButtonEssen = game.guiSkin.FindStyle ("button_aufbau_essen");
		styleButtonBedienung = game.guiSkin.FindStyle ("button_aufbau_bedienung");
		styleButtonSecurity = game.guiSkin.FindStyle ("button_aufbau_security");
		styleButtonKueche = game.guiSkin.FindStyle ("button_aufbau_kueche");
		styleButtonTechniker = game.guiSkin.FindStyle ("button_aufbau_techniker");
		styleButtonReinigung = game.guiSkin.FindStyle ("button_aufbau_reinigung");
		styleButtonEventboerse = game.guiSkin.FindStyle ("button_aufbau_eventboerse");
		styleButtonStart = game.guiSkin.FindStyle ("button_start");

		// The skin's label style is copied with the GUIStyle copy constructor, so changing
		// alignment and font here leaves the shared skin unchanged.
		styleLabelInfoLeft = new GUIStyle (game.guiSkin.FindStyle ("label"));
		styleLabelInfoLeft.alignment = TextAnchor.MiddleLeft;
		styleLabelInfoLeft.font = game.fontSmallBold;

		styleLabelInfoRight = new GUIStyle (game.guiSkin.FindStyle ("label"));
		styleLabelInfoRight.alignment = TextAnchor.MiddleRight;
		styleLabelInfoRight.font = game.fontSmallBold;
		
		styleLabelInfoLeftBold = new GUIStyle (game.guiSkin.FindStyle ("label"));
		styleLabelInfoLeftBold.alignment = TextAnchor.MiddleLeft;
		styleLabelInfoLeftBold.font = game.fontSmallBold;

		styleLabelInfoRightBold = new GUIStyle (game.guiSkin.FindStyle ("label"));
		styleLabelInfoRightBold.alignment = TextAnchor.MiddleRight;
		styleLabelInfoRightBold.font = game.fontSmallBold;
		
		// The day and clock boxes share one look: the orange frame, dark text, centred, with
		// padding removed so the text sits in the middle of the rect.
		styleAnzeigeTage = new GUIStyle (game.guiSkin.FindStyle ("box_frame_orange"));
		styleAnzeigeTage.font = game.fontMediumBold;
		styleAnzeigeTage.normal.textColor = game.textColorDark;
		styleAnzeigeTage.alignment = TextAnchor.MiddleCenter;
		styleAnzeigeTage.padding = new RectOffset (0, 0, 0, 0);

		styleAnzeigeUhrzeit = new GUIStyle (game.guiSkin.FindStyle ("box_frame_orange"));
		styleAnzeigeUhrzeit.font = game.fontMediumBold;
		styleAnzeigeUhrzeit.normal.textColor = game.textColorDark;
		styleAnzeigeUhrzeit.alignment = TextAnchor.MiddleCenter;
		styleAnzeigeUhrzeit.padding = new RectOffset (0, 0, 0, 0);
		
		styleMenuLabel = new GUIStyle (game.guiSkin.FindStyle ("label"));
		styleMenuLabel.font = game.fontSmallBold;
		styleMenuLabel.alignment = TextAnchor.MiddleCenter;
		
		// Caption rects hang 30 pixels tall under the editor-placed buttons, so those button rects
		// must already be set. For example, Ausgaben at x 100, width 80 gives a caption from x 90,
		// 100 wide. Group captions such as Zelt span from the first button's left edge to the last
		// button's right edge.
		rectLabelMenuAusgaben = new Rect (rectButtonAusgaben.xMin - 10, rectButtonAusgaben.yMax, rectButtonAusgaben.width + 20, 30);
		rectLabelMenuZelt = new Rect (rectButtonZelt.xMin, rectButtonZelt.yMax, rectButtonToiletten.xMax - rectButtonZelt.xMin, 30);
		rectLabelMenuSpeisen = new Rect (rectButtonBier.xMin, rectButtonBier.yMax, rectButtonHendl.xMax - rectButtonBier.xMin, 30);
		rectLabelMenuPersonal = new Rect (rectButtonBedienung.xMin, rectButtonBedienung.yMax, rectButtonReinigung.xMax - rectButtonBedienung.xMin, 30);
		rectLabelMenuEvents = new Rect (rectButtonEventboerse.xMin - 10, rectButtonEventboerse.yMax, rectButtonEventboerse.width + 20, 30);
		rectLabelMenuStart = new Rect (rectButtonStart.xMin - 10, rectButtonStart.yMax - 10, rectButtonStart.width + 20, 30);
		
		// init sub menus

		menuZelt.OnInit ();
		menuBier.OnInit ();
		menuHendl.OnInit ();
		menuToilette.OnInit ();
		menuBedienung.OnInit ();
		menuSecurity.OnInit ();
		menuKueche.OnInit ();
		menuTechniker.OnInit ();
		menuReinigung.OnInit ();
		menuEventboerse.OnInit ();
		menuEventplaner.OnInit ();
		winningScreen.OnInit ();
		
		dialogSystem = GetComponent <DialogSystem> ();
		dialogSystem.OnInit ();
		
		// Starts with every sub-menu object inactive; each one is switched on only when its button
		// is pressed.
		DeactivateSubMenus ();
	}
	
	/// <summary>
	/// Runs on every entry into this phase. It resets the transient fields and picks the first
	/// state: the tutorial chain if it was never completed, otherwise the season hint, or Main when
	/// returning from pause. Festplatz input stays off until a message box is acknowledged.
	/// </summary>
	public void OnActivate ()	// activation due to game state change
	{
		DeactivateSubMenus ();
		fadeIn = true;
		fadeInTime = 0;
		selectedStellplatz = -1;
		dayChanged = false;
		zeltBestaetigt = false;
		if (!game.vars.tutorialAufbauphase01Done)
		{
			festplatz.SetInputEnabled (false);
			state = State.Tutorial01;
		}
		else
		{
			if (!activatedFromPause)
			{
				festplatz.SetInputEnabled (false);
				state = State.HinweisNeueSaison;
			}
			else
			{
				festplatz.SetInputEnabled (true);
				state = State.Main;
			}
			activatedFromPause = false;
		}
	}
	
	public void OnUpdate ()
	{
		// update time, override game.UpdateTime ...
		game.sky.timeSpeed = 0f;

		// Each case keeps the festplatz (camera) running where needed and waits for Escape or a
		// close signal before moving on. Escape in the message and tutorial states does the same
		// as confirming the box in OnDrawGUI.
		switch (state)
		{
		
		// The three tutorial steps chain Tutorial01, Tutorial02, Tutorial03, then Main, marking
		// each done flag as it passes. Input is enabled again only on the last step.
		case State.Tutorial01 :
		{
			// update only few features, e.g. camera
			festplatz.OnUpdate ();
			
			// update test conditions...
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				game.vars.tutorialAufbauphase01Done = true;
				state = State.Tutorial02;
			}
			break;
		}
		
		
		case State.Tutorial02 :
		{
			// update only few features, e.g. camera
			festplatz.OnUpdate ();

			// update test conditions...
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				game.vars.tutorialAufbauphase02Done = true;
				state = State.Tutorial03;
			}
			break;
		}
		
		case State.Tutorial03 :
		{
			// update only few features, e.g. camera
			festplatz.OnUpdate ();
			
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				game.vars.tutorialAufbauphase03Done = true;
				festplatz.SetInputEnabled (true);
				state = State.Main;
			}
			break;
		}

		case State.HinweisNeueSaison :
		{
			// update only few features, e.g. camera
			festplatz.OnUpdate ();
			
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				festplatz.SetInputEnabled (true);
				state = State.Main;
			}
			break;
		}
		
		// Shown before the first pitch selection. Confirming it enables input and begins the
		// selection immediately.
		case State.TutorialStellplatz :
		{
			// update only few features, e.g. camera
			festplatz.OnUpdate ();
			
			// update test conditions...
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				game.vars.tutorialAufbauphaseStellplatzDone = true;
				festplatz.SetInputEnabled (true);
				festplatz.BeginStellplatzAuswahl ();
				state = State.StellplatzAuswahl;
			}
			break;
		}
		
		case State.Main :
		{		
			// Time only runs before the closing hour. Once UpdateTime has clamped zeitStunde to
			// aufbauphaseStundeMax, this check stops further ticking until something lowers
			// zeitStunde again.
			if (game.vars.zeitStunde < game.config.aufbauphaseStundeMax)
			{
				UpdateTime ();
			}
			// Competitor tents and rides appear at their scheduled times, which are compared
			// against the clock just advanced by UpdateTime.
			UpdateStellplaetze ();
			UpdateRides ();
			// The day rolls over here and not inside UpdateTime, so the pitch and ride checks
			// above still see the final minute of the old day first.
			if (dayChanged)
			{
				dayChanged = false;
				game.vars.zeitTag++;
				StartNewDay ();
			}
			// Auction bidding only continues while build-up days remain; after that the auction is
			// resolved in one go by FinishEventboerse.
			if (VerbleibendeTage () > 0) UpdateEventboerse ();
			festplatz.OnUpdate ();
			
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				state = State.Pause;
			}
			break;
		}
		
		// Both message-box states allow Escape to go back to Main. Only the yes/no box in
		// OnDrawGUI can proceed to WiesenphaseStarted.
		case State.WiesenphaseMessageBox :
		{
			// update only few features, e.g. camera
			festplatz.OnUpdate ();
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				state = State.Main;
			}
			break;
		}
		
		case State.WiesenphaseMessageBox2 :
		{
			// update only few features, e.g. camera
			festplatz.OnUpdate ();
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				state = State.Main;
			}
			break;
		}
		
		// transfers 
		
		case State.WiesenphaseStarted :
		{
			// Completes all pending simulation, then charges the setup costs and routes to the
			// winning screen, the event planner or Finished, all in a single frame.
			Debug.Log ("Wiesenphase wird gestartet.");
			if (cheatEnabled)
			{
				// Fills any missing setup items so the start can succeed even when IsStartPossible
				// was false.
				PrepareCheat ();
			}
			// Every ride still pending is placed and every competitor without a pitch gets one
			// now, regardless of their scheduled times.
			FinishRides ();
			FinishStellplaetze ();
			// if update not previously running in controller
			festplatz.OnUpdate ();
			if (VerbleibendeTage () > 0) FinishEventboerse ();
			// The costs are deducted before PrepareEventplaner so that auction wins are only paid
			// for if money remains after the setup bill.
			game.vars.vermoegen -= KostenGesamt ();
			PrepareEventplaner ();
			// The festplatz is switched off before any follow-up screen is shown. The follow-up
			// screens do not reactivate it.
			festplatz.gameObject.SetActiveRecursively (false);

			// With neither the Fassanstich won nor any event to plan, there is nothing more to
			// show.
			if ((!game.vars.fassanstichErsteigert) && (game.vars.eventplanerEvents.Count == 0))
			{
				state = State.Finished;
			}			
			else
			{
				// The winning screen needs the Fassanstich won with a Riesig tent, and it is shown
				// only once per save. After it closes, the WinningScreen case still opens the
				// event planner if events were won.
				bool winningScreenConditionsFullfilled = game.vars.fassanstichErsteigert 
				                                         && game.vars.zeltTyp == Game.ZeltTyp.Riesig 
				                                         && !game.vars.winningScreenShown;

				if (winningScreenConditionsFullfilled)
				{
					winningScreen.gameObject.SetActiveRecursively (true);
					winningScreen.OnActivate ();
					state = State.WinningScreen;
				}			
				else if (game.vars.eventplanerEvents.Count == 0)
				{
					state = State.Finished;
				}
				else
				{
					menuEventplaner.gameObject.SetActiveRecursively (true);
					menuEventplaner.OnActivate ();
					state = State.MenuEventplaner;
				}
			}			

			break;
		}

		// festplatz
		
		case State.StellplatzDialog :
		{
			// Runs the purchase conversation each frame until its window closes, then applies the
			// chosen outcome to the selected pitch.
			dialogSystem.OnUpdate ();
			
			if (dialogSystem.WindowClosed ())
			{
				// Return codes handled below: -2 and -3 buy the pitch under two different price
				// rules, and -1 goes back to pitch selection. Any other code returns to Main
				// without a purchase.
				int retValue = dialogSystem.ReturnCode ();
				
				// In every purchase branch, besitzer 0 marks the player's pitch; competitors use
				// their index plus 1 and free pitches use -1. The pitch takes the player's tent
				// type and design, and `stellplatzIndex` locks the Zelt and Stellplatz buttons.
				switch (game.vars.zeltTyp)
				{
				case Game.ZeltTyp.Imbiss :
					switch (retValue)
					{
					case -2 :
					{
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= game.vars.stellplaetzeZelte[selectedStellplatz].preis;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
					}
					// Imbiss, -3: charges the pitch price plus 200000 and floors the fortune at 0.
					case -3 :
					{
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= game.vars.stellplaetzeZelte[selectedStellplatz].preis;
						game.vars.vermoegen -= 200000;
						if (game.vars.vermoegen < 0)
						{
							game.vars.vermoegen = 0;
						}
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
					}
					}
					break;
					
				case Game.ZeltTyp.Klein :
					switch (retValue)
					{
					case -2 :
					{
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= game.vars.stellplaetzeZelte[selectedStellplatz].preis;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
					}
					case -3 :
					{
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						// Klein, -3: charges the pitch price but at most 200000. For example, a
						// price of 350000 costs 200000 and a price of 120000 costs 120000, with
						// the fortune floored at 0.
						int preis = Mathf.Min (game.vars.stellplaetzeZelte[selectedStellplatz].preis, 200000);
						game.vars.vermoegen -= preis;
						if (game.vars.vermoegen < 0)
						{
							game.vars.vermoegen = 0;
						}
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
					}
					}
					break;
					
				case Game.ZeltTyp.Mittel :
					switch (retValue)
					{
					case -2 :
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= game.vars.stellplaetzeZelte[selectedStellplatz].preis;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
						
					// Mittel, -3: charges a flat 500000 in place of the pitch price.
					case -3 :
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= 500000;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
					}
					break;
					
				case Game.ZeltTyp.Gross :
					switch (retValue)
					{
					case -2 :
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= game.vars.stellplaetzeZelte[selectedStellplatz].preis;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
						
					// Gross, -3: charges a flat 750000 in place of the pitch price.
					case -3 :
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= 750000;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
					}
					break;
					
				case Game.ZeltTyp.Riesig :
					switch (retValue)
					{
					case -2 :
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= game.vars.stellplaetzeZelte[selectedStellplatz].preis;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
						
					// Riesig, -3: charges the pitch price plus 200000.
					case -3 :
						game.PlaySfx (game.sfxBuy);
						game.PlaySfx (game.sfxPlopp);
						game.vars.vermoegen -= game.vars.stellplaetzeZelte[selectedStellplatz].preis;
						game.vars.vermoegen -= 200000;
						game.vars.stellplatzIndex = selectedStellplatz;
						game.vars.stellplaetzeZelte[selectedStellplatz].besitzer = 0;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltTyp = game.vars.zeltTyp;
						game.vars.stellplaetzeZelte[selectedStellplatz].zeltDesign = (int) game.vars.zeltDesign;
						festplatz.SetZelt (selectedStellplatz);
						break;
					}
					break;
				}
				
				// Selection mode is ended in every outcome. After -1 it is begun again so the
				// player can pick another pitch.
				festplatz.EndStellplatzAuswahl ();
				if (retValue == -1)
				{
					festplatz.BeginStellplatzAuswahl ();
					state = State.StellplatzAuswahl;
				}
				else
				{
					state = State.Main;
				}
			}
			break;
		}
		
		case State.StellplatzAuswahl :
		{
			// update location hit
			festplatz.OnUpdate ();

			if (Input.GetKeyDown (KeyCode.Escape))
			{
				festplatz.EndStellplatzAuswahl ();
				state = State.Main;
			}
			else
			{
				// Returns -1 when the cursor is over no pitch; a click only counts on the left
				// button's release over a valid pitch.
				selectedStellplatz = festplatz.GetStellplatzHitIndex ();
				
				if (selectedStellplatz != -1 && Input.GetMouseButtonUp (0))
				{
					game.PlaySfx (game.sfxButton);

					// The pitch price is formatted for the dialog's $PLATZMIETE placeholder before
					// the conversation starts.
					string besitzpreis = StringUtil.FormatCurrency (game.vars.stellplaetzeZelte[selectedStellplatz].preis) + " " + game.GetText ("ID_EURO");

					// select wirt
					Texture textureEinMann = game.textureLustknabe;
					Texture textureWirt = null;
					// Profiles 0 to 2 select the host portrait; any other value leaves it null.
					switch (game.vars.spielerWirt)
					{
					case 0 :
						textureWirt = game.textureWirt01;
						break;
					case 1 :
						textureWirt = game.textureWirt02;
						break;
					case 2 :
						textureWirt = game.textureWirt03;
						break;
					}
					
					// Each tent type opens its own conversation. All five set StellplatzDialog,
					// and a type outside these five leaves the state unchanged.
					switch (game.vars.zeltTyp)
					{
					case Game.ZeltTyp.Imbiss :
						dialogSystem.OnStart (Conversations.dialogStellplatzImbiss, textureEinMann, textureWirt);
						dialogSystem.AddPlaceHolder ("$PLATZMIETE", besitzpreis);
						state = State.StellplatzDialog;
						break;
						
					case Game.ZeltTyp.Klein :
						dialogSystem.OnStart (Conversations.dialogStellplatzZeltKlein, textureEinMann, textureWirt);
						dialogSystem.AddPlaceHolder ("$PLATZMIETE", besitzpreis);
						state = State.StellplatzDialog;
						break;

					case Game.ZeltTyp.Mittel :
						dialogSystem.OnStart (Conversations.dialogStellplatzZeltMittel, textureEinMann, textureWirt);
						dialogSystem.AddPlaceHolder ("$PLATZMIETE", besitzpreis);
						state = State.StellplatzDialog;
						break;
					
					case Game.ZeltTyp.Gross :
						dialogSystem.OnStart (Conversations.dialogStellplatzZeltGross, textureEinMann, textureWirt);
						dialogSystem.AddPlaceHolder ("$PLATZMIETE", besitzpreis);
						state = State.StellplatzDialog;
						break;
						
					case Game.ZeltTyp.Riesig :
						dialogSystem.OnStart (Conversations.dialogStellplatzZeltRiesen, textureEinMann, textureWirt);
						dialogSystem.AddPlaceHolder ("$PLATZMIETE", besitzpreis);
						state = State.StellplatzDialog;
						break;
					}
				}
			}
			break;
		}
		
		// submenus
		
		case State.MenuZelt :
		{
			menuZelt.OnUpdate ();
			// All sub-menu exits follow one pattern: hide the menu, bring back the festplatz in
			// Aufbauphase view with pitches visible, then return to Main.
			if (menuZelt.IsClosed ())
			{
				menuZelt.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				// A confirmed tent choice leads straight on to pitch selection, or to its tutorial
				// the first time.
				if (!menuZelt.WasCanceled ())
				{
					if (game.vars.tutorialAufbauphaseStellplatzDone)
					{
						festplatz.BeginStellplatzAuswahl ();
						state = State.StellplatzAuswahl;
					}
					else
					{
						festplatz.SetInputEnabled (false);
						state = State.TutorialStellplatz;
					}
				}
				else
				{
					state = State.Main;
				}
			}
			break;
		}
		
		case State.MenuBier :
		{
			menuBier.OnUpdate ();
			if (menuBier.IsClosed ())
			{
				menuBier.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuHendl :
		{
			menuHendl.OnUpdate ();
			if (menuHendl.IsClosed ())
			{
				menuHendl.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuToilette :
		{
			menuToilette.OnUpdate ();
			if (menuToilette.IsClosed ())
			{
				menuToilette.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuBedienung :
		{
			menuBedienung.OnUpdate ();
			if (menuBedienung.IsClosed ())
			{
				menuBedienung.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuSecurity :
		{
			menuSecurity.OnUpdate ();
			if (menuSecurity.IsClosed ())
			{
				menuSecurity.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuKueche :
		{
			menuKueche.OnUpdate ();
			if (menuKueche.IsClosed ())
			{
				menuKueche.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuTechniker :
		{
			menuTechniker.OnUpdate ();
			if (menuTechniker.IsClosed ())
			{
				menuTechniker.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuReinigung :
		{		
			menuReinigung.OnUpdate ();
			if (menuReinigung.IsClosed ())
			{
				menuReinigung.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuEventboerse :
		{		
			menuEventboerse.OnUpdate ();
			if (menuEventboerse.IsClosed ())
			{
				menuEventboerse.gameObject.SetActiveRecursively (false);
				game.festplatz.gameObject.SetActiveRecursively (true);
				game.festplatz.SetViewMode (Game.ViewMode.Aufbauphase);
				game.festplatz.SetStellplaetzeVisible (true);
				state = State.Main;
			}
			break;
		}
		
		case State.MenuEventplaner :
		{
			menuEventplaner.OnUpdate ();
			if (menuEventplaner.IsClosed ())
			{
				menuEventplaner.gameObject.SetActiveRecursively (false);
				// The event planner is the last screen of the phase; closing it always finishes.
				state = State.Finished;
			}
			break;
		}
		
		case State.WinningScreen:
		{
			// festplatz is disabled
			winningScreen.OnUpdate ();
			// The shown flag is set on close, which stops the winning screen from being offered
			// again in WiesenphaseStarted and stops PrepareEventplaner from buying the Fassanstich
			// again.
			if (winningScreen.IsClosed ())
			{
				// finished generalprobe
				game.vars.winningScreenShown = true;
				winningScreen.gameObject.SetActiveRecursively (false);
				if (game.vars.eventplanerEvents.Count == 0)
				{
					state = State.Finished;
				}
				else
				{
					// show event planner, even without eventboerse
					menuEventplaner.gameObject.SetActiveRecursively (true);
					menuEventplaner.OnActivate ();
					state = State.MenuEventplaner;
				}
			}
			break;
		}
		
		}
		
		// update festplatz
		
		if (VerbleibendeTage () > 0) game.sky.OnUpdate ();
		// The fade timer only counts up and stops at 1; OnDrawGUI clears fadeIn once the alpha is
		// 0.
		if (fadeIn)
		{
			fadeInTime += Time.deltaTime;
			if (fadeInTime > 1f)
			{
				fadeInTime = 1f;
			}
		}
	}
	
	/// <summary>
	/// The draw counterpart of OnUpdate. The blocking states draw the full background between
	/// SetGUIEnabled(false) and SetGUIEnabled(true), then draw their message box on top. Menu and
	/// dialog states draw only their own UI plus the money display.
	/// </summary>
	public void OnDrawGUI ()
	{
		switch (state)
		{
		
		case State.Tutorial01 :
		{
			Game.SetGUIEnabled (false);
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			Game.SetGUIEnabled (true);
			// The confirm button in OnDrawGUI has the same effect as Escape in OnUpdate.
			if (game.DrawMessageBoxTutorial ("ID_MSG_TUTORIAL_AUFBAUPHASE_01"))
			{
				game.vars.tutorialAufbauphase01Done = true;
				state = State.Tutorial02;
			}
			break;
		}
		
		case State.Tutorial02 :
		{
			Game.SetGUIEnabled (false);
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			Game.SetGUIEnabled (true);
			if (game.DrawMessageBoxTutorial ("ID_MSG_TUTORIAL_AUFBAUPHASE_02"))
			{
				game.vars.tutorialAufbauphase02Done = true;
				state = State.Tutorial03;
			}
			break;
		}
		
		case State.Tutorial03 :
		{
			Game.SetGUIEnabled (false);
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			Game.SetGUIEnabled (true);
			if (game.DrawMessageBoxTutorial ("ID_MSG_TUTORIAL_AUFBAUPHASE_03"))
			{
				game.vars.tutorialAufbauphase03Done = true;
				festplatz.SetInputEnabled (true);
				state = State.Main;
			}
			break;
		}

		case State.HinweisNeueSaison :
		{
			Game.SetGUIEnabled (false);
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			Game.SetGUIEnabled (true);
			if (game.DrawMessageBoxTutorial ("ID_MSG_NEUE_SAISON"))
			{
				festplatz.SetInputEnabled (true);
				state = State.Main;
			}
			break;
		}			

		case State.TutorialStellplatz :
		{
			Game.SetGUIEnabled (false);
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			Game.SetGUIEnabled (true);
			if (game.DrawMessageBoxTutorial ("ID_MSG_TUTORIAL_AUFBAUPHASE_STELLPLATZ"))
			{
				game.vars.tutorialAufbauphaseStellplatzDone = true;
				festplatz.SetInputEnabled (true);
				festplatz.BeginStellplatzAuswahl ();
				state = State.StellplatzAuswahl;
			}
			break;
		}
		
		case State.WiesenphaseMessageBox :
		{
			Game.SetGUIEnabled (false);
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			Game.SetGUIEnabled (true);
			// A value of 0 means no and 1 means yes; any other value keeps the box open for
			// another frame.
			int value = game.DrawYesNoMessageBox ("ID_MSG_AUFBAUPHASE_START_WIESENPHASE");
			if (value == 0)
			{
				state = State.Main;
			}
			else if (value == 1)
			{
				state = State.WiesenphaseStarted;
			}
			break;
		}
		
		case State.WiesenphaseMessageBox2 :
		{
			Game.SetGUIEnabled (false);
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			Game.SetGUIEnabled (true);
			if (game.DrawMessageBox ("ID_MSG_AUFBAUPHASE_START_WIESENPHASE2"))
			{
				state = State.Main;
			}
			break;
		}
		
		// festplatz
		
		case State.Main :
		{
			DrawInfoBox ();
			DrawMenuBar ();
			festplatz.OnDrawGUI ();
			DrawAnzeigeTage ();
			DrawAnzeigeUhrzeit ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.StellplatzAuswahl :
		{
			// During pitch selection the menu bar and info box are hidden, so clicks only reach
			// the festplatz.
			festplatz.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.StellplatzDialog :
		{
			dialogSystem.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		// submenus
		
		case State.MenuZelt :
		{
			menuZelt.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuBier :
		{
			menuBier.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuHendl :
		{
			menuHendl.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuToilette :
		{
			menuToilette.DoGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuBedienung :
		{
			menuBedienung.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuSecurity :
		{
			menuSecurity.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuKueche :
		{
			menuKueche.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuTechniker :
		{
			menuTechniker.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuReinigung :
		{
			menuReinigung.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuEventboerse :
		{
			menuEventboerse.OnDrawGUI ();
			game.DrawAnzeigeGeld (game.vars.vermoegen - KostenGesamt ());
			break;
		}
		
		case State.MenuEventplaner :
		{
			menuEventplaner.OnDrawGUI ();
			// The event planner is reached only after WiesenphaseStarted has deducted the costs,
			// so KostenGesamt is no longer subtracted here.
			game.DrawAnzeigeGeld (game.vars.vermoegen);
			break;
		}
		
		// The winning screen draws without the money display.
		case State.WinningScreen :
		{
			winningScreen.OnDrawGUI ();
			break;
		}
		
		}
		
		// transfer
		
		if (fadeIn)
		{
			// Alpha falls linearly from 1 to 0 over the first second after activation. For
			// example, at 0.25 s it is 0.75. The previous GUI.color is restored afterwards so
			// later GUI calls are not tinted.
			float alpha = Mathf.Clamp01 (1f - fadeInTime);
			Color c = GUI.color;
			GUI.color = new Color (1, 1, 1, alpha);
			GUI.DrawTexture (new Rect (0, 0, Game.GUI_WIDTH, Game.GUI_HEIGHT), textureFadeIn);
			// The overlay stops once fully transparent, which needs fadeInTime to have reached
			// exactly 1 through the cap in OnUpdate.
			if (alpha == 0)
			{
				fadeIn = false;
			}
			GUI.color = c;
		}
	}
	
	/// <summary>
	/// Advances the in-game clock from frame time. zeitMSecs holds fractional seconds, and overflow
	/// carries into seconds, minutes and hours.
	/// </summary>
	private void UpdateTime ()
	{		
		dayChanged = false;
		// For example, with factor 30 and a 0.02 s frame, 0.6 is added. If zeitMSecs was 0.7 it
		// becomes 1.3, which yields one second with 0.3 left over.
		game.vars.zeitMSecs += Time.deltaTime * game.config.aufbauphaseZeitFaktor;
		if (game.vars.zeitMSecs >= 1f)
		{
			// Loops rather than single steps, so a long frame or a large time factor carries
			// several units at once.
			while (game.vars.zeitMSecs >= 1f)
			{
				game.vars.zeitMSecs -= 1f;
				game.vars.zeitSekunde++;
			}
			if (game.vars.zeitSekunde >= 60)
			{
				while (game.vars.zeitSekunde >= 60)
				{
					game.vars.zeitSekunde -= 60;
					game.vars.zeitMinute++;
				}
				if (game.vars.zeitMinute >= 60)
				{
					while (game.vars.zeitMinute >= 60)
					{
						game.vars.zeitMinute -= 60;
						game.vars.zeitStunde++;
					}
					// Only an hour rollover can raise the day flag, so the day changes on the
					// frame the clock reaches the closing hour.
					if (game.vars.zeitStunde >= game.config.aufbauphaseStundeMax)
					{
						dayChanged = true;
					}
				}
			}
		}
		// Pins the clock to exactly the closing hour, so the display cannot show a time past it.
		if (game.vars.zeitStunde >= game.config.aufbauphaseStundeMax)
		{
			game.vars.zeitSekunde = 0;
			game.vars.zeitMinute = 0;
			game.vars.zeitStunde = game.config.aufbauphaseStundeMax;
		}
		// Lets the sky clock run at the same rate as the game clock this frame; OnUpdate resets it
		// to 0 every frame before the state switch.
		game.sky.timeSpeed = game.config.aufbauphaseZeitFaktor;
	}
	
	/// <summary>
	/// Buttons here change `state` directly from the GUI pass. Sub-menu buttons also switch the
	/// festplatz off and activate and initialise their menu before OnUpdate hands control to it.
	/// </summary>
	private void DrawMenuBar ()
	{		
		GUI.Box (rectBoxMenuleiste, string.Empty, styleBoxMenuleiste);

		GUI.Label (rectLabelMenuAusgaben, game.GetText ("ID_AUSGABEN"), styleMenuLabel);
		GUI.Label (rectLabelMenuZelt, game.GetText ("ID_ZELT"), styleMenuLabel);
		GUI.Label (rectLabelMenuSpeisen, game.GetText ("ID_SPEISEN"), styleMenuLabel);
		GUI.Label (rectLabelMenuPersonal, game.GetText ("ID_PERSONAL"), styleMenuLabel);
		GUI.Label (rectLabelMenuEvents, game.GetText ("ID_EVENTS"), styleMenuLabel);
		GUI.Label (rectLabelMenuStart, game.GetText ("ID_START"), styleMenuLabel);
		
		// The Ausgaben button toggles the info box and swaps its style and tooltip to match the
		// current visibility.
		if (!game.vars.aufbauphaseInfoBoxVisible)
		{
			if (GUI.Button (rectButtonAusgaben, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_020")), styleButtonAusgaben))
			{
				game.PlaySfx (game.sfxButton);
				game.vars.aufbauphaseInfoBoxVisible = true;
			}
		}
		else
		{
			if (GUI.Button (rectButtonAusgaben, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_021")), styleButtonAusgaben2))
			{
				game.PlaySfx (game.sfxButton);
				game.vars.aufbauphaseInfoBoxVisible = false;
			}
		}

		// The tent can only be chosen while no pitch is owned. After a purchase, a disabled
		// texture is drawn in place of the button.
		if (game.vars.stellplatzIndex == -1)
		{
			if (GUI.Button (rectButtonZelt, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_005")), styleButtonZelt))
			{
				game.PlaySfx (game.sfxButton);
				festplatz.gameObject.SetActiveRecursively (false);
				menuZelt.gameObject.SetActiveRecursively (true);
				menuZelt.OnActivate ();
				state = State.MenuZelt;
			}
		}
		else
		{
			GUI.DrawTexture (rectButtonZelt, textureButtonZeltDisabled);
		}

		// Pitch selection needs a confirmed tent and no pitch owned yet.
		if (game.vars.stellplatzIndex == -1 && zeltBestaetigt)
		{
			if (GUI.Button (rectButtonStellplatz, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_006")), styleButtonStellplatz))
			{
				game.PlaySfx (game.sfxButton);
				if (game.vars.tutorialAufbauphaseStellplatzDone)
				{
					festplatz.BeginStellplatzAuswahl ();
					state = State.StellplatzAuswahl;
				}
				else
				{
					festplatz.SetInputEnabled (false);
					state = State.TutorialStellplatz;
				}
			}
		}
		else
		{
			GUI.DrawTexture (rectButtonStellplatz, textureButtonStellplatzDisabled);
		}
		
		if (GUI.Button (rectButtonToiletten, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_007")), styleButtonToiletten))
		{
			game.PlaySfx (game.sfxButton);
			festplatz.gameObject.SetActiveRecursively (false);
			menuToilette.gameObject.SetActiveRecursively (true);
			menuToilette.OnActivate ();
			state = State.MenuToilette;
		}

		if (GUI.Button (rectButtonBier, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_008")), styleButtonBier))
		{
			game.PlaySfx (game.sfxButton);
			game.festplatz.gameObject.SetActiveRecursively (false);
			menuBier.gameObject.SetActiveRecursively (true);
			menuBier.OnActivate ();
			state = State.MenuBier;
		}
		
		if (GUI.Button (rectButtonHendl, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_009")), styleButtonEssen))
		{
			game.PlaySfx (game.sfxButton);
			game.festplatz.gameObject.SetActiveRecursively (false);
			menuHendl.gameObject.SetActiveRecursively (true);
			menuHendl.OnActivate ();
			state = State.MenuHendl;
		}

		if (GUI.Button (rectButtonBedienung, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_010")), styleButtonBedienung))
		{
			game.PlaySfx (game.sfxButton);
			game.festplatz.gameObject.SetActiveRecursively (false);
			menuBedienung.gameObject.SetActiveRecursively (true);
			menuBedienung.OnActivate ();
			state = State.MenuBedienung;
		}
		
		if (GUI.Button (rectButtonSecurity, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_011")), styleButtonSecurity))
		{
			game.PlaySfx (game.sfxButton);
			game.festplatz.gameObject.SetActiveRecursively (false);
			menuSecurity.gameObject.SetActiveRecursively (true);
			menuSecurity.OnActivate ();
			state = State.MenuSecurity;
		}
		
		if (GUI.Button (rectButtonKueche, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_012")), styleButtonKueche))
		{
			game.PlaySfx (game.sfxButton);
			game.festplatz.gameObject.SetActiveRecursively (false);
			menuKueche.gameObject.SetActiveRecursively (true);
			menuKueche.OnActivate ();
			state = State.MenuKueche;
		}
		
		if (GUI.Button (rectButtonTechniker, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_013")), styleButtonTechniker))
		{
			game.PlaySfx (game.sfxButton);
			game.festplatz.gameObject.SetActiveRecursively (false);
			menuTechniker.gameObject.SetActiveRecursively (true);
			menuTechniker.OnActivate ();
			state = State.MenuTechniker;
		}
		
		if (GUI.Button (rectButtonReinigung, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_014")), styleButtonReinigung))
		{
			game.PlaySfx (game.sfxButton);
			game.festplatz.gameObject.SetActiveRecursively (false);
			menuReinigung.gameObject.SetActiveRecursively (true);
			menuReinigung.OnActivate ();
			state = State.MenuReinigung;
		}
		
		// The auction menu closes together with the remaining build-up days, matching when
		// UpdateEventboerse stops.
		if (VerbleibendeTage () > 0)
		{
			if (GUI.Button (rectButtonEventboerse, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_015")), styleButtonEventboerse))
			{
				game.PlaySfx (game.sfxButton);
				game.festplatz.gameObject.SetActiveRecursively (false);
				menuEventboerse.gameObject.SetActiveRecursively (true);
				menuEventboerse.OnActivate ();
				state = State.MenuEventboerse;
			}
		}
		else
		{
			GUI.DrawTexture (rectButtonEventboerse, textureButtonEventboerseDisabled);
		}

		if (GUI.Button (rectButtonStart, new GUIContent (string.Empty, game.GetText ("ID_TOOLTIP_016")), styleButtonStart))
		{
			game.PlaySfx (game.sfxButton);
			// A failed check opens the information box instead of the yes/no box, unless the cheat
			// flag overrides it.
			if (IsStartPossible () || cheatEnabled)
			{
				state = State.WiesenphaseMessageBox;				
			}			
			else
			{
				state = State.WiesenphaseMessageBox2;
			} 
		}

		// Haekchen

		if (game.vars.stellplatzIndex != -1)
		{
			// Each check mark is a 30 by 30 texture in the top-right corner of its button. Both
			// the Zelt and the Stellplatz marks depend on owning a pitch.
			float x = rectButtonZelt.xMax - 30;
			float y = rectButtonZelt.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}
		
		if (game.vars.stellplatzIndex != -1)
		{
			float x = rectButtonStellplatz.xMax - 30;
			float y = rectButtonStellplatz.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}

		if (game.vars.anzahlToiletten > 0)
		{
			float x = rectButtonToiletten.xMax - 30;
			float y = rectButtonToiletten.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}

		if (game.vars.aufbauphaseMengeBier > 0)
		{
			float x = rectButtonBier.xMax - 30;
			float y = rectButtonBier.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}
		
		if (game.vars.aufbauphaseMengeHendl > 0)
		{
			float x = rectButtonHendl.xMax - 30;
			float y = rectButtonHendl.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}

		if (game.vars.anzahlBedienung > 0)
		{
			float x = rectButtonBedienung.xMax - 30;
			float y = rectButtonBedienung.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}
		
		if (game.vars.anzahlSecurity > 0)
		{
			float x = rectButtonSecurity.xMax - 30;
			float y = rectButtonSecurity.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}
		
		if (game.vars.anzahlKueche > 0)
		{
			float x = rectButtonKueche.xMax - 30;
			float y = rectButtonKueche.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}

		if (game.vars.anzahlTechniker > 0)
		{
			float x = rectButtonTechniker.xMax - 30;
			float y = rectButtonTechniker.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}
		
		if (game.vars.anzahlReinigung > 0)
		{
			float x = rectButtonReinigung.xMax - 30;
			float y = rectButtonReinigung.yMin;
			float w = 30;
			float h = 30;
			GUI.DrawTexture (new Rect (x, y, w, h), textureHaekchen);
		}
	}
	
	/// <summary>
	/// Draws the cost breakdown when toggled on. Each row is 40 pixels high, starting at 20 inside
	/// the group: a check mark at x 30, the caption from 70, the amount up to 440, and for bought
	/// items the quantity from 460.
	/// </summary>
	private void DrawInfoBox ()
	{
		if (game.vars.aufbauphaseInfoBoxVisible)
		{
			GUI.Box (rectBoxInfo, string.Empty, styleBoxInfo);
			// Inside the group, all rects are relative to the box's top-left corner.
			GUI.BeginGroup (rectBoxInfo);
			GUI.Label (new Rect (70f, 20f, 170f, 40f), game.GetText ("ID_ZELT"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 60f, 170f, 40f), game.GetText ("ID_TOILETTEN"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 100f, 170f, 40f), game.GetText ("ID_BIER"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 140f, 170f, 40f), game.GetText ("ID_HENDL"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 180f, 170f, 40f), game.GetText ("ID_BEDIENUNG"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 220f, 170f, 40f), game.GetText ("ID_SECURITY"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 260f, 170f, 40f), game.GetText ("ID_KUECHE"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 300f, 170f, 40f), game.GetText ("ID_TECHNIKER"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 340f, 170f, 40f), game.GetText ("ID_REINIGUNG"), styleLabelInfoLeft);
			GUI.Label (new Rect (70f, 380f, 170f, 40f), game.GetText ("ID_GESAMT"), styleLabelInfoLeftBold);

			GUI.Label (new Rect (240f, 20f, 200f, 40f), StringUtil.FormatCurrency (KostenZelt ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 60f, 200f, 40f), StringUtil.FormatCurrency (KostenToiletten ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 100f, 200f, 40f), StringUtil.FormatCurrency (KostenBier ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 140f, 200f, 40f), StringUtil.FormatCurrency (KostenHendl ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 180f, 200f, 40f), StringUtil.FormatCurrency (KostenBedienung ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 220f, 200f, 40f), StringUtil.FormatCurrency (KostenSecurity ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 260f, 200f, 40f), StringUtil.FormatCurrency (KostenKueche ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 300f, 200f, 40f), StringUtil.FormatCurrency (KostenTechniker ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 340f, 200f, 40f), StringUtil.FormatCurrency (KostenReinigung ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRight);
			GUI.Label (new Rect (240f, 380f, 200f, 40f), StringUtil.FormatCurrency (KostenGesamt ()) + " " + game.GetText ("ID_EURO"), styleLabelInfoRightBold);

			if (game.vars.stellplatzIndex != -1)
			{
					GUI.DrawTexture (new Rect (30f, 25f, 30f, 30f), textureHaekchen);
			}
			if (game.vars.anzahlToiletten > 0)
			{
					GUI.DrawTexture (new Rect (30f, 65f, 30f, 30f), textureHaekchen);
					// The quantity column fills the box from 460 to 30 pixels short of its right
					// edge. For example, a box 700 wide gives a column 210 wide.
					GUI.Label (new Rect (460f, 60f, rectBoxInfo.width-490, 40f), game.vars.anzahlToiletten + " " + game.GetText ("ID_STUECK"), styleLabelInfoLeft);
			}
			if (game.vars.aufbauphaseMengeBier > 0)
			{
					GUI.DrawTexture (new Rect (30f, 105f, 30f, 30f), textureHaekchen);
					GUI.Label (new Rect (460f, 100f, rectBoxInfo.width-490, 40f), game.vars.aufbauphaseMengeBier + " " + game.GetText ("ID_LITER"), styleLabelInfoLeft);
			}
			if (game.vars.aufbauphaseMengeHendl > 0)
			{
					GUI.DrawTexture (new Rect (30f, 145f, 30f, 30f), textureHaekchen);
					GUI.Label (new Rect (460f, 140f, rectBoxInfo.width-490, 40f), game.vars.aufbauphaseMengeHendl + " " + game.GetText ("ID_STUECK"), styleLabelInfoLeft);
			}
			if (game.vars.anzahlBedienung > 0)
			{
					GUI.DrawTexture (new Rect (30f, 185f, 30f, 30f), textureHaekchen);
					GUI.Label (new Rect (460f, 180f, rectBoxInfo.width-490, 40f), game.vars.anzahlBedienung + " " + game.GetText ("ID_MITARBEITER"), styleLabelInfoLeft);
			}
			if (game.vars.anzahlSecurity > 0)
			{
					GUI.DrawTexture (new Rect (30f, 225f, 30f, 30f), textureHaekchen);
					GUI.Label (new Rect (460f, 220f, rectBoxInfo.width-490, 40f), game.vars.anzahlSecurity + " " + game.GetText ("ID_MITARBEITER"), styleLabelInfoLeft);
			}
			if (game.vars.anzahlKueche > 0)
			{
					GUI.DrawTexture (new Rect (30f, 265f, 30f, 30f), textureHaekchen);
					GUI.Label (new Rect (460f, 260f, rectBoxInfo.width-490, 40f), game.vars.anzahlKueche + " " + game.GetText ("ID_MITARBEITER"), styleLabelInfoLeft);
			}
			if (game.vars.anzahlTechniker > 0)
			{
					GUI.DrawTexture (new Rect (30f, 305f, 30f, 30f), textureHaekchen);
					GUI.Label (new Rect (460f, 300f, rectBoxInfo.width-490, 40f), game.vars.anzahlTechniker + " " + game.GetText ("ID_MITARBEITER"), styleLabelInfoLeft);
			}
			if (game.vars.anzahlReinigung > 0)
			{
					GUI.DrawTexture (new Rect (30f, 345f, 30f, 30f), textureHaekchen);
					GUI.Label (new Rect (460f, 340f, rectBoxInfo.width-490, 40f), game.vars.anzahlReinigung + " " + game.GetText ("ID_MITARBEITER"), styleLabelInfoLeft);
			}
			GUI.EndGroup ();
		}		
	}
	
	/// <summary>
	/// Gives each competitor whose scheduled purchase time has come the first free pitch in the
	/// shuffled order that fits their tent. A Riesig competitor may also take a Gross pitch.
	/// </summary>
	private void UpdateStellplaetze ()
	{
		for (int index = 0; index < Game.ANZAHL_KONKURRENTEN; index++)
		{
			Game.Konkurrent konkurrent = game.vars.konkurrenten[index];
			
			// Day, hour and minute are each compared on their own. For example, a purchase at day
			// 2, 10:30 is still pending at day 3, 10:15, because 15 is below 30.
			if (konkurrent.stellplatz == -1 && game.vars.zeitTag >= konkurrent.kaufTag && game.vars.zeitStunde >= konkurrent.kaufStunde && game.vars.zeitMinute >= konkurrent.kaufMinute)
			{
				// Walks the pitch order up to ANZAHL_KONKURRENTEN entries and stops at the first
				// free, matching pitch, whether or not the competitor gets it.
				for (int i = 0; i < Game.ANZAHL_KONKURRENTEN; i++)
				{
					int stellplatzIndex = game.vars.stellplaetzeZelteOrder[i];
					Game.ZeltStellplatz zeltStellplatz = game.vars.stellplaetzeZelte[stellplatzIndex];
					if (zeltStellplatz.besitzer == -1)
					{
						if (zeltStellplatz.zeltTyp == konkurrent.zeltTyp || (konkurrent.zeltTyp == Game.ZeltTyp.Riesig && zeltStellplatz.zeltTyp == Game.ZeltTyp.Gross))
						{
							// Once the player owns a pitch, competitors no longer need to leave
							// room for them.
							if (game.vars.stellplatzIndex != -1)
							{
								zeltStellplatz.besitzer = index + 1;
								zeltStellplatz.zeltDesign = konkurrent.zeltDesign;
								konkurrent.stellplatz = stellplatzIndex;
								game.PlaySfx (game.sfxPlopp);
								festplatz.SetZelt (stellplatzIndex);
							}
							else
							{
								// keep free stellplaetze for the player while no stellplatz is chosen
								if (CheckStellplatzLimit (zeltStellplatz.zeltTyp))
								{
									// Before the player owns a pitch, the competitor only takes it
									// if at least two pitches of that type are free, leaving one
									// for the player. If that fails, the break below still ends
									// the search, and the competitor tries again on a later frame.
									zeltStellplatz.besitzer = index + 1;
									zeltStellplatz.zeltDesign = konkurrent.zeltDesign;
									konkurrent.stellplatz = stellplatzIndex;
									game.PlaySfx (game.sfxPlopp);
									festplatz.SetZelt (stellplatzIndex);
								}
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same matching as UpdateStellplaetze, but it ignores the purchase times and the room left for
	/// the player, so at the start every competitor still without a pitch gets one when a fitting
	/// one is free.
	/// </summary>
	private void FinishStellplaetze ()
	{
		for (int index = 0; index < Game.ANZAHL_KONKURRENTEN; index++)
		{
			Game.Konkurrent konkurrent = game.vars.konkurrenten[index];
			
			if (konkurrent.stellplatz == -1)
			{
				for (int i = 0; i < Game.ANZAHL_KONKURRENTEN; i++)
				{
					int stellplatzIndex = game.vars.stellplaetzeZelteOrder[i];
					Game.ZeltStellplatz zeltStellplatz = game.vars.stellplaetzeZelte[stellplatzIndex];
					if (zeltStellplatz.besitzer == -1)
					{
						if (zeltStellplatz.zeltTyp == konkurrent.zeltTyp || (konkurrent.zeltTyp == Game.ZeltTyp.Riesig && zeltStellplatz.zeltTyp == Game.ZeltTyp.Gross))
						{
							zeltStellplatz.besitzer = index + 1;
							zeltStellplatz.zeltDesign = konkurrent.zeltDesign;
							konkurrent.stellplatz = stellplatzIndex;
							game.PlaySfx (game.sfxPlopp);
							festplatz.SetZelt (stellplatzIndex);
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Places each ride once its spawn day, hour and minute are all reached, using the same
	/// independent comparison as the competitor check. `rideSpawned` prevents placing it twice.
	/// </summary>
	private void UpdateRides ()
	{
		for (int index = 0; index < Game.ANZAHL_RIDE_STELLPLAETZE; index++)
		{
			Game.RideStellplatz rideStellplatz = game.vars.stellplaetzeRides[index]; 
			if (!rideStellplatz.rideSpawned && game.vars.zeitTag >= rideStellplatz.rideSpawnTag && game.vars.zeitStunde >= rideStellplatz.rideSpawnStunde && game.vars.zeitMinute >= rideStellplatz.rideSpawnMinute)
			{
				rideStellplatz.rideSpawned = true;
				game.PlaySfx (game.sfxPlopp);
				festplatz.SetRide (index);
			}
		}
	}

	/// <summary>
	/// Places every ride not yet spawned, regardless of its schedule.
	/// </summary>
	private void FinishRides ()
	{
		for (int index = 0; index < Game.ANZAHL_RIDE_STELLPLAETZE; index++)
		{
			Game.RideStellplatz rideStellplatz = game.vars.stellplaetzeRides[index]; 
			if (!rideStellplatz.rideSpawned)
			{
				rideStellplatz.rideSpawned = true;
				game.PlaySfx (game.sfxPlopp);
				festplatz.SetRide (index);
			}
		}
	}
	
	/// <summary>
	/// Simulates competitor bidding. Each event has its own countdown; when it expires, the bid may
	/// be raised and the countdown is restarted. Events are visited in the order given by
	/// eventboerseOrder.
	/// </summary>
	private void UpdateEventboerse ()
	{
		for (int g = 0; g < game.config.eventboerseNumEvents; g++)
		{
			int e = game.vars.eventboerseOrder[g];
			game.vars.eventboerseGebote[e].time -= Time.deltaTime;
			if (game.vars.eventboerseGebote[e].time <= 0f)
			{
				int attraktivitaet = game.config.eventAttraktivitaet[e];
				// Event 0 has a bid ceiling of 1,000,000; every other event has 500,000.
				int gebotMax = (e==0) ? 1000000 : 500000;
				// The number of minimum raises already made above the minimum bid. For example, a
				// bid 8 raises above the minimum gives 8.
				int schritte = (game.vars.eventboerseGebote[e].gebot - game.config.eventboerseMindestgebote[e]) / game.config.eventboerseErhoehungMin;
				if (game.vars.eventboerseGebote[e].gebot < gebotMax)
				{
					// Higher bids and more attractive events make raises rarer. For example, 8
					// raises with attraktivitaet 2 gives (2+1)*3 = 9, and the raise happens when
					// Random.Range(0, 10) returns 0, which is a 1 in 10 chance.
					int zufallsZahl = (schritte / 4 + 1) * (1 + attraktivitaet);
					if (Random.Range (0, zufallsZahl+1) == 0)
					{
						// The integer Random.Range excludes its upper bound, so a raise is 1 to
						// 10-attraktivitaet minimum increments. For attraktivitaet 2 that is 1 to
						// 8. The bid is clamped to the ceiling, and state 2 marks a competitor
						// raise.
						game.vars.eventboerseGebote[e].gebot += game.config.eventboerseErhoehungMin * Random.Range (1, 11-attraktivitaet);
						game.vars.eventboerseGebote[e].gebot = Mathf.Clamp (game.vars.eventboerseGebote[e].gebot, 0, gebotMax);
						game.vars.eventboerseGebote[e].state = 2;
					}
				}				
				// The next check comes after a random delay scaled by 1+attraktivitaet, so
				// attractive events are revisited less often.
				game.vars.eventboerseGebote[e].time = Random.Range (game.config.eventboerseGebotZeitMin, game.config.eventboerseGebotZeitMax) * (1 + attraktivitaet);
			}
		}
	}

	/// <summary>
	/// Resolves the rest of the auction at once: it repeats the same raise rule
	/// eventboerseSimulationSteps times for every event, without countdowns.
	/// </summary>
	private void FinishEventboerse ()
	{
		for (int i = 0; i < game.config.eventboerseSimulationSteps; i++)
		{
			for (int g = 0; g < game.config.eventboerseNumEvents; g++)
			{
				int e = game.vars.eventboerseOrder[g];
				int attraktivitaet = game.config.eventAttraktivitaet[e];
				int gebotMax = (e==0) ? 1000000 : 500000;
				int schritte = (game.vars.eventboerseGebote[e].gebot - game.config.eventboerseMindestgebote[e]) / game.config.eventboerseErhoehungMin;
				if (game.vars.eventboerseGebote[e].gebot < gebotMax)
				{
					int zufallsZahl = (schritte / 4 + 1) * (1 + attraktivitaet);
					if (Random.Range (0, zufallsZahl+1) == 0)
					{
						game.vars.eventboerseGebote[e].gebot += game.config.eventboerseErhoehungMin * Random.Range (1, 11-attraktivitaet);
						game.vars.eventboerseGebote[e].gebot = Mathf.Clamp (game.vars.eventboerseGebote[e].gebot, 0, gebotMax);
						game.vars.eventboerseGebote[e].state = 2;
					}
				}				
			}
		}
	}

	/// <summary>
	/// Turns auction results into purchases. Only entries in state 1 are bought; competitor raises
	/// set state 2, which excludes them. Each bid must be covered by the fortune left at that
	/// point, so earlier entries in the order take priority.
	/// </summary>
	private void PrepareEventplaner ()
	{
		int anzahlEvents = 0;
		// Recomputed from scratch on each start, since WiesenphaseStarted reads it right after
		// this call.
		game.vars.fassanstichErsteigert = false;
		for (int g = 0; g < game.vars.eventboerseGebote.Length; g++)
		{
			int e = game.vars.eventboerseOrder[g];
			if (game.vars.eventboerseGebote[e].state == 1)
			{
				int gebot = game.vars.eventboerseGebote[e].gebot;
				if (game.vars.vermoegen >= gebot)
				{
					// Event 0 is the Fassanstich. It is bought only while the winning screen has
					// never been shown, and it does not count toward the event limit.
					if (e == 0)
					{
						if (!game.vars.winningScreenShown)
						{
							game.vars.fassanstichErsteigert = true;						
							game.vars.vermoegen -= gebot;
						}
					}
					else
					{
						game.vars.eventplanerEvents.Add (e);
						game.vars.vermoegen -= gebot;
						anzahlEvents++;
					}
				}
			}
			// At most one planned event per Wiesenphase day. For example, with 16 days the 17th
			// affordable win is not bought.
			if (anzahlEvents >= game.config.wiesenphaseTage)
			{
				break;
			}
		}			
	}
		
	/// <summary>
	/// Hides every sub-menu. OnInit and OnActivate call this so the phase starts with only the
	/// festplatz visible.
	/// </summary>
	private void DeactivateSubMenus ()
	{
        menuZelt.gameObject.SetActiveRecursively (false);
        menuBier.gameObject.SetActiveRecursively (false);
        menuHendl.gameObject.SetActiveRecursively (false);
        menuToilette.gameObject.SetActiveRecursively (false);
        menuBedienung.gameObject.SetActiveRecursively (false);
        menuSecurity.gameObject.SetActiveRecursively (false);
        menuKueche.gameObject.SetActiveRecursively (false);
        menuTechniker.gameObject.SetActiveRecursively (false);
        menuReinigung.gameObject.SetActiveRecursively (false);
        menuEventboerse.gameObject.SetActiveRecursively (false);
        menuEventplaner.gameObject.SetActiveRecursively (false);
	}
	
	// Checkt Anzahl freie Stellplaetze in einem Bereich, etwa imbiss, kleine, ...
	private bool CheckStellplatzLimit (Game.ZeltTyp zeltTyp)
	{
		// Counts free pitches of the given type among the first ANZAHL_KONKURRENTEN entries.
		// Riesig has no case here and always yields false.
		int i=0;
		switch (zeltTyp)
		{		
		case Game.ZeltTyp.Imbiss :
			for (int s=0; s<Game.ANZAHL_KONKURRENTEN; s++)
			{
				if (game.vars.stellplaetzeZelte[s].zeltTyp == Game.ZeltTyp.Imbiss && game.vars.stellplaetzeZelte[s].besitzer == -1)
				{
					i++;
				}
			}
			break;
		
		case Game.ZeltTyp.Klein :
			for (int s=0; s<Game.ANZAHL_KONKURRENTEN; s++)
			{
				if (game.vars.stellplaetzeZelte[s].zeltTyp == Game.ZeltTyp.Klein && game.vars.stellplaetzeZelte[s].besitzer == -1)
				{
					i++;
				}
		 	}
			break;
			
		case Game.ZeltTyp.Mittel :
			for (int s=0; s<Game.ANZAHL_KONKURRENTEN; s++)
			{
				if (game.vars.stellplaetzeZelte[s].zeltTyp == Game.ZeltTyp.Mittel && game.vars.stellplaetzeZelte[s].besitzer == -1)
				{
					i++;
				}
			}
			break;
			
		case Game.ZeltTyp.Gross :
			for (int s=0; s<Game.ANZAHL_KONKURRENTEN; s++)
			{
				if (game.vars.stellplaetzeZelte[s].zeltTyp == Game.ZeltTyp.Gross && game.vars.stellplaetzeZelte[s].besitzer == -1)
				{
					i++;
				}
			}
			break;
			
		}
		// Needs more than one free pitch. For example, two free Klein pitches return true, so a
		// competitor may take one and leave the other for the player.
		return (i > 1);
	}
	
	/// <summary>
	/// Start needs a pitch, at least one of every item and staff kind, and enough fortune to cover
	/// KostenGesamt. For example, a fortune of 500000 against costs of 520000 fails.
	/// </summary>
	private bool IsStartPossible ()
	{
		return game.vars.vermoegen - KostenGesamt () >= 0 
			&& game.vars.stellplatzIndex != -1 
			&& game.vars.anzahlToiletten > 0 
			&& game.vars.aufbauphaseMengeBier > 0 
			&& game.vars.aufbauphaseMengeHendl > 0
			&& game.vars.anzahlBedienung > 0 
			&& game.vars.anzahlSecurity > 0 
			&& game.vars.anzahlTechniker > 0 
			&& game.vars.anzahlKueche > 0 
			&& game.vars.anzahlReinigung > 0;
	}
	
	/// <summary>
	/// Fills each missing item with a fixed amount: 1 toilet and 1 of each staff kind, 2000 beer
	/// and 1000 Hendl. Without a pitch, it also assigns the first free matching pitch by plain
	/// index, without charging its price.
	/// </summary>
	private void PrepareCheat ()
	{
		if (game.vars.anzahlToiletten == 0)
		{
			game.vars.anzahlToiletten++;
		}
		if (game.vars.aufbauphaseMengeBier == 0)
		{
			game.vars.aufbauphaseMengeBier = 2000;
		}
		if (game.vars.aufbauphaseMengeHendl == 0)
		{
			game.vars.aufbauphaseMengeHendl = 1000;
		}
		if (game.vars.anzahlBedienung == 0)
		{
			game.vars.anzahlBedienung = 1;
		}
		if (game.vars.anzahlKueche == 0)
		{
			game.vars.anzahlKueche = 1;
		}
		if (game.vars.anzahlSecurity == 0)
		{
			game.vars.anzahlSecurity = 1;
		}
		if (game.vars.anzahlTechniker == 0)
		{
			game.vars.anzahlTechniker = 1;
		}
		if (game.vars.anzahlReinigung == 0)
		{
			game.vars.anzahlReinigung = 1;
		}
		// Uses the same Riesig-on-Gross match as the competitor placement, and records the pitch
		// for the player with besitzer 0.
		if (game.vars.stellplatzIndex == -1)
		{
			for (int i = 0; i < Game.ANZAHL_KONKURRENTEN; i++)
			{
				Game.ZeltStellplatz stellplatz = game.vars.stellplaetzeZelte[i];
				if (stellplatz.besitzer == -1)
				{
					if (stellplatz.zeltTyp == game.vars.zeltTyp || (game.vars.zeltTyp == Game.ZeltTyp.Riesig && stellplatz.zeltTyp == Game.ZeltTyp.Gross))
					{
						stellplatz.besitzer = 0;
						stellplatz.zeltTyp = game.vars.zeltTyp;
						stellplatz.zeltDesign = (int) game.vars.zeltDesign;
						game.PlaySfx (game.sfxPlopp);
						festplatz.SetZelt (i);
						game.vars.stellplatzIndex = i;
						break;
					}
				}
			}
		}
	}
}
