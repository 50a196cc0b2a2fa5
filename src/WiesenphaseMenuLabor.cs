using UnityEngine;

/// <summary>
/// Laboratory: the player shares out the beer mix (game.vars.bierMix: how many of the shares go to
/// each part, from the best at index 0 to the worst at the end). The edits stay local until OK;
/// game.BierMixQuality() turns the stored mix into the quality the guests feel.
/// </summary>
public class WiesenphaseMenuLabor : MonoBehaviour
{
	public enum State
	{
		Main,
		Tutorial,
		AnsichtBueroSelected,
		AnsichtPlatzSelected,
		AnsichtZeltSelected
	}
	
	public Game game;
	public Wiesenphase wiesenphase;
	public Texture textureBackground;
	public Texture textureOkDisabled;
	public Texture texturePlusDisabled;
	public Texture textureMinusDisabled;
	
	public Rect rectBoxMain;
	public Rect rectDescription;
	public Rect rectLabelFrei;
	public Rect rectLabelQualitaet;
	public Rect rectButtonBack;
	public Rect rectButtonOk;
	
	// Top-left corner of the first part's row and the extra offset of each following row
	// (rows are 40 high), inside rectBoxMain.
	public Vector2 zeilePosition;
	public Vector2 zeileMargin;
	
	[HideInInspector]
	public State state = State.Main;
	
	private int[] bierMix;
	private int anteileGesamt;
	private int anteileFrei;
	
	private string strFrei;
	private string strQualitaet;
	
	private GUIStyle styleBoxMain;
	private GUIStyle styleLabelDesc;
	private GUIStyle styleLabelAnteil;
	private GUIStyle styleLabelLeft;
	private GUIStyle styleButtonPlus;
	private GUIStyle styleButtonMinus;
	private GUIStyle styleBoxFrame;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonOk;
	
	public void OnInit()
	{
		styleBoxMain = game.guiSkin.FindStyle("box_window");
		styleButtonPlus = game.guiSkin.FindStyle("button_plus");
		styleButtonMinus = game.guiSkin.FindStyle("button_minus");
		styleBoxFrame = game.guiSkin.FindStyle("box_frame");
		styleButtonBack = game.guiSkin.FindStyle("button_back");
		styleButtonOk = game.guiSkin.FindStyle("button_ok");
		
		styleLabelDesc = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelDesc.alignment = TextAnchor.UpperLeft;
		styleLabelDesc.font = game.fontMediumNormal;
		
		styleLabelAnteil = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelAnteil.font = game.fontMediumBold;
		styleLabelAnteil.alignment = TextAnchor.MiddleLeft;
		
		styleLabelLeft = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelLeft.alignment = TextAnchor.MiddleLeft;
	}
	
	public void OnActivate()
	{
		// The mix is edited in a copy; game.vars.bierMix changes only on OK. The number of shares
		// is the stored mix's sum (5 from ResetNewSeason), and all of them must be given out
		// before OK is live.
		bierMix = (int[])game.vars.bierMix.Clone();
		anteileGesamt = 0;
		for (int i = 0; i < bierMix.Length; i++)
		{
			anteileGesamt += bierMix[i];
		}
		UpdateMix();
		
		if (game.vars.tutorialWiesenphaseLaborDone)
		{
			state = State.Main;
		}
		else
		{
			state = State.Tutorial;
		}
	}
	
