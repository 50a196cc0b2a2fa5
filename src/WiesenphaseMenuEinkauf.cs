/*
 * Runs a purchasing screen for extra beer and chicken: the player steps quantities up or down,
 * sees the resulting costs, and buys both in one transaction. OnActivate zeroes both quantities
 * and sets Tutorial or Main from a saved flag. On every frame, OnUpdate calls UpdateBier and
 * UpdateHendl to turn quantities into totals and display strings, and OnDrawGUI then draws those
 * cached values. OnDrawGUI also handles the plus and minus clicks, which change only the
 * quantities, so the totals it colours, checks and charges are the ones from the most recent
 * update call. Leaving to another view is signalled only through the public state, which the
 * caller reads.
 */
using UnityEngine;

public class WiesenphaseMenuEinkauf : MonoBehaviour
{
	public Game game;
	public Wiesenphase wiesenphase;
	public Texture textureBackground;
	
	public Texture textureBier01;
	public Texture textureBier02;
	public Texture textureBier03;
	public Texture textureBier04;
	public Texture textureHendl01;
	public Texture textureHendl02;
	public Texture textureHendl03;
	public Texture textureHendl04;
	public Texture textureBuyDisabled;
	
	public Rect rectBoxMain;
	public Rect rectDescription;
					
	public Rect rectImageBier;
	public Rect rectLabelBierSorte;
	public Rect rectLabelBierVertrag;
	public Rect rectButtonBierMinus;
	public Rect rectLabelBierMenge;
	public Rect rectButtonBierPlus;
	public Rect rectLabelBierGesamtpreis;
	
	public Rect rectImageHendl;
	public Rect rectLabelHendlSorte;
	public Rect rectLabelHendlVertrag;
	public Rect rectButtonHendlMinus;
	public Rect rectLabelHendlMenge;
	public Rect rectButtonHendlPlus;
	public Rect rectLabelHendlGesamtpreis;
	
	public Rect rectButtonBack;
	public Rect rectButtonBuy;
	
	/// <summary>
	/// Hidden in the inspector because it is set only at runtime by OnActivate and by the screen's
	/// own input handling.
	/// </summary>
	[HideInInspector] 
	public WiesenphaseMenuEinkauf.State state;
	
	/// <summary>
	/// Quantities chosen on this screen; they are added to stock only when the buy button is
	/// pressed, and they are zeroed on each activation.
	/// </summary>
	private int mengeBier = 0;
	private int mengeHendl = 0;
	/// <summary>
	/// Cached totals in currency, produced by UpdateBier and UpdateHendl; drawing and buying read
	/// these rather than recomputing them.
	/// </summary>
	private int gesamtpreisBier = 0;
	private int gesamtpreisHendl = 0;
	
	/// <summary>
	/// Display strings rebuilt on each update so that OnDrawGUI only has to draw them.
	/// </summary>
	private string strBierMenge;
	private string strBierGesamtpreis;
	private string strBierVertrag;
	
	private string strHendlMenge;
	private string strHendlGesamtpreis;
	private string strHendlVertrag;
	
	// styles
	private GUIStyle styleBoxMain;
	private GUIStyle styleLabelDesc;
	private GUIStyle styleLabelSorte;
	private GUIStyle styleLabelLeft;
	private GUIStyle styleLabelRight;
	private GUIStyle styleButtonPlus;
	private GUIStyle styleButtonMinus;
	private GUIStyle styleBoxFrame;
	private GUIStyle styleBoxFrameRed;
	private GUIStyle styleBoxFrameGreen;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonBuy;	
	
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
		this.styleBoxMain = this.game.guiSkin.FindStyle("box_window");
		this.styleButtonPlus = this.game.guiSkin.FindStyle("button_plus");
		this.styleButtonMinus = this.game.guiSkin.FindStyle("button_minus");
		this.styleBoxFrame = this.game.guiSkin.FindStyle("box_frame");
		this.styleButtonBack = this.game.guiSkin.FindStyle("button_back");
		this.styleButtonBuy = this.game.guiSkin.FindStyle("button_buy");

		this.styleLabelDesc = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleLabelDesc.alignment = TextAnchor.UpperLeft;	
	
		this.styleLabelSorte = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleLabelSorte.font = this.game.fontMediumBold;
		this.styleLabelSorte.alignment = TextAnchor.MiddleLeft;							
	
