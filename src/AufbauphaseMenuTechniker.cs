/*
 * Lets the player edit a staff count and a Game.PersonalTyp grade for game.vars.anzahlTechniker
 * and game.vars.technikerTyp, with a carousel of items that turns to face the selected grade and
 * an info box that prices it. OnInit must run once before anything else; OnActivate then copies
 * the stored values into local fields and resets the carousel. After that, OnUpdate and OnDrawGUI
 * run per frame and per GUI pass and share the state field, until IsClosed returns true. Arrow
 * presses in OnDrawGUI only arm a turn, which OnUpdate animates and completes. Buy stores the
 * local values, while Back and Escape restore those read at activation.
 */
using UnityEngine;

public class AufbauphaseMenuTechniker : MonoBehaviour
{
	public Game		game;
	
	public Transform	carrouselTyp;
	public Transform[]	carrouselTypItems;
	public float		carrouselTypRadius;
	public float		carrouselTypSpeed;
	public float		carrouselTypItemSpeed;

	public Rect			rectInfoBox;
	public Rect			rectButtonLeft;
	public Rect			rectButtonRight;
	public Rect			rectButtonBack;
	public Rect			rectButtonBuy;
	public Rect			rectBoxAnzahl;
	public Rect			rectButtonMinus;
	public Rect			rectButtonPlus;
	
	/// <summary>
	/// Set in both OnUpdate and OnDrawGUI; IsClosed checks only for Closed.
	/// </summary>
	private State		state;
	
	/// <summary>
	/// anzahl is edited by the plus and minus buttons; anzahlOld is the value read in OnActivate
	/// and written back on cancel.
	/// </summary>
	private int			anzahl;
	private int			anzahlOld;

	/// <summary>
	/// typNext holds the target of an ongoing turn and is copied to typCurr when the turn ends;
	/// typOld is the activation value used on cancel.
	/// </summary>
	private Game.PersonalTyp typCurr;
	private Game.PersonalTyp typNext;
	private Game.PersonalTyp typOld;
	
	/// <summary>
	/// Heading math for turns: Step is degrees per item, Time is seconds into the current turn, and
	/// Angle1 and Angle2 are its endpoints.
	/// </summary>
	private float		typRotationStep;
	private float		typRotationTime;
	private float		typRotationAngle1;
	private float		typRotationAngle2;
	
	/// <summary>
	/// One spin angle per carousel item, advanced every frame by UpdateCarrouselTyp.
	/// </summary>
	private float[]		typRotationAngleItems;

	private string		strName;
	private string		strEinzelgehalt;
	private string		strGesamtgehalt;
	private string		strBeschreibung;
	
	private GUIStyle	styleBoxAnzeige;
	private GUIStyle	styleButtonLeft;
	private GUIStyle	styleButtonRight;
	private GUIStyle	styleButtonBack;
	private GUIStyle	styleButtonBuy;
	private GUIStyle	styleButtonMinus;
	private GUIStyle	styleButtonPlus;
	private GUIStyle	styleLabelHeader;
	private GUIStyle	styleLabelBold;
	
    public bool IsClosed()
    {
    	return (state == State.Closed);
    }

    public void OnInit()
    {
    	// OnActivate and OnUpdate index this array for every item, so OnInit must run first.
    	typRotationAngleItems = new float[carrouselTypItems.Length];

		styleBoxAnzeige    = game.guiSkin.FindStyle("box_frame");
		styleButtonLeft    = game.guiSkin.FindStyle("button_left_large");
		styleButtonRight   = game.guiSkin.FindStyle("button_right_large");
		styleButtonBack    = game.guiSkin.FindStyle("button_back");
		styleButtonBuy     = game.guiSkin.FindStyle("button_buy");
		styleButtonMinus   = game.guiSkin.FindStyle("button_minus");
		styleButtonPlus    = game.guiSkin.FindStyle("button_plus");
	    
		// Works on a copy of the skin's label style, so centring and font changes do not leak into
		// other labels.
		styleLabelHeader = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelHeader.alignment = TextAnchor.MiddleCenter;
		styleLabelHeader.font = game.fontLargeNormal;

		styleLabelBold = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelBold.font = game.fontMediumBold;
    }

    public void OnActivate()
    {
    	state    = State.SelectTyp;
    	anzahl   = game.vars.anzahlTechniker;
    	anzahlOld = game.vars.anzahlTechniker;
    	typCurr  = game.vars.technikerTyp;
    	typNext  = game.vars.technikerTyp;
    	typOld   = game.vars.technikerTyp;
    	
    	ResetCarrouselTyp();
    	UpdateInfoBoxTyp();
    	
    	carrouselTyp.gameObject.SetActiveRecursively(true);
    	
    	// The tutorial is shown until its flag is set, either by Escape in OnUpdate or by
    	// confirming the box in OnDrawGUI.
    	if (game.vars.tutorialAufbauphaseTechnikerDone)
    	{
	    	state = State.SelectTyp;
    	}
    	else
    	{
	    	state = State.Tutorial;
    	}
	}