	public void OnUpdate()
	{
		if (state == State.Main)
		{
			// Escape leaves to the office without keeping the edits.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.AnsichtBueroSelected;
			}
		}
		else if (state == State.Tutorial)
		{
			// Escape skips the tutorial without setting its flag.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Main;
			}
		}
	}
	
	public void OnDrawGUI()
	{
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(false);
		}
		else
		{
			Game.SetGUIEnabled(true);
		}
		
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Game.GUI_WIDTH, Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);
		
		GUI.Box(rectBoxMain, game.GetText("ID_LABOR"), styleBoxMain);
		
		// Rects inside this group are relative to rectBoxMain.
		GUI.BeginGroup(rectBoxMain);
		{
			GUI.Label(rectDescription, game.GetText("ID_LABOR_000"), styleLabelDesc);
			
			float x = zeilePosition.x;
			float y = zeilePosition.y;
			
			// One row per part of the mix: name, minus, its share in percent, plus. Plus takes a
			// free share, minus gives one back.
			for (int i = 0; i < bierMix.Length; i++)
			{
				GUI.Label(new Rect(x, y, 250.0f, 40.0f), game.GetText("ID_LABOR_ANTEIL_" + (i + 1).ToString("00")), styleLabelAnteil);
				
				Rect rectMinus = new Rect(x + 270.0f, y, 40.0f, 40.0f);
				if (bierMix[i] == 0)
				{
					GUI.DrawTexture(rectMinus, textureMinusDisabled);
				}
				else if (GUI.Button(rectMinus, string.Empty, styleButtonMinus))
				{
					game.PlaySfx(game.sfxButton);
					bierMix[i]--;
					UpdateMix();
				}
				
				GUI.Label(new Rect(x + 320.0f, y, 120.0f, 40.0f), Prozent(bierMix[i]) + " " + game.GetText("ID_PROZENT"), styleBoxFrame);
				
				Rect rectPlus = new Rect(x + 450.0f, y, 40.0f, 40.0f);
				if (anteileFrei == 0)
				{
					GUI.DrawTexture(rectPlus, texturePlusDisabled);
				}
				else if (GUI.Button(rectPlus, string.Empty, styleButtonPlus))
				{
					game.PlaySfx(game.sfxButton);
					bierMix[i]++;
					UpdateMix();
				}
				
				x += zeileMargin.x;
				y += zeileMargin.y + 40.0f;
			}
			
			GUI.Label(rectLabelFrei, strFrei, styleLabelLeft);
			GUI.Label(rectLabelQualitaet, strQualitaet, styleBoxFrame);
			
			if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack))
			{
				game.PlaySfx(game.sfxButton);
				state = State.AnsichtBueroSelected;
			}
			
			// OK is live only when every share is given out.
			if (anteileFrei == 0)
			{
				if (GUI.Button(rectButtonOk, string.Empty, styleButtonOk))
				{
					game.PlaySfx(game.sfxButton);
					bierMix.CopyTo(game.vars.bierMix, 0);
					state = State.AnsichtBueroSelected;
				}
			}
			else
			{
				GUI.DrawTexture(rectButtonOk, textureOkDisabled);
			}
		}
		GUI.EndGroup();
		
		// The view buttons sit outside the group and use screen coordinates.
		if (GUI.Button(wiesenphase.rectButtonAnsichtPlatz, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_017")), wiesenphase.styleButtonAnsichtPlatz))
		{
			game.PlaySfx(game.sfxButton);
			state = State.AnsichtPlatzSelected;
		}
		if (GUI.Button(wiesenphase.rectButtonAnsichtZelt, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_018")), wiesenphase.styleButtonAnsichtZelt))
		{
			game.PlaySfx(game.sfxButton);
			state = State.AnsichtZeltSelected;
		}
		if (GUI.Button(wiesenphase.rectButtonAnsichtBuero, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_019")), wiesenphase.styleButtonAnsichtBuero))
		{
			game.PlaySfx(game.sfxButton);
			state = State.AnsichtBueroSelected;
		}
		
		// Drawn last so the tutorial box sits above everything else.
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_LABOR"))
			{
				game.vars.tutorialWiesenphaseLaborDone = true;
				state = State.Main;
			}
		}
	}
	
	/// <summary>
	/// Counts the free shares and shows them with the quality the edited mix would give. The
	/// quality is that of game.BierMixQuality for the edited mix.
	/// </summary>
	private void UpdateMix()
	{
		anteileFrei = anteileGesamt;
		for (int i = 0; i < bierMix.Length; i++)
		{
			anteileFrei -= bierMix[i];
		}
		
		float qualitaet = game.BierMixQuality(bierMix);
		
		strFrei = game.GetText("ID_LABOR_FREI") + " " + Prozent(anteileFrei) + " " + game.GetText("ID_PROZENT");
		strQualitaet = game.GetText("ID_BIERQUALITAET") + " " + Mathf.RoundToInt(qualitaet) + " " + game.GetText("ID_PROZENT");
	}
	
	private int Prozent(int anteile)
	{
		return anteile * 100 / anteileGesamt;
	}
}
