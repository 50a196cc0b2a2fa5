/*
 * Acts as the office hub of the field phase: it shows buttons for switching between the three
 * views and for opening six submenus, and it reports the player's choice through its public state.
 * OnActivate hides all six submenu objects and chooses Tutorial or Main from a saved flag. In
 * OnDrawGUI, a submenu button activates that submenu's GameObject on the shared Wiesenphase and
 * sets the matching Selected state. OnUpdate only reacts to Escape in Main and Tutorial, so once a
 * Selected state is set, this class leaves it in place and the caller must read it.
 */
using UnityEngine;

public class WiesenphaseMenuBuero : MonoBehaviour
{
	public WiesenphaseMenuBuero.State state;
    public Game game;
	public Wiesenphase wiesenphase;
	public Texture textureBackground;	
	
	public Rect rectButtonEinstellungen;
	public Rect rectButtonLabor;
	public Rect rectButtonPersonal;
	public Rect rectButtonMarketing;
	public Rect rectButtonEinkauf;
	public Rect rectButtonHintereingang;
	
	/// <summary>
	/// This screen needs no setup of its own; its styles and view-button rects come from the shared
	/// wiesenphase object.
	/// </summary>
	public void OnInit()
	{
	}
	
	public void OnActivate()
	{
		// close all submenus
		this.wiesenphase.menuEinstellungen.gameObject.SetActiveRecursively( false );
		this.wiesenphase.menuEinkauf.gameObject.SetActiveRecursively( false );
		this.wiesenphase.menuHintereingang.gameObject.SetActiveRecursively( false );
		this.wiesenphase.menuLabor.gameObject.SetActiveRecursively( false );
		this.wiesenphase.menuMarketing.gameObject.SetActiveRecursively( false );
		this.wiesenphase.menuPersonal.gameObject.SetActiveRecursively( false );
		
        if (this.game.vars.tutorialWiesenphaseBueroansichtDone)
		{
        	this.state = WiesenphaseMenuBuero.State.Main;
		}
		else 
		{
			this.state = WiesenphaseMenuBuero.State.Tutorial;
		}
	}
	
	public void OnUpdate()
	{
		if(this.state == WiesenphaseMenuBuero.State.Main) 
		{
        	if (Input.GetKeyDown(KeyCode.Escape))
        	{
	        	// Escape from the office leads to the same state as clicking the Platz view
	        	// button.
	        	this.state = WiesenphaseMenuBuero.State.AnsichtPlatzSelected;
    	    }
		}
		else 
		{
			if ( this.state == WiesenphaseMenuBuero.State.Tutorial) 
			{
        		if (Input.GetKeyDown(KeyCode.Escape))
				{      		
					this.state = WiesenphaseMenuBuero.State.Main;
				}
			}
		}
	}
	
	public void OnDrawGUI()
	{
		// While the tutorial is showing, every button below is inert until the message box at the
		// end turns GUI back on.
		if (this.state == WiesenphaseMenuBuero.State.Tutorial)
		{
			Game.SetGUIEnabled(false);
		}
		else 
		{
			Game.SetGUIEnabled(true);
		}

		GUI.DrawTexture(new Rect(0f, 0f, Game.GUI_WIDTH, Game.GUI_HEIGHT), this.textureBackground, ScaleMode.StretchToFill);
		
		// Each view button uses an empty label with a tooltip text, so its appearance comes
		// entirely from the wiesenphase style.
		if (GUI.Button(this.wiesenphase.rectButtonAnsichtPlatz, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_017")), this.wiesenphase.styleButtonAnsichtPlatz))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.state = WiesenphaseMenuBuero.State.AnsichtPlatzSelected;
		}	
		if (GUI.Button(this.wiesenphase.rectButtonAnsichtZelt, new GUIContent(string.Empty, this.game.GetText("ID_TOOLTIP_018")), this.wiesenphase.styleButtonAnsichtZelt))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.state = WiesenphaseMenuBuero.State.AnsichtZeltSelected;
		}
		
		// draw disabled
		GUI.DrawTexture(this.wiesenphase.rectButtonAnsichtBuero, this.wiesenphase.textureAnsichtBueroDisabled);
		
		if (GUI.Button(this.rectButtonEinstellungen, this.game.GetText("ID_BUERO_EINSTELLUNGEN")))
		{		
			this.game.PlaySfx(this.game.sfxButton);
			// The chosen submenu is made active before the state changes, so it exists by the time
			// the caller acts on the Selected state.
			this.wiesenphase.menuEinstellungen.gameObject.SetActiveRecursively( true );
			this.state = WiesenphaseMenuBuero.State.EinstellungenSelected;
		}
		if (GUI.Button(this.rectButtonLabor, this.game.GetText("ID_LABOR")))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.wiesenphase.menuLabor.gameObject.SetActiveRecursively( true );
			this.state = WiesenphaseMenuBuero.State.LaborSelected;
		}
		if (GUI.Button(this.rectButtonPersonal, this.game.GetText("ID_PERSONAL")))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.wiesenphase.menuPersonal.gameObject.SetActiveRecursively( true );
			this.state = WiesenphaseMenuBuero.State.PersonalSelected;
		}
		if (GUI.Button(this.rectButtonMarketing, this.game.GetText("ID_MARKETING")))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.wiesenphase.menuMarketing.gameObject.SetActiveRecursively( true );
			this.state = WiesenphaseMenuBuero.State.MarketingSelected;
		}
		if (GUI.Button(this.rectButtonEinkauf, this.game.GetText("ID_EINKAUF")))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.wiesenphase.menuEinkauf.gameObject.SetActiveRecursively( true );
			this.state = WiesenphaseMenuBuero.State.EinkaufSelected;
		}
		if (GUI.Button(this.rectButtonHintereingang, this.game.GetText("ID_HINTEREINGANG")))
		{
			this.game.PlaySfx(this.game.sfxButton);
			this.wiesenphase.menuHintereingang.gameObject.SetActiveRecursively( true );
			this.state = WiesenphaseMenuBuero.State.HintereingangSelected;
		}	

		// The tutorial box is drawn after all buttons so that it sits on top; confirming it saves
		// the flag and returns to Main.
		if (this.state == WiesenphaseMenuBuero.State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			if (this.game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_WIESENPHASE_BUEROANSICHT"))
			{
        		this.game.vars.tutorialWiesenphaseBueroansichtDone = true;
		        this.state = WiesenphaseMenuBuero.State.Main;
			}
		}
	}
	
	public enum State
	{
		Main,
		Tutorial,
		AnsichtPlatzSelected,
		AnsichtZeltSelected,
		EinstellungenSelected,
		LaborSelected,
		PersonalSelected,
		EinkaufSelected,
		MarketingSelected,
		HintereingangSelected
	}
}
