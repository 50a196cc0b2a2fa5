/*
 * Runs a purchase menu in which the player picks one of the Game.BierSorte values on a rotating 3D
 * carrousel and sets a daily amount, with a live price readout. OnInit must run first because it
 * allocates itemRotation, which ResetCarrousel and OnUpdate write. OnActivate then copies the
 * current sort and amount from game.vars. OnUpdate animates the carrousel, and OnDrawGUI handles
 * the buttons. All edits stay in local fields: only the buy button writes them back to game.vars,
 * while back and Escape restore the snapshot and set state to Closed, which IsClosed reports to
 * the caller.
 */
using UnityEngine;


public class AufbauphaseMenuBier : MonoBehaviour
{
	/// <summary>
	/// Tutorial and Cycle disable the GUI buttons; Cycle lasts while the carrousel turns from
	/// sorteCurr to sorteNext.
	/// </summary>
	enum State
	{
		Tutorial,
		Select,
		Cycle,
		Closed
	}
	
	public Game game;
	public Transform carrousel;
	public Transform[] carrouselItems;
	public float carrouselSpeed;
	public float carrouselItemSpeed;
	public float carrouselRadius;
	
	public Rect rectInfoBox;
	public Rect rectButtonLeft;
	public Rect rectButtonRight;
	public Rect rectButtonBack;
	public Rect rectButtonBuy;
	public Rect rectBoxMenge;
	public Rect rectButtonMinus;
	public Rect rectButtonPlus;
	
	Aufbauphase aufbauphase;
	State state;
	
	/// <summary>
	/// menge is the working amount, and mengeOld with sorteOld is the snapshot taken at activation
	/// that cancel writes back.
	/// </summary>
	int menge;
	int mengeOld;
	Game.BierSorte sorteCurr;
	Game.BierSorte sorteNext;
	Game.BierSorte sorteOld;
	
	/// <summary>
	/// Degrees between neighbouring items, 360 divided by the item count, set in ResetCarrousel.
	/// </summary>
	float rotationStep;
	float rotationTime;
	float rotationAngle1;
	float rotationAngle2;
	/// <summary>
	/// Each item's own spin angle, kept in [0, 360) and separate from the carrousel's rotation.
	/// </summary>
	float[] itemRotation;

	string strName;
	string strPreis;
	string strGesamtpreis;
	string strBeschreibung;

	GUIStyle styleBoxAnzeige;
	GUIStyle styleButtonLeft;
	GUIStyle styleButtonRight;
	GUIStyle styleButtonBack;
	GUIStyle styleButtonBuy;
	GUIStyle styleButtonMinus;
	GUIStyle styleButtonPlus;
	GUIStyle styleLabelHeader;
	GUIStyle styleLabelBold;

    public bool IsClosed ()
	{
		return state == State.Closed;
	}

	public void OnInit ()
	{
		itemRotation = new float[carrouselItems.Length];

		styleBoxAnzeige = game.guiSkin.FindStyle ("box_frame");
		styleButtonLeft = game.guiSkin.FindStyle ("button_left_large");
		styleButtonRight = game.guiSkin.FindStyle ("button_right_large");
		styleButtonBack = game.guiSkin.FindStyle ("button_back");
		styleButtonBuy = game.guiSkin.FindStyle ("button_buy");
		styleButtonMinus = game.guiSkin.FindStyle ("button_minus");
		styleButtonPlus = game.guiSkin.FindStyle ("button_plus");

		styleLabelHeader = new GUIStyle (game.guiSkin.FindStyle ("label"));
		styleLabelHeader.alignment = TextAnchor.MiddleCenter;
		styleLabelHeader.font = game.fontLargeNormal;

		styleLabelBold = new GUIStyle (game.guiSkin.FindStyle ("label"));
		styleLabelBold.font = game.fontMediumBold;
	}

	public void OnActivate ()
	{
		// Working values start equal to the snapshot, so cancelling without changes leaves
		// game.vars as it was.
		menge = game.vars.aufbauphaseMengeBier;
		mengeOld = game.vars.aufbauphaseMengeBier;
		sorteCurr = game.vars.bierSorte;
		sorteNext = game.vars.bierSorte;
		sorteOld = game.vars.bierSorte;
		
		ResetCarrousel ();
		UpdateInfoBox ();

        if (game.vars.tutorialAufbauphaseBierDone) {
		    state = State.Select;
        }
        else {
            state = State.Tutorial;
        }
	}
		
