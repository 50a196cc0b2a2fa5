using UnityEngine;

/// <summary>
/// Marketing: the player books flyers, radio and TV for the day and posters for the season at the
/// prices in game.config. Money and bookings change only when Buy is pressed; what is booked
/// cannot be chosen again until ResetNewDayWiesenphase (or, for posters, ResetNewSeason) clears it.
/// </summary>
public class WiesenphaseMenuMarketing : MonoBehaviour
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
	public Texture textureBuyDisabled;
	public Texture texturePlusDisabled;
	public Texture textureMinusDisabled;
	
	public Rect rectBoxMain;
	public Rect rectDescription;
	public Rect rectLabelGesamtpreis;
	public Rect rectButtonBack;
	public Rect rectButtonBuy;
	
	// Top-left corner of the first row (flyers) and the extra offset of each following row
	// (rows are 40 high), inside rectBoxMain.
	public Vector2 zeilePosition;
	public Vector2 zeileMargin;
	
	[HideInInspector]
	public State state = State.Main;
	
	// Rows in this order: flyers, radio, TV, posters.
	private const int FLYER = 0;
	private const int RADIO = 1;
	private const int TV = 2;
	private const int PLAKAT = 3;
	
	private string[] textIds = new string[] { "ID_WERBUNG_FLYER", "ID_WERBUNG_RADIO", "ID_WERBUNG_TV", "ID_WERBUNG_PLAKAT" };
	private bool[] gebucht = new bool[4];
	private bool[] gewaehlt = new bool[4];
	private int[] preis = new int[4];
	private int gesamtpreis;
	
	private GUIStyle styleBoxMain;
	private GUIStyle styleLabelDesc;
	private GUIStyle styleLabelWerbung;
	private GUIStyle styleLabelLeft;
	private GUIStyle styleButtonPlus;
	private GUIStyle styleButtonMinus;
	private GUIStyle styleBoxFrame;
	private GUIStyle styleBoxFrameRed;
	private GUIStyle styleBoxFrameGreen;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonBuy;
	
	public void OnInit()
	{
		styleBoxMain = game.guiSkin.FindStyle("box_window");
		styleButtonPlus = game.guiSkin.FindStyle("button_plus");
		styleButtonMinus = game.guiSkin.FindStyle("button_minus");
		styleBoxFrame = game.guiSkin.FindStyle("box_frame");
		styleButtonBack = game.guiSkin.FindStyle("button_back");
		styleButtonBuy = game.guiSkin.FindStyle("button_buy");
		
		styleLabelDesc = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelDesc.alignment = TextAnchor.UpperLeft;
		styleLabelDesc.font = game.fontMediumNormal;
		
		styleLabelWerbung = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelWerbung.font = game.fontMediumBold;
		styleLabelWerbung.alignment = TextAnchor.MiddleLeft;
		
		styleLabelLeft = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelLeft.alignment = TextAnchor.MiddleLeft;
		styleLabelLeft.font = game.fontSmallNormal;
		
		styleBoxFrameRed = new GUIStyle(game.guiSkin.FindStyle("box_frame"));
		styleBoxFrameRed.normal.textColor = game.textColorRed;
		
		styleBoxFrameGreen = new GUIStyle(game.guiSkin.FindStyle("box_frame"));
		styleBoxFrameGreen.normal.textColor = game.textColorGreen;
	}
	
	public void OnActivate()
	{
		// Nothing is chosen on a new visit; what is already booked is shown as booked.
		gebucht[FLYER] = game.vars.werbungFlyer;
		gebucht[RADIO] = game.vars.werbungRadio;
		gebucht[TV] = game.vars.werbungTV;
		gebucht[PLAKAT] = game.vars.werbungPlakat;
		
		preis[FLYER] = game.config.werbungPreisFlyer;
		preis[RADIO] = game.config.werbungPreisRadio;
		preis[TV] = game.config.werbungPreisTV;
		preis[PLAKAT] = game.config.werbungPreisPlakat;
		
		for (int i = 0; i < gewaehlt.Length; i++)
		{
			gewaehlt[i] = false;
		}
		gesamtpreis = 0;
		
		if (game.vars.tutorialWiesenphaseMarketingDone)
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
			// Escape leaves to the office without booking.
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
		
		GUI.Box(rectBoxMain, game.GetText("ID_MARKETING"), styleBoxMain);
		
		// Rects inside this group are relative to rectBoxMain.
		GUI.BeginGroup(rectBoxMain);
		{
			GUI.Label(rectDescription, game.GetText("ID_MARKETING_000"), styleLabelDesc);
			
			float x = zeilePosition.x;
			float y = zeilePosition.y;
			
			// One row per kind of advertising: name, how long it runs, minus, whether it is
			// booked, plus, its price. Plus chooses it, minus drops the choice; a booked one
			// cannot be chosen.
			for (int i = 0; i < gewaehlt.Length; i++)
			{
				GUI.Label(new Rect(x, y, 200.0f, 40.0f), game.GetText(textIds[i]), styleLabelWerbung);
				if (i == PLAKAT)
				{
					GUI.Label(new Rect(x + 200.0f, y, 150.0f, 40.0f), game.GetText("ID_WERBUNG_SAISON"), styleLabelLeft);
				}
				else
				{
					GUI.Label(new Rect(x + 200.0f, y, 150.0f, 40.0f), game.GetText("ID_WERBUNG_TAG"), styleLabelLeft);
				}
				
				Rect rectMinus = new Rect(x + 360.0f, y, 40.0f, 40.0f);
				if (!gewaehlt[i])
				{
					GUI.DrawTexture(rectMinus, textureMinusDisabled);
				}
				else if (GUI.Button(rectMinus, string.Empty, styleButtonMinus))
				{
					game.PlaySfx(game.sfxButton);
					gewaehlt[i] = false;
					gesamtpreis -= preis[i];
				}
				
				string strStatus;
				if (gebucht[i])
				{
					strStatus = game.GetText("ID_WERBUNG_GEBUCHT");
				}
				else if (gewaehlt[i])
				{
					strStatus = game.GetText("ID_WERBUNG_BUCHEN");
				}
				else
				{
					strStatus = game.GetText("ID_WERBUNG_NICHT_GEBUCHT");
				}
				GUI.Label(new Rect(x + 410.0f, y, 200.0f, 40.0f), strStatus, styleBoxFrame);
				
				Rect rectPlus = new Rect(x + 620.0f, y, 40.0f, 40.0f);
				if (gebucht[i] || gewaehlt[i])
				{
					GUI.DrawTexture(rectPlus, texturePlusDisabled);
				}
				else if (GUI.Button(rectPlus, string.Empty, styleButtonPlus))
				{
					game.PlaySfx(game.sfxButton);
					gewaehlt[i] = true;
					gesamtpreis += preis[i];
				}
				
				GUI.Label(new Rect(x + 680.0f, y, 200.0f, 40.0f), StringUtil.FormatCurrency(preis[i]) + " " + game.GetText("ID_EURO"), styleBoxFrame);
				
				x += zeileMargin.x;
				y += zeileMargin.y + 40.0f;
			}
			
			// The total is neutral when nothing is chosen, red when it is more than the money
			// and green when it can be paid.
			string strGesamtpreis = StringUtil.FormatCurrency(gesamtpreis) + " " + game.GetText("ID_EURO");
			if (gesamtpreis == 0)
			{
				GUI.Label(rectLabelGesamtpreis, strGesamtpreis, styleBoxFrame);
			}
			else if (gesamtpreis > game.vars.vermoegen)
			{
				GUI.Label(rectLabelGesamtpreis, strGesamtpreis, styleBoxFrameRed);
			}
			else
			{
				GUI.Label(rectLabelGesamtpreis, strGesamtpreis, styleBoxFrameGreen);
			}
			
			if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack))
			{
				game.PlaySfx(game.sfxButton);
				state = State.AnsichtBueroSelected;
			}
			
			// Buy is live only when something is chosen and the total fits into the money.
			if (gesamtpreis > 0 && gesamtpreis <= game.vars.vermoegen)
			{
				if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy))
				{
					game.PlaySfx(game.sfxBuy);
					game.vars.vermoegen -= gesamtpreis;
					if (gewaehlt[FLYER]) { game.vars.werbungFlyer = true; }
					if (gewaehlt[RADIO]) { game.vars.werbungRadio = true; }
					if (gewaehlt[TV]) { game.vars.werbungTV = true; }
					if (gewaehlt[PLAKAT]) { game.vars.werbungPlakat = true; }
					state = State.AnsichtBueroSelected;
				}
			}
			else
			{
				GUI.DrawTexture(rectButtonBuy, textureBuyDisabled);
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
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_MARKETING"))
			{
				game.vars.tutorialWiesenphaseMarketingDone = true;
				state = State.Main;
			}
		}
	}
}
