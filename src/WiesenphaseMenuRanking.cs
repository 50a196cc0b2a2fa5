/*
 * Builds and shows a leaderboard of the player and 31 rivals, ranked by total revenue, with arrows
 * that show how each rank changed since the list was last closed. OnInit must run first, because
 * it allocates the entries and the label styles. OnActivate then refills those entries from
 * game.vars and sorts them, richest first. OnUpdate and OnDrawGUI run until Escape or the close
 * button sets Closed. On closing, CopyRanks writes each sorted position back into game.vars, and
 * the next drawing compares against those stored placements to pick the arrows.
 */
using UnityEngine;
using System;

public class WiesenphaseMenuRanking : MonoBehaviour {

	private enum State
	{
		Main = 0,
		Closed
	};

	/// <summary>
	/// Fixes the table at the player plus 31 rivals; OnActivate, OnDrawGUI and CopyRanks all index
	/// rangliste up to this count.
	/// </summary>
	private const int NUM_ENTRIES = 32;
	/// <summary>
	/// Must not exceed NUM_ENTRIES, because the draw loop indexes rangliste directly with it.
	/// </summary>
	private const int NUM_ENTRIES_DISPLAYED = 32;

	private State state;

	public Game game;
	public Wiesenphase wiesenphase;

	public Rect rectBoxMain;
	public Rect rectScrollBox;
	public Rect rectButtonClose;

	public Vector2 tablePosition;
	public float rowHeight;
	public float columnWidthRank;
	public float columnWidthArrow;
	public float columnWidthName;
	public float columnWidthScore;

	public Texture textureBackground;
	public Texture textureArrowUp;
	public Texture textureArrowDown;
	public Texture textureArrowNone;

	private Vector3 scrollPos = Vector3.zero;

	private RanglisteEntry [] rangliste;
	
	private GUIStyle styleLabelLeft;
	private GUIStyle styleLabelMiddle;
	private GUIStyle styleLabelRight;
	private GUIStyle styleLabelLeftSpieler;
	private GUIStyle styleLabelMiddleSpieler;
	private GUIStyle styleLabelRightSpieler;

	private class RanglisteEntry : System.IComparable {
		public int index;
		public string name;
		public int geld;
		public bool spieler;
		