    public void OnUpdate()
    {
    	switch (state)
    	{
		case State.Tutorial:
			// Escape skips the tutorial and marks it done, just as confirming the box does.
			if (Input.GetKeyDown(KeyCode.Escape))
	    	{
		    	game.vars.tutorialAufbauphaseTechnikerDone = true;
				state = State.SelectTyp;
	    	}
			break;
    	
    		case State.SelectTyp:
				// Ausgabe-Dialog
				if (Input.GetKeyDown(KeyCode.Escape))
		    	{
			    	game.vars.anzahlTechniker = anzahlOld;
			    	game.vars.technikerTyp    = typOld;
					Game.SetGUIEnabled(true);
			    	state = State.Closed;
		    	}
    			break;
					
    		case State.CycleTyp:
    			// With carrouselTypSpeed 4, t reaches 1 after 0.25 s. Clamp01 yields exactly 1, so
    			// the equality test below does end the turn.
    			float t = Mathf.Clamp01(typRotationTime * carrouselTypSpeed);
    			float angle = Mathf.LerpAngle(typRotationAngle1, typRotationAngle2, t);
	        	carrouselTyp.rotation = Quaternion.AngleAxis(angle, Vector3.up);
				// typCurr changes only here, after the carousel has arrived, and the info text is
				// rebuilt to match.
				if (t == 1.0f)
				{
					state = State.SelectTyp;
					typCurr = typNext;
					UpdateInfoBoxTyp();
				}
				else
				{
	    			typRotationTime += Time.deltaTime;
				}
		    	// Back
		    	if (Input.GetKeyDown(KeyCode.Escape))
		    	{
			    	game.vars.anzahlTechniker = anzahlOld;
			    	game.vars.technikerTyp    = typOld;
					Game.SetGUIEnabled(true);
			    	state = State.Closed;
		    	}
    			break;
    	}

	    // Called regardless of state, so the item spin continues in every state.
	    UpdateCarrouselTyp();
	}
	
