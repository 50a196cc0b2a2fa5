/*
 * Runs the save-game menu as a state machine. A list screen shows existing save files below a slot
 * for a new save, and modal dialogs let the player name a new file, confirm an overwrite or a
 * deletion, or see that a save failed. The selection is kept in game (savegameFileIndex,
 * savegameFilename, savegameScrollPos), where index -1 means the new-save slot, so it survives
 * between openings. OnActivate reloads the file list, and OnDrawGUI draws the screen that matches
 * the state. Each dialog redraws the list, disabled, behind its message box. Saving goes through
 * game.vars.Save: success closes the menu and failure switches to Error.
 */
using UnityEngine;
using System.IO;

public class WiesenphaseMenuSaveGame : MonoBehaviour
{
	public enum State
	{
		Main = 0,
		CreateNew,
		ConfirmOverwrite,
		ConfirmDelete,
		Error,
		Closed
	};
	
	public State state;
	
	public Game game;
	public MainMenu menu;
	
	public Texture textureBackground;
	
	public Rect rectBoxSaveGame;
	public Rect rectButtonSaveGameSave;
	public Rect rectButtonSaveGameCancel;
	public Rect rectButtonSaveGameDelete;
	public Rect rectScrollViewSaveGame;
	
	/// <summary>
	/// Holds the text typed in the name dialog; once the name is confirmed it is replaced by the
	/// full path from MakeFullPath.
	/// </summary>
	private string newSavegamePath = string.Empty;
	
	public bool IsClosed()
	{
		return (state == State.Closed);
	}
	
	public void OnInit()
	{
		
	}
	
	public void OnActivate()
	{
		// Reloads the list on each opening, so files added or removed since the last visit are
		// shown.
		game.GetSavegameFileList();
		state = State.Main;
	}
	
