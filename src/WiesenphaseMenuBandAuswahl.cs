/*
 * Runs a band-booking screen that lists every band in a scroll view, colours each price by whether
 * current funds cover it, and books a band in exchange for that price. OnActivate resets the
 * scroll position and picks Tutorial or Main from a saved flag. OnUpdate and OnDrawGUI then move
 * the state toward Closed, which a caller can poll through IsClosed. On every way out,
 * game.vars.bandNum and bandQualitaet are left either as the booked band's values or as -1 when
 * nothing was booked.
 */
using UnityEngine;

public class WiesenphaseMenuBandAuswahl : MonoBehaviour
{
	public enum State
	{
		Tutorial,
		Main,
		Closed
	}
	public Game game;
	public WiesenphaseMenuBandAuswahl.State state;
	
	public Rect rectWindow;
	public Rect rectScrollView;
	public Rect rectScrollViewContent;
	public Rect rectButtonClose;
	public Texture textureBackground;
	
	/// <summary>
	/// Scroll offset into the band list, kept across frames by passing it back into
	/// GUI.BeginScrollView and reset to zero on each activation.
	/// </summary>
	private Vector2 scrollPos;
	
	// styles
	private GUIStyle styleWindow;
	private GUIStyle styleBandBox;
	private GUIStyle styleButtonBack;
	private GUIStyle styleButtonDisabled;
	private GUIStyle styleBandName;
	private GUIStyle styleBandDesc;
	private GUIStyle stylePreisGreen;
	private GUIStyle styleEventGreen;
	private GUIStyle stylePreisRed;
	
	public bool IsClosed()
	{
		return this.state == WiesenphaseMenuBandAuswahl.State.Closed;
	}
	
	public void OnInit()
	{
		this.styleWindow = this.game.guiSkin.FindStyle("box_window");
		this.styleBandBox = this.game.guiSkin.FindStyle("box_frame");
		this.styleButtonDisabled = this.game.guiSkin.FindStyle("button_disabled");
		
		this.styleBandName = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleBandName.font = this.game.fontMediumBold;
		this.styleBandName.alignment = TextAnchor.UpperLeft;
		
		this.styleBandDesc = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.styleBandDesc.font = this.game.fontSmallNormal;
		this.styleBandDesc.wordWrap = true;
		this.styleBandDesc.clipping = TextClipping.Clip;
		this.styleBandDesc.alignment = TextAnchor.UpperLeft;
		
		this.stylePreisGreen = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.stylePreisGreen.font = this.game.fontMediumBold;
		this.stylePreisGreen.normal.textColor = this.game.textColorGreen;
		
		this.stylePreisRed = new GUIStyle(this.game.guiSkin.FindStyle("label"));
		this.stylePreisRed.font = this.game.fontMediumBold;
		this.stylePreisRed.normal.textColor = this.game.textColorRed;
	}
	
	public void OnActivate()
	{
		this.scrollPos = Vector2.zero;
		
		if (!this.game.vars.tutorialWiesenphaseMusikboerseDone)
		{
			this.state = WiesenphaseMenuBandAuswahl.State.Tutorial;
		}
		else 
		{
			this.state = WiesenphaseMenuBandAuswahl.State.Main;	
		}
	}
	
