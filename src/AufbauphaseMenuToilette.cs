/*
 * Runs a menu where the player picks a toilet type on a rotating 3D carousel and sets a quantity,
 * then either writes both into game.vars or restores the values read on activation. OnInit caches
 * GUI styles and allocates per-item state, and OnActivate reads the current choice and lays out
 * the carousel. OnUpdate and DoGUI then share a small state machine: an arrow button picks the
 * next type and enters Cycle, OnUpdate animates the carousel to it, and only then is typCurr
 * advanced. IsClosed reports when Back, Buy or Escape has ended the menu.
 */
using UnityEngine;

public class AufbauphaseMenuToilette : MonoBehaviour
{
	public Game game;
	public Transform carrousel;
	public Transform[] carrouselItems;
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

	private enum State
	{
		Tutorial,
		Select,
		Cycle,
		Closed
	}

	private State state;
	private int anzahl;
	private int anzahlOld;
	private Game.ToiletteTyp typCurr;
	private Game.ToiletteTyp typNext;
	private Game.ToiletteTyp typOld;

	private float rotationStep;
	private float rotationTime;
	private float rotationAngle1;
	private float rotationAngle2;

	/// <summary>
	/// Per-item spin angle in degrees, kept in [0, 360) and indexed like carrouselItems.
	/// </summary>
	private float[] itemRotation;

