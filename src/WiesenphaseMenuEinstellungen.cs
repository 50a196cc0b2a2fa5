/*
 * A settings screen for the meadow phase that lets the player adjust five values with sliders:
 * beer fill level, beer price, chicken price, tent temperature and tent volume. OnInit must run
 * first because it caches the styles that OnDrawGUI uses. OnActivate copies the current values
 * from game.vars into private working fields. OnDrawGUI edits only those copies and writes them
 * back to game.vars only when OK is pressed. Navigation is expressed solely by setting the state
 * field; beyond storing the Ansicht values, this class never acts on them.
 */
using UnityEngine;

public class WiesenphaseMenuEinstellungen : MonoBehaviour
{
	//----- Members -----
	public State state = State.Main;
	
	//----- Refs -----
	public Game game;
	public Wiesenphase wiesenphase;
	
	//----- Unity-Editor-Consts -----
	public Texture textureBackground;
	
	/// <summary>
	/// Only rectBoxMain is in full GUI coordinates. The other rects are drawn inside
	/// BeginGroup(rectBoxMain), so they are measured from the box's top-left corner.
	/// </summary>
	public Rect rectBoxMain;
	public Rect rectDescription;
	public Rect rectSliderBox;
	public Rect rectButtonReset;
	public Rect rectButtonBack;
	public Rect rectButtonOk;
	
	/// <summary>
	/// Row k of the sliders sits at sliderPosition plus k times (sliderMargin.x, sliderMargin.y +
	/// 40), so the x shift builds up from row to row.
	/// </summary>
	public Vector2 sliderPosition;
	public Vector2 sliderMargin;
	
	//----- Vars -----
	private int bierFuellstand;	
	/// <summary>
	/// These are working copies. Back, Escape or a view button leaves game.vars unchanged, and the
	/// next OnActivate overwrites any unsaved edits.
	/// </summary>
	private int bierVerkaufspreis;
	private int hendlVerkaufspreis;
	private int zeltTemperatur;
	private int zeltLautstaerke;
		
	//----- Styles -----
	private GUIStyle styleBoxMain;
	private GUIStyle styleBoxSliders;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonOk;
	private GUIStyle styleLabelSlider;
	
	//----- Enum-Declaration -----
	public enum State
	{
		Main,
		Tutorial,
		
		AnsichtBueroSelected,
		AnsichtPlatzSelected,
		AnsichtZeltSelected
	}
	
	public void OnInit()
	{
		styleBoxMain = game.guiSkin.FindStyle("box_window");
		styleButtonBack = game.guiSkin.FindStyle("button_back");
		styleButtonOk = game.guiSkin.FindStyle("button_ok");
		styleBoxSliders = game.guiSkin.FindStyle("box_frame");
		
		// The style is copied so that changing its alignment does not alter the shared "label"
		// style in the skin.
		styleLabelSlider = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelSlider.alignment = TextAnchor.MiddleLeft;
	}
	
	public void OnActivate()
	{
		bierFuellstand = game.vars.bierFuellstand;
		bierVerkaufspreis = game.vars.bierVerkaufspreis;
		hendlVerkaufspreis = game.vars.hendlVerkaufspreis;
		zeltTemperatur = game.vars.zeltTemperatur;
		zeltLautstaerke = game.vars.zeltLautstaerke;
		
		// The tutorial reappears on every activation until the done flag is set.
		if(!game.vars.tutorialWiesenphaseEinstellungenDone)
		{
			state = State.Tutorial;
		}
		else
		{
			state = State.Main;
		}
	}
	
