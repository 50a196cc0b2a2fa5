/*
 * Runs the staff hiring screen of the Wiesenphase, where the player picks how many extra workers
 * of five kinds to hire before committing them all at once. OnInit must run first to build the GUI
 * styles. OnActivate then clears the pending hires and chooses between the tutorial and the main
 * view. OnDrawGUI draws the menu each GUI event; the plus and minus buttons change the private
 * pending counts, and the matching Update method recomputes that kind's cost and label. Buy moves
 * the pending counts into game.vars, subtracts the total cost from vermoegen and passes the counts
 * to characterSystem.
 */
using UnityEngine;

public class WiesenphaseMenuPersonal : MonoBehaviour
{
	/// <summary>
	/// Main and Tutorial are the only states this class acts in. The three Ansicht values are set
	/// by Back, Escape, Buy or the view buttons, and nothing here leaves them except the next
	/// OnActivate call.
	/// </summary>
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
	public CharacterSystem characterSystem;
	public Texture textureBackground;
	public Texture textureBuyDisabled;
	public Texture texturePlusDisabled;
	public Texture textureMinusDisabled;
	public Texture textureBedienung01;
	public Texture textureBedienung02;
	public Texture textureBedienung03;
	public Texture textureSecurity;
	public Texture textureKueche;
	public Texture textureTechniker;
	public Texture textureReinigung;
	/// <summary>
	/// Every rect drawn between BeginGroup and EndGroup in OnDrawGUI is offset from the top-left
	/// corner of rectBoxMain, not from the screen.
	/// </summary>
	public Rect rectBoxMain;
	public Rect rectButtonBack;
	public Rect rectButtonBuy;
	public Rect rectDescription;
	public Rect rectImageBedienung;
	public Rect rectLabelBedienung;
	public Rect rectLabelBedienung2;
	public Rect rectLabelBedienungAnzahl;
	public Rect rectButtonBedienungMinus;
	public Rect rectButtonBedienungPlus;
	public Rect rectLabelBedienungGehalt;
	public Rect rectImageSecurity;
	public Rect rectLabelSecurity;
	public Rect rectLabelSecurity2;
	public Rect rectLabelSecurityAnzahl;
	public Rect rectButtonSecurityMinus;
	public Rect rectButtonSecurityPlus;
	public Rect rectLabelSecurityGehalt;
	public Rect rectImageKueche;
	public Rect rectLabelKueche;
	public Rect rectLabelKueche2;
	public Rect rectLabelKuecheAnzahl;
	public Rect rectButtonKuecheMinus;
	public Rect rectButtonKuechePlus;
	public Rect rectLabelKuecheGehalt;
	public Rect rectImageTechniker;
	public Rect rectLabelTechniker;
	public Rect rectLabelTechniker2;
	public Rect rectLabelTechnikerAnzahl;
	public Rect rectButtonTechnikerMinus;
	public Rect rectButtonTechnikerPlus;
	public Rect rectLabelTechnikerGehalt;
	public Rect rectImageReinigung;
	public Rect rectLabelReinigung;
	public Rect rectLabelReinigung2;
	public Rect rectLabelReinigungAnzahl;
	public Rect rectButtonReinigungMinus;
	public Rect rectButtonReinigungPlus;
	public Rect rectLabelReinigungGehalt;
	public Rect rectLabelGehaltGesamt;
	
	/// <summary>
	/// Read from outside to learn which view was chosen.
	/// </summary>
	[HideInInspector]
	public State state = State.Main;
	
	/// <summary>
	/// Pending hires not yet added to game.vars. The buttons keep each one between 0 and that
	/// kind's maximum minus the workers already employed.
	/// </summary>
	private int anzahlBedienung;
	private int anzahlSecurity;
	private int anzahlKueche;
	private int anzahlTechniker;
	private int anzahlReinigung;
	
	/// <summary>
	/// Cost of the pending hires over the whole phase, written only by the matching Update method
	/// and summed by GehaltGesamt.
	/// </summary>
	private int gehaltBedienung;
	private int gehaltSecurity;
	private int gehaltKueche;
	private int gehaltTechniker;
	private int gehaltReinigung;
	
