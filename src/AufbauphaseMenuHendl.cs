/*
 * Lets the player pick a chicken grade on a rotating 3D carousel and a daily amount, previewing
 * unit and total price before committing. OnActivate copies the grade and amount from game.vars
 * into locals and resets the carousel; the buttons change only those locals, and Buy writes them
 * back while Back or Escape write the saved old values. A left or right press sets sorteNext and
 * enters Cycle, where OnUpdate turns the carousel toward it and only on arrival makes it sorteCurr
 * and refreshes the info texts. Items also spin about their own axis every frame. OnInit must run
 * first because it allocates itemRotation.
 */
using UnityEngine;

public class AufbauphaseMenuHendl : MonoBehaviour 
{
	public Game game;

	// ---------------------------------------------------
	// Properties
	// ---------------------------------------------------
	
	public Transform carrousel;
	public Transform [] carrouselItems;
	public float carrouselRadius;
	public float carrouselSpeed;
	public float carrouselItemSpeed;

	public Rect rectInfoBox;	
	public Rect rectButtonLeft;
	public Rect rectButtonRight;
	public Rect rectButtonBack;
	public Rect rectButtonBuy;

	public Rect rectBoxMenge;
	public Rect rectButtonMinus;
	public Rect rectButtonPlus;
	
	// ---------------------------------------------------
	// State
	// ---------------------------------------------------
	
	private enum State
	{
		Tutorial,
		Select,
		Cycle,
		Closed
	}
	
	// ---------------------------------------------------
	// Locals
	// ---------------------------------------------------
	
	private State state;
	/// <summary>
	/// menge is the edited per-day amount; mengeOld and sorteOld keep the values read at activation
	/// so Back and Escape can restore them.
	/// </summary>
	private int menge;
	private int mengeOld;
	/// <summary>
	/// sorteCurr is the grade shown and priced; sorteNext is the carousel's target during Cycle and
	/// equals sorteCurr otherwise.
	/// </summary>
	private Game.HendlSorte sorteCurr;
	private Game.HendlSorte sorteNext;
	private Game.HendlSorte sorteOld;
	
	/// <summary>
	/// rotationStep is 360 divided by the item count, so with 4 items grades sit 90 degrees apart;
	/// rotationAngle1 and rotationAngle2 bound the current turn and rotationTime counts its
	/// seconds.
	/// </summary>
	private float rotationStep;
	private float rotationTime;
	private float rotationAngle1;
	private float rotationAngle2;
	
	private float [] itemRotation;
	
	private string strName;
	private string strPreis;
	private string strGesamtpreis;
	private string strBeschreibung;

	// ---------------------------------------------------
	// Styles
	// ---------------------------------------------------
	
	private GUIStyle styleBoxAnzeige;
	
	private GUIStyle styleButtonLeft;
	private GUIStyle styleButtonRight;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonBuy;
	private GUIStyle styleButtonMinus;
	private GUIStyle styleButtonPlus;
	
	private GUIStyle styleLabelHeader;
	private GUIStyle styleLabelBold;
	
	// ---------------------------------------------------
	// Interface
	// ---------------------------------------------------
	
	public bool IsClosed()
	{
		return (state == State.Closed);
	}

	// ---------------------------------------------------
	// Init
	// ---------------------------------------------------
	
	public void OnInit()
	{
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

		// ResetCarrousel writes into this array, so OnInit has to run before the first OnActivate.
		itemRotation = new float[carrouselItems.Length];
	}
	
	public void OnActivate()
	{
		menge = game.vars.aufbauphaseMengeHendl;
		mengeOld = game.vars.aufbauphaseMengeHendl;	
		
		sorteCurr = game.vars.hendlSorte;
		sorteNext = game.vars.hendlSorte;
		sorteOld = game.vars.hendlSorte;
		
		ResetCarrousel();
		
		UpdateInfoBox();
		
		if (game.vars.tutorialAufbauphaseHendlDone == true)
		{
			state = State.Select;
		}
		else
		{
			state = State.Tutorial;
		}
	}

