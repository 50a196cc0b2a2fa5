/*
 * Shows a scrollable list of events on which the player can place or raise bids, stored in
 * game.vars.eventboerseGebote. OnActivate starts in Tutorial until the tutorial flag is set, and
 * otherwise in Main. OnUpdate only handles Escape, which leaves the tutorial or closes the menu.
 * OnDrawGUI rebuilds its styles every frame, draws one box per event in the order given by
 * eventboerseOrder, and changes a bid's state, amount and time when its button is clicked.
 */
using UnityEngine;


public class AufbauphaseMenuEventboerse : MonoBehaviour
{
	/// <summary>
	/// Public so the state can be read or set from outside, while IsClosed lets the caller detect
	/// the end.
	/// </summary>
	public enum State
	{
		Tutorial,
		Main,
		Closed
	}

	public State state;
	public Game game;
	public Rect rectWindow;
	public Rect rectScrollView;
	public Rect rectScrollViewContent;
	public Rect rectButtonClose;
	/// <summary>
	/// The scroll offset is kept between frames so the view does not jump back to the top.
	/// </summary>
	Vector2 scrollPos;

    public bool IsClosed()
    {
        return state == State.Closed;
    }

	public void OnInit ()
	{
	}

	public void OnActivate ()
	{
        if (!game.vars.tutorialAufbauphaseEventboerseDone)
        {
            state = State.Tutorial;
        }
        else
        {
		    state = State.Main;
        }
	}