	/// <summary>
	/// The count and salary strings are rebuilt only when a count changes, so OnDrawGUI just draws
	/// them.
	/// </summary>
	private string strAnzahlBedienung;
	private string strAnzahlSecurity;
	private string strAnzahlKueche;
	private string strAnzahlTechniker;
	private string strAnzahlReinigung;
	private string strGehaltBedienung;
	private string strGehaltSecurity;
	private string strGehaltKueche;
	private string strGehaltTechniker;
	private string strGehaltReinigung;
	private string strGehaltGesamt;
	
	/// <summary>
	/// All styles are null until OnInit runs.
	/// </summary>
	private GUIStyle styleBoxMain;
	private GUIStyle styleLabelDesc;
	private GUIStyle styleLabelHeader;
	private GUIStyle styleLabelLeft;
	private GUIStyle styleButtonPlus;
	private GUIStyle styleButtonMinus;
	private GUIStyle styleBoxFrame;
	private GUIStyle styleBoxFrameGreen;
	private GUIStyle styleBoxFrameRed;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonBuy;
	
	/// <summary>
	/// Styles used unchanged are taken straight from the skin. Styles that get a different font,
	/// alignment or text colour are built with new GUIStyle(...) copies, so the skin's shared
	/// styles stay unchanged.
	/// </summary>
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
		
		styleLabelHeader = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelHeader.font = game.fontMediumBold;
		styleLabelHeader.alignment = TextAnchor.MiddleLeft;
		
		styleLabelLeft = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelLeft.alignment = TextAnchor.MiddleLeft;
		styleLabelLeft.font = game.fontSmallNormal;
		
		// The red and green frames differ from box_frame only in text colour and mark whether the
		// total salary is affordable.
		styleBoxFrameRed = new GUIStyle(game.guiSkin.FindStyle("box_frame"));
		styleBoxFrameRed.normal.textColor = game.textColorRed;
		