	// ---------------------------------------------------
	// OnUpdate
	// ---------------------------------------------------
	
	public void OnUpdate()
	{
		switch (state)
		{
			// --------------------------
			// TUTORIAL
			// --------------------------
			case State.Tutorial:
				
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					game.vars.tutorialAufbauphaseHendlDone = true;
					state = State.Select;
				}

				break;
				
			// --------------------------
			// SELECT
			// --------------------------
			case State.Select:
				
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					game.vars.aufbauphaseMengeHendl = mengeOld;
					game.vars.hendlSorte = sorteOld;

					Game.SetGUIEnabled(true);
					state = State.Closed;
				}

				break;

			// --------------------------
			// CYCLE
			// --------------------------
			case State.Cycle:
				
				// A turn lasts 1/carrouselSpeed seconds: with speed 2, t reaches 1 after 0.5 s.
				// Clamp01 returns exactly 1 once the product passes 1, so the equality test below
				// holds. LerpAngle takes the shorter way round, so turning from 270 to 0 passes
				// 315, not 180.
				float t = Mathf.Clamp01(rotationTime * carrouselSpeed);		
				float angle = Mathf.LerpAngle(rotationAngle1, rotationAngle2, t);
				carrousel.rotation = Quaternion.AngleAxis(angle, Vector3.up);
				
				if (t == 1.0f)
				{
					sorteCurr = sorteNext;
					UpdateInfoBox();
					
					state = State.Select;
				}
				else
				{
					// Time is added after the test, so the first Cycle frame shows the start angle
					// with t at 0.
					rotationTime += Time.deltaTime;
				}
				
				// Escape mid-turn also closes and restores the saved values, leaving the carousel
				// where it stopped.
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					game.vars.aufbauphaseMengeHendl = mengeOld;
					game.vars.hendlSorte = sorteOld;
					