		this.styleLabelLeft = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleLabelLeft.alignment = TextAnchor.MiddleLeft;		
		this.styleLabelRight = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleLabelRight.alignment = TextAnchor.MiddleRight;		
	
		// Copies of the frame style that differ only in text colour, so a total can be marked
		// affordable or not without changing its layout.
		this.styleBoxFrameRed = new GUIStyle(this.game.guiSkin.FindStyle("box_frame"));
		this.styleBoxFrameRed.normal.textColor = this.game.textColorRed;		

		this.styleBoxFrameGreen = new GUIStyle(this.game.guiSkin.FindStyle("box_frame"));
		this.styleBoxFrameGreen.normal.textColor = this.game.textColorGreen;		
	}
	
	public void OnActivate()
	{										
		this.mengeBier = 0;
		this.mengeHendl = 0;
		// Recomputing right after zeroing means the first drawn frame already shows zero
		// quantities and totals rather than leftovers from an earlier visit.
		this.UpdateBier();
		this.UpdateHendl();		
		
		if (this.game.vars.tutorialWiesenphaseEinkaufDone)
		{
			this.state = WiesenphaseMenuEinkauf.State.Main;
		}
		else 
		{
			this.state = WiesenphaseMenuEinkauf.State.Tutorial;
		}
	}
	
	public void OnUpdate()
	{
		this.UpdateBier();
		this.UpdateHendl();		
		
		if (this.state == WiesenphaseMenuEinkauf.State.Main)
		{
        	if (Input.GetKeyDown(KeyCode.Escape))
		    {      		
				// In Main, Escape returns to the office view; in Tutorial, it only dismisses the
				// tutorial.
				this.state = WiesenphaseMenuEinkauf.State.AnsichtBueroSelected;
        	}
		}
		else 
		{
			if ( this.state == WiesenphaseMenuEinkauf.State.Tutorial) 
			{
        		if (Input.GetKeyDown(KeyCode.Escape))
				{      		
					this.state = WiesenphaseMenuEinkauf.State.Main;
				}
			}
		}
	}
	
	public void OnDrawGUI()
	{
		if (this.state == WiesenphaseMenuEinkauf.State.Tutorial)
		{
			Game.SetGUIEnabled(false);
		}
		else 
		{
			Game.SetGUIEnabled(true);
		}		
		
		GUI.DrawTexture(new Rect(0f, 0f, Game.GUI_WIDTH, Game.GUI_HEIGHT), this.textureBackground, ScaleMode.StretchToFill);
		
		// main group
		GUI.Box(this.rectBoxMain, this.game.GetText("ID_EINKAUF"), this.styleBoxMain);
		// Rects drawn inside the group are relative to rectBoxMain's top-left corner, while the
		// view buttons after EndGroup use screen coordinates.
		GUI.BeginGroup(this.rectBoxMain);
		
		GUI.Label(this.rectDescription, this.game.GetText("ID_EINKAUF_000"), this.styleLabelDesc);
		
		// bier
		switch (this.game.vars.bierSorte)
		{
		case Game.BierSorte.Schlecht:			
			GUI.Label(this.rectLabelBierSorte, this.game.GetText("ID_BIER_01"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageBier, this.textureBier01);
			break;
		case Game.BierSorte.Mittel:
			GUI.Label(this.rectLabelBierSorte, this.game.GetText("ID_BIER_02"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageBier, this.textureBier02);
			break;
		case Game.BierSorte.Gut:
			GUI.Label(this.rectLabelBierSorte, this.game.GetText("ID_BIER_03"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageBier, this.textureBier03);
			break;
		case Game.BierSorte.Premium:
			GUI.Label(this.rectLabelBierSorte, this.game.GetText("ID_BIER_04"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageBier, this.textureBier04);
			break;
		}
		GUI.Label(this.rectLabelBierVertrag, this.strBierVertrag, this.styleLabelLeft);
		
		GUI.Label(this.rectLabelBierMenge, this.strBierMenge, this.styleBoxFrame);
		if (GUI.Button(this.rectButtonBierPlus, string.Empty, this.styleButtonPlus) )
		{
			// The amount rises in configured steps and stops at the cap; for example, with a step
			// of 10, a cap of 50 and a current 45, the result is min(55, 50) = 50.
			this.mengeBier = Mathf.Min( this.mengeBier + this.game.config.bierStepSize, this.game.config.maxBierZukauf);
		}
		if (GUI.Button(this.rectButtonBierMinus, string.Empty, this.styleButtonMinus) )
		{
			// Stepping down stops at zero, so the amount is never negative; for example, 5 minus a
			// step of 10 gives 0.
			this.mengeBier = Mathf.Max( this.mengeBier - this.game.config.bierStepSize, 0);
		}
		// A zero total gets the neutral frame, while a nonzero total turns red when beer and
		// chicken together exceed funds, even if beer alone would fit.
		if (this.gesamtpreisBier == 0)
		{
			GUI.Label(this.rectLabelBierGesamtpreis, this.strBierGesamtpreis, this.styleBoxFrame);
		}
		else if ((this.gesamtpreisBier + this.gesamtpreisHendl) > this.game.vars.vermoegen)
		{
			GUI.Label(this.rectLabelBierGesamtpreis, this.strBierGesamtpreis, this.styleBoxFrameRed);
		}
		else 
		{
			GUI.Label(this.rectLabelBierGesamtpreis, this.strBierGesamtpreis, this.styleBoxFrameGreen);
		}
		
		// hendl
		switch (this.game.vars.hendlSorte)
		{
		case Game.HendlSorte.Schlecht:
			GUI.Label(this.rectLabelHendlSorte, this.game.GetText("ID_HENDL_01"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageHendl, this.textureHendl01);
			break;
		case Game.HendlSorte.Mittel:
			GUI.Label(this.rectLabelHendlSorte, this.game.GetText("ID_HENDL_02"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageHendl, this.textureHendl02);
			break;
		case Game.HendlSorte.Gut:
			GUI.Label(this.rectLabelHendlSorte, this.game.GetText("ID_HENDL_03"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageHendl, this.textureHendl03);
			break;
		case Game.HendlSorte.Premium:
			GUI.Label(this.rectLabelHendlSorte, this.game.GetText("ID_HENDL_04"), this.styleLabelSorte);		
			GUI.DrawTexture(this.rectImageHendl, this.textureHendl04);
			break;
		}
		GUI.Label(this.rectLabelHendlVertrag, this.strHendlVertrag, this.styleLabelLeft);
		
		GUI.Label(this.rectLabelHendlMenge, this.strHendlMenge, this.styleBoxFrame);
		if (GUI.Button(this.rectButtonHendlPlus, string.Empty, this.styleButtonPlus) )
		{
			this.mengeHendl = Mathf.Min( this.mengeHendl + this.game.config.hendlStepSize, this.game.config.maxHendlZukauf);
		}
		if (GUI.Button(this.rectButtonHendlMinus, string.Empty, this.styleButtonMinus) )
		{
			this.mengeHendl = Mathf.Max( this.mengeHendl - this.game.config.hendlStepSize, 0);
		}
		// Uses the same colouring rule as the beer total, also based on the combined cost of both
		// items.
		if (this.gesamtpreisHendl == 0)
		{
			GUI.Label(this.rectLabelHendlGesamtpreis, this.strHendlGesamtpreis, this.styleBoxFrame);
		}
		else if ((this.gesamtpreisBier + this.gesamtpreisHendl) > this.game.vars.vermoegen)
		{		
			GUI.Label(this.rectLabelHendlGesamtpreis, this.strHendlGesamtpreis, this.styleBoxFrameRed);			
		}
		else 
		{			
			GUI.Label(this.rectLabelHendlGesamtpreis, this.strHendlGesamtpreis, this.styleBoxFrameGreen);
		}
		
		// buttons
		if (GUI.Button(this.rectButtonBack, string.Empty, this.styleButtonBack))
		{
			this.game.PlaySfx(this.game.sfxButton);			
			this.state = WiesenphaseMenuEinkauf.State.AnsichtBueroSelected;
		}
		
		// The buy button is active only when something is chosen and the combined cost is at most
		// the current funds; in every other case the disabled texture is drawn in its place.
		if ((mengeBier > 0) || (mengeHendl > 0))
		{
			if ((gesamtpreisBier+gesamtpreisHendl) <= this.game.vars.vermoegen) 
			{		
				if (GUI.Button(this.rectButtonBuy, string.Empty, this.styleButtonBuy))
				{
					this.game.PlaySfx(this.game.sfxBuy);			
					// Both items are added and the combined cost is deducted in one step, and the
					// screen then returns to the office.
					this.game.vars.bierVorrat += mengeBier;
					this.game.vars.hendlVorrat += mengeHendl;
					this.game.vars.vermoegen -= gesamtpreisBier+gesamtpreisHendl;
					this.state = WiesenphaseMenuEinkauf.State.AnsichtBueroSelected;		
				}
			}
			else
			{
				GUI.DrawTexture(this.rectButtonBuy, this.textureBuyDisabled);
			}
		}
		else 
		{
			GUI.DrawTexture(this.rectButtonBuy, this.textureBuyDisabled);
		}

		GUI.EndGroup();	
		
		// The view buttons are drawn after EndGroup, so their wiesenphase rects are placed in
		// screen space rather than inside the box.
		if (GUI.Button(this.wiesenphase.rectButtonAnsichtPlatz, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_017")), this.wiesenphase.styleButtonAnsichtPlatz))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.state = WiesenphaseMenuEinkauf.State.AnsichtPlatzSelected;
		}	
		if (GUI.Button(this.wiesenphase.rectButtonAnsichtZelt, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_018")), this.wiesenphase.styleButtonAnsichtZelt))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.state = WiesenphaseMenuEinkauf.State.AnsichtZeltSelected;
		}
		if (GUI.Button(this.wiesenphase.rectButtonAnsichtBuero, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_019")), this.wiesenphase.styleButtonAnsichtBuero))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.state = WiesenphaseMenuEinkauf.State.AnsichtBueroSelected;
		}
		
		// The tutorial box is drawn last so that it covers the screen, and GUI is re-enabled only
		// for it.
		if (this.state == WiesenphaseMenuEinkauf.State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			if (this.game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_EINKAUF"))
			{
        		this.game.vars.tutorialWiesenphaseEinkaufDone = true;
		        this.state = WiesenphaseMenuEinkauf.State.Main;
			}
		}
	}
	
	private void UpdateBier()
	{	
		// The unit price is taken from an array indexed by the beer type cast to int, so the
		// array's order has to match the enum's order.
		int price = this.game.config.wiesenphaseEinkaufspreisBier[(int)this.game.vars.bierSorte];
		int total = this.mengeBier * price;
		
		if (this.game.vars.schattenmannBierRabatt > 0)
		{
			// The discount is a percentage applied in integer steps of whole hundreds; for
			// example, a total of 250 with a discount of 10 gives 250 / 100 * 10 = 20, so the
			// total becomes 230.
			int rabatt = (total / 100) * this.game.vars.schattenmannBierRabatt;
			total = total - rabatt;
			if (total < 0) { total = 0; }
		}
		
		// A plus sign is shown only for a nonzero amount, which marks it as extra stock on top of
		// the contract.
		if (this.mengeBier == 0)
		{
			this.strBierMenge = StringUtil.FormatAmount(this.mengeBier) + " " + this.game.GetText("ID_LITER");
		}
		else 
		{
			this.strBierMenge = "+" + StringUtil.FormatAmount(this.mengeBier) + " " + this.game.GetText("ID_LITER");
		}
		this.strBierGesamtpreis = StringUtil.FormatCurrency(total) + " " + this.game.GetText("ID_EURO");
		// The contract line shows the daily amount from aufbauphaseMengeBier, which does not
		// depend on what is chosen here.
		this.strBierVertrag = this.game.GetText("ID_VERTRAG") + " " + StringUtil.FormatAmount(this.game.vars.aufbauphaseMengeBier) + " " + this.game.GetText("ID_LITER_PRO_TAG");
		this.gesamtpreisBier = total;
	}
	
	private void UpdateHendl()
	{		
		int price = this.game.config.wiesenphaseEinkaufspreisHendl[(int)this.game.vars.hendlSorte];
		// Unlike UpdateBier, no discount is applied, so the total is simply the quantity times the
		// unit price for the current chicken type.
		int total = this.mengeHendl * price;
		
		if (this.mengeHendl == 0)
		{
			this.strHendlMenge = StringUtil.FormatAmount(this.mengeHendl) + " " + this.game.GetText("ID_STUECK");
		}
		else 
		{
			this.strHendlMenge = "+" + StringUtil.FormatAmount(this.mengeHendl) + " " + this.game.GetText("ID_STUECK");
		}
		this.strHendlGesamtpreis = StringUtil.FormatCurrency(total) + " " + this.game.GetText("ID_EURO");
		this.strHendlVertrag = this.game.GetText("ID_VERTRAG") + " " + StringUtil.FormatAmount(this.game.vars.aufbauphaseMengeHendl) + " " + this.game.GetText("ID_STUECK_PRO_TAG");
		this.gesamtpreisHendl = total;
	}
	
}