		styleBoxFrameGreen = new GUIStyle(game.guiSkin.FindStyle("box_frame"));
		styleBoxFrameGreen.normal.textColor = game.textColorGreen;
	}
	
	/// <summary>
	/// Zeroes every pending count and cost, then calls all five Update methods so the cached
	/// strings read "0" before the first draw. The tutorial runs only while its done-flag is still
	/// false.
	/// </summary>
	public void OnActivate()
	{
		anzahlBedienung = 0;
		anzahlSecurity = 0;
		anzahlKueche = 0;
		anzahlTechniker = 0;
		anzahlReinigung = 0;
		gehaltBedienung = 0;
		gehaltSecurity = 0;
		gehaltKueche = 0;
		gehaltTechniker = 0;
		gehaltReinigung = 0;
		UpdateBedienung();
		UpdateSecurity();
		UpdateKueche();
		UpdateTechniker();
		UpdateReinigung();
		
		if (game.vars.tutorialWiesenphasePersonalDone == true)
		{
			state = State.Main;
		}
		else
		{
			state = State.Tutorial;
		}
	}
	
	/// <summary>
	/// The Main case comes before the Tutorial check on purpose. One Escape in Main goes to
	/// AnsichtBueroSelected, which the later check does not match. One Escape in the tutorial goes
	/// only to Main, because the switch has already run for this frame.
	/// </summary>
	public void OnUpdate()
	{
		switch (state)
		{
			case State.Main:
			{
				if (Input.GetKeyDown(KeyCode.Escape) == true)
				{
					state = State.AnsichtBueroSelected;
				}
				break;
			}

		}
				
		if (state == State.Tutorial)
		{
			if (Input.GetKeyDown(KeyCode.Escape) == true)
			{
				state = State.Main;
			}
		}
	}
	
	/// <summary>
	/// While the tutorial is open, the menu is drawn after Game.SetGUIEnabled(false), and the
	/// setting is put back to true before the tutorial box at the end. State changes here come from
	/// button clicks, next to the Escape handling in OnUpdate.
	/// </summary>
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
	
		// draw background
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Game.GUI_WIDTH, Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);
			
		// The window title is drawn before BeginGroup, so it uses screen coordinates.
		GUI.Box(rectBoxMain, game.GetText("ID_PERSONAL"), styleBoxMain);
		
		GUI.BeginGroup(rectBoxMain);
		{
			GUI.Label(rectDescription, game.GetText("ID_PERSONAL_000"), styleLabelDesc);
			
			// bedienung
			switch (game.vars.bedienungTyp)
			{
				// The portrait follows the hired service quality. Only these three values draw an
				// image and header; any other value leaves both empty.
				case Game.PersonalTyp.Schlecht:
				{
					GUI.DrawTexture(rectImageBedienung, textureBedienung01);
					GUI.Label(rectLabelBedienung, game.GetText("ID_BEDIENUNG"), styleLabelHeader);
			
					break;
				}
				
				case Game.PersonalTyp.Mittel:
				{
					GUI.DrawTexture(rectImageBedienung, textureBedienung02);
					GUI.Label(rectLabelBedienung, game.GetText("ID_BEDIENUNG"), styleLabelHeader);
			
					break;
				}
				
				case Game.PersonalTyp.Gut:
				{
					GUI.DrawTexture(rectImageBedienung, textureBedienung03);
					GUI.Label(rectLabelBedienung, game.GetText("ID_BEDIENUNG"), styleLabelHeader);
			
					break;
				}
			}
			
			// Shows the workers already employed from game.vars. rectLabelBedienungAnzahl shows
			// only the pending "+N".
			GUI.Label(rectLabelBedienung2, game.vars.anzahlBedienung+" "+game.GetText("ID_MITARBEITER"), styleLabelLeft);
			
			// Minus is disabled when nothing is pending or when the category is already full. The
			// check inside the click keeps the count from dropping below zero.
			if (anzahlBedienung == 0 || game.vars.anzahlBedienung == game.config.maxMitarbeiterBedienung)
			{
				GUI.DrawTexture(rectButtonBedienungMinus, textureMinusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonBedienungMinus, string.Empty, styleButtonMinus) == true)
				{
					game.PlaySfx(game.sfxButton);
					
					if (anzahlBedienung > 0)
					{
						anzahlBedienung--;
					}
					
					UpdateBedienung();
				}
			}
				
			GUI.Label(rectLabelBedienungAnzahl, strAnzahlBedienung, styleBoxFrame);
			
			// Plus is disabled once employed plus pending reaches the maximum. For example, with a
			// maximum of 10 and 7 employed, pending can rise to 3; then 7+3 >= 10 and the button
			// greys out. The check inside the click repeats the bound.
			if (game.vars.anzahlBedienung+anzahlBedienung >= game.config.maxMitarbeiterBedienung || game.vars.anzahlBedienung == game.config.maxMitarbeiterBedienung)
			{
				GUI.DrawTexture(rectButtonBedienungPlus, texturePlusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonBedienungPlus, string.Empty, styleButtonPlus) == true)
				{
					game.PlaySfx(game.sfxButton);
					if (game.vars.anzahlBedienung+anzahlBedienung < game.config.maxMitarbeiterBedienung)
					{	
						anzahlBedienung++;
					}
					UpdateBedienung();
				}
			}
			
			GUI.Label(rectLabelBedienungGehalt, strGehaltBedienung, styleBoxFrame);
			
			// securities
			GUI.DrawTexture(rectImageSecurity, textureSecurity);
			GUI.Label(rectLabelSecurity, game.GetText("ID_SECURITY"), styleLabelHeader);
			GUI.Label(rectLabelSecurity2, game.vars.anzahlSecurity+" "+game.GetText("ID_MITARBEITER"), styleLabelLeft);
		
			// Security uses the same minus and plus rules as the service staff, with its own
			// maximum.
			if (anzahlSecurity == 0 || game.vars.anzahlSecurity == game.config.maxMitarbeiterSecurity)
			{
				GUI.DrawTexture(rectButtonSecurityMinus, textureMinusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonSecurityMinus, string.Empty, styleButtonMinus) == true)
				{
					game.PlaySfx(game.sfxButton);
					
					if (anzahlSecurity > 0)
					{
						anzahlSecurity--;
					}
					
					UpdateSecurity();
				}
			}
				
			GUI.Label(rectLabelSecurityAnzahl, strAnzahlSecurity, styleBoxFrame);
			
			// Employed plus pending security may never go beyond maxMitarbeiterSecurity.
			if (game.vars.anzahlSecurity+anzahlSecurity >= game.config.maxMitarbeiterSecurity || game.vars.anzahlSecurity == game.config.maxMitarbeiterSecurity)
			{
				GUI.DrawTexture(rectButtonSecurityPlus, texturePlusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonSecurityPlus, string.Empty, styleButtonPlus) == true)
				{
					game.PlaySfx(game.sfxButton);
					if (game.vars.anzahlSecurity+anzahlSecurity < game.config.maxMitarbeiterSecurity)
					{
						anzahlSecurity++;
					}	
					UpdateSecurity();
				}
			}
			
			GUI.Label(rectLabelSecurityGehalt, strGehaltSecurity, styleBoxFrame);
			
			// kueche
			GUI.DrawTexture(rectImageKueche, textureKueche);
			GUI.Label(rectLabelKueche, game.GetText("ID_KUECHE"), styleLabelHeader);
			GUI.Label(rectLabelKueche2, game.vars.anzahlKueche+" "+game.GetText("ID_MITARBEITER"), styleLabelLeft);
		
			// Kitchen staff follow the same bounds, limited by maxMitarbeiterKueche.
			if (anzahlKueche == 0 || game.vars.anzahlKueche == game.config.maxMitarbeiterKueche)
			{
				GUI.DrawTexture(rectButtonKuecheMinus, textureMinusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonKuecheMinus, string.Empty, styleButtonMinus) == true)
				{
					game.PlaySfx(game.sfxButton);
					
					if (anzahlKueche > 0)
					{
						anzahlKueche--;
					}
					
					UpdateKueche();
				}
			}
				
			GUI.Label(rectLabelKuecheAnzahl, strAnzahlKueche, styleBoxFrame);
			
			if (game.vars.anzahlKueche+anzahlKueche >= game.config.maxMitarbeiterKueche || game.vars.anzahlKueche == game.config.maxMitarbeiterKueche)
			{
				GUI.DrawTexture(rectButtonKuechePlus, texturePlusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonKuechePlus, string.Empty, styleButtonPlus) == true)
				{
					game.PlaySfx(game.sfxButton);
					if (game.vars.anzahlKueche+anzahlKueche < game.config.maxMitarbeiterKueche)
					{	
						anzahlKueche++;
					}
					UpdateKueche();
				}
			}
			
			GUI.Label(rectLabelKuecheGehalt, strGehaltKueche, styleBoxFrame);
			
			// technik
			GUI.DrawTexture(rectImageTechniker, textureTechniker);
			GUI.Label(rectLabelTechniker, game.GetText("ID_TECHNIKER"), styleLabelHeader);
			GUI.Label(rectLabelTechniker2, game.vars.anzahlTechniker+" "+game.GetText("ID_MITARBEITER"), styleLabelLeft);
		
			// Technicians follow the same bounds, limited by maxMitarbeiterTechniker.
			if (anzahlTechniker == 0 || game.vars.anzahlTechniker == game.config.maxMitarbeiterTechniker)
			{
				GUI.DrawTexture(rectButtonTechnikerMinus, textureMinusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonTechnikerMinus, string.Empty, styleButtonMinus) == true)
				{
					game.PlaySfx(game.sfxButton);
					
					if (anzahlTechniker > 0)
					{
						anzahlTechniker--;
					}
					
					UpdateTechniker();
				}
			}
				
			GUI.Label(rectLabelTechnikerAnzahl, strAnzahlTechniker, styleBoxFrame);
			
			if (game.vars.anzahlTechniker+anzahlTechniker >= game.config.maxMitarbeiterTechniker || game.vars.anzahlTechniker == game.config.maxMitarbeiterTechniker)
			{
				GUI.DrawTexture(rectButtonTechnikerPlus, texturePlusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonTechnikerPlus, string.Empty, styleButtonPlus) == true)
				{
					game.PlaySfx(game.sfxButton);
					if (game.vars.anzahlTechniker+anzahlTechniker < game.config.maxMitarbeiterTechniker)
					{	
						anzahlTechniker++;
					}
					UpdateTechniker();
				}
			}
			GUI.Label(rectLabelTechnikerGehalt, strGehaltTechniker, styleBoxFrame);
			
			// reinigung
			GUI.DrawTexture(rectImageReinigung, textureReinigung);
			GUI.Label(rectLabelReinigung, game.GetText("ID_REINIGUNG"), styleLabelHeader);
			GUI.Label(rectLabelReinigung2, game.vars.anzahlReinigung+" "+game.GetText("ID_MITARBEITER"), styleLabelLeft);
		
			// Cleaning staff follow the same bounds, limited by maxMitarbeiterReinigung.
			if (anzahlReinigung == 0 || game.vars.anzahlReinigung == game.config.maxMitarbeiterReinigung)
			{
				GUI.DrawTexture(rectButtonReinigungMinus, textureMinusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonReinigungMinus, string.Empty, styleButtonMinus) == true)
				{
					game.PlaySfx(game.sfxButton);
					
					if (anzahlReinigung > 0)
					{
						anzahlReinigung--;
					}
					
					UpdateReinigung();
				}
			}
				
			GUI.Label(rectLabelReinigungAnzahl, strAnzahlReinigung, styleBoxFrame);
			
			if (game.vars.anzahlReinigung+anzahlReinigung >= game.config.maxMitarbeiterReinigung || game.vars.anzahlReinigung == game.config.maxMitarbeiterReinigung)
			{
				GUI.DrawTexture(rectButtonReinigungPlus, texturePlusDisabled);
			}
			else
			{
				if (GUI.Button(rectButtonReinigungPlus, string.Empty, styleButtonPlus) == true)
				{
					game.PlaySfx(game.sfxButton);
					if (game.vars.anzahlReinigung+anzahlReinigung < game.config.maxMitarbeiterReinigung)
					{	
						anzahlReinigung++;
					}	
					UpdateReinigung();
				}
			}
			
			GUI.Label(rectLabelReinigungGehalt, strGehaltReinigung, styleBoxFrame);
			
			// calc gehalt gesamt
			int tmpGehaltGesamt = GehaltGesamt();
			// Counts only pending hires, not employed ones. Buy uses it to stay disabled while
			// nothing is selected.
			int tmpMitarbeiterGesamt = MitarbeiterGesamt();
			
			// A zero total uses the neutral frame. A positive total turns red when it exceeds
			// vermoegen and green otherwise; for example, 2400 against 2000 is red, and Buy is
			// also disabled.
			if (tmpGehaltGesamt == 0)
			{
				GUI.Label(rectLabelGehaltGesamt, StringUtil.FormatCurrency(tmpGehaltGesamt)+" "+game.GetText("ID_EURO"), styleBoxFrame);
			}
			else
			{
				if (tmpGehaltGesamt > game.vars.vermoegen)
				{
					GUI.Label(rectLabelGehaltGesamt, StringUtil.FormatCurrency(tmpGehaltGesamt)+" "+game.GetText("ID_EURO"), styleBoxFrameRed);
				}
				else
				{
					GUI.Label(rectLabelGehaltGesamt, StringUtil.FormatCurrency(tmpGehaltGesamt)+" "+game.GetText("ID_EURO"), styleBoxFrameGreen);
				}
			}
			
			// return
			if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack) == true)
			{
				// Leaving through Back charges nothing. The pending counts stay set until
				// OnActivate clears them.
				game.PlaySfx(game.sfxButton);
				state = State.AnsichtBueroSelected;
			}
			
			// buy			
			if (tmpGehaltGesamt <= game.vars.vermoegen && tmpMitarbeiterGesamt > 0)
			{
				// Buy is clickable only when the total is affordable and at least one worker is
				// pending. The deduction below therefore cannot push vermoegen below zero.
				if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy) == true)
				{
					game.PlaySfx(game.sfxBuy);
					// The cost is paid once, up front, for the whole phase, because each gehalt
					// value already includes wiesenphaseTage.
					game.vars.vermoegen -= tmpGehaltGesamt;
					game.vars.anzahlBedienung += anzahlBedienung;
					game.vars.anzahlSecurity += anzahlSecurity;
					game.vars.anzahlKueche += anzahlKueche;
					game.vars.anzahlTechniker += anzahlTechniker;
					game.vars.anzahlReinigung += anzahlReinigung;
					
					// update characters
					characterSystem.add_bedienung = anzahlBedienung;
					// Kitchen hires go to add_theke and cleaning hires to add_putzfrau. All five
					// add_ fields must be set before characterSystem.OnUpdate runs on the next
					// line.
					characterSystem.add_theke = anzahlKueche;
					characterSystem.add_techniker = anzahlTechniker;
					characterSystem.add_security = anzahlSecurity;
					characterSystem.add_putzfrau = anzahlReinigung;
				
					characterSystem.OnUpdate();
					
					// After a purchase the menu hands control back to the office view. The pending
					// counts are not cleared here.
					state = State.AnsichtBueroSelected;
				}
			}
			else
			{
				GUI.DrawTexture(rectButtonBuy, textureBuyDisabled);
			}
		}
		GUI.EndGroup();
		
		// These view buttons come after EndGroup and use wiesenphase's screen-space rects and
		// styles. The empty-text GUIContent carries only a tooltip.
		if (GUI.Button(wiesenphase.rectButtonAnsichtPlatz, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_017")), wiesenphase.styleButtonAnsichtPlatz) == true)
		{
			game.PlaySfx(game.sfxButton);
			state = State.AnsichtPlatzSelected;
		}
		
		if (GUI.Button(wiesenphase.rectButtonAnsichtZelt, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_018")), wiesenphase.styleButtonAnsichtZelt) == true)
		{
			game.PlaySfx(game.sfxButton);
			state = State.AnsichtZeltSelected;
		}
		
		if (GUI.Button(wiesenphase.rectButtonAnsichtBuero, new GUIContent(string.Empty, game.GetText("ID_TOOLTIP_019")), wiesenphase.styleButtonAnsichtBuero) == true)
		{
			game.PlaySfx(game.sfxButton);
			state = State.AnsichtBueroSelected;
		}
						
		// The tutorial box is drawn last, so it appears above everything drawn before it.
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			
			// Setting the flag makes later OnActivate calls go straight to Main.
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_PERSONAL"))
			{
				game.vars.tutorialWiesenphasePersonalDone = true;
				state = State.Main;
			}
		}
	}
	
	/// <summary>
	/// Cost is count times the daily wage for the current service quality times the phase days. The
	/// enum's int value indexes wiesenphaseGehaltBedienung. For example, 3 workers at 50 per day
	/// over 16 days gives 150, then 2400.
	/// </summary>
	private void UpdateBedienung()
	{
		int tmpPreis = anzahlBedienung * game.config.wiesenphaseGehaltBedienung[(int)game.vars.bedienungTyp];
		int tmpPreisGesamt = tmpPreis * game.config.wiesenphaseTage;
		
		if (anzahlBedienung == 0)
		{
			// With a count of zero, the concatenation gives the same "0 ..." text as the other
			// kinds.
			strAnzahlBedienung = anzahlBedienung+" "+game.GetText("ID_MITARBEITER");
		}
		else
		{
			strAnzahlBedienung = "+"+anzahlBedienung+" "+game.GetText("ID_MITARBEITER");
		}
		
		strGehaltBedienung = StringUtil.FormatCurrency(tmpPreisGesamt)+" "+game.GetText("ID_EURO");
		
		gehaltBedienung = tmpPreisGesamt;
	}
	
	/// <summary>
	/// Security, kitchen, technician and cleaning staff use one flat daily wage each, with no
	/// quality index; otherwise the result is worked out as in UpdateBedienung.
	/// </summary>
	private void UpdateSecurity()
	{
		int tmpPreis = anzahlSecurity * game.config.wiesenphaseGehaltSecurity;
		int tmpPreisGesamt = tmpPreis * game.config.wiesenphaseTage;
		
		if (anzahlSecurity == 0)
		{
			strAnzahlSecurity = "0 "+game.GetText("ID_MITARBEITER");
		}
		else
		{
			strAnzahlSecurity = "+"+anzahlSecurity+" "+game.GetText("ID_MITARBEITER");
		}
		
		// The formatted total is cached for the salary frame, and the raw value is kept for
		// GehaltGesamt.
		strGehaltSecurity = StringUtil.FormatCurrency(tmpPreisGesamt)+" "+game.GetText("ID_EURO");
		
		gehaltSecurity = tmpPreisGesamt;
	}
	
	/// <summary>
	/// Kitchen cost is count times wiesenphaseGehaltKueche times wiesenphaseTage.
	/// </summary>
	private void UpdateKueche()
	{
		int tmpPreis = anzahlKueche * game.config.wiesenphaseGehaltKueche;
		int tmpPreisGesamt = tmpPreis * game.config.wiesenphaseTage;
		
		if (anzahlKueche == 0)
		{
			strAnzahlKueche = "0 "+game.GetText("ID_MITARBEITER");
		}
		else
		{
			strAnzahlKueche = "+"+anzahlKueche+" "+game.GetText("ID_MITARBEITER");
		}
		
		strGehaltKueche = StringUtil.FormatCurrency(tmpPreisGesamt)+" "+game.GetText("ID_EURO");
		
		gehaltKueche = tmpPreisGesamt;
	}
	
	/// <summary>
	/// Technician cost is count times wiesenphaseGehaltTechniker times wiesenphaseTage.
	/// </summary>
	private void UpdateTechniker()
	{
		int tmpPreis = anzahlTechniker * game.config.wiesenphaseGehaltTechniker;
		int tmpPreisGesamt = tmpPreis * game.config.wiesenphaseTage;
		
		if (anzahlTechniker == 0)
		{
			strAnzahlTechniker = "0 "+game.GetText("ID_MITARBEITER");
		}
		else
		{
			strAnzahlTechniker = "+"+anzahlTechniker+" "+game.GetText("ID_MITARBEITER");
		}
		
		strGehaltTechniker = StringUtil.FormatCurrency(tmpPreisGesamt)+" "+game.GetText("ID_EURO");
		
		gehaltTechniker = tmpPreisGesamt;
	}

	/// <summary>
	/// Cleaning cost is count times wiesenphaseGehaltReinigung times wiesenphaseTage.
	/// </summary>
	private void UpdateReinigung()
	{
		int tmpPreis = anzahlReinigung * game.config.wiesenphaseGehaltReinigung;
		int tmpPreisGesamt = tmpPreis * game.config.wiesenphaseTage;
		
		if (anzahlReinigung == 0)
		{
			strAnzahlReinigung = "0 "+game.GetText("ID_MITARBEITER");
		}
		else
		{
			strAnzahlReinigung = "+"+anzahlReinigung+" "+game.GetText("ID_MITARBEITER");
		}
		
		strGehaltReinigung = StringUtil.FormatCurrency(tmpPreisGesamt)+" "+game.GetText("ID_EURO");
		
		gehaltReinigung = tmpPreisGesamt;
	}
	
	/// <summary>
	/// Adds the cached costs, so the result is current only because every count change calls its
	/// Update method. Buy compares this sum against vermoegen.
	/// </summary>
	private int GehaltGesamt()
	{
		return gehaltBedienung + gehaltSecurity + gehaltKueche + gehaltTechniker + gehaltReinigung;
	}
	
	/// <summary>
	/// A result of zero means nothing is selected, and Buy stays disabled.
	/// </summary>
	private int MitarbeiterGesamt()
	{
		return anzahlBedienung + anzahlSecurity + anzahlKueche + anzahlTechniker + anzahlReinigung;
	}
}