					Game.SetGUIEnabled(true);
					state = State.Closed;
				}

				break;
		}
		
		// cycle rotation items
		for (int i=0; i<carrouselItems.Length; i++)
		{
			// All items start at 0 and get the same increment, so they spin in step; the modulo
			// keeps the angle small, e.g. 350 plus 20 becomes 10.
			itemRotation[i] += carrouselItemSpeed * Time.deltaTime;
			itemRotation[i] %= 360.0f;
		}

		// set item rotation
		for (int i=0; i<carrouselItems.Length; i++)
		{
			carrouselItems[i].localRotation = Quaternion.AngleAxis(itemRotation[i], Vector3.up);
		}
	}

	// ---------------------------------------------------
	// OnDrawGUI
	// ---------------------------------------------------
	
	public void OnDrawGUI()
	{
		// GUI is switched off during the tutorial and while the carousel turns, and switched back
		// on just before the tutorial box.
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(false);
		}
		else if (state == State.Cycle)
		{
			Game.SetGUIEnabled(false);
		}
		else
		{
			Game.SetGUIEnabled(true);
		}

		GUI.Box(rectBoxMenge, StringUtil.FormatAmount(menge) + " " + game.GetText("ID_STUECK_PRO_TAG"), styleBoxAnzeige);

		if (GUI.Button(rectButtonMinus, string.Empty, styleButtonMinus))
		{
			game.PlaySfx(game.sfxButton);

			// The amount moves in steps of hendlStepSize clamped to 0 through maxHendlProTag; with
			// step 50 and maximum 1000, plus from 980 gives 1000. Each change reprices through
			// UpdateInfoBox.
			menge = Mathf.Max(0, menge-game.config.hendlStepSize);
			UpdateInfoBox();
		}

		if (GUI.Button(rectButtonPlus, string.Empty, styleButtonPlus))
		{
			game.PlaySfx(game.sfxButton);

			menge = Mathf.Min(game.config.maxHendlProTag, menge+game.config.hendlStepSize);
			UpdateInfoBox();
		}

		if (GUI.Button(rectButtonLeft, string.Empty, styleButtonLeft))
		{
			game.PlaySfx(game.sfxButton);

			// SelectPrev starts from sorteCurr, which Cycle updates only when the turn ends.
			SelectPrev();
			state = State.Cycle;
		}
		
		if (GUI.Button(rectButtonRight, string.Empty, styleButtonRight))
		{
			game.PlaySfx(game.sfxButton);

			SelectNext();
			state = State.Cycle;
		}
		
		if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack))
		{
			game.PlaySfx(game.sfxButton);

			// game.vars is not written before Buy, so this leaves it as it was at activation.
			game.vars.aufbauphaseMengeHendl = mengeOld;
			game.vars.hendlSorte = sorteOld;
			
			Game.SetGUIEnabled(true);
			state = State.Closed;
		}
		
		if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy))
		{
			game.PlaySfx(game.sfxBuy);

			// Commits the grade shown in the info box.
			game.vars.hendlSorte = sorteCurr;
			game.vars.aufbauphaseMengeHendl = menge;
			
			Game.SetGUIEnabled(true);
			state = State.Closed;
		}

		GUI.Box(rectInfoBox, string.Empty);
		
		GUI.BeginGroup(rectInfoBox);
		
		// Coordinates are relative to rectInfoBox because of BeginGroup; captions sit 190 wide at
		// x 20 and values start at x 210, leaving 20 on the right.
		GUI.Label(new Rect(20.0f, 10.0f, rectInfoBox.width-40, 60), strName, styleLabelHeader);
		GUI.Label(new Rect(20.0f, 70.0f, 190, 40), game.GetText("ID_PREIS_PRO_STUECK"));
		GUI.Label(new Rect(210, 70, rectInfoBox.width-230, 40), strPreis, styleLabelBold);

		GUI.Label(new Rect(20.0f, 110.0f, 190, 40), game.GetText("ID_GESAMTPREIS"));
		GUI.Label(new Rect(210, 110, rectInfoBox.width-230, 40), strGesamtpreis, styleLabelBold);
		
		GUI.Label(new Rect(20.0f, 160.0f, rectInfoBox.width-40, 90), strBeschreibung);

		GUI.EndGroup();

		// draw tutorial message box
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_HENDL"))
			{
				game.vars.tutorialAufbauphaseHendlDone = true;
				state = State.Select;
			}
		}
	}
	
	// ---------------------------------------------------
	// SelectPrev
	// ---------------------------------------------------
	
	private void SelectPrev()
	{
		// Grades wrap around: previous of Schlecht is Premium, and in SelectNext next of Premium
		// is Schlecht. Angles are the enum's integer value times rotationStep.
		switch(sorteCurr)
		{
			case Game.HendlSorte.Schlecht:	sorteNext = Game.HendlSorte.Premium;	break;
			case Game.HendlSorte.Mittel:	sorteNext = Game.HendlSorte.Schlecht;	break;
			case Game.HendlSorte.Gut:		sorteNext = Game.HendlSorte.Mittel;		break;
			case Game.HendlSorte.Premium:	sorteNext = Game.HendlSorte.Gut;		break;
		}
		
		rotationTime = 0.0f;
		rotationAngle1 = (int)sorteCurr * rotationStep;
		rotationAngle2 = (int)sorteNext * rotationStep;
	}

	// ---------------------------------------------------
	// SelectNext
	// ---------------------------------------------------
	
	private void SelectNext()
	{
		switch(sorteCurr)
		{
			case Game.HendlSorte.Schlecht:	sorteNext = Game.HendlSorte.Mittel;		break;
			case Game.HendlSorte.Mittel:	sorteNext = Game.HendlSorte.Gut;		break;
			case Game.HendlSorte.Gut:		sorteNext = Game.HendlSorte.Premium;	break;
			case Game.HendlSorte.Premium:	sorteNext = Game.HendlSorte.Schlecht;	break;
		}

		rotationTime = 0.0f;
		rotationAngle1 = (int)sorteCurr * rotationStep;
		rotationAngle2 = (int)sorteNext * rotationStep;
	}

	// ---------------------------------------------------
	// UpdateInfoBox
	// ---------------------------------------------------
	
	private void UpdateInfoBox()
	{
		switch(sorteCurr)
		{
			case Game.HendlSorte.Schlecht:	
				strName = game.GetText("ID_HENDL_01");
				strBeschreibung = game.GetText("ID_HENDL_01_DESC");
				break;
				
			case Game.HendlSorte.Mittel:	
				strName = game.GetText("ID_HENDL_02");
				strBeschreibung = game.GetText("ID_HENDL_02_DESC");
				break;

			case Game.HendlSorte.Gut:		
				strName = game.GetText("ID_HENDL_03");
				strBeschreibung = game.GetText("ID_HENDL_03_DESC");
				break;

			case Game.HendlSorte.Premium:	
				strName = game.GetText("ID_HENDL_04");
				strBeschreibung = game.GetText("ID_HENDL_04_DESC");
				break;
		}
		
		// The price table is indexed by the grade's integer value. When spielerWirt is 0, a
		// rounded rabattHendl percent is taken off: 250 with 10 percent loses 25, giving 225, and
		// the result never drops below 0.
		int preis = game.config.aufbauphaseEinkaufspreisHendl[(int)sorteCurr];
		int gpreis;
		
		if (game.vars.spielerWirt == 0)
		{
			int rabatt = Mathf.RoundToInt(preis * game.config.rabattHendl / 100.0f);
			preis = preis - rabatt;
			
			if (preis < 0)
				preis = 0;
		}
		
		// The total spans the whole phase: 100 per day at 225 over 16 days gives 360000 before
		// formatting.
		gpreis = menge * preis * game.config.wiesenphaseTage;
		
		strPreis = StringUtil.FormatCurrency(preis) + " " + game.GetText("ID_EURO");
		strGesamtpreis = StringUtil.FormatCurrency(gpreis) + " " + game.GetText("ID_EURO");
	}

	// ---------------------------------------------------
	// ResetCarrousel
	// ---------------------------------------------------
	
	private void ResetCarrousel()
	{
		rotationTime = 0.0f;
		// Must come before the angle lines, which use the new step; the carousel is then set
		// straight to the current grade without animation.
		rotationStep = 360.0f / carrouselItems.Length;
		rotationAngle1 = (int)sorteCurr * rotationStep;
		rotationAngle2 = (int)sorteCurr * rotationStep;
		carrousel.rotation = Quaternion.AngleAxis(rotationAngle1, Vector3.up);

		for (int i=0; i<carrouselItems.Length; i++)
		{
			// Item i sits at i times rotationStep on a circle of carrouselRadius in the x-z plane:
			// with 4 items and radius 2, item 0 is at (0, 0, 2) and item 1 at (-2, 0, 0). The
			// position read first is fully overwritten.
			float rot = i * rotationStep * Mathf.PI / 180.0f;
			Vector3 p = carrouselItems[i].position;
			p.x = -Mathf.Sin(rot) * carrouselRadius;
			p.z = Mathf.Cos(rot) * carrouselRadius;
			p.y = 0.0f;
			
			carrouselItems[i].localPosition = p;
		}

		for (int i=0; i<carrouselItems.Length; i++)
		{
			// Resets the spin so every item faces the same way at each activation.
			itemRotation[i] = 0.0f;
		}
		
		for (int i=0; i<carrouselItems.Length; i++)
		{
			carrouselItems[i].localRotation = Quaternion.identity;
		}
	}

}
