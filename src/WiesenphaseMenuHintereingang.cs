using UnityEngine;

/// <summary>
/// Back entrance: OK starts the talk with the man in the shadows (Conversations.dialogSchatten)
/// in the DialogSystem on this GameObject. Its ending sets the day's deal, which
/// ResetNewDayWiesenphase clears again.
/// </summary>
public class WiesenphaseMenuHintereingang : MonoBehaviour
{
	public enum State
	{
		Main,
		Tutorial,
		Dialog,
		AnsichtBueroSelected,
		AnsichtPlatzSelected,
		AnsichtZeltSelected
	}
	
	public Game game;
	public Wiesenphase wiesenphase;
	public Texture textureBackground;
	public Texture textureSchattenmann;
	
	public Rect rectBoxMain;
	public Rect rectDescription;
	public Rect rectLabelDeal;
	public Rect rectButtonBack;
	public Rect rectButtonOk;
	
	[HideInInspector]
	public State state = State.Main;
	
	private DialogSystem dialogSystem;
	
	private string strDeal;
	
	private GUIStyle styleBoxMain;
	private GUIStyle styleLabelDesc;
	private GUIStyle styleBoxFrame;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonOk;
	
	public void OnInit()
	{
		styleBoxMain = game.guiSkin.FindStyle("box_window");
		styleBoxFrame = game.guiSkin.FindStyle("box_frame");
		styleButtonBack = game.guiSkin.FindStyle("button_back");
		styleButtonOk = game.guiSkin.FindStyle("button_ok");
		
		styleLabelDesc = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelDesc.alignment = TextAnchor.UpperLeft;
		styleLabelDesc.font = game.fontMediumNormal;
		
		// DialogSystem must sit on the same GameObject as this component.
		dialogSystem = GetComponent<DialogSystem>();
		dialogSystem.OnInit();
	}
	
	public void OnActivate()
	{
		UpdateDeal();
		
		if (game.vars.tutorialWiesenphaseHintereingangDone)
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
		if (state == State.Dialog)
		{
			dialogSystem.OnUpdate();
			
			// -2 to -4 are the small, larger and largest beer discount of the first arc, -5 its
			// smallest (paid on delivery); -6 is the sabotage of the second. -1 (no deal) and 0
			// (closed early) leave today's deal as it is.
			if (dialogSystem.WindowClosed())
			{
				switch (dialogSystem.ReturnCode())
				{
				case -2:
					game.vars.schattenmannBierRabatt = 10;
					break;
				case -3:
					game.vars.schattenmannBierRabatt = 20;
					break;
				case -4:
					game.vars.schattenmannBierRabatt = 30;
					break;
				case -5:
					game.vars.schattenmannBierRabatt = 5;
					break;
				case -6:
					game.vars.schattenmannSabotage = true;
					break;
				}
				UpdateDeal();
				state = State.Main;
			}
		}
		else if (state == State.Main)
		{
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
		
		// While the talk runs, only its window is shown.
		if (state == State.Dialog)
		{
			dialogSystem.OnDrawGUI();
			return;
		}
		
		GUI.Box(rectBoxMain, game.GetText("ID_HINTEREINGANG"), styleBoxMain);
		
		// Rects inside this group are relative to rectBoxMain.
		GUI.BeginGroup(rectBoxMain);
		{
			GUI.Label(rectDescription, game.GetText("ID_HINTEREINGANG_000"), styleLabelDesc);
			GUI.Label(rectLabelDeal, strDeal, styleBoxFrame);
			
			if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack))
			{
				game.PlaySfx(game.sfxButton);
				state = State.AnsichtBueroSelected;
			}
			
			// OK opens the back door: the talk starts with the player's landlord at the bottom.
			if (GUI.Button(rectButtonOk, string.Empty, styleButtonOk))
			{
				game.PlaySfx(game.sfxButton);
				
				Texture textureWirt = null;
				switch (game.vars.spielerWirt)
				{
				case 0:
					textureWirt = game.textureWirt01;
					break;
				case 1:
					textureWirt = game.textureWirt02;
					break;
				case 2:
					textureWirt = game.textureWirt03;
					break;
				}
				
				dialogSystem.OnStart(Conversations.dialogSchatten, textureSchattenmann, textureWirt);
				state = State.Dialog;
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
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_HINTEREINGANG"))
			{
				game.vars.tutorialWiesenphaseHintereingangDone = true;
				state = State.Main;
			}
		}
	}
	
	/// <summary>
	/// The label names today's deal: the beer discount, the sabotage, or none.
	/// </summary>
	private void UpdateDeal()
	{
		strDeal = string.Empty;
		if (game.vars.schattenmannBierRabatt > 0)
		{
			strDeal = game.GetText("ID_HINTEREINGANG_RABATT") + " " + game.vars.schattenmannBierRabatt + " " + game.GetText("ID_PROZENT");
		}
		if (game.vars.schattenmannSabotage)
		{
			if (strDeal.Length > 0)
			{
				strDeal += "\n";
			}
			strDeal += game.GetText("ID_HINTEREINGANG_SABOTAGE");
		}
		if (strDeal.Length == 0)
		{
			strDeal = game.GetText("ID_HINTEREINGANG_KEIN_DEAL");
		}
	}
}