	private string strName;
	private string strMiete;
	private string strBeschreibung;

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
		// OnInit must run before OnActivate, because ResetCarrousel and OnUpdate index this array.
		itemRotation = new float[carrouselItems.Length];
		styleBoxAnzeige = game.guiSkin.FindStyle("box_frame");
		styleButtonLeft = game.guiSkin.FindStyle("button_left_large");
		styleButtonRight = game.guiSkin.FindStyle("button_right_large");
		styleButtonBack = game.guiSkin.FindStyle("button_back");
		styleButtonBuy = game.guiSkin.FindStyle("button_buy");
		styleButtonMinus = game.guiSkin.FindStyle("button_minus");
		styleButtonPlus = game.guiSkin.FindStyle("button_plus");
		// Copies the skin's label style, so changing alignment and font here leaves the shared
		// style untouched.
		styleLabelHeader = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelHeader.alignment = TextAnchor.MiddleCenter;
		styleLabelHeader.font = game.fontLargeNormal;
		styleLabelBold = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelBold.font = game.fontMediumBold;
	}

	public void OnActivate()
	{
		state = State.Select;
		typCurr = game.vars.toiletteTyp;
		typNext = game.vars.toiletteTyp;
		// typOld and anzahlOld are the snapshot that Back and Escape write back into game.vars.
		typOld = game.vars.toiletteTyp;
		anzahl = game.vars.anzahlToiletten;
		anzahlOld = game.vars.anzahlToiletten;
		// typCurr must be set first, because ResetCarrousel derives the starting angle from it;
		// UpdateInfoBox likewise needs anzahl for the rent total.
		ResetCarrousel();
		UpdateInfoBox();
		if (game.vars.tutorialAufbauphaseToiletteDone)
			state = State.Select;
		else
			state = State.Tutorial;
	}

	public void OnUpdate()
	{
		switch (state)
		{
		case State.Tutorial:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				game.vars.tutorialAufbauphaseToiletteDone = true;
				state = State.Select;
			}
			break;
		case State.Select:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				game.vars.toiletteTyp = typOld;
				game.vars.anzahlToiletten = anzahlOld;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			break;
		case State.Cycle:
			// t reaches 1 after 1 / carrouselSpeed seconds, e.g. speed 2 gives 0.5 s; Clamp01
			// makes it exactly 1, so the equality test below can end the cycle.
			float t = Mathf.Clamp01(rotationTime * carrouselSpeed);
			// LerpAngle takes the shorter way round: with 120° steps, going from 240° to 0° turns
			// 120° forward rather than 240° back.
			float angle = Mathf.LerpAngle(rotationAngle1, rotationAngle2, t);
			carrousel.rotation = Quaternion.AngleAxis(angle, Vector3.up);
			if (t == 1f)
			{
				typCurr = typNext;
				UpdateInfoBox();
				state = State.Select;
			}
			else
			{
				rotationTime += Time.deltaTime;
			}
			// Escape cancels even mid-rotation; typCurr keeps its old value and the snapshot is
			// restored.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				game.vars.toiletteTyp = typOld;
				game.vars.anzahlToiletten = anzahlOld;
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			break;
		}
		// Items spin about their own axis in every state, independently of the carousel rotation.
		for (int i = 0; i < carrouselItems.Length; i++)
		{
			itemRotation[i] += carrouselItemSpeed * Time.deltaTime;
			itemRotation[i] %= 360f;
		}
		for (int j = 0; j < carrouselItems.Length; j++)
		{
			carrouselItems[j].localRotation = Quaternion.AngleAxis(itemRotation[j], Vector3.up);
		}
	}

	public void DoGUI()
	{
		// Turns the game's GUI flag off for Tutorial and Cycle and on otherwise, before any
		// control below is drawn.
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
		GUI.Box(rectBoxMenge, anzahl.ToString() + " " + game.GetText("ID_STUECK"), styleBoxAnzeige);
		if (GUI.Button(rectButtonMinus, string.Empty, styleButtonMinus))
		{
			game.PlaySfx(game.sfxButton);
			// Quantity stays within 0 to config.maxToiletten; zero is allowed and yields zero
			// rent.
			anzahl = Mathf.Max(0, anzahl - 1);
			UpdateInfoBox();
		}
		if (GUI.Button(rectButtonPlus, string.Empty, styleButtonPlus))
		{
			game.PlaySfx(game.sfxButton);
			anzahl = Mathf.Min(game.config.maxToiletten, anzahl + 1);
			UpdateInfoBox();
		}
		if (GUI.Button(rectButtonLeft, string.Empty, styleButtonLeft))
		{
			game.PlaySfx(game.sfxButton);
			// SelectPrev starts from typCurr, which only advances once a cycle has finished.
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
			game.vars.toiletteTyp = typOld;
			game.vars.anzahlToiletten = anzahlOld;
			Game.SetGUIEnabled(true);
			state = State.Closed;
		}
		if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy))
		{
			game.PlaySfx(game.sfxBuy);
			// Buy commits typCurr, the type currently shown, not typNext.
			game.vars.toiletteTyp = typCurr;
			game.vars.anzahlToiletten = anzahl;
			Game.SetGUIEnabled(true);
			state = State.Closed;
		}
		GUI.Box(rectInfoBox, string.Empty);
		GUI.BeginGroup(rectInfoBox);
		GUI.Label(new Rect(20f, 10f, rectInfoBox.width - 40f, 60f), strName, styleLabelHeader);
		GUI.Label(new Rect(20f, 70f, 90f, 40f), game.GetText("ID_MIETE"));
		GUI.Label(new Rect(110f, 70f, rectInfoBox.width - 130f, 40f), strMiete, styleLabelBold);
		GUI.Label(new Rect(20f, 160f, rectInfoBox.width - 40f, 90f), strBeschreibung);
		GUI.EndGroup();
		// The tutorial box is drawn last so it lies over the menu; dismissing it ends the tutorial
		// just as Escape does in OnUpdate.
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_TOILETTE"))
			{
				game.vars.tutorialAufbauphaseToiletteDone = true;
				state = State.Select;
			}
		}
	}

	/// <summary>
	/// Steps backward through the three types, wrapping Primitiv to Komfort; angles are enum value
	/// times rotationStep, so enum order must match carousel item order. E.g. with 120° steps,
	/// Standard to Primitiv goes from 120° to 0°.
	/// </summary>
	private void SelectPrev()
	{
		switch (typCurr)
		{
		case Game.ToiletteTyp.Primitiv:
			typNext = Game.ToiletteTyp.Komfort;
			break;
		case Game.ToiletteTyp.Standard:
			typNext = Game.ToiletteTyp.Primitiv;
			break;
		case Game.ToiletteTyp.Komfort:
			typNext = Game.ToiletteTyp.Standard;
			break;
		}
		rotationTime = 0f;
		rotationAngle1 = (int)typCurr * rotationStep;
		rotationAngle2 = (int)typNext * rotationStep;
	}

	/// <summary>
	/// Mirror of SelectPrev, stepping forward and wrapping Komfort to Primitiv.
	/// </summary>
	private void SelectNext()
	{
		switch (typCurr)
		{
		case Game.ToiletteTyp.Primitiv:
			typNext = Game.ToiletteTyp.Standard;
			break;
		case Game.ToiletteTyp.Standard:
			typNext = Game.ToiletteTyp.Komfort;
			break;
		case Game.ToiletteTyp.Komfort:
			typNext = Game.ToiletteTyp.Primitiv;
			break;
		}
		rotationTime = 0f;
		rotationAngle1 = (int)typCurr * rotationStep;
		rotationAngle2 = (int)typNext * rotationStep;
	}

	private void UpdateInfoBox()
	{
		switch (typCurr)
		{
		case Game.ToiletteTyp.Primitiv:
			strName = game.GetText("ID_TOILETTE_01");
			strBeschreibung = game.GetText("ID_TOILETTE_01_DESC");
			break;
		case Game.ToiletteTyp.Standard:
			strName = game.GetText("ID_TOILETTE_02");
			strBeschreibung = game.GetText("ID_TOILETTE_02_DESC");
			break;
		case Game.ToiletteTyp.Komfort:
			strName = game.GetText("ID_TOILETTE_03");
			strBeschreibung = game.GetText("ID_TOILETTE_03_DESC");
			break;
		}
		// The rent table is indexed by the enum value. Total = unit rent × quantity × days, e.g. 5
		// × 4 × 3 = 60.
		int mieteEinzeln = game.config.mieteToiletten[(int)typCurr];
		int mieteGesamt = mieteEinzeln * anzahl * game.config.wiesenphaseTage;
		strMiete = StringUtil.FormatCurrency(mieteGesamt) + " " + game.GetText("ID_EURO");
	}

	private void ResetCarrousel()
	{
		rotationTime = 0f;
		// Spreads the items evenly round the circle, e.g. 3 items give 120° per step.
		rotationStep = 360f / carrouselItems.Length;
		rotationAngle1 = (int)typCurr * rotationStep;
		rotationAngle2 = (int)typCurr * rotationStep;
		carrousel.rotation = Quaternion.AngleAxis(rotationAngle1, Vector3.up);
		for (int i = 0; i < carrouselItems.Length; i++)
		{
			// Item i sits at angle i × step: item 0 at (0, 0, r), item 1 with 120° steps at
			// (-0.866 r, 0, -0.5 r). Rotating the carousel by -type × step would therefore bring
			// that item to the front.
			float angle = i * rotationStep * Mathf.Deg2Rad;
			Vector3 position = carrouselItems[i].position;
			position.x = -Mathf.Sin(angle) * carrouselRadius;
			position.z = Mathf.Cos(angle) * carrouselRadius;
			position.y = 0f;
			carrouselItems[i].localPosition = position;
		}
		for (int j = 0; j < carrouselItems.Length; j++)
		{
			itemRotation[j] = 0f;
		}
		for (int k = 0; k < carrouselItems.Length; k++)
		{
			carrouselItems[k].localRotation = Quaternion.identity;
		}
	}
}