	public void OnUpdate()
	{
		//Check keyboard
		switch (state)
		{
		case State.Main:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Closed;
			}
			break;
		case State.CreateNew:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Main;
			}
			break;
		case State.ConfirmOverwrite:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Main;
			}
			break;
		case State.ConfirmDelete:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Main;
			}
			break;
		}
	}
	
	public void OnDrawGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Game.GUI_WIDTH,Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);
		
		switch (state)
		{
		case State.Main:
			SaveGameDialog();
			break;
		case State.CreateNew:
			CreateNewDialog();
			break;
		case State.ConfirmOverwrite:
			ConfirmOverwriteDialog();
			break;
		case State.ConfirmDelete:
			ConfirmDeleteDialog();
			break;
		case State.Error:
			ErrorDialog();
			break;
		}
	}
	
	private void SaveGameDialog()
	{
		GUIStyle disabled = game.guiSkin.FindStyle("button_disabled");
		GUIStyle fileListLabel = game.guiSkin.FindStyle("filelist_label");
		GUIStyle fileListButton = game.guiSkin.FindStyle("filelist_button");
		
		GUI.Box(rectBoxSaveGame, game.GetText("ID_SAVE_GAME"), game.guiSkin.FindStyle("box_window"));
		GUI.BeginGroup(rectBoxSaveGame);
		
		int filesAvailable = 0;
		if (game.savegameFileList != null)
		{
			filesAvailable = game.savegameFileList.Length;
		}
		else
		{
			filesAvailable = 0;
		}
		
		int newSelectedIndex = -1;
		
		// Rows are 80 tall and spaced 90 apart, and one extra row holds the new-save slot; with 3
		// files the height is 4*90-10 = 350, which is where the last row ends.
		Rect rectScrollViewContent = new Rect(0, 0, rectScrollViewSaveGame.width-40, Mathf.Max((filesAvailable + 1) * 90 - 10, 0));
		
		game.savegameScrollPos = GUI.BeginScrollView(rectScrollViewSaveGame, game.savegameScrollPos, rectScrollViewContent);
		// The selected slot is drawn as a plain label, so it cannot be clicked again; every other
		// row is a button.
		if (game.savegameFileIndex == -1)
		{
			GUI.Label(new Rect(0, 0, rectScrollViewContent.width, 80), game.GetText("ID_NEW_SAVEGAME"), fileListLabel);
		}
		else
		{
			if (GUI.Button(new Rect(0, 0, rectScrollViewContent.width, 80), game.GetText("ID_NEW_SAVEGAME"), fileListButton))
			{
				game.PlaySfx(game.sfxButton);
				game.savegameFileIndex = -1;
			}					
		}
		
		if (game.savegameFileList != null)
		{
			for (int i = 0; i < filesAvailable; i++)
			{
				string cleanedName = game.savegameFileList[i].Name;
				
				//Remove extension
				string ext = Path.GetExtension(cleanedName);
				if (ext.Length > 0)
				{
					cleanedName = cleanedName.Substring(0, cleanedName.Length - ext.Length);
				}
				
				if (i == game.savegameFileIndex)
				{
					// File i sits in row i+1, because row 0 is the new-save slot.
					GUI.Label(new Rect(0, (i + 1) * 90, rectScrollViewContent.width, 80), cleanedName, fileListLabel);					
				}
				else
				{
					if (GUI.Button(new Rect(0, (i + 1) * 90, rectScrollViewContent.width, 80), cleanedName, fileListButton))
					{
						game.PlaySfx(game.sfxButton);
						newSelectedIndex = i;
					}					
				}
			}
		}
		
		// A click is applied only after the loop, so the whole list is drawn with the selection
		// the frame started with.
		if (newSelectedIndex != -1)
		{
			game.savegameFileIndex = newSelectedIndex;
		}
		
		// The target filename is derived from the index on every frame; -1 yields an empty string.
		if (game.savegameFileIndex != -1)
		{
			game.savegameFilename = game.savegameFileList[game.savegameFileIndex].FullName;
		}
		else
		{
			game.savegameFilename = string.Empty;
		}
		
		GUI.EndScrollView();
		
		if (GUI.Button(rectButtonSaveGameCancel, game.GetText("ID_CANCEL")))
		{
			game.PlaySfx(game.sfxButton);
			state = State.Closed;
		}
		
		// Delete is offered only when an existing file is selected; otherwise a disabled-looking
		// label stands in its place.
		if (game.savegameFileIndex != -1)
		{
			if (GUI.Button(rectButtonSaveGameDelete, game.GetText("ID_DELETE")))
			{
				game.PlaySfx(game.sfxButton);
				state = State.ConfirmDelete;
			}
		}
		else
		{
			GUI.Label(rectButtonSaveGameDelete, game.GetText("ID_DELETE"), disabled);
		}
		
		if (GUI.Button(rectButtonSaveGameSave, game.GetText("ID_SAVE")))
		{
			// The new-save slot opens the name dialog with an empty field; an existing file goes
			// to the overwrite confirmation.
			if (game.savegameFileIndex == -1)
			{
				newSavegamePath = string.Empty;
				state = State.CreateNew;
			}
			else
			{
				state = State.ConfirmOverwrite;
			}			
		}
		
		GUI.EndGroup();
	}
	
	private void ErrorDialog()
	{
		// The list is drawn disabled as a backdrop, so only the message box drawn afterwards takes
		// input.
		Game.SetGUIEnabled(false);
		SaveGameDialog();
		Game.SetGUIEnabled(true);
		
		if (game.DrawMessageBox("ID_ERROR_SAVE"))
		{
			state = State.Main;
		}
	}

	private void ConfirmDeleteDialog()
	{
		Game.SetGUIEnabled(false);
		SaveGameDialog();
		Game.SetGUIEnabled(true);
		
		int yesNoResult = game.DrawYesNoMessageBox("ID_CONFIRM_DELETE");
		
		// In this code a result of 1 deletes the file, and any result other than -1 leaves the
		// dialog; -1 keeps it open on the next frame.
		if (yesNoResult == 1)
		{
			//Yes
			if (game.savegameFilename != string.Empty)
			{
				// An empty filename skips the delete, but the list is still reloaded.
				File.Delete(game.savegameFilename);
			}
			game.GetSavegameFileList();
		} 
		
		if (yesNoResult != -1)
		{
			state = State.Main;
		}
	}
	
	private void ConfirmOverwriteDialog()
	{
		Game.SetGUIEnabled(false);
		SaveGameDialog();
		Game.SetGUIEnabled(true);
		
		int yesNoResult = game.DrawYesNoMessageBox("ID_CONFIRM_OVERWRITE");
		
		if (yesNoResult == 0)
		{
			state = State.Main;
		}
		else if (yesNoResult == 1)
		{
			if (game.vars.Save(game.savegameFilename))
			{
				state = State.Closed;
			}
			else
			{
				state = State.Error;
			}
		}
	}
	
	private void CreateNewDialog()
	{
		Game.SetGUIEnabled(false);
		SaveGameDialog();
		Game.SetGUIEnabled(true);
		
		int messageBoxResult = RequestFileNameDialog();
		
		if (messageBoxResult == 0)
		{
			state = State.Main;
		}
		else if (messageBoxResult == 1)
		{
			if (game.CheckIfFilenameExists(newSavegamePath))
			{
				// A name that matches an existing file leads to the overwrite confirmation instead
				// of saving directly.
				state = State.ConfirmOverwrite;
			}
			else
			{
				if (game.vars.Save(newSavegamePath))
				{
					state = State.Closed;
				}
				else
				{
					state = State.Error;
				}
			}
		}
	}
	
	private int RequestFileNameDialog()
	{
		// Keys are checked before the text field is drawn, so Escape and Return act even while the
		// field has focus; Return with an empty name does nothing.
		if (Event.current.isKey)
		{
			if (Event.current.keyCode == KeyCode.Escape)
			{
				newSavegamePath = string.Empty;
				return 0;
			}
			else if (Event.current.keyCode == KeyCode.Return 
			         || Event.current.keyCode == KeyCode.KeypadEnter)
			{
				if (newSavegamePath != string.Empty)
				{
					newSavegamePath = MakeFullPath(newSavegamePath);
					return 1;
				}
			}
		}
		
		//Draw dialog
		int result = -1;
		
		GUI.Box(menu.rectMessageBox, string.Empty, game.guiSkin.FindStyle("box_window"));
		GUI.BeginGroup(menu.rectMessageBox);
		
		//Draw text
		Rect textPos = new Rect(30, 30, 740, 40);
		GUI.Label(textPos, game.GetText("ID_REQUEST_FILENAME"));
		
		//Text field
		Rect inputFilenamePos = new Rect(30, 80, 740, 70);
		GUI.SetNextControlName("savegame_filename_textfield");
		// Input is capped at 30 characters.
		newSavegamePath = GUI.TextField(inputFilenamePos, newSavegamePath, 30);
		
		// Focus is forced back onto the field on every frame, so typing always reaches it.
		GUI.FocusControl("savegame_filename_textfield");
		
		if (GUI.Button(menu.rectMessageBoxButtonNo, game.GetText("ID_CANCEL")))
		{
			newSavegamePath = string.Empty;
			game.PlaySfx(game.sfxButton);
			result = 0;
		}
		
		// OK works only when a name has been entered; otherwise it is drawn disabled and clicks
		// are ignored.
		if (newSavegamePath.Length > 0)
		{
			if (GUI.Button(menu.rectMessageBoxButtonYes, game.GetText("ID_OK")))
			{
				newSavegamePath = MakeFullPath(newSavegamePath);
				game.PlaySfx(game.sfxButton);
				result = 1;
			}
		}
		else
		{
			// Restores whatever GUI.enabled held before, rather than forcing it back on.
			bool oldEnabled = GUI.enabled;
			Game.SetGUIEnabled(false);
			if (GUI.Button(menu.rectMessageBoxButtonYes, game.GetText("ID_OK"), game.guiSkin.FindStyle("button_disabled")))
			{
				//empty
			}
			Game.SetGUIEnabled(oldEnabled);
		}
		
		GUI.EndGroup();
		
		return result;
	}
	
	/// <summary>
	/// "spiel.txt" becomes persistentDataPath + "/spiel.sav", and "spiel" gets the same result;
	/// only the last dot suffix is stripped, so "a.b.c" becomes "a.b.sav".
	/// </summary>
	private string MakeFullPath(string filename)
	{	
		//Process the path a bit: strip any extension, and then add .sav
		string ext;
		string fullPath = Application.persistentDataPath + "/" + filename;
		
		ext = Path.GetExtension(fullPath);
		if (ext.Length > 0)
		{
			fullPath = fullPath.Substring(0, fullPath.Length - ext.Length);
		}
		
		fullPath = fullPath + ".sav";
		
		return fullPath;
	}
}
