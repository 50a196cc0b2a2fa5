/*
 * Runs a branching conversation inside a GUI window. OnInit must run once first to create the
 * placeholder table, the answer list, the styles and the fixed texts. OnStart then loads a line
 * array and resets state, after which the owner calls OnUpdate and OnDrawGUI each frame and polls
 * WindowClosed and ReturnCode. Each draw looks up the current line by id and shows its localized
 * text, then offers a continue button or, when the next line is a player line, one button per
 * answer. A negative id ends the conversation and becomes the return code, while closing early
 * leaves it at 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogSystem : MonoBehaviour
{
	public Game game;

	public Rect rectBoxWindow;
	public Rect rectImageTop;
	public Rect rectTextTop;
	public Rect rectImageBottom;
	public Rect rectTextBottom;
	public Rect rectButtonClose;
	public int buttonHeight = 80;
	public int buttonMargin;

	public Texture bulletTexture;

	/// <summary>
	/// Answer choices are stored as adjacent entries that share one id.
	/// </summary>
	private Conversations.DialogLine[] dialog;

	private Texture imageTop;

	private Texture imageBottom;

	private Dictionary<string, string> placeHolders;

	private int currId;

	private int returnCode;

	private bool dialogFinished;

	private bool windowClosed;

	private List<Conversations.DialogLine> answers;

	private GUIStyle styleBoxWindow;

	private GUIStyle styleButtonDialog;

	private GUIStyle styleLabelDialog;

	private string strClose;

	private string strContinue;
	private string strLastLine;

	public int ReturnCode()
	{
		return returnCode;
	}

	public bool WindowClosed()
	{
		return windowClosed;
	}

	public void ClearPlaceHolders()
	{
		placeHolders.Clear();
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, and OnStart clears the table, so placeholders must
	/// be added after OnStart.
	/// </summary>
	public void AddPlaceHolder(string key, string value)
	{
		placeHolders.Add(key, value);
	}

	public void OnInit()
	{
		placeHolders = new Dictionary<string, string>();
		strClose = game.GetText("ID_CLOSE");
		strContinue = game.GetText("ID_DIALOG_CONTINUE");

		styleBoxWindow = game.guiSkin.FindStyle("box_window");
		styleButtonDialog = game.guiSkin.FindStyle("button_dialog");
		styleLabelDialog = game.guiSkin.FindStyle("label_dialog");

		answers = new List<Conversations.DialogLine>();
	}

	public void OnStart(Conversations.DialogLine[] _dialog, Texture _imageTop, Texture _imageBottom)
	{
		dialog = _dialog;
		imageTop = _imageTop;
		imageBottom = _imageBottom;

		currId = 0;
		returnCode = 0;
		windowClosed = false;
		dialogFinished = false;
		ClearPlaceHolders();
	}

	public void OnUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// A code already set by a finished dialog is kept; only an early close reports 0.
			if (!dialogFinished)
			{
				returnCode = 0;
			}

			dialogFinished = true;
			windowClosed = true;
		}
	}

	public void OnDrawGUI()
	{
		GUI.Box(rectBoxWindow, string.Empty, styleBoxWindow);

		GUI.BeginGroup(rectBoxWindow);

		GUI.DrawTexture(rectImageTop, imageTop);
		GUI.DrawTexture(rectImageBottom, imageBottom);

		if (GUI.Button(rectButtonClose, strClose))
		{
			game.PlaySfx(game.sfxButton);

			if (!dialogFinished)
			{
				returnCode = 0;
			}

			dialogFinished = true;
			windowClosed = true;
		}

		// Once finished, the last line stays on screen until the window is closed.
		if (dialogFinished)
		{
			GUI.Label(rectTextTop, strLastLine, styleLabelDialog);
		}
		else if (currId < 0)
		{
			// A chosen answer led to a negative id, so report it and close at once.
			returnCode = currId;
			dialogFinished = true;
			windowClosed = true;
		}
		else
		{
			int index = FindArrayIndexOfLineId(currId);
			int nextId = dialog[index].nextId;

			if (placeHolders.Count == 0)
			{
				strLastLine = game.GetText(dialog[index].text);
			}
			else
			{
				strLastLine = GetTextWithReplacement(dialog[index].text);
			}

			GUI.Label(rectTextTop, strLastLine, styleLabelDialog);

			if (nextId < 0)
			{
				// The shown line ends the dialog, but the window stays open with this line until
				// the player closes it.
				returnCode = nextId;
				dialogFinished = true;
			}
			else
			{
				int nextIndex = FindArrayIndexOfLineId(nextId);
				GUI.BeginGroup(rectTextBottom);

				if (dialog[nextIndex].isPlayer)
				{
					FindAnswers(nextIndex);

					for (int i = 0; i < answers.Count; i++)
					{
						// With buttonHeight 80 and buttonMargin 10, the answers sit at y 0, 90,
						// 180 inside the bottom group.
						float y = i * (buttonHeight + buttonMargin);
						Rect rect = new Rect(30, y, rectTextBottom.width - 30, buttonHeight);
						string text;

						if (placeHolders.Count == 0)
						{
							text = game.GetText(answers[i].text);
						}
						else
						{
							text = GetTextWithReplacement(answers[i].text);
						}

						if (GUI.Button(rect, text, styleButtonDialog))
						{
							game.PlaySfx(game.sfxButton);

							currId = answers[i].nextId;
						}

						// Centres the 30-pixel bullet vertically beside its button.
						GUI.DrawTexture(new Rect(0, y + (buttonHeight - 30) / 2, 30, 30), bulletTexture);
					}
				}
				else
				{
					if (GUI.Button(new Rect(30, 0, rectTextBottom.width - 30, buttonHeight), strContinue, styleButtonDialog))
					{
						game.PlaySfx(game.sfxButton);

						currId = nextId;
					}

					GUI.DrawTexture(new Rect(0, (buttonHeight - 30) / 2, 30, 30), bulletTexture);
				}

				GUI.EndGroup();
			}
		}

		GUI.EndGroup();
	}

	private void FindAnswers(int index)
	{
		// Collects the run of consecutive entries starting at index whose id matches the first
		// one; the run stops at the first different id or at the array's end.
		answers.Clear();
		int id = dialog[index].id;

		while (index < dialog.Length)
		{
			if (dialog[index].id == id)
			{
				answers.Add(dialog[index]);
				index++;
			}
			else
			{
				break;
			}
		}
	}

	private int FindArrayIndexOfLineId(int id)
	{
		int i = 0;

		while (i < dialog.Length)
		{
			if (dialog[i].id == id)
			{
				break;
			}

			i++;
		}

		if (i == dialog.Length)
		{
			// A missing id falls back to the first entry instead of failing.
			Debug.LogError("Dialog is broken!");

			i = 0;
		}

		return i;
	}

	private string GetTextWithReplacement(string id)
	{
		string s = game.GetText(id);

		// Every occurrence of each key is replaced, in the dictionary's enumeration order.
		foreach (KeyValuePair<string, string> pair in placeHolders)
		{
			if (s.Contains(pair.Key))
			{
				s = s.Replace(pair.Key, pair.Value);
			}
		}

		return s;
	}
}
