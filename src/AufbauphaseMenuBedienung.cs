/*
 * Runs the menu where the player picks how many service staff to hire, their type and their
 * dirndl, on two pages that each show a turning 3D carousel. OnInit must run once before
 * OnActivate, which snapshots the current choices from game.vars. After that, OnUpdate and
 * OnDrawGUI run every frame and share the state, screen and selection fields. Choices are edited
 * only locally and written back to game.vars on Buy; Back or Escape writes the snapshot back
 * instead. The caller polls IsClosed to learn when the menu is done.
 */
using UnityEngine;

public class AufbauphaseMenuBedienung : MonoBehaviour {

	public Game game;
	
	/// <summary>
	/// Whole type carousel, turned about the Y axis so that the selected item faces front; its
	/// items are laid out on a circle of carrouselTypRadius.
	/// </summary>
	public Transform carrouselTyp;
	public Transform[] carrouselTypItems;
	public float carrouselTypRadius;
	/// <summary>
	/// Inverse of the turn's duration, because progress is elapsed time times this value: a speed
	/// of 2 finishes a turn in 0.5 s.
	/// </summary>
	public float carrouselTypSpeed;
	/// <summary>
	/// Degrees per second that each item spins about its own Y axis, separate from the carousel's
	/// turn.
	/// </summary>
	public float carrouselTypItemSpeed;
	
	public Transform carrouselDirndl;
	public Transform[] carrouselDirndlItems;
	public float carrouselDirndlRadius;
	public float carrouselDirndlSpeed;
	public float carrouselDirndlItemSpeed;

	/// <summary>
	/// Screen rectangles for the GUI.Box and GUI.Button calls in OnDrawGUI.
	/// </summary>
	public Rect rectInfoBox;
	
	public Rect rectButtonLeft;
	public Rect rectButtonRight;
	public Rect rectButtonBack;
	public Rect rectButtonBuy;
	public Rect rectButtonDirndl;
	public Rect rectButtonTyp;
	
	public Rect rectBoxAnzahl;
	public Rect rectButtonMinus;
	public Rect rectButtonPlus;
	
	/// <summary>
	/// state decides which input is accepted and whether a turn is running; screen decides which
	/// page and carousel are drawn and animated.
	/// </summary>
	State state;
	Screen screen;
	
	/// <summary>
	/// anzahl is the count being edited; anzahlOld is the value found at activation, written back
	/// on cancel.
	/// </summary>
	int anzahl;
	int anzahlOld;
	
	/// <summary>
	/// typCurr is the type shown and priced, typNext is the target of a running turn, and typOld is
	/// the activation value used on cancel.
	/// </summary>
	Game.PersonalTyp typCurr;
	Game.PersonalTyp typNext;
	Game.PersonalTyp typOld;
	
	Game.DirndlTyp dirndlCurr;
	Game.DirndlTyp dirndlNext;
	Game.DirndlTyp dirndlOld;
	
	/// <summary>
	/// Step is the degrees between neighbouring items; a turn goes from Angle1 to Angle2 while Time
	/// counts the seconds since it started.
	/// </summary>
	float typRotationStep;
	float typRotationTime;
	float typRotationAngle1;
	float typRotationAngle2;
	/// <summary>
	/// Per-item spin angles in degrees, sized in OnInit to match the item arrays.
	/// </summary>
	float[] typRotationAngleItems;
	
	float dirndlRotationStep;
	float dirndlRotationTime;
	float dirndlRotationAngle1;
	float dirndlRotationAngle2;
	float[] dirndlRotationAngleItems;
	
	string strName; 
	string strEinzelgehalt = string.Empty;
	string strGesamtgehalt = string.Empty;
	string strAufpreis = string.Empty;
	string strGesamtkosten = string.Empty;
	string strBeschreibung = string.Empty;
	string strMitarbeiter = string.Empty;
	
	GUIStyle styleBoxAnzeige;
	GUIStyle styleButtonLeft;
	GUIStyle styleButtonRight;
	GUIStyle styleButtonBack;
	GUIStyle styleButtonBuy;
	GUIStyle styleButtonMinus;
	GUIStyle styleButtonPlus;
	GUIStyle styleLabelHeader;
	GUIStyle styleLabelBold;
	