    public void OnDrawGUI()
    {
    	// The menu is drawn disabled in Tutorial and CycleTyp and enabled otherwise.
    	if (state == State.Tutorial)
    	{
	    	Game.SetGUIEnabled(false);
    	}
    	else if (state == State.CycleTyp)
    	{
	    	Game.SetGUIEnabled(false);
    	}
    	else
    	{
	    	Game.SetGUIEnabled(true);
    	}
    	
    	GUI.Box(rectBoxAnzahl, anzahl.ToString() + " " + game.GetText("ID_MITARBEITER"), styleBoxAnzeige);

		// Minus-Button
		if (GUI.Button(rectButtonMinus, string.Empty, styleButtonMinus))
		{
			game.PlaySfx(game.sfxButton);
			// Clamped at zero; at zero the total wage shown is zero.
			anzahl = Mathf.Max(0, anzahl - 1);
			UpdateInfoBoxTyp();
		}

		// Plus-Button
		if (GUI.Button(rectButtonPlus, string.Empty, styleButtonPlus))
		{
			game.PlaySfx(game.sfxButton);
			// Limited by game.config.maxMitarbeiterTechniker, and the info box is refreshed
			// because the total depends on the count.
			anzahl = Mathf.Min(game.config.maxMitarbeiterTechniker, anzahl + 1);
			UpdateInfoBoxTyp();
		}

		// Links-Button
		if (GUI.Button(rectButtonLeft, string.Empty, styleButtonLeft))
		{
			SelectPrevTyp();
			game.PlaySfx(game.sfxButton);
			state = State.CycleTyp;
		}

		// Rechts-Button
		if (GUI.Button(rectButtonRight, string.Empty, styleButtonRight))
		{
			SelectNextTyp();
			game.PlaySfx(game.sfxButton);
			state = State.CycleTyp;
		}

		// Zurück-Button
		if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack))
		{
			Game.SetGUIEnabled(true);
			game.PlaySfx(game.sfxButton);
	    	// Back restores the activation values, discarding the edited count and grade.
	    	game.vars.anzahlTechniker = anzahlOld;
	    	game.vars.technikerTyp    = typOld;
	    	state = State.Closed;
		}
	
		// Kaufen-Button
		if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy))
		{
			game.PlaySfx(game.sfxBuy);
	    	// Stores typCurr, so a grade that is still being turned to is not the one bought.
	    	game.vars.anzahlTechniker = anzahl;
	    	game.vars.technikerTyp    = typCurr;
			Game.SetGUIEnabled(true);
	    	state = State.Closed;
		}
		
		GUI.Box(rectInfoBox, string.Empty);
		// Inside the group, the label rects are relative to rectInfoBox's top-left corner.
		GUI.BeginGroup(rectInfoBox);
		GUI.Label(new Rect(20, 10, rectInfoBox.width - 40, 60), strName, styleLabelHeader);
		GUI.Label(new Rect(20, 70, 130, 40), game.GetText("ID_GEHALT"));
		GUI.Label(new Rect(150, 70, rectInfoBox.width - 170, 40), strEinzelgehalt, styleLabelBold);
		GUI.Label(new Rect(20, 110, 130, 40), game.GetText("ID_GESAMT"));
		GUI.Label(new Rect(150, 110, rectInfoBox.width - 170, 40), strGesamtgehalt, styleLabelBold);

		GUI.Label(new Rect(20, 160, rectInfoBox.width - 40, 90), strBeschreibung);
		GUI.EndGroup();
		
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(true);
    		// Returns true once the box is confirmed, which marks the tutorial done and enables
    		// selection.
    		if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_TECHNIKER"))
    		{
	    		game.vars.tutorialAufbauphaseTechnikerDone = true;
				state = State.SelectTyp;
    		}
		}
    }

	private void UpdateInfoBoxTyp()
	{
		switch (typCurr)
		{
    	case Game.PersonalTyp.Schlecht:
			strName = game.GetText("ID_TECHNIKER_01");
			strBeschreibung = game.GetText("ID_TECHNIKER_01_DESC");
			break;
			
    	case Game.PersonalTyp.Mittel:
			strName = game.GetText("ID_TECHNIKER_02");
			strBeschreibung = game.GetText("ID_TECHNIKER_02_DESC");
			break;
			
    	case Game.PersonalTyp.Gut:
			strName = game.GetText("ID_TECHNIKER_03");
			strBeschreibung = game.GetText("ID_TECHNIKER_03_DESC");
			break;
		}
		
		// Looked up by the grade's integer value, so the config array needs an entry for each
		// grade.
		int gehaltEinzel = game.config.aufbauphaseGehaltTechniker[(int)typCurr];
		// For example, 80 per day × 2 staff × 7 days = 1120.
		int gehaltGesamt = gehaltEinzel * anzahl * game.config.wiesenphaseTage;
		
		strEinzelgehalt = StringUtil.FormatCurrency(gehaltEinzel) + " " + game.GetText("ID_EURO") + " " + game.GetText("ID_PRO_TAG");
		strGesamtgehalt = StringUtil.FormatCurrency(gehaltGesamt) + " " + game.GetText("ID_EURO");
	}

    private void ResetCarrouselTyp()
    {
    	typRotationTime   = 0;
    	// Spaces items evenly; three items give 120 degrees each.
    	typRotationStep   = (360.0f / carrouselTypItems.Length);
    	typRotationAngle1 = ((int)typCurr * typRotationStep);
    	typRotationAngle2 = ((int)typCurr * typRotationStep);
	    
	    // Faces the current grade at once, with no animation.
	    carrouselTyp.rotation = Quaternion.AngleAxis(typRotationAngle1, Vector3.up);
	    
	    for (int i = 0; i < carrouselTypItems.Length; ++i)
	    {
		    float angle			= i * typRotationStep * Mathf.Deg2Rad;	    	
		    Vector3 post		= carrouselTypItems[i].position;
		    // Places item i at i × step degrees on a circle of carrouselTypRadius around the
		    // carousel's origin.
		    post.x				= -Mathf.Sin(angle) * carrouselTypRadius;
		    post.z				=  Mathf.Cos(angle) * carrouselTypRadius;
		    post.y				= 0;
			carrouselTypItems[i].localPosition = post;
	    }
	    
	    for (int i = 0; i < carrouselTypItems.Length; ++i)
	    {
	    	// Every spin restarts at 180 degrees on each activation.
	    	typRotationAngleItems[i] = 180;
	    }
	    
	    for (int i = 0; i < carrouselTypItems.Length; ++i)
	    {
		    carrouselTypItems[i].localRotation = Quaternion.identity;
	    }
	}

	private void UpdateCarrouselTyp()
	{
	    for (int i = 0; i < carrouselTypItems.Length; ++i)
	    {
			typRotationAngleItems[i] += carrouselTypItemSpeed * Time.deltaTime;
			typRotationAngleItems[i] = typRotationAngleItems[i] % 360;
		}
	    for (int i = 0; i < carrouselTypItems.Length; ++i)
	    {
			// Sets world rotation, so an item's spin does not depend on the carousel's own
			// heading.
			carrouselTypItems[i].rotation = Quaternion.AngleAxis(typRotationAngleItems[i], Vector3.up);
		}
	}

	
	private void SelectPrevTyp()
	{
		switch (typCurr)
		{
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
		
		// Arms a turn from the current grade's heading to the target's and restarts its timer.
		typRotationTime   = 0;
    	typRotationAngle1 = ((int)typCurr * typRotationStep);
    	typRotationAngle2 = ((int)typNext * typRotationStep);
	}
	
	private void SelectNextTyp()
	{
		switch (typCurr)
		{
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
		
		// Same set-up as SelectPrevTyp, but typNext is the next grade in forward order.
		typRotationTime   = 0;
    	typRotationAngle1 = ((int)typCurr * typRotationStep);
    	typRotationAngle2 = ((int)typNext * typRotationStep);
	}

	private enum State
	{
		Tutorial,
		SelectTyp,
		CycleTyp,
		Closed,
	}
}
