/*
 * Runs a hiring menu for kitchen staff. The player turns a 3D carousel to pick one of three staff
 * types and sets a head count, while an info box shows the type's name, description, daily wage
 * and total wage. OnInit allocates the per-item spin array and caches GUI styles, so it must run
 * before OnActivate. OnActivate loads the current choice from game.vars, keeps copies for
 * cancelling and poses the carousel. OnUpdate runs the state machine and spins the items, while
 * OnDrawGUI draws the controls and changes state. Buy writes the edited values back, Back or
 * Escape writes the saved originals, and either one reaches Closed, which IsClosed reports.
 */
using UnityEngine;

public class AufbauphaseMenuKueche : MonoBehaviour
{
    public Game				game;

    public Transform		carrouselTyp;
    public Transform[]		carrouselTypItems;
    public float			carrouselTypRadius;
    public float			carrouselTypSpeed;
    public float			carrouselTypItemSpeed;
    
    public Rect				rectInfoBox;
	public Rect				rectButtonLeft;
	public Rect				rectButtonRight;						
	public Rect				rectButtonBack;
	public Rect				rectButtonBuy;
	public Rect				rectBoxAnzahl;
	public Rect				rectButtonMinus;							
	public Rect				rectButtonPlus;
		
	private enum State {
		Tutorial,
		SelectTyp,
		CycleTyp,
        Closed
	}
	
	private State			state;
	/// <summary>
	/// Working head count that the plus and minus buttons change; anzahlOld keeps the value read in
	/// OnActivate so Back and Escape can write it back.
	/// </summary>
	private int				anzahl;
	private int				anzahlOld;
	
	/// <summary>
	/// typCurr is the type the info box shows and Buy commits; typNext is the target of a running
	/// carousel turn and becomes typCurr only when the turn ends.
	/// </summary>
	private Game.PersonalTyp	typCurr;
	private Game.PersonalTyp	typNext;
	private Game.PersonalTyp	typOld;
	/// <summary>
	/// Degrees between neighbouring items, 360 divided by the item count; typRotationTime counts
	/// seconds into the current turn, which runs from typRotationAngle1 to typRotationAngle2.
	/// </summary>
	private float			typRotationStep;
	private float			typRotationTime;
	private float			typRotationAngle1;
	private float			typRotationAngle2;
	/// <summary>
	/// Each item's own spin angle in degrees, kept apart from the carousel's turn.
	/// </summary>
	private float[]			typRotationAngleItems;
	
	private string			strName;
	private string			strEinzelgehalt;
	private string			strGesamtgehalt;
	private string			strBeschreibung;

	private GUIStyle styleBoxAnzeige;
	private GUIStyle styleButtonLeft;
	private GUIStyle styleButtonRight;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonBuy;
	private GUIStyle styleButtonMinus;
	private GUIStyle styleButtonPlus;
	private GUIStyle styleLabelHeader;
	private GUIStyle styleLabelBold;
	
	public bool IsClosed()
    {
        return state == State.Closed;
    }
	
	public void OnInit()
	{        
        // Sized to the item array here, so the carousel methods fail if OnInit has not run first.
        typRotationAngleItems = new float[carrouselTypItems.Length];

		styleBoxAnzeige = game.guiSkin.FindStyle("box_frame");
		styleButtonLeft = game.guiSkin.FindStyle("button_left_large");
		styleButtonRight = game.guiSkin.FindStyle("button_right_large");
		styleButtonBack = game.guiSkin.FindStyle("button_back");
		styleButtonBuy = game.guiSkin.FindStyle("button_buy");
		styleButtonMinus = game.guiSkin.FindStyle("button_minus");
		styleButtonPlus = game.guiSkin.FindStyle("button_plus");
		// The label style is copied, so setting alignment and font here leaves the skin's shared
		// label style unchanged.
		styleLabelHeader = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelHeader.alignment = TextAnchor.MiddleCenter;
		styleLabelHeader.font = game.fontLargeNormal;
		styleLabelBold = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelBold.font = game.fontMediumBold;
	}
	