	public void OnUpdate()
	{
		switch( this.state)
		{
			case WiesenphaseMenuBandAuswahl.State.Tutorial:
			// Escape during the tutorial counts as dismissing it, so the flag is saved and the
			// tutorial is not shown again on later activations.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				this.game.vars.tutorialWiesenphaseMusikboerseDone = true;
				Game.SetGUIEnabled(true);
				this.state = WiesenphaseMenuBandAuswahl.State.Main;
			}
			break;
			
			case WiesenphaseMenuBandAuswahl.State.Main:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Leaving with Escape books nothing, so band and quality are set to -1 exactly as
				// the close button does.
				this.game.vars.bandNum = -1;
				this.game.vars.bandQualitaet = -1;
				Game.SetGUIEnabled(true);
				this.state = WiesenphaseMenuBandAuswahl.State.Closed;
			}
			break;				
		}
	}
	
	public void OnDrawGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Game.GUI_WIDTH, Game.GUI_HEIGHT), this.textureBackground, ScaleMode.StretchToFill);
		
		if (this.state == WiesenphaseMenuBandAuswahl.State.Tutorial)
		{
			// While the tutorial is showing, everything drawn below is inert until the message box
			// at the end re-enables GUI.
			Game.SetGUIEnabled(false);
		}
		else 
		{
			Game.SetGUIEnabled(true);
		}		
		
		// draw
		GUI.Box(this.rectWindow, this.game.GetText("ID_MUSIKBOERSE"), this.styleWindow);
		// Each band row is 200 pixels tall with a 20 pixel gap, so the scrollable height is the
		// band count times 220; for example, 5 bands give 1100 pixels.
		this.rectScrollViewContent.height = this.game.config.musikboerseNumBands * 220;
		this.scrollPos = GUI.BeginScrollView(this.rectScrollView, this.scrollPos, this.rectScrollViewContent);
		for (int i = 0; i < this.game.config.musikboerseNumBands; i++)
		{
			// musikboerseOrder maps a display row to a band index, and that index selects price,
			// quality and the two-digit text ids; for example, band 3 reads ID_BAND_03 and
			// ID_BAND_DESC_03.
			int bandNum = this.game.vars.musikboerseOrder[i];			
			int currentPrice = this.game.config.musikboerseBandPreise[bandNum];
			int qualitaet = this.game.config.musikboerseBandQualitaet[bandNum];
			
			Rect rect = new Rect(0, i * 220, 1350, 200 );				
	
			string bandName = this.game.GetText("ID_BAND_" + bandNum.ToString("00"));
			string bandDesc = this.game.GetText("ID_BAND_DESC_" + bandNum.ToString("00"));
			string priceAsString = StringUtil.FormatCurrency(currentPrice) + " " + this.game.GetText("ID_EURO");
			
			GUI.Box(rect, string.Empty, this.styleBandBox);			
			GUI.Label( new Rect(rect.x + 20, rect.y + 20, rect.width - 40, 40), bandName, this.styleBandName);
			GUI.Label( new Rect(rect.x + 20, rect.y + 60, rect.width - 40, 80), bandDesc, this.styleBandDesc);
			
			GUI.Label( new Rect(rect.x + 20, rect.y + 140, 80, 40), this.game.GetText("ID_PREIS"));
			// A price equal to the current funds still counts as affordable, both for the green
			// colour and for the active button below.
			if (currentPrice <= this.game.vars.vermoegen)
			{
				GUI.Label(new Rect(rect.x + 100, rect.y + 140, rect.width - 350, 40), priceAsString, this.stylePreisGreen);
			}
			else 
			{
				GUI.Label(new Rect(rect.x + 100, rect.y + 140, rect.width - 350, 40), priceAsString, this.stylePreisRed);
			}
			if (currentPrice <= this.game.vars.vermoegen)
			{
				// The x position of 1130 is in scroll-view content coordinates, so the button
				// scrolls together with its row.
				if (GUI.Button(new Rect( 1130, rect.y + 120, 200, 60), this.game.GetText("ID_BUCHEN")))
				{
					this.game.PlaySfx(this.game.sfxBuy);
					
					// Booking takes the money, records band and quality, and closes the screen in
					// the same click.
					this.game.vars.vermoegen -= currentPrice;
					this.game.vars.bandNum = bandNum;
					this.game.vars.bandQualitaet = qualitaet;
					Game.SetGUIEnabled(true);
					this.state = WiesenphaseMenuBandAuswahl.State.Closed;
				}				
			}
			else 
			{	
				// Disabling GUI only around this call draws the unaffordable button inert; afterwards
				// GUI goes back to what the state set above, so the tutorial keeps the list disabled.
				Game.SetGUIEnabled(false);
				GUI.Button(new Rect( 1130, rect.y + 120, 200, 60), this.game.GetText("ID_BUCHEN"), this.styleButtonDisabled );
				Game.SetGUIEnabled(this.state != WiesenphaseMenuBandAuswahl.State.Tutorial);
			}
		}
		GUI.EndScrollView();
		
		// The close button sits outside the scroll view and cannot be pressed during the tutorial,
		// because GUI is disabled at that point.
		if (GUI.Button(this.rectButtonClose, this.game.GetText("ID_CLOSE")))
		{			
			this.game.PlaySfx(this.game.sfxButton);
			
			// no booking was made -> set values to invalid state
			this.game.vars.bandNum = -1;
			this.game.vars.bandQualitaet = -1;
			
			Game.SetGUIEnabled(true);
			this.state = WiesenphaseMenuBandAuswahl.State.Closed;
		}
		
		// The tutorial box is drawn last so that it appears over the list, and GUI is re-enabled
		// so that its own confirm button responds.
		if (this.state == WiesenphaseMenuBandAuswahl.State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			if (this.game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_MUSIKBOERSE"))
			{
				this.game.vars.tutorialWiesenphaseMusikboerseDone = true;
				this.state = WiesenphaseMenuBandAuswahl.State.Main;	
			}			
		}
	}
}