	enum State {
		Tutorial,
		SelectTyp,
		CycleTyp,
		SelectDirndl,
		CycleDirndl,
		Closed,
	}
	
	enum Screen {
		AuswahlTyp,
		AuswahlDirndl,
	}
	
	public bool IsClosed() {
		return (state == State.Closed);
	}
	
	/// <summary>
	/// Must run before OnActivate, because the reset and update methods index the angle arrays
	/// allocated here. The header and bold styles are built as new GUIStyle copies of "label", so
	/// changing their alignment and font leaves the skin's own style as it was.
	/// </summary>
	public void OnInit() {
		typRotationAngleItems = new float[carrouselTypItems.Length];
		dirndlRotationAngleItems = new float[carrouselDirndlItems.Length];
		strMitarbeiter = game.GetText("ID_MITARBEITER");
		
		styleBoxAnzeige = game.guiSkin.FindStyle("box_frame");
		styleButtonLeft = game.guiSkin.FindStyle("button_left_large");
		styleButtonRight = game.guiSkin.FindStyle("button_right_large");
		styleButtonBack = game.guiSkin.FindStyle("button_back");
		styleButtonBuy = game.guiSkin.FindStyle("button_buy");
		styleButtonMinus = game.guiSkin.FindStyle("button_minus");
		styleButtonPlus = game.guiSkin.FindStyle("button_plus");
		styleLabelHeader = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelHeader.alignment = TextAnchor.MiddleCenter;
		styleLabelHeader.font = game.fontLargeNormal;
		styleLabelBold = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelBold.font = game.fontMediumBold;
	}
	
	/// <summary>
	/// Both current and target selections start at the stored values, so no turn is pending and
	/// Cancel restores exactly what was there.
	/// </summary>
	public void OnActivate() {
		screen = Screen.AuswahlTyp;
		anzahl = game.vars.anzahlBedienung;
		anzahlOld = game.vars.anzahlBedienung;
		typCurr = game.vars.bedienungTyp;
		typNext = game.vars.bedienungTyp;
		typOld = game.vars.bedienungTyp;
		dirndlCurr = game.vars.bedienungDirndl;
		dirndlNext = game.vars.bedienungDirndl;
		dirndlOld = game.vars.bedienungDirndl;
		// Snaps both carousels to the stored selection without animation and rebuilds the item
		// layout.
		ResetCarrouselTyp();
		ResetCarrouselDirndl();
		UpdateInfoBoxTyp();
		
		// Option: Mit Hintergrund starten
		 carrouselTyp.gameObject.SetActiveRecursively(true);
		 carrouselDirndl.gameObject.SetActiveRecursively(false);
		
		// Only the first activation, before the tutorial is marked done, starts in the Tutorial
		// state.
		if (game.vars.tutorialAufbauphaseBedienungDone == true) {
			state = State.SelectTyp;
		}
		else {
			state = State.Tutorial;
		}
	}
	
