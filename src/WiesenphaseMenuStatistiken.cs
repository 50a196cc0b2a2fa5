/*
 * Shows a read-only table of the player's statistics (visitors, beer, chicken, daily revenue and
 * total revenue), taken from game.vars, until Escape or the close button sets Closed. OnInit
 * builds the label style and must run before drawing, and OnActivate only reopens the screen. Each
 * row is drawn at labelPos and valuePos, then both rects move down by rowHeight for the next row.
 */
using UnityEngine;

public class WiesenphaseMenuStatistiken : MonoBehaviour {

	private enum State
	{
		Main = 0,
		Closed
	};

	private State state;

	public Game game;
	public Wiesenphase wiesenphase;
	
	public Rect rectBoxMain;
	public Rect rectButtonClose;

	public Vector2 tablePosition;
	public float rowHeight;
	public float columnWidthLeft;
	public float columnWidthRight;

	public Texture textureBackground;
	
	private GUIStyle styleLabel;

	public bool IsClosed()
	{
		return (state == State.Closed);
	}

	public void OnInit()
	{
		// The style is copied from the skin's label style, so setting its font and alignment
		// leaves the shared skin unchanged.
		styleLabel = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabel.font = game.fontLargeNormal;
		styleLabel.alignment = TextAnchor.MiddleLeft;
	}

	public void OnActivate()
	{
		state = State.Main;
	}

	public void OnUpdate()
	{
		//Check keyboard
		if (state == State.Main)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Closed;
			}
		}
	}

	public void OnDrawGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Game.GUI_WIDTH,Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);

		GUI.Box(rectBoxMain, game.GetText("ID_STATISTIKEN"), game.guiSkin.FindStyle("box_window"));
		GUI.BeginGroup(rectBoxMain);
		
		if (GUI.Button(rectButtonClose, game.GetText("ID_CLOSE")))
		{
			game.PlaySfx(game.sfxButton);
			state = State.Closed;
		}

		Rect labelPos = new Rect(tablePosition.x, tablePosition.y, columnWidthLeft, rowHeight);
		Rect valuePos = new Rect(tablePosition.x + columnWidthLeft, tablePosition.y, columnWidthRight, rowHeight);

		// The stored visitor count is scaled by a per-tent-type factor; with statsBesucher 1200
		// and a multiplier of 10, the table shows 12000. The int value of zeltTyp must be a valid
		// index into the config array.
		int besucherMultiplikator = game.config.besucherMultiplikator[(int)game.vars.zeltTyp];

		//Besucher
		GUI.Label(labelPos, game.GetText("ID_STATISTIKEN_BESUCHER"), styleLabel);
		GUI.Label(valuePos, StringUtil.FormatAmount(game.vars.statsBesucher * besucherMultiplikator), styleLabel);
		// Moving both edges shifts the rect down one row and keeps its height; the same step
		// follows every row.
		labelPos.yMin += rowHeight;
		labelPos.yMax += rowHeight;
		valuePos.yMin += rowHeight;
		valuePos.yMax += rowHeight;

		//Bier
		GUI.Label(labelPos, game.GetText("ID_STATISTIKEN_BIER"), styleLabel);
		GUI.Label(valuePos, StringUtil.FormatAmount(game.vars.statsBier) + " " + game.GetText("ID_LITER"), styleLabel);
		labelPos.yMin += rowHeight;
		labelPos.yMax += rowHeight;
		valuePos.yMin += rowHeight;
		valuePos.yMax += rowHeight;

		//Hendl
		GUI.Label(labelPos, game.GetText("ID_STATISTIKEN_HENDL"), styleLabel);
		GUI.Label(valuePos, StringUtil.FormatAmount(game.vars.statsHendl) + " " + game.GetText("ID_STUECK"), styleLabel);
		labelPos.yMin += rowHeight;
		labelPos.yMax += rowHeight;
		valuePos.yMin += rowHeight;
		valuePos.yMax += rowHeight;

		//Umsatz/Tag
		GUI.Label(labelPos, game.GetText("ID_STATISTIKEN_UMSATZ"), styleLabel);
		GUI.Label(valuePos, StringUtil.FormatCurrency(game.vars.statsUmsatzProTag) + " " + game.GetText("ID_EURO"), styleLabel);
		labelPos.yMin += rowHeight;
		labelPos.yMax += rowHeight;
		valuePos.yMin += rowHeight;
		valuePos.yMax += rowHeight;

		//Umsatz Gesamt
		GUI.Label(labelPos, game.GetText("ID_STATISTIKEN_GESAMTUMSATZ"), styleLabel);
		GUI.Label(valuePos, StringUtil.FormatCurrency(game.vars.statsUmsatzGesamt) + " " + game.GetText("ID_EURO"), styleLabel);
		labelPos.yMin += rowHeight;
		labelPos.yMax += rowHeight;
		valuePos.yMin += rowHeight;
		valuePos.yMax += rowHeight;

		GUI.EndGroup();
	}
}