	public void OnActivate()
	{
		state = State.SelectTyp;
		anzahl = game.vars.anzahlKueche;
		anzahlOld = game.vars.anzahlKueche;
		typCurr = game.vars.kuecheTyp;
		typNext = game.vars.kuecheTyp;
		typOld = game.vars.kuecheTyp;

		// The carousel pose and the info box both read typCurr and anzahl, so those must be set
		// before these calls.
		ResetCarrouselTyp();		
		UpdateInfoBoxTyp();
		
		carrouselTyp.gameObject.SetActiveRecursively(true);
	
		// This replaces the state set at the top: the tutorial shows until its flag in game.vars
		// is set.
		if (game.vars.tutorialAufbauphaseKuecheDone) {
			state = State.SelectTyp;
		} else {
			state = State.Tutorial;
		}
	}
	
	public void OnUpdate()
	{
		switch (state) {
			case State.Tutorial:
				
				// Escape dismisses the tutorial for good by setting the same flag as its message
				// box.
				if (Input.GetKeyDown(KeyCode.Escape)) {
					game.vars.tutorialAufbauphaseKuecheDone = true;
					state = State.SelectTyp;					
				} 
				
				break;				

			case State.SelectTyp:
				
				if (Input.GetKeyDown(KeyCode.Escape)) {
					game.vars.anzahlKueche = anzahlOld;
					game.vars.kuecheTyp = typOld;
					Game.SetGUIEnabled(true);
					state = State.Closed;
				} 
				
				break;
			
			case State.CycleTyp:
				
				// Progress goes from 0 to 1 over 1/carrouselTypSpeed seconds, so a speed of 2
				// gives a half-second turn. Clamp01 makes the last frame land on exactly 1, so the
				// equality test below can pass. LerpAngle takes the shorter way round, so with
				// three items a turn from 240 to 0 degrees moves forward 120 degrees instead of
				// back 240.
				float rotation = Mathf.Clamp01(typRotationTime * carrouselTypSpeed);				
				float angle = Mathf.LerpAngle(typRotationAngle1, typRotationAngle2, rotation);
				
				carrouselTyp.rotation = Quaternion.AngleAxis(angle, Vector3.up);
				
				// The info box keeps the old type's text until the turn finishes.
				if (rotation == 1.0f) {					
					state = State.SelectTyp;
					typCurr = typNext;
					UpdateInfoBoxTyp();	
				} else {
					typRotationTime += Time.deltaTime;
				}
				
				// Escape cancels even in the middle of a turn.
				if (Input.GetKeyDown(KeyCode.Escape)) {
					game.vars.anzahlKueche = anzahlOld;
					game.vars.kuecheTyp = typOld;
					Game.SetGUIEnabled(true);
					state = State.Closed;
				} 
				
				break;
		}
		
		// Item spin runs in every state, including Tutorial.
		UpdateCarrouselTyp();
	}
	