	/// <summary>
	/// State handling comes first, then the spin of the visible page's items, which runs in every
	/// state.
	/// </summary>
	public void OnUpdate() {
		switch (state) {
		case State.Tutorial:
			if (Input.GetKeyDown(KeyCode.Escape) == true) {
				game.vars.tutorialAufbauphaseBedienungDone = true;
				state = State.SelectTyp;
			}
			break;
		
		// Escape cancels: the activation snapshot is written back and the menu closes.
		case State.SelectTyp:
			if (Input.GetKeyDown(KeyCode.Escape) == true) {
				game.vars.anzahlBedienung = anzahlOld;
				game.vars.bedienungTyp = typOld;
				game.vars.bedienungDirndl = dirndlOld;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			break;
			
		// Example with speed 2: after 0.25 s progress is 0.5 and the angle is halfway. LerpAngle
		// takes the shorter way round, so wrapping from the last item to the first turns one step
		// and not the full circle back.
		case State.CycleTyp:
			float typProgress = Mathf.Clamp01(typRotationTime * carrouselTypSpeed);
			float typAngle = Mathf.LerpAngle(typRotationAngle1, typRotationAngle2, typProgress);
			carrouselTyp.rotation = Quaternion.AngleAxis(typAngle, Vector3.up);
			// Clamp01 returns exactly 1 once time times speed reaches 1, so this test does end the
			// turn. typCurr and the info box change only here, so during the turn the old type is
			// still shown.
			if (typProgress == 1.0f) {
				state = State.SelectTyp;
				typCurr = typNext;
				UpdateInfoBoxTyp();
			}
			else {
				// Time is added after it has been used, so the first frame of a turn draws the
				// start angle.
				typRotationTime += Time.deltaTime;
			}
			
			// Escape also works mid-turn; the carousel is then left at a partial angle.
			if (Input.GetKeyDown(KeyCode.Escape) == true) {
				game.vars.anzahlBedienung = anzahlOld;
				game.vars.bedienungTyp = typOld;
				game.vars.bedienungDirndl = dirndlOld;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			break;
			
		case State.SelectDirndl:
			if (Input.GetKeyDown(KeyCode.Escape) == true) {
				game.vars.anzahlBedienung = anzahlOld;
				game.vars.bedienungTyp = typOld;
				game.vars.bedienungDirndl = dirndlOld;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			break;
			
		case State.CycleDirndl:
			float dirndlProgress = Mathf.Clamp01(dirndlRotationTime * carrouselDirndlSpeed);
			float dirndlAngle = Mathf.LerpAngle(dirndlRotationAngle1, dirndlRotationAngle2, dirndlProgress);
			carrouselDirndl.rotation = Quaternion.AngleAxis(dirndlAngle, Vector3.up);
			if (dirndlProgress == 1.0f) {
				state = State.SelectDirndl;
				dirndlCurr = dirndlNext;
				UpdateInfoBoxDirndl();
			}
			else {
				dirndlRotationTime += Time.deltaTime;
			}
			
			if (Input.GetKeyDown(KeyCode.Escape) == true) {
				game.vars.anzahlBedienung = anzahlOld;
				game.vars.bedienungTyp = typOld;
				game.vars.bedienungDirndl = dirndlOld;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			break;
		}
		
		switch (screen) {
		case Screen.AuswahlTyp:
			UpdateCarrouselTyp();
			break;
			
		case Screen.AuswahlDirndl:
			UpdateCarrouselDirndl();
			break;
		}
	}
	
	/// <summary>
	/// The GUI is switched off during the tutorial and during a running turn, and switched on in
	/// every other state.
	/// </summary>
	public void OnDrawGUI() {
		if (state == State.Tutorial) {
			Game.SetGUIEnabled(false);
		}
		else if ((state == State.CycleTyp) || (state == State.CycleDirndl)) {
			Game.SetGUIEnabled(false);
		}
		else {
			Game.SetGUIEnabled(true);
		}
		
		switch (screen) {
		case Screen.AuswahlTyp:
			// The count stays between 0 and config.maxMitarbeiterBedienung. The info box is
			// rebuilt on each press because the total salary depends on it.
			GUI.Box(rectBoxAnzahl, StringUtil.FormatAmount(anzahl) + " " + strMitarbeiter, styleBoxAnzeige);
			if (GUI.Button(rectButtonMinus, "", styleButtonMinus) == true) {
				game.PlaySfx(game.sfxButton);
				anzahl = Mathf.Max(0, anzahl - 1);
				UpdateInfoBoxTyp();
			}
			if (GUI.Button(rectButtonPlus, "", styleButtonPlus) == true) {
				game.PlaySfx(game.sfxButton);
				anzahl = Mathf.Min(anzahl + 1, game.config.maxMitarbeiterBedienung);
				UpdateInfoBoxTyp();
			}
			// SelectPrevTyp sets the turn's angles and resets its time before the state change
			// starts the animation in OnUpdate.
			if (GUI.Button(rectButtonLeft, "", styleButtonLeft) == true) {
				game.PlaySfx(game.sfxButton);
				SelectPrevTyp();
				state = State.CycleTyp;
			}
			if (GUI.Button(rectButtonRight, "", styleButtonRight) == true) {
				game.PlaySfx(game.sfxButton);
				SelectNextTyp();
				state = State.CycleTyp;
			}
			// Changing page sets the dirndl items' spins to 0 and swaps which carousel object is
			// active; the dirndl carousel's overall angle stays as it was.
			if (GUI.Button(rectButtonDirndl, "", styleButtonRight) == true) {
				game.PlaySfx(game.sfxPage);
				for (int i = 0; i < carrouselDirndlItems.Length; i++) {
					dirndlRotationAngleItems[i] = 0.0f;
				}
				carrouselTyp.gameObject.SetActiveRecursively(false);
				carrouselDirndl.gameObject.SetActiveRecursively(true);
				screen = Screen.AuswahlDirndl;
				state = State.SelectDirndl;
				UpdateInfoBoxDirndl();
			}
			if (GUI.Button(rectButtonBack, "", styleButtonBack) == true) {
				game.PlaySfx(game.sfxButton);
				game.vars.anzahlBedienung = anzahlOld;
				game.vars.bedienungTyp = typOld;
				game.vars.bedienungDirndl = dirndlOld;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			
			// Inside BeginGroup the label rectangles are relative to rectInfoBox's top-left
			// corner.
			GUI.Box(rectInfoBox, string.Empty);
			GUI.BeginGroup(rectInfoBox);
				GUI.Label(new Rect(20.0f, 10.0f, rectInfoBox.width - 40.0f, 60.0f), strName, styleLabelHeader);
				GUI.Label(new Rect(20.0f, 70.0f, 130.0f, 40.0f), game.GetText("ID_GEHALT"));
				GUI.Label(new Rect(150.0f, 70.0f, rectInfoBox.width - 170.0f, 40.0f), strEinzelgehalt, styleLabelBold);
			
				GUI.Label(new Rect(20.0f, 110.0f, 130.0f, 40.0f), game.GetText("ID_GESAMT"));
				GUI.Label(new Rect(150.0f, 110.0f, rectInfoBox.width - 170.0f, 40.0f), strGesamtgehalt, styleLabelBold);
			
				GUI.Label(new Rect(20.0f, 160.0f, rectInfoBox.width - 40.0f, 90.0f), strBeschreibung);
			GUI.EndGroup();
			break;
			
		// This page has no count buttons; the count set on the type page is carried over for
		// pricing.
		case Screen.AuswahlDirndl:
			if (GUI.Button(rectButtonLeft, "", styleButtonLeft) == true) {
				game.PlaySfx(game.sfxButton);
				SelectPrevDirndl();
				state = State.CycleDirndl;
			}
			if (GUI.Button(rectButtonRight, "", styleButtonRight) == true) {
				game.PlaySfx(game.sfxButton);
				SelectNextDirndl();
				state = State.CycleDirndl;
			}
			// Returning sets the type items' spins to 0, not the 180 used by ResetCarrouselTyp,
			// and rebuilds the type texts that UpdateInfoBoxDirndl replaced.
			if (GUI.Button(rectButtonTyp, "", styleButtonLeft) == true) {
				game.PlaySfx(game.sfxPage);
				for (int i = 0; i < carrouselTypItems.Length; i++) {
					typRotationAngleItems[i] = 0.0f;
				}
				carrouselDirndl.gameObject.SetActiveRecursively(false);
				carrouselTyp.gameObject.SetActiveRecursively(true);
				screen = Screen.AuswahlTyp;
				state = State.SelectTyp;
				UpdateInfoBoxTyp();
			}
			// Buy is the only path that writes the edited count, type and dirndl into game.vars,
			// and it is offered only on the dirndl page.
			if (GUI.Button(rectButtonBuy, "", styleButtonBuy) == true) {
				game.PlaySfx(game.sfxBuy);
				game.vars.anzahlBedienung = anzahl;
				game.vars.bedienungTyp = typCurr;
				game.vars.bedienungDirndl = dirndlCurr;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}

			GUI.Box(rectInfoBox, "");
			GUI.BeginGroup(rectInfoBox);
				GUI.Label(new Rect(20.0f, 10.0f, rectInfoBox.width - 40.0f, 60.0f), strName, styleLabelHeader);
				GUI.Label(new Rect(20.0f, 70.0f, 140.0f, 40.0f), game.GetText("ID_AUFPREIS"));
				GUI.Label(new Rect(160.0f, 70.0f, rectInfoBox.width - 180.0f, 40.0f), strAufpreis, styleLabelBold);
			
				GUI.Label(new Rect(20.0f, 110.0f, 140.0f, 40.0f), game.GetText("ID_GESAMT"));
				GUI.Label(new Rect(160.0f, 110.0f, rectInfoBox.width - 180.0f, 40.0f), strGesamtkosten, styleLabelBold);
			
				GUI.Label(new Rect(20.0f, 160.0f, rectInfoBox.width - 40.0f, 90.0f), strBeschreibung);
			GUI.EndGroup();
			break;
		}
		
		// The tutorial box is drawn last, on top of the menu, with the GUI switched on again. A
		// true result from DrawMessageBoxTutorial marks the tutorial done.
		if (state == State.Tutorial) {
			Game.SetGUIEnabled(true);
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_BEDIENUNG") == true) {
				game.vars.tutorialAufbauphaseBedienungDone = true;
				state = State.SelectTyp;
			}
		}
	}
	
	/// <summary>
	/// Steps backward through Schlecht, Mittel and Gut, wrapping from Schlecht to Gut. The angles
	/// are the enum's integer value times the step: with three items the step is 120, so a value of
	/// 2 gives 240°.
	/// </summary>
	void SelectPrevTyp() {
		switch (typCurr) {
		case Game.PersonalTyp.Schlecht:
			typNext = Game.PersonalTyp.Gut;
			break;
		case Game.PersonalTyp.Mittel:
			typNext = Game.PersonalTyp.Schlecht;
			break;
		case Game.PersonalTyp.Gut:
			typNext = Game.PersonalTyp.Mittel;
			break;
		}
		typRotationTime = 0.0f;
		typRotationAngle1 = ((int)typCurr) * typRotationStep;
		typRotationAngle2 = ((int)typNext) * typRotationStep;
	}
	
	/// <summary>
	/// Steps forward and wraps from Gut to Schlecht; angles are computed the same way as in
	/// SelectPrevTyp.
	/// </summary>
	void SelectNextTyp() {
		switch (typCurr) {
		case Game.PersonalTyp.Schlecht:
			typNext = Game.PersonalTyp.Mittel;
			break;
		case Game.PersonalTyp.Mittel:
			typNext = Game.PersonalTyp.Gut;
			break;
		case Game.PersonalTyp.Gut:
			typNext = Game.PersonalTyp.Schlecht;
			break;
		}
		typRotationTime = 0.0f;
		typRotationAngle1 = ((int)typCurr) * typRotationStep;
		typRotationAngle2 = ((int)typNext) * typRotationStep;
	}
	
	/// <summary>
	/// Same backward cycle and angle rule for the dirndl carousel.
	/// </summary>
	void SelectPrevDirndl() {
		switch (dirndlCurr) {
		case Game.DirndlTyp.Schlecht:
			dirndlNext = Game.DirndlTyp.Gut;
			break;
		case Game.DirndlTyp.Mittel:
			dirndlNext = Game.DirndlTyp.Schlecht;
			break;
		case Game.DirndlTyp.Gut:
			dirndlNext = Game.DirndlTyp.Mittel;
			break;
		}
		dirndlRotationTime = 0.0f;
		dirndlRotationAngle1 = ((int)dirndlCurr) * dirndlRotationStep;
		dirndlRotationAngle2 = ((int)dirndlNext) * dirndlRotationStep;
	}
	
	/// <summary>
	/// Same forward cycle and angle rule for the dirndl carousel.
	/// </summary>
	void SelectNextDirndl() {
		switch (dirndlCurr) {
		case Game.DirndlTyp.Schlecht:
			dirndlNext = Game.DirndlTyp.Mittel;
			break;
		case Game.DirndlTyp.Mittel:
			dirndlNext = Game.DirndlTyp.Gut;
			break;
		case Game.DirndlTyp.Gut:
			dirndlNext = Game.DirndlTyp.Schlecht;
			break;
		}
		dirndlRotationTime = 0.0f;
		dirndlRotationAngle1 = ((int)dirndlCurr) * dirndlRotationStep;
		dirndlRotationAngle2 = ((int)dirndlNext) * dirndlRotationStep;
	}
	
	/// <summary>
	/// The daily wage is read from config.aufbauphaseGehaltBedienung, indexed by the type's enum
	/// value.
	/// </summary>
	void UpdateInfoBoxTyp() {
		switch (typCurr) {
		case Game.PersonalTyp.Schlecht:
			strName = game.GetText("ID_BEDIENUNG_01");
			strBeschreibung = game.GetText("ID_BEDIENUNG_01_DESC");
			break;
		case Game.PersonalTyp.Mittel:
			strName = game.GetText("ID_BEDIENUNG_02");
			strBeschreibung = game.GetText("ID_BEDIENUNG_02_DESC");
			break;
		case Game.PersonalTyp.Gut:
			strName = game.GetText("ID_BEDIENUNG_03");
			strBeschreibung = game.GetText("ID_BEDIENUNG_03_DESC");
			break;
		}
		
		int einzelgehalt = game.config.aufbauphaseGehaltBedienung[(int)typCurr];
		int gesamtgehalt;
		
		// Spieler Wirt? -> Rabatt
		if (game.vars.spielerWirt == 2) {
			int abzug = Mathf.RoundToInt((einzelgehalt * game.config.rabattBedienungen) / 100.0f);
			einzelgehalt -= abzug;
			if (einzelgehalt < 0) einzelgehalt = 0;
		}
		
		// Total is wage times count times config.wiesenphaseTage: 68 × 3 × 16 = 3264. A count of 0
		// gives 0.
		gesamtgehalt = einzelgehalt * anzahl * game.config.wiesenphaseTage;
		
		strEinzelgehalt = StringUtil.FormatCurrency(einzelgehalt) + " " + game.GetText("ID_EURO") + " " + game.GetText("ID_PRO_TAG");
		strGesamtgehalt = StringUtil.FormatCurrency(gesamtgehalt) + " " + game.GetText("ID_EURO");
	}
	
	/// <summary>
	/// Replaces strName and strBeschreibung with dirndl texts, so the type page has to call
	/// UpdateInfoBoxTyp again when shown.
	/// </summary>
	void UpdateInfoBoxDirndl() {
		switch (dirndlCurr) {
		case Game.DirndlTyp.Schlecht:
			strName = game.GetText("ID_DIRNDL_01");
			strBeschreibung = game.GetText("ID_DIRNDL_01_DESC");
			break;
		case Game.DirndlTyp.Mittel:
			strName = game.GetText("ID_DIRNDL_02");
			strBeschreibung = game.GetText("ID_DIRNDL_02_DESC");
			break;
		case Game.DirndlTyp.Gut:
			strName = game.GetText("ID_DIRNDL_03");
			strBeschreibung = game.GetText("ID_DIRNDL_03_DESC");
			break;
		}
		
		// Gesamtkosten
		int einzelgehalt = game.config.aufbauphaseGehaltBedienung[(int)typCurr];
		if (game.vars.spielerWirt == 2) {
			einzelgehalt -= Mathf.RoundToInt((einzelgehalt * game.config.rabattBedienungen) / 100.0f);
			if (einzelgehalt < 0) einzelgehalt = 0;
		}
		int gesamtgehalt = einzelgehalt * anzahl * game.config.wiesenphaseTage;
		
		// Aufpreis für Dirndl
		int aufpreis = game.config.dirndlAufpreise[(int)dirndlCurr] * anzahl;
		
		// Insgesamt
		int gesamtkosten = gesamtgehalt + aufpreis;
		
		strAufpreis = StringUtil.FormatCurrency(aufpreis) + " " + game.GetText("ID_EURO");
		strGesamtkosten = StringUtil.FormatCurrency(gesamtkosten) + " " + game.GetText("ID_EURO");
	}
	
	/// <summary>
	/// Splits the circle evenly among the items. Item i sits at angle i × step in the XZ plane with
	/// x = -sin and z = cos, so item 0 is at (0, 0, r); with 4 items, item 1 is at (-r, 0, 0). The
	/// carousel is set straight to the current type's angle.
	/// </summary>
	void ResetCarrouselTyp() {
		typRotationTime = 0.0f;
		typRotationStep = 360.0f / carrouselTypItems.Length;
		typRotationAngle1 = ((int)typCurr) * typRotationStep;
		typRotationAngle2 = ((int)typCurr) * typRotationStep;
		carrouselTyp.rotation = Quaternion.AngleAxis(typRotationAngle1, Vector3.up);
		for (int i = 0; i < carrouselTypItems.Length; i++) {
			float angle = i * typRotationStep * Mathf.Deg2Rad;
			// The position is read first, but all three components are overwritten before it is
			// stored as localPosition.
			Vector3 v = carrouselTypItems[i].position;
			v.x = -1.0f * Mathf.Sin(angle) * carrouselTypRadius;
			v.z = 1.0f * Mathf.Cos(angle) * carrouselTypRadius;
			v.y = 0.0f;
			carrouselTypItems[i].localPosition = v;
		}
		for (int i = 0; i < carrouselTypItems.Length; i++) {
			typRotationAngleItems[i] = 180.0f;
		}
		for (int i = 0; i < carrouselTypItems.Length; i++) {
			carrouselTypItems[i].localRotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Same layout as ResetCarrouselTyp for the dirndl items, except that their spins start at 0
	/// instead of 180.
	/// </summary>
	void ResetCarrouselDirndl() {
		dirndlRotationTime = 0.0f;
		dirndlRotationStep = 360.0f / carrouselDirndlItems.Length;
		dirndlRotationAngle1 = ((int)dirndlCurr) * dirndlRotationStep;
		dirndlRotationAngle2 = ((int)dirndlCurr) * dirndlRotationStep;
		carrouselDirndl.rotation = Quaternion.AngleAxis(dirndlRotationAngle1, Vector3.up);
		for (int i = 0; i < carrouselDirndlItems.Length; i++) {
			float angle = i * dirndlRotationStep * Mathf.Deg2Rad;
			Vector3 v = carrouselDirndlItems[i].position;
			v.x = -1.0f * Mathf.Sin(angle) * carrouselDirndlRadius;
			v.z = 1.0f * Mathf.Cos(angle) * carrouselDirndlRadius;
			v.y = 0.0f;
			carrouselDirndlItems[i].localPosition = v;
		}
		for (int i = 0; i < carrouselDirndlItems.Length; i++) {
			dirndlRotationAngleItems[i] = 0.0f;
		}
		for (int i = 0; i < carrouselDirndlItems.Length; i++) {
			carrouselDirndlItems[i].localRotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Each item's spin grows by carrouselTypItemSpeed per second: at 30 it gains 30° a second. The
	/// modulo keeps the angle within 360. The result is set as a world rotation, so it does not
	/// follow the carousel's turn.
	/// </summary>
	void UpdateCarrouselTyp() {
		for (int i = 0; i < carrouselTypItems.Length; i++) {
			typRotationAngleItems[i] = typRotationAngleItems[i] + (carrouselTypItemSpeed * Time.deltaTime);
			typRotationAngleItems[i] %= 360.0f;
		}
		for (int i = 0; i < carrouselTypItems.Length; i++) {
			carrouselTypItems[i].rotation = Quaternion.AngleAxis(typRotationAngleItems[i], Vector3.up);
		}
	}
	
	/// <summary>
	/// Same spin update for the dirndl items, using carrouselDirndlItemSpeed.
	/// </summary>
	void UpdateCarrouselDirndl() {
		for (int i = 0; i < carrouselDirndlItems.Length; i++) {
			dirndlRotationAngleItems[i] = dirndlRotationAngleItems[i] + (carrouselDirndlItemSpeed * Time.deltaTime);
			dirndlRotationAngleItems[i] %= 360.0f;
		}
		for (int i = 0; i < carrouselDirndlItems.Length; i++) {
			carrouselDirndlItems[i].rotation = Quaternion.AngleAxis(dirndlRotationAngleItems[i], Vector3.up);
		}
	}
}