	public void OnUpdate()
	{
		if(state == State.Tutorial)
		{
			// Escape skips the tutorial without setting the done flag, so it shows again on the
			// next activation.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Main;
			}
		}
		else if(state == State.Main)
		{
			// Escape here works like Back: it leaves without saving.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.AnsichtBueroSelected;
			}
		}
	}

	public void OnDrawGUI()
	{
		if(state == State.Tutorial)
			Game.SetGUIEnabled(false);
		else
			Game.SetGUIEnabled(true);
		
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Game.GUI_WIDTH, Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);		
		GUI.Box(rectBoxMain, game.GetText("ID_BUERO_EINSTELLUNGEN"), styleBoxMain);
		
		GUI.BeginGroup(rectBoxMain);
		
		GUI.Box(rectSliderBox, string.Empty, styleBoxSliders);
		
		float x = sliderPosition.x;
		float y = sliderPosition.y;
		
		//----- Bierfüllstand -----
		GUI.Label(new Rect(x, y + 5.0f, 250.0f, 40.0f), game.GetText("ID_BIERFUELLSTAND"), styleLabelSlider);
		float sliderValue = GUI.HorizontalSlider(new Rect(x + 250.0f + 20.0f, y, 300.0f, 40.0f), (float)bierFuellstand,
										  (float)game.config.bierFuellstandMin, (float)game.config.bierFuellstandMax);
		// Values snap to steps of 5. For example, 87.4 / 5 = 17.48 rounds to 17, giving 85. The
		// clamp matters when the limits are not multiples of 5: with a max of 98, 98 / 5 = 19.6
		// rounds to 20, giving 100, which is clamped back to 98.
		bierFuellstand = Mathf.Clamp(Mathf.RoundToInt(sliderValue / 5.0f) * 5, game.config.bierFuellstandMin, game.config.bierFuellstandMax);
		GUI.Label(new Rect(x + 250.0f + 300.0f + 40.0f, y, 100.0f, 40.0f), bierFuellstand + " " + game.GetText("ID_PROZENT"), styleLabelSlider);
		
		x += sliderMargin.x;
		y += sliderMargin.y + 40.0f;
		
		//----- Bierpreis -----
		GUI.Label(new Rect(x, y + 5.0f, 250.0f, 40.0f), game.GetText("ID_BIERPREIS"), styleLabelSlider);
		sliderValue = GUI.HorizontalSlider(new Rect(x + 250.0f + 20.0f, y, 300.0f, 40.0f), (float)bierVerkaufspreis,
									(float)game.config.bierVerkaufspreisMin, (float)game.config.bierVerkaufspreisMax);
		// Prices snap to steps of 10 the same way, e.g. 134 becomes 130 and 136 becomes 140, then
		// are clamped to the configured range.
		bierVerkaufspreis = Mathf.Clamp(Mathf.RoundToInt(sliderValue / 10.0f) * 10, game.config.bierVerkaufspreisMin, game.config.bierVerkaufspreisMax);
		GUI.Label(new Rect(x + 250.0f + 300.0f + 40.0f, y, 100.0f, 40.0f), StringUtil.FormatCurrency(bierVerkaufspreis) + " " + game.GetText("ID_EURO"), 
			styleLabelSlider);
		
		x += sliderMargin.x;
		y += sliderMargin.y + 40.0f;
		
		//----- Hendlpreis -----
		GUI.Label(new Rect(x, y + 5.0f, 250.0f, 40.0f), game.GetText("ID_HENDLPREIS"), styleLabelSlider);
		sliderValue = GUI.HorizontalSlider(new Rect(x + 250.0f + 20.0f, y, 300.0f, 40.0f), (float)hendlVerkaufspreis,
									(float)game.config.hendlVerkaufspreisMin, (float)game.config.hendlVerkaufspreisMax);
		hendlVerkaufspreis = Mathf.Clamp(Mathf.RoundToInt(sliderValue / 10.0f) * 10, game.config.hendlVerkaufspreisMin, game.config.hendlVerkaufspreisMax);
		GUI.Label(new Rect(x + 250.0f + 300.0f + 40.0f, y, 100.0f, 40.0f), StringUtil.FormatCurrency(hendlVerkaufspreis) + " " + game.GetText("ID_EURO"), 
			styleLabelSlider);
		
		x += sliderMargin.x;
		y += sliderMargin.y + 40.0f;
		
		//----- Zelttemperatur -----
		GUI.Label(new Rect(x, y + 5.0f, 250.0f, 40.0f), game.GetText("ID_ZELTTEMPERATUR"), styleLabelSlider);
		sliderValue = GUI.HorizontalSlider(new Rect(x + 250.0f + 20.0f, y, 300.0f, 40.0f), (float)zeltTemperatur,
									(float)game.config.zeltTemperaturMin, (float)game.config.zeltTemperaturMax);
		// Temperature and volume only round to whole numbers before clamping.
		zeltTemperatur = Mathf.Clamp(Mathf.RoundToInt(sliderValue), game.config.zeltTemperaturMin, game.config.zeltTemperaturMax);
		GUI.Label(new Rect(x + 250.0f + 300.0f + 40.0f, y, 100.0f, 40.0f), zeltTemperatur.ToString() + " " + game.GetText("ID_GRAD"), styleLabelSlider);
		
		x += sliderMargin.x;
		y += sliderMargin.y + 40.0f;
		
		//----- Lautstaerke -----
		GUI.Label(new Rect(x, y + 5.0f, 250.0f, 40.0f), game.GetText("ID_ZELTLAUTSTAERKE"), styleLabelSlider);
		sliderValue = GUI.HorizontalSlider(new Rect(x + 250.0f + 20.0f, y, 300.0f, 40.0f), (float)zeltLautstaerke,
									(float)game.config.zeltLautstaerkeMin, (float)game.config.zeltLautstaerkeMax);
		zeltLautstaerke = Mathf.Clamp(Mathf.RoundToInt(sliderValue), game.config.zeltLautstaerkeMin, game.config.zeltLautstaerkeMax);
		GUI.Label(new Rect(x + 250.0f + 300.0f + 40.0f, y, 100.0f, 40.0f), zeltLautstaerke + " " + game.GetText("ID_DB"), styleLabelSlider);
		
		// Reset changes only the working copies. The fill level is set to a literal 100 while the
		// other values come from config defaults, and nothing is saved until OK.
		if(GUI.Button(rectButtonReset, game.GetText("ID_RESET")))
		{
			game.PlaySfx(game.sfxButton);
			
			bierFuellstand = 100;
			bierVerkaufspreis = game.config.DefaultVerkaufspreisBier();
			hendlVerkaufspreis = game.config.DefaultVerkaufspreisHendl();
			zeltTemperatur = game.config.DefaultZeltTemperatur();
			zeltLautstaerke = game.config.DefaultZeltLautstaerke();
		}
		
		if(GUI.Button(rectButtonBack, string.Empty, styleButtonBack))
		{
			game.PlaySfx(game.sfxButton);
			
			state = State.AnsichtBueroSelected;
		}
		
		// OK is the only path that writes all five values back to game.vars.
		if(GUI.Button(rectButtonOk, string.Empty, styleButtonOk))
		{
			game.PlaySfx(game.sfxButton);
			
			game.vars.bierFuellstand = bierFuellstand;
			game.vars.bierVerkaufspreis = bierVerkaufspreis;
			game.vars.hendlVerkaufspreis = hendlVerkaufspreis;
			game.vars.zeltTemperatur = zeltTemperatur;
			game.vars.zeltLautstaerke = zeltLautstaerke;
			
			state = State.AnsichtBueroSelected;
		}
		
		GUI.EndGroup();
		
		
		// These buttons are drawn after EndGroup, so the rects from wiesenphase are in full GUI
		// coordinates. Switching view discards unsaved edits.
		if(GUI.Button(wiesenphase.rectButtonAnsichtPlatz, string.Empty, wiesenphase.styleButtonAnsichtPlatz))
		{
			game.PlaySfx(game.sfxButton);
			
			state = WiesenphaseMenuEinstellungen.State.AnsichtPlatzSelected;
		}
		if(GUI.Button(wiesenphase.rectButtonAnsichtZelt, string.Empty, wiesenphase.styleButtonAnsichtZelt))
		{
			game.PlaySfx(game.sfxButton);
			
			state = WiesenphaseMenuEinstellungen.State.AnsichtZeltSelected;
		}
		if(GUI.Button(wiesenphase.rectButtonAnsichtBuero, string.Empty, wiesenphase.styleButtonAnsichtBuero))
		{
			game.PlaySfx(game.sfxButton);
			
			state = WiesenphaseMenuEinstellungen.State.AnsichtBueroSelected;
		}
				
		// The tutorial box is drawn last so it sits on top of everything else. Once it reports
		// dismissal, the done flag is stored and the screen becomes interactive.
		if(state == State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			
			if(game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_EINSTELLUNGEN"))
			{
				game.vars.tutorialWiesenphaseEinstellungenDone = true;
				state = State.Main;
			}
		}
	}
}