		/// <summary>
		/// Orders entries by descending geld, so Array.Sort puts the richest first: 500 compared
		/// with 800 returns 1, which places 800 ahead. Equal amounts return 0, and Array.Sort is
		/// not stable, so tied entries may appear in either order.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj is RanglisteEntry)
			{
				RanglisteEntry other = obj as RanglisteEntry;
				if (this.geld < other.geld)
				{
					return 1;
				}
				else if (this.geld > other.geld)
				{
					return -1;
				}
				return 0;
			}
			throw new ArgumentException("Object is not a RanglisteEntry");
		}
	}

	public bool IsClosed()
	{
		return (state == State.Closed);
	}

	public void OnInit()
	{
		// The entry objects are allocated once here; OnActivate overwrites their fields on every
		// opening, so OnInit must have run before it.
		rangliste = new RanglisteEntry[NUM_ENTRIES];
		for (int i = 0; i < NUM_ENTRIES; i++)
		{
			rangliste[i] = new RanglisteEntry();
		}

		// Each style is copied from the skin's label style, so changing its font or alignment
		// leaves the shared skin untouched; the Spieler variants copy these and change only the
		// text colour, to mark the player's row.
		styleLabelLeft = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelLeft.font = game.fontLargeNormal;
		styleLabelLeft.alignment = TextAnchor.MiddleCenter;
		styleLabelMiddle = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelMiddle.font = game.fontLargeNormal;
		styleLabelMiddle.alignment = TextAnchor.MiddleLeft;
		styleLabelRight = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabelRight.font = game.fontLargeNormal;
		styleLabelRight.alignment = TextAnchor.MiddleRight;
		styleLabelLeftSpieler = new GUIStyle(styleLabelLeft);
		styleLabelLeftSpieler.normal.textColor = game.textColorGreen;
		styleLabelMiddleSpieler = new GUIStyle(styleLabelMiddle);
		styleLabelMiddleSpieler.normal.textColor = game.textColorGreen;
		styleLabelRightSpieler = new GUIStyle(styleLabelRight);
		styleLabelRightSpieler.normal.textColor = game.textColorGreen;
	}

	public void OnActivate()
	{
		// Every opening starts the table scrolled to the top.
		scrollPos = Vector2.zero;

		// Slot 0 is always the player; entry index i stands for konkurrenten[i-1], so the 31 rival
		// slots list konkurrenten[0] to [30].
		rangliste[0].index = 0;
		rangliste[0].name = game.vars.spielerName;
		rangliste[0].geld = game.vars.statsUmsatzGesamt;
		rangliste[0].spieler = true;
		for (int i = 1; i < NUM_ENTRIES; i++)
		{
			rangliste[i].index = i;
			// Needs game.vars.konkurrenten to hold at least NUM_ENTRIES-1 items, or this throws.
			rangliste[i].name = game.config.namenKonkurrenten[game.vars.konkurrenten[i-1].name];
			rangliste[i].geld = game.vars.konkurrenten[i-1].gesamtUmsatz;
			rangliste[i].spieler = false;
		}
		// After sorting, array position i is rank i+1, and the index field still points back to
		// the source of each entry.
		Array.Sort<RanglisteEntry>(rangliste);

		state = State.Main;
	}

	public void OnUpdate()
	{
		//Check keyboard
		if (state == State.Main)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape commits the ranks just like the close button, so placements are stored
				// however the menu is left.
				CopyRanks();
				state = State.Closed;
			}
		}
	}
	
	public void OnDrawGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Game.GUI_WIDTH,Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);
		
		GUI.Box(rectBoxMain, game.GetText("ID_RANKING"), game.guiSkin.FindStyle("box_window"));
		GUI.BeginGroup(rectBoxMain);
		
		if (GUI.Button(rectButtonClose, game.GetText("ID_CLOSE")))
		{
			CopyRanks();
			game.PlaySfx(game.sfxButton);
			state = State.Closed;
		}

		//Leaderboard
		Rect rectScrollViewContent = new Rect(0, 0, rectScrollBox.width-40, NUM_ENTRIES*rowHeight);

		scrollPos = GUI.BeginScrollView(rectScrollBox, scrollPos, rectScrollViewContent);
		
		Rect entryPos = new Rect(tablePosition.x, tablePosition.y, columnWidthRank, rowHeight);
		// The arrow is inset 10 at the top and is 20 shorter than the row, which centres it
		// vertically in that row.
		Rect arrowPos = new Rect(entryPos.xMax, tablePosition.y+10, columnWidthArrow, rowHeight-20);
		Rect namePos = new Rect(arrowPos.xMax + 10, tablePosition.y, columnWidthName, rowHeight);
		Rect scorePos = new Rect(namePos.xMax, tablePosition.y, columnWidthScore, rowHeight);

		for (int i = 0; i < NUM_ENTRIES_DISPLAYED; i++)
		{
			if (!rangliste[i].spieler)
			{
				GUI.Label(entryPos, (i+1) + ".", styleLabelLeft);
				int konkurrentenIndex = rangliste[i].index - 1;
				// A placement of -1 means no earlier rank was stored, so no arrow is drawn; a
				// smaller position is a better rank, so a stored 5 against a current i of 2 draws
				// the up arrow. An unchanged position draws nothing.
				if (game.vars.konkurrenten[konkurrentenIndex].platzierung > -1)
				{
					if (i < game.vars.konkurrenten[konkurrentenIndex].platzierung)
					{
						GUI.DrawTexture(arrowPos, textureArrowUp);
					}
					else if (i > game.vars.konkurrenten[konkurrentenIndex].platzierung)
					{
						GUI.DrawTexture(arrowPos, textureArrowDown);
					}
				}
				GUI.Label(namePos, rangliste[i].name, styleLabelMiddle);
				GUI.Label(scorePos, StringUtil.FormatCurrency(rangliste[i].geld) + " " + game.GetText("ID_EURO"), styleLabelRight);
			}
			else
			{
				GUI.Label(entryPos, (i+1) + ".", styleLabelLeftSpieler);	
				// The player's arrow follows the same rule, using the placement stored in
				// spielerPlatzierung.
				if (game.vars.spielerPlatzierung > -1)
				{
					if (i < game.vars.spielerPlatzierung)
					{
						GUI.DrawTexture(arrowPos, textureArrowUp);
					}
					else if (i > game.vars.spielerPlatzierung)
					{
						GUI.DrawTexture(arrowPos, textureArrowDown);
					}
				}
				GUI.Label(namePos, rangliste[i].name, styleLabelMiddleSpieler);
				GUI.Label(scorePos, StringUtil.FormatCurrency(rangliste[i].geld) + " " + game.GetText("ID_EURO"), styleLabelRightSpieler);
			}

			// Both edges move together, so each rect shifts down one row and keeps its height.
			entryPos.yMin += rowHeight;
			entryPos.yMax += rowHeight;
			namePos.yMin += rowHeight;
			namePos.yMax += rowHeight;
			scorePos.yMin += rowHeight;
			scorePos.yMax += rowHeight;
			arrowPos.yMin += rowHeight;
			arrowPos.yMax += rowHeight;
		}
		
		GUI.EndScrollView();
		
		GUI.EndGroup();
	}

	private void CopyRanks()
	{
		// This must run after OnActivate has sorted the array, since the stored placement is each
		// entry's sorted position.
		for (int i = 0; i < NUM_ENTRIES; i++)
		{
			if (!rangliste[i].spieler)
			{
				int konkurrentenIndex = rangliste[i].index - 1;
				game.vars.konkurrenten[konkurrentenIndex].platzierung = i;
			}
			else
			{
				game.vars.spielerPlatzierung = i;
			}
		}
	}
}