	public void OnUpdate ()
	{
		switch (state) {
		case State.Tutorial:
			if (Input.GetKeyDown (KeyCode.Escape)) {
                game.vars.tutorialAufbauphaseBierDone = true;
                state = State.Select;
			}
			break;
		case State.Select:
			if (Input.GetKeyDown (KeyCode.Escape)) {
				game.vars.bierSorte = sorteOld;
				game.vars.aufbauphaseMengeBier = mengeOld;
                Game.SetGUIEnabled (true);
				state = State.Closed;
			}
			break;
		case State.Cycle:
			// t reaches 1 after 1 / carrouselSpeed seconds, so a speed of 2 finishes in 0.5 s;
			// Clamp01 makes t exactly 1.0, which the equality test below relies on.
			float t = Mathf.Clamp01 (rotationTime * carrouselSpeed);
			// LerpAngle takes the short way round, so wrapping from the last sort to the first
			// turns one step instead of sweeping back over every item.
			float angle = Mathf.LerpAngle (rotationAngle1, rotationAngle2, t);

			carrousel.rotation = Quaternion.AngleAxis (angle, Vector3.up);
			
			// The info box switches to the new sort only once the turn is finished.
			if (t == 1.0f) {
				sorteCurr = sorteNext;
				UpdateInfoBox ();
				state = State.Select;
			}
			else {
				rotationTime += Time.deltaTime;
			}
			
			// Escape also cancels in the middle of a turn, restoring the snapshot.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				game.vars.bierSorte = sorteOld;
				game.vars.aufbauphaseMengeBier = mengeOld;
				Game.SetGUIEnabled (true);
				state = State.Closed;
			}
			break;
		}
		
		// Items keep spinning in every state handled here, independent of the carrousel turn.
		for (int i = 0; i < carrouselItems.Length; i++) {
			itemRotation [i] += carrouselItemSpeed * Time.deltaTime;
			itemRotation [i] %= 360.0f;
		}
		