	public void OnDrawGUI()
	{
		// Game.SetGUIEnabled is off during the tutorial and during a turn and on otherwise, before
		// any control is drawn.
		if (state == State.Tutorial) {
			Game.SetGUIEnabled(false);
		} else if (state == State.CycleTyp) {
			Game.SetGUIEnabled(false);
		} else {
			Game.SetGUIEnabled(true);
		}
		
		// anzahl
		
		GUI.Box(rectBoxAnzahl, anzahl.ToString() + " " + game.GetText("ID_MITARBEITER"), styleBoxAnzeige);
		
		// Each change of count rebuilds the wage strings, because the total depends on anzahl.
		if (GUI.Button(rectButtonMinus, string.Empty, styleButtonMinus)) {
			game.PlaySfx(game.sfxButton);
			anzahl = Mathf.Max(0, anzahl - 1);
			UpdateInfoBoxTyp();
		}
        if (GUI.Button(rectButtonPlus, string.Empty, styleButtonPlus))
        {
            game.PlaySfx(game.sfxButton);
			// The count is capped at the config maximum here and floored at zero by the minus
			// button.
			anzahl = Mathf.Min(game.config.maxMitarbeiterKueche, anzahl + 1);
			UpdateInfoBoxTyp();
		}
		
		// rest
		
		if (GUI.Button(rectButtonLeft, string.Empty, styleButtonLeft)) {
			// Only sets up the turn; OnUpdate animates it once state is CycleTyp.
			SelectPrevTyp();
			game.PlaySfx(game.sfxButton);
			state = State.CycleTyp;
		}
		
		if (GUI.Button(rectButtonRight, string.Empty, styleButtonRight)) {
			SelectNextTyp();
			game.PlaySfx(game.sfxButton);
			state = State.CycleTyp;
		}
		
		// Cancel: the values read in OnActivate go back into game.vars.
		if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack)) {
            Game.SetGUIEnabled(true);
			game.PlaySfx(game.sfxButton);			
			game.vars.anzahlKueche = anzahlOld;
			game.vars.kuecheTyp = typOld;
			state = State.Closed;			
		}
		
		// Commits typCurr, the type the last finished turn landed on.
		if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy)) {
			game.PlaySfx(game.sfxBuy);			
			game.vars.anzahlKueche = anzahl;
			game.vars.kuecheTyp = typCurr;
            Game.SetGUIEnabled(true);
            state = State.Closed;			
		}
		
		GUI.Box(rectInfoBox, string.Empty);
		// Inside the group, label rectangles are relative to the top-left corner of rectInfoBox.
		GUI.BeginGroup(rectInfoBox);
		GUI.Label(new Rect(20, 10, rectInfoBox.width - 40, 60), strName, styleLabelHeader);
		GUI.Label(new Rect(20, 70, 130, 40), game.GetText("ID_GEHALT"));
		GUI.Label(new Rect(150, 70, rectInfoBox.width - 170, 40), strEinzelgehalt, styleLabelBold);
		GUI.Label(new Rect(20, 110, 130, 40), game.GetText("ID_GESAMT"));
		GUI.Label(new Rect(150, 110, rectInfoBox.width - 170, 40), strGesamtgehalt, styleLabelBold);
		GUI.Label(new Rect(20, 160, rectInfoBox.width - 40, 90), strBeschreibung);
		GUI.EndGroup();
		
		// The GUI is switched on again just before the tutorial box is drawn on top of the
		// controls above.
		if (state == State.Tutorial) {
			Game.SetGUIEnabled(true);
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_KUECHE")) {
				game.vars.tutorialAufbauphaseKuecheDone = true;				
				state = State.SelectTyp;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the four info box strings from typCurr and anzahl, so it must be called after
	/// either one changes.
	/// </summary>
	private void UpdateInfoBoxTyp()
	{
		switch (typCurr) {
			
			case Game.PersonalTyp.Schlecht :
				strName = game.GetText("ID_KUECHE_01");
				strBeschreibung = game.GetText("ID_KUECHE_01_DESC");
				break;
				
			case Game.PersonalTyp.Mittel :
				strName = game.GetText("ID_KUECHE_02");
				strBeschreibung = game.GetText("ID_KUECHE_02_DESC");
				break;
				
			case Game.PersonalTyp.Gut :
				strName = game.GetText("ID_KUECHE_03");
				strBeschreibung = game.GetText("ID_KUECHE_03_DESC");
				break;
		}
		
		// (int)typCurr indexes the wage table, so the table needs an entry for each type value.
		// The total is daily wage times head count times days; for example, 50 × 3 × 10 = 1500.
		int gehaltEinzeln = game.config.aufbauphaseGehaltKueche[(int)typCurr];
		int gehaltGesamt = gehaltEinzeln * anzahl * game.config.wiesenphaseTage;
		
		strEinzelgehalt = StringUtil.FormatCurrency(gehaltEinzeln) + " " + game.GetText("ID_EURO") + " " + game.GetText("ID_PRO_TAG");	
		strGesamtgehalt = StringUtil.FormatCurrency(gehaltGesamt) + " " + game.GetText("ID_EURO");
	}

	// carrousel

	private void ResetCarrouselTyp()
	{
		// Leaves the carousel at rest facing typCurr, with both turn angles equal so that no turn
		// is pending.
		typRotationTime = 0.0f;
		typRotationStep = 360.0f / carrouselTypItems.Length;
		typRotationAngle1 = (int)typCurr * typRotationStep;
		typRotationAngle2 = (int)typCurr * typRotationStep;	
		
		carrouselTyp.rotation = Quaternion.AngleAxis(typRotationAngle1, Vector3.up);
		
		// Items are spaced evenly on a circle of carrouselTypRadius in the carousel's local XZ
		// plane, item i at i × step degrees. With three items, item 0 sits at (0, 0, r) and item 1
		// at (-0.87r, 0, -0.5r).
		for (int i = 0; i < carrouselTypItems.Length; ++i) {
			float angle = i * typRotationStep * Mathf.Deg2Rad;
			
			Vector3 pos = carrouselTypItems[i].position;
			pos.x = -Mathf.Sin(angle) * carrouselTypRadius;
			pos.z = Mathf.Cos(angle) * carrouselTypRadius;
			pos.y = 0;
			
			carrouselTypItems[i].localPosition = pos;
		}
		
		// Every item's spin restarts at 180 degrees.
		for (int i = 0; i < carrouselTypItems.Length; ++i) {
			typRotationAngleItems[i] = 180.0f;
		}

		for (int i = 0; i < carrouselTypItems.Length; ++i) {		
			carrouselTypItems[i].localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Adds carrouselTypItemSpeed degrees per second to each spin angle, and the modulo keeps it
	/// below 360. The spin is set as a world rotation, so it does not inherit the carousel's own
	/// turn.
	/// </summary>
	private void UpdateCarrouselTyp()
	{
		for (int i = 0; i < carrouselTypItems.Length; ++i) {		
			typRotationAngleItems[i] += carrouselTypItemSpeed * Time.deltaTime;
			typRotationAngleItems[i] %= 360.0f;
		}
		
		for (int i = 0; i < carrouselTypItems.Length; ++i) {			
			carrouselTypItems[i].rotation = Quaternion.AngleAxis(typRotationAngleItems[i], Vector3.up);
		}
	}
	
	/// <summary>
	/// Moves typNext one type back, wrapping from Schlecht to Gut, then aims the turn from
	/// typCurr's angle to typNext's.
	/// </summary>
	private void SelectPrevTyp()
	{
		switch (typCurr) {
			case Game.PersonalTyp.Schlecht: typNext = Game.PersonalTyp.Gut; break;
			case Game.PersonalTyp.Mittel: typNext = Game.PersonalTyp.Schlecht; break;
			case Game.PersonalTyp.Gut: typNext = Game.PersonalTyp.Mittel; break;
		}

		typRotationTime = 0.0f;
		typRotationAngle1 = (int)typCurr * typRotationStep;
		typRotationAngle2 = (int)typNext * typRotationStep;		
	}
	
	/// <summary>
	/// Same as SelectPrevTyp in the forward direction, wrapping from Gut to Schlecht.
	/// </summary>
	private void SelectNextTyp()
	{
		switch (typCurr) {
			case Game.PersonalTyp.Schlecht: typNext = Game.PersonalTyp.Mittel; break;
			case Game.PersonalTyp.Mittel: typNext = Game.PersonalTyp.Gut; break;
			case Game.PersonalTyp.Gut: typNext = Game.PersonalTyp.Schlecht; break;
		}

		typRotationTime = 0.0f;
		typRotationAngle1 = (int)typCurr * typRotationStep;
		typRotationAngle2 = (int)typNext * typRotationStep;		
	}
}