	public void OnUpdate ()
	{
		switch (state) {
		case State.Tutorial:
			// Escape in the tutorial only dismisses it and keeps the menu open in Main.
			if (Input.GetKeyDown(KeyCode.Escape)) {
                game.vars.tutorialAufbauphaseEventboerseDone = true;
                Game.SetGUIEnabled(true);
                state = State.Main;
			}
			break;
		case State.Main:
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Game.SetGUIEnabled(true);
				state = State.Closed;
			}
			break;
		}
	}

	public void OnDrawGUI ()
	{
		// The styles are created on every OnDrawGUI call rather than cached.
		GUIStyle styleWindow = game.guiSkin.FindStyle("box_window");
		GUIStyle styleBoxEvent = game.guiSkin.FindStyle("box_frame");

		GUIStyle styleLabelEventTitle = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelEventTitle.font = game.fontMediumBold;
		styleLabelEventTitle.alignment = TextAnchor.MiddleLeft;
		
		GUIStyle styleLabelEventText = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelEventText.font = game.fontSmallNormal;
        styleLabelEventText.wordWrap = true;
		styleLabelEventText.clipping = TextClipping.Overflow;
		styleLabelEventText.alignment = TextAnchor.UpperLeft;
		
		GUIStyle styleLabelEventBieten = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelEventBieten.font = game.fontMediumBold;
		
		GUIStyle styleLabelEventHoechstgebot = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelEventHoechstgebot.font = game.fontMediumBold;
		styleLabelEventHoechstgebot.normal.textColor = game.textColorGreen;
		
		GUIStyle styleLabelEventUeberboten = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelEventUeberboten.font = game.fontMediumBold;
		styleLabelEventUeberboten.normal.textColor = game.textColorRed;

        if (state == State.Tutorial) {
            Game.SetGUIEnabled(false);
        }
        else {
            Game.SetGUIEnabled(true);
        }

		GUI.Box(rectWindow, game.GetText("ID_EVENTBOERSE"), styleWindow);

		// Each row takes 220 units, a 200-unit box plus a 20-unit gap, so 5 events need a content
		// height of 1100.
		rectScrollViewContent.height = game.config.eventboerseNumEvents * 220;
		scrollPos = GUI.BeginScrollView(rectScrollView, scrollPos, rectScrollViewContent);

		for (int i = 0; i < game.config.eventboerseNumEvents; i++) {
			// The row index i sets the screen position, while itemOrder selects the bid data, the
			// minimum bid and the text IDs.
			int itemOrder = game.vars.eventboerseOrder[i];

			Rect rectBoxEvent = new Rect(0, i * 220, 1350, 200);

			int status = game.vars.eventboerseGebote[itemOrder].state;
			int gebot = game.vars.eventboerseGebote[itemOrder].gebot;

			// The text IDs use the 1-based event number with two digits, so itemOrder 0 reads
			// "ID_EVENT_01".
			string strEventName = game.GetText("ID_EVENT_" + (itemOrder + 1).ToString("00"));
			string strEventDesc = game.GetText("ID_EVENT_DESC_" + (itemOrder + 1).ToString("00"));
			string strGebot = StringUtil.FormatCurrency(gebot) + " " + game.GetText("ID_EURO");

			GUI.Box(rectBoxEvent, string.Empty, styleBoxEvent);

			GUI.Label(new Rect(rectBoxEvent.x + 20, rectBoxEvent.y + 20, rectBoxEvent.width - 40, 40), strEventName, styleLabelEventTitle);
			GUI.Label(new Rect(rectBoxEvent.x + 20, rectBoxEvent.y + 60, rectBoxEvent.width - 40, 80), strEventDesc, styleLabelEventText);

			// State 0 shows the minimum bid, 1 shows the highest bid in green and 2 in red; any
			// other value draws no bid line.
			switch (status) {
			case 0:
				GUI.Label(new Rect(rectBoxEvent.x + 20, rectBoxEvent.y + 130, 200, 50), game.GetText("ID_MINDESTGEBOT"), styleLabelEventBieten);
				GUI.Label(new Rect(rectBoxEvent.x + 220, rectBoxEvent.y + 130, rectBoxEvent.width - 460, 50), strGebot, styleLabelEventBieten);
				break;
			case 1:
				GUI.Label(new Rect(rectBoxEvent.x + 20, rectBoxEvent.y + 130, 200, 50), game.GetText("ID_HOECHSTGEBOT"), styleLabelEventBieten);
				GUI.Label(new Rect(rectBoxEvent.x + 220, rectBoxEvent.y + 130, rectBoxEvent.width - 460, 50), strGebot, styleLabelEventHoechstgebot);
				break;
			case 2:
				GUI.Label(new Rect(rectBoxEvent.x + 20, rectBoxEvent.y + 130, 200, 50), game.GetText("ID_HOECHSTGEBOT"), styleLabelEventBieten);
				GUI.Label(new Rect(rectBoxEvent.x + 220, rectBoxEvent.y + 130, rectBoxEvent.width - 460, 50), strGebot, styleLabelEventUeberboten);
				break;
			}

			string strButtonBieten;

			// The label switches once the bid differs from the configured minimum for that event.
			if (game.vars.eventboerseGebote[itemOrder].gebot == game.config.eventboerseMindestgebote [itemOrder]) {
				strButtonBieten = game.GetText("ID_BIETEN");
			}
			else {
				strButtonBieten = game.GetText("ID_MEHR_BIETEN");
			}

			if (GUI.Button(new Rect(rectBoxEvent.x + 1130, rectBoxEvent.y + 120, 200, 60), strButtonBieten)) {
				game.PlaySfx(game.sfxBuy);

				// A click marks the player's bid as state 1 and adds eventboerseErhoehungMin, even
				// when the shown amount is only the minimum.
				game.vars.eventboerseGebote[itemOrder].state = 1;
				game.vars.eventboerseGebote[itemOrder].gebot += game.config.eventboerseErhoehungMin;

				// Every bid, the first one too, gives the rivals a fresh delay before they answer.
				game.vars.eventboerseGebote[itemOrder].time = Random.Range(game.config.eventboerseGebotZeitMin, game.config.eventboerseGebotZeitMax);
			}
		}

		GUI.EndScrollView();

		// Close takes effect in every state, including the tutorial, and re-enables the GUI first.
		if (GUI.Button(rectButtonClose, game.GetText("ID_CLOSE"))) {
			game.PlaySfx(game.sfxButton);
			
			Game.SetGUIEnabled(true);
			state = State.Closed;
		}

        // The tutorial box is drawn after the list so it overlays it, with the GUI re-enabled just
        // for its button.
        if (state == State.Tutorial)
        {
            Game.SetGUIEnabled(true);
            if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_EVENTBOERSE"))
            {
                game.vars.tutorialAufbauphaseEventboerseDone = true;
                state = State.Main;
            }
        }
    }
}