		for (int i = 0; i < carrouselItems.Length; i++) {
			carrouselItems [i].rotation = Quaternion.AngleAxis (itemRotation [i], Vector3.up);
		}
	}

	public void OnDrawGUI ()
	{
		// While the GUI is disabled, the buttons below are drawn but cannot be clicked, so the
		// amount and sort cannot change during a tutorial or a turn.
		if (state == State.Tutorial) {
			Game.SetGUIEnabled (false);
		}
		else if (state == State.Cycle) {
			Game.SetGUIEnabled (false);
		}
		else {
			Game.SetGUIEnabled (true);
		}

		GUI.Box (rectBoxMenge, StringUtil.FormatAmount(menge) + " " + game.GetText("ID_LITER_PRO_TAG"), styleBoxAnzeige);

		if (GUI.Button(rectButtonMinus, string.Empty, styleButtonMinus)) {
			game.PlaySfx (game.sfxButton);
			// The amount never goes below zero; with a step of 5 and an amount of 3, one click
			// gives 0.
			menge = Mathf.Max (menge - game.config.bierStepSize, 0);
			UpdateInfoBox ();
		}
		
		if (GUI.Button(rectButtonPlus, string.Empty, styleButtonPlus)) {
			game.PlaySfx (game.sfxButton);
			// The amount is capped at maxBierProTag, and the total price is recomputed after each
			// change.
			menge = Mathf.Min (menge + game.config.bierStepSize, game.config.maxBierProTag);
			UpdateInfoBox ();
		}
		
		if (GUI.Button(rectButtonLeft, string.Empty, styleButtonLeft)) {
			game.PlaySfx(game.sfxButton);
			
			SelectPrev ();
			// SelectPrev has already set the start and end angles and reset the timer before Cycle
			// starts.
			state = State.Cycle;
		}
		
		if (GUI.Button(rectButtonRight, string.Empty, styleButtonRight)) {
			game.PlaySfx(game.sfxButton);
			
			SelectNext ();
			state = State.Cycle;
		}
		
		if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack)) {
			game.PlaySfx(game.sfxButton);
			
			game.vars.bierSorte = sorteOld;
			game.vars.aufbauphaseMengeBier = mengeOld;
			Game.SetGUIEnabled (true);
			
			state = State.Closed;
		}
		
		if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy)) {
			game.PlaySfx(game.sfxBuy);
			
			// Buying is the only path that writes the working sort and amount back to game.vars.
			game.vars.bierSorte = sorteCurr;
			game.vars.aufbauphaseMengeBier = menge;
			Game.SetGUIEnabled (true);

			state = State.Closed;
		}
		
		GUI.Box (rectInfoBox, string.Empty, styleBoxAnzeige);
		
		// Inside the group, the label rects are relative to the info box's top-left corner.
		GUI.BeginGroup (rectInfoBox);
		
		GUI.Label (new Rect (20, 10, rectInfoBox.width - 40, 60), strName, styleLabelHeader);
		GUI.Label (new Rect (20, 70, 200, 40), game.GetText("ID_PREIS_PRO_LITER"));
		GUI.Label (new Rect (220, 70, rectInfoBox.width - 240, 40), strPreis, styleLabelBold);
		GUI.Label (new Rect (20, 110, 200, 40), game.GetText("ID_GESAMTPREIS"));
		GUI.Label (new Rect (220, 110, rectInfoBox.width - 240, 40), strGesamtpreis, styleLabelBold);
		GUI.Label (new Rect (20, 160, rectInfoBox.width - 40, 90), strBeschreibung);

		GUI.EndGroup ();

        // The tutorial box is drawn last so it sits on top, and the GUI is re-enabled just for it.
        if (state == State.Tutorial) {
            Game.SetGUIEnabled(true);
            if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_BIER")) {
                game.vars.tutorialAufbauphaseBierDone = true;
                state = State.Select;
            }
        }
    }

	void SelectPrev ()
	{
		// The order wraps, so stepping back from Schlecht lands on Premium.
		switch (sorteCurr) {
		case Game.BierSorte.Schlecht:
			sorteNext = Game.BierSorte.Premium;
			break;
		case Game.BierSorte.Mittel:
			sorteNext = Game.BierSorte.Schlecht;
			break;
		case Game.BierSorte.Gut:
			sorteNext = Game.BierSorte.Mittel;
			break;
		case Game.BierSorte.Premium:
			sorteNext = Game.BierSorte.Gut;
			break;
		}
	
		rotationTime = 0;
		// Angles come from the enum's numeric value, so each value must match the index of its
		// item in carrouselItems.
		rotationAngle1 = (int)sorteCurr * rotationStep;
		rotationAngle2 = (int)sorteNext * rotationStep;
	}
	
	void SelectNext ()
	{
		switch (sorteCurr) {
		case Game.BierSorte.Schlecht:
			sorteNext = Game.BierSorte.Mittel;
			break;
		case Game.BierSorte.Mittel:
			sorteNext = Game.BierSorte.Gut;
			break;
		case Game.BierSorte.Gut:
			sorteNext = Game.BierSorte.Premium;
			break;
		case Game.BierSorte.Premium:
			sorteNext = Game.BierSorte.Schlecht;
			break;
		}
		
		rotationTime = 0;
		rotationAngle1 = (int)sorteCurr * rotationStep;
		rotationAngle2 = (int)sorteNext * rotationStep;
	}

	void UpdateInfoBox ()
	{
		switch (sorteCurr) {
		case Game.BierSorte.Schlecht:
			strName = game.GetText("ID_BIER_01");
			strBeschreibung = game.GetText("ID_BIER_01_DESC");
			break;
		case Game.BierSorte.Mittel:
			strName = game.GetText("ID_BIER_02");
			strBeschreibung = game.GetText("ID_BIER_02_DESC");
			break;
		case Game.BierSorte.Gut:
			strName = game.GetText("ID_BIER_03");
			strBeschreibung = game.GetText("ID_BIER_03_DESC");
			break;
		case Game.BierSorte.Premium:
			strName = game.GetText("ID_BIER_04");
			strBeschreibung = game.GetText("ID_BIER_04_DESC");
			break;
		}
		
		// The per-unit price table is indexed by the enum value of the sort.
		int sorteEinkauf = game.config.aufbauphaseEinkaufspreisBier [(int)sorteCurr];
		
		// HINWEIS: Rabatt hängt vom Wirt ab, nicht vom Verein
		
		if (game.vars.spielerWirt == 1)  {
			int wirtRabatt = Mathf.RoundToInt (sorteEinkauf * game.config.rabattBier / 100.0f);
			sorteEinkauf -= wirtRabatt;
			
			// A discount over 100 percent would make the price negative, so it is floored at zero.
			if (sorteEinkauf < 0) {
				sorteEinkauf = 0;
			}
		}

		// Preis pro Liter x Menge in Liter x Anzahl Tage

		int preisGesamt = menge * sorteEinkauf * game.config.wiesenphaseTage;

		strPreis = StringUtil.FormatCurrency (sorteEinkauf) + " " + game.GetText("ID_EURO");
		strGesamtpreis = StringUtil.FormatCurrency (preisGesamt) + " " + game.GetText("ID_EURO");
	}
	
	void ResetCarrousel ()
	{
		rotationTime = 0;
		// Four items give a step of 90 degrees.
		rotationStep = 360.0f / carrouselItems.Length;
		rotationAngle1 = (int)sorteCurr * rotationStep;
		rotationAngle2 = (int)sorteCurr * rotationStep;
		carrousel.rotation = Quaternion.AngleAxis (rotationAngle1, Vector3.up);
		
		for (int i = 0; i < carrouselItems.Length; i++) {
			// Item i sits at i steps around a circle, converted to radians; with a step of 90,
			// item 0 is at z = radius and item 1 at x = -radius, z = 0.
			float p = i * rotationStep * (Mathf.PI / 180.0f);
			
			// All three components are overwritten below, so reading position here only supplies
			// the Vector3.
			Vector3 pos = carrouselItems[i].position;
			pos.x = -Mathf.Sin(p) * carrouselRadius;
			pos.z = Mathf.Cos(p) * carrouselRadius;
			pos.y = 0;
			carrouselItems[i].localPosition = pos;
		}
		
		for (int i = 0; i < carrouselItems.Length; i++) {
			// Spins restart from zero each time the menu opens.
			itemRotation[i] = 0;
		}
		
		for (int i = 0; i < carrouselItems.Length; i++) {
			carrouselItems[i].localRotation = Quaternion.identity;
		}
	}
}
