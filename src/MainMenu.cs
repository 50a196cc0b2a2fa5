/*
 * Runs the game's menu screens as a state machine drawn with Unity's immediate-mode GUI. The owner
 * calls OnInit once, then one of the Start methods to enter a state, then OnUpdate each frame for
 * Escape handling and OnDrawGUI from the GUI pass, which draws the background and picks one dialog
 * method by `state`. Dialogs move `state` when buttons are pressed. Result states such as
 * NewGameStarted or GameQuit appear in neither switch, so the owner must poll them through the
 * bool query methods. Modal dialogs redraw their parent dialog disabled behind them, and Options
 * edits Settings live while keeping a snapshot to restore on cancel.
 */
using System.IO;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Supplies audio, text lookup, the skin, the savegame list and the game variables; it must be
    /// assigned before OnInit, which reads its skin.
    /// </summary>
    public Game game;
    /// <summary>
    /// Public so the owner can read it, but the Start methods also enable the GUI and prepare music
    /// or language, so setting it directly skips that setup.
    /// </summary>
    public State state;

    public Texture textureBackground;
    public Texture textureLogoZENDERIA;

    /// <summary>
    /// Layout rectangles in GUI coordinates, set from outside. Rects drawn inside a BeginGroup are
    /// relative to that group's box rather than to the screen.
    /// </summary>
    public Rect rectButtonGerman;
    public Rect rectButtonEnglish;

    public Rect rectButtonMainNew;
    public Rect rectButtonMainLoad;
    public Rect rectButtonMainOptions;
    public Rect rectButtonMainCredits;
    public Rect rectButtonMainQuit;

    public Rect rectButtonPauseContinue;
    public Rect rectButtonPauseOptions;
    public Rect rectButtonPauseQuit;

    /// <summary>
    /// All option rects after this box are drawn inside its group, so their positions are offsets
    /// from the box's top-left corner.
    /// </summary>
    public Rect rectBoxOptions;
    public Rect rectLabelOptionsSfx;
    public Rect rectSliderOptionsSfx;
    public Rect rectLabelOptionsMusic;
    public Rect rectSliderOptionsMusic;
    public Rect rectLabelOptionsAmbient;
    public Rect rectSliderOptionsAmbient;
    public Rect rectLabelOptionsVideoMode;
    public Rect rectLabelOptionsVideoModeDesc;
    public Rect rectButtonOptionsVideoModeLeft;
    public Rect rectButtonOptionsVideoModeRight;
    public Rect rectLabelOptionsQuality;
    public Rect rectLabelOptionsQualityDesc;
    public Rect rectButtonOptionsQualityLeft;
    public Rect rectButtonOptionsQualityRight;
    public Rect rectButtonOptionsOK;
    public Rect rectButtonOptionsReset;
    public Rect rectButtonOptionsCancel;

    public Rect rectBoxCredits;
    public Rect rectButtonCreditsClose;

    /// <summary>
    /// The button and scroll view rects below are drawn inside the load-game group, so they are
    /// relative to rectBoxLoadGame.
    /// </summary>
    public Rect rectBoxLoadGame;
    public Rect rectButtonLoadGameLoad;
    public Rect rectButtonLoadGameCancel;
    public Rect rectButtonLoadGameDelete;
    public Rect rectScrollViewLoadGame;

    /// <summary>
    /// PlayerNameDialog places the Yes and No button rects inside the group opened on
    /// rectMessageBox, so those two are relative to it.
    /// </summary>
    public Rect rectMessageBox;
    public Rect rectMessageBoxLabel;
    public Rect rectMessageBoxButtonOk;
    public Rect rectMessageBoxButtonYes;
    public Rect rectMessageBoxButtonNo;

    /// <summary>
    /// The label, portrait and button rects below are drawn inside the group opened on
    /// rectBoxWirteAuswahl.
    /// </summary>
    public Rect rectBoxWirteAuswahl;
    public Rect rectLabelWirteAuswahl01;
    public Rect rectLabelWirteAuswahl02;
    public Rect rectButtonWirt01;
    public Rect rectButtonWirt02;
    public Rect rectButtonWirt03;
    public Rect rectWirteAuswahlButtonStart;
    public Rect rectWirteAuswahlButtonCancel;

    /// <summary>
    /// -1 means no language chosen yet; 0 is German and 1 is English. The flag buttons are drawn
    /// only while it is -1, so one click hides them.
    /// </summary>
    private int language = -1;

    private Settings settings;
    private GUISkin guiSkin;

    /// <summary>
    /// Snapshot taken when Options opens from Main or Pause. Cancel and Escape write these values
    /// back, because OptionsDialog changes settings live on every frame.
    /// </summary>
    private float oldSfxVolume;
    private float oldMusicVolume;
    private float oldAmbientVolume;
    private Resolution oldVideoMode;
    private int oldQuality;
    /// <summary>
    /// Main or Pause, depending on where Options was opened; OK, Cancel and Escape all return here.
    /// </summary>
    private State optionsReturnState;

    /// <summary>
    /// Buffer for the name text field. It is emptied when the name dialog opens and again when it
    /// closes, so stale input never carries over.
    /// </summary>
    private string playerName;
    /// <summary>
    /// Index 0 to 2 of the highlighted portrait. It is reset to 0 when a name is confirmed, so one
    /// portrait is always selected.
    /// </summary>
    private int playerWirt;

    public enum State
    {
        SelectLanguage,
        Main,
        Pause,
        Options,
        Credits,
        LoadGame,
        LoadGameConfirmDelete,
        LoadGameError,
        ConfirmCancel,
        EnterName,
        WirteAuswahl,
        NewGameStarted,
        GameLoaded,
        GameResumed,
        GameCanceled,
        GameQuit
    };

    /// <summary>
    /// True only while `state` still holds GameQuit. The menu never leaves this state by itself, so
    /// the owner must call a Start method to use the menu again. The four queries below work the
    /// same way.
    /// </summary>
    public bool GameQuit()
    {
        return (state == State.GameQuit);
    }

    public bool NewGameStarted()
    {
        return (state == State.NewGameStarted);
    }

    public bool GameResumed()
    {
        return (state == State.GameResumed);
    }

    public bool GameCanceled()
    {
        return (state == State.GameCanceled);
    }

    public bool GameLoaded()
    {
        return (state == State.GameLoaded);
    }

    /// <summary>
    /// Returns -1 until a flag is clicked in HandleLanguageMenu, then 0 or 1.
    /// </summary>
    public int SelectedLanguage()
    {
        return language;
    }

    /// <summary>
    /// Must run after `game` is set and before any drawing, because every dialog reads `settings`
    /// or `guiSkin`.
    /// </summary>
    public void OnInit()
    {
        settings = Settings.Instance;
        guiSkin = game.guiSkin;
    }

    /// <summary>
    /// Stops the band music and fairground ambience first, so only the menu music plays when
    /// returning from a game.
    /// </summary>
    public void StartMainMenu()
    {
        game.StopMusicBand01();
        game.StopMusicBand02();
        game.StopMusicBand03();
        game.StopFestplatzAtmo();
        game.PlayMusic();
        Game.SetGUIEnabled(true);

        state = State.Main;
    }

    /// <summary>
    /// Resetting language to -1 makes HandleLanguageMenu show the flags again.
    /// </summary>
    public void StartLanguageMenu()
    {
        language = -1;
        Game.SetGUIEnabled(true);

        state = State.SelectLanguage;
    }

    /// <summary>
    /// Leaves music untouched, unlike StartMainMenu, so the in-game audio keeps playing behind the
    /// pause menu.
    /// </summary>
    public void StartPauseMenu()
    {
        Game.SetGUIEnabled(true);
        state = State.Pause;
    }

    /// <summary>
    /// Escape goes back one level in each state. EnterName has no handling here because
    /// PlayerNameDialog reads Escape from the GUI event itself. SelectLanguage, Main and Pause
    /// ignore Escape.
    /// </summary>
    public void OnUpdate()
    {
        switch (state)
        {
            case State.Options:
                // Same restore as the Options Cancel button, except no button sound is played.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    settings.SfxVolume = oldSfxVolume;
                    settings.MusicVolume = oldMusicVolume;
                    settings.AmbientVolume = oldAmbientVolume;

                    settings.VideoMode = oldVideoMode;
                    settings.Quality = oldQuality;

                    // Tells the game to reapply the restored video mode and quality; nothing in
                    // this class changes the screen directly.
                    game.mustChangeResolution = true;

                    game.SetMusicVolume(settings.MusicVolume);
                    game.SetAmbientVolume(settings.AmbientVolume);

                    state = optionsReturnState;
                }
                break;

            case State.Credits:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    state = State.Main;
                }
                break;

            case State.LoadGame:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    state = State.Main;
                }
                break;

            case State.LoadGameConfirmDelete:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    state = State.LoadGame;
                }
                break;

            case State.LoadGameError:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    state = State.LoadGame;
                }
                break;

            case State.ConfirmCancel:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    state = State.Pause;
                }
                break;

            case State.EnterName:
                break;

            case State.WirteAuswahl:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    state = State.Main;
                }
                break;
        }
    }

    /// <summary>
    /// Uses GUI calls, so it must run inside the owner's OnGUI. The background is stretched over
    /// the full GUI_WIDTH by GUI_HEIGHT area before any dialog, so dialogs draw on top of it.
    /// </summary>
    public void OnDrawGUI()
    {
        // Allgemeine Elemente zeichnen

        // Hintergrund
        GUI.DrawTexture(new Rect(0, 0, Game.GUI_WIDTH, Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);

        // Result states fall through with no case, so only the background is drawn until the owner
        // reacts to them.
        switch (state)
        {
            case State.SelectLanguage:
                HandleLanguageMenu();
                break;

            case State.Main:
                MainDialog();
                break;

            case State.EnterName:
                HandlePlayerNameDialog();
                break;

            case State.WirteAuswahl:
                HandleWirteAuswahlDialog();
                break;

            case State.Pause:
                PauseDialog();
                break;

            case State.Options:
                OptionsDialog();
                break;

            case State.Credits:
                CreditsDialog();
                break;

            case State.LoadGame:
                LoadGameDialog();
                break;

            case State.LoadGameConfirmDelete:
                LoadGameConfirmDeleteDialog();
                break;

            case State.LoadGameError:
                LoadGameErrorDialog();
                break;

            case State.ConfirmCancel:
                CancelGameDialog();
                break;
        }
    }

    /// <summary>
    /// Each flag both records the local index and sets the global Settings language; the two stay
    /// in step, 0 with DE and 1 with EN.
    /// </summary>
    private void HandleLanguageMenu()
    {
        if (language == -1)
        {
            if (GUI.Button(rectButtonGerman, string.Empty, game.guiSkin.FindStyle("button_flag_de")))
            {
                game.PlaySfx(game.sfxButton);

                language = 0;
                Settings.Instance.Language = Settings.LanguageID.DE;
            }

            if (GUI.Button(rectButtonEnglish, string.Empty, game.guiSkin.FindStyle("button_flag_en")))
            {
                game.PlaySfx(game.sfxButton);

                language = 1;
                Settings.Instance.Language = Settings.LanguageID.EN;
            }
        }
    }

    /// <summary>
    /// Also drawn disabled behind the name and portrait dialogs. While the GUI is disabled its
    /// buttons cannot return true, so its state changes cannot fire there.
    /// </summary>
    private void MainDialog()
    {
        if (GUI.Button(rectButtonMainNew, game.GetText("ID_NEW_GAME")))
        {
            game.PlaySfx(game.sfxButton);

            playerName = string.Empty;
            state = State.EnterName;
        }

        if (GUI.Button(rectButtonMainLoad, game.GetText("ID_LOAD_GAME")))
        {
            game.PlaySfx(game.sfxButton);

            // Rereads the savegame list before LoadGameDialog uses it, so the list reflects files
            // on disk at the moment of opening.
            game.GetSavegameFileList();
            state = State.LoadGame;
        }

        if (GUI.Button(rectButtonMainOptions, game.GetText("ID_OPTIONS")))
        {
            game.PlaySfx(game.sfxButton);

            // Snapshot for Cancel and Escape; the same five values are captured in PauseDialog.
            oldSfxVolume = settings.SfxVolume;
            oldMusicVolume = settings.MusicVolume;
            oldAmbientVolume = settings.AmbientVolume;
            oldVideoMode = settings.VideoMode;
            oldQuality = settings.Quality;

            state = State.Options;
            optionsReturnState = State.Main;
        }

        if (GUI.Button(rectButtonMainCredits, game.GetText("ID_CREDITS")))
        {
            game.PlaySfx(game.sfxButton);

            state = State.Credits;
        }

        if (GUI.Button(rectButtonMainQuit, game.GetText("ID_QUIT_GAME")))
        {
            game.PlaySfx(game.sfxButton);

            state = State.GameQuit;
        }
    }

    /// <summary>
    /// PlayerNameDialog returns -1 while undecided, so state only changes on 0 (cancel, name
    /// discarded) or 1 (name copied into game.vars, then portrait choice).
    /// </summary>
    private void HandlePlayerNameDialog()
    {
        // Draws the main menu grayed out as the backdrop, then turns the GUI back on so the modal
        // box stays usable.
        Game.SetGUIEnabled(false);
        MainDialog();
        Game.SetGUIEnabled(true);

        int result = PlayerNameDialog();
        if (result == 0)
        {
            playerName = string.Empty;
            state = State.Main;
        }
        else if (result == 1)
        {
            game.vars.spielerName = playerName;
            playerName = string.Empty;
            playerWirt = 0;
            state = State.WirteAuswahl;
        }
    }

    /// <summary>
    /// Mirrors HandlePlayerNameDialog. Cancel goes back to Main and discards the name step too;
    /// Start stores the chosen index in game.vars and signals NewGameStarted.
    /// </summary>
    private void HandleWirteAuswahlDialog()
    {
        Game.SetGUIEnabled(false);
        MainDialog();
        Game.SetGUIEnabled(true);

        int result = WirteAuswahlDialog();
        if (result == 0)
        {
            state = State.Main;
        }
        else if (result == 1)
        {
            game.vars.spielerWirt = playerWirt;
            state = State.NewGameStarted;
        }
    }

    /// <summary>
    /// Lists savegames as rows 80 pixels high placed every 90 pixels inside a scroll view. The
    /// selection lives in game.savegameFileIndex, and game.savegameFilename is derived from it on
    /// every frame.
    /// </summary>
    private void LoadGameDialog()
    {
        GUIStyle buttonDisabled = guiSkin.FindStyle("button_disabled");
        GUIStyle styleLabel = guiSkin.FindStyle("filelist_label");
        GUIStyle styleButton = guiSkin.FindStyle("filelist_button");

        GUI.Box(rectBoxLoadGame, game.GetText("ID_LOAD_GAME"), guiSkin.FindStyle("box_window"));
        GUI.BeginGroup(rectBoxLoadGame);

        int count = 0;
        if (game.savegameFileList != null)
        {
            count = game.savegameFileList.Length;
        }
        else
        {
            count = 0;
        }

        // Content height is count * 90 - 10: three saves give 260, three 80-pixel rows with two
        // 10-pixel gaps. With no saves it is max(-10, 0) = 0. The content is 40 pixels narrower
        // than the viewport.
        Rect viewRect = new Rect(0, 0, rectScrollViewLoadGame.width - 40, Mathf.Max(count * 90 - 10, 0));
        game.savegameScrollPos = GUI.BeginScrollView(rectScrollViewLoadGame, game.savegameScrollPos, viewRect);

        int newSelectedIndex = -1;
        if (game.savegameFileList != null)
        {
            for (int idx = 0; idx < count; idx++)
            {
                string saveName = game.savegameFileList[idx].Name;
                // Shows the name without its extension, so "slot1.sav" is listed as "slot1"; names
                // without an extension are shown unchanged.
                string extension = Path.GetExtension(saveName);
                if (extension.Length > 0)
                {
                    saveName = saveName.Substring(0, saveName.Length - extension.Length);
                }

                // The selected row is drawn as a label rather than a button, so it cannot be
                // clicked again.
                if (idx == game.savegameFileIndex)
                {
                    GUI.Label(new Rect(0, idx * 90, viewRect.width, 80), saveName, styleLabel);
                }
                else if (GUI.Button(new Rect(0, idx * 90, viewRect.width, 80), saveName, styleButton))
                {
                    game.PlaySfx(game.sfxButton);
                    newSelectedIndex = idx;
                }
            }
        }

        // A click is applied after the loop, so every row this frame is styled from the same
        // selection.
        if (newSelectedIndex != -1)
        {
            game.savegameFileIndex = newSelectedIndex;
        }

        // Assumes savegameFileIndex is either -1 or a valid index into the current
        // savegameFileList.
        if (game.savegameFileIndex != -1)
        {
            game.savegameFilename = game.savegameFileList[game.savegameFileIndex].FullName;
        }
        else
        {
            game.savegameFilename = string.Empty;
        }

        GUI.EndScrollView();

        // Cancel button
        if (GUI.Button(rectButtonLoadGameCancel, game.GetText("ID_CANCEL")))
        {
            game.PlaySfx(game.sfxButton);
            state = State.Main;
        }

        // Delete button
        if (game.savegameFileIndex != -1)
        {
            if (GUI.Button(rectButtonLoadGameDelete, game.GetText("ID_DELETE")))
            {
                game.PlaySfx(game.sfxButton);
                state = State.LoadGameConfirmDelete;
            }
        }
        else
        {
            // With nothing selected, the Delete and Load slots are drawn as labels in the disabled
            // button style, so they look like buttons but cannot be pressed.
            GUI.Label(rectButtonLoadGameDelete, game.GetText("ID_DELETE"), buttonDisabled);
        }

        // Load button
        if (game.savegameFileIndex != -1)
        {
            if (GUI.Button(rectButtonLoadGameLoad, game.GetText("ID_LOAD")) && (game.savegameFileIndex != -1))
            {
                game.PlaySfx(game.sfxButton);

                // vars.Load returning false sends the menu to the error box, which then returns to
                // this list.
                if (!game.vars.Load(game.savegameFilename))
                {
                    state = State.LoadGameError;
                }
                else
                {
                    state = State.GameLoaded;
                }
            }
        }
        else
        {
            GUI.Label(rectButtonLoadGameLoad, game.GetText("ID_LOAD"), buttonDisabled);
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Redraws the file list disabled behind the message box; DrawMessageBox returning true means
    /// the box was acknowledged.
    /// </summary>
    private void LoadGameErrorDialog()
    {
        Game.SetGUIEnabled(false);
        LoadGameDialog();
        Game.SetGUIEnabled(true);

        if (game.DrawMessageBox("ID_ERROR_LOAD"))
        {
            state = State.LoadGame;
        }
    }

    /// <summary>
    /// DrawYesNoMessageBox returns -1 while unanswered and 1 for yes. Only yes deletes the file,
    /// and any answer returns to the list.
    /// </summary>
    private void LoadGameConfirmDeleteDialog()
    {
        Game.SetGUIEnabled(false);
        LoadGameDialog();
        Game.SetGUIEnabled(true);

        int result = game.DrawYesNoMessageBox("ID_CONFIRM_DELETE");
        if (result == 1)
        {
            // Skipped when no file is selected, which leaves savegameFilename empty.
            if (game.savegameFilename != string.Empty)
            {
                File.Delete(game.savegameFilename);
            }

            // Rereads the list so the deleted file disappears from LoadGameDialog.
            game.GetSavegameFileList();
        }

        if (result != -1)
        {
            state = State.LoadGame;
        }
    }

    /// <summary>
    /// Also drawn disabled behind CancelGameDialog, where its buttons cannot fire.
    /// </summary>
    private void PauseDialog()
    {
        if (GUI.Button(rectButtonPauseContinue, game.GetText("ID_CONTINUE_GAME")))
        {
            game.PlaySfx(game.sfxButton);

            state = State.GameResumed;
        }

        if (GUI.Button(rectButtonPauseOptions, game.GetText("ID_OPTIONS")))
        {
            game.PlaySfx(game.sfxButton);

            oldSfxVolume = settings.SfxVolume;
            oldMusicVolume = settings.MusicVolume;
            oldAmbientVolume = settings.AmbientVolume;
            oldVideoMode = settings.VideoMode;
            oldQuality = settings.Quality;

            state = State.Options;
            optionsReturnState = State.Pause;
        }

        if (GUI.Button(rectButtonPauseQuit, game.GetText("ID_QUIT_GAME")))
        {
            game.PlaySfx(game.sfxButton);

            state = State.ConfirmCancel;
        }
    }

    /// <summary>
    /// The label styles are new copies of the skin's "label" style each frame, so changing their
    /// font and alignment leaves the shared skin unchanged.
    /// </summary>
    private void CreditsDialog()
    {
        GUIStyle styleBoldLabel = new GUIStyle(game.guiSkin.FindStyle("label"));
        styleBoldLabel.font = game.fontMediumBold;
        styleBoldLabel.alignment = TextAnchor.MiddleCenter;

        GUIStyle styleLabel = new GUIStyle(game.guiSkin.FindStyle("label"));
        styleLabel.alignment = TextAnchor.MiddleCenter;

        GUI.Box(rectBoxCredits, game.GetText("ID_OKTOBERFEST_MANAGER"), guiSkin.FindStyle("box_window"));
        GUI.BeginGroup(rectBoxCredits);

        // Centers a 300 by 170 logo horizontally at (width - 300) / 2 and places its top 355
        // pixels above the box's bottom edge.
        GUI.DrawTexture(new Rect((rectBoxCredits.width - 300) / 2, rectBoxCredits.height - 355, 300, 170), textureLogoZENDERIA);

        // Lines run 40 pixels apart starting at y 120, with a 30-pixel margin each side. An extra
        // 40 pixels comes before each bold heading: lines at 120, 160, 200, 240, then the heading
        // at 320.
        Vector2 textPos = new Vector2(30, 120);
        Vector2 textSize = new Vector2(rectBoxCredits.width - 2 * textPos.x, 40);

        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_01"), styleLabel);
        textPos.y += 40;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_02"), styleLabel);
        textPos.y += 40;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_03"), styleLabel);
        textPos.y += 40;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_04"), styleLabel);

        textPos.y += 80;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_05"), styleBoldLabel);
        textPos.y += 40;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_06"), styleLabel);
        textPos.y += 40;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_07"), styleLabel);

        textPos.y += 80;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_08"), styleBoldLabel);
        textPos.y += 40;
        GUI.Label(new Rect(textPos.x, textPos.y, textSize.x, textSize.y), game.GetText("ID_CREDITS_09"), styleLabel);

        if (GUI.Button(rectButtonCreditsClose, game.GetText("ID_CLOSE")))
        {
            game.PlaySfx(game.sfxButton);

            state = State.Main;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Every frame the sliders read the current settings and write them straight back, so edits are
    /// live. Music and ambient volume are pushed to the game at once for preview, and the SFX
    /// volume is only stored.
    /// </summary>
    private void OptionsDialog()
    {
        GUIStyle valueLabelStyle = new GUIStyle(guiSkin.GetStyle("label"));
        valueLabelStyle.alignment = TextAnchor.MiddleCenter;

        GUIStyle labelStyle = new GUIStyle(game.guiSkin.FindStyle("label"));
        labelStyle.alignment = TextAnchor.MiddleRight;

        float newSfxVolume = settings.SfxVolume;
        float newMusicVolume = settings.MusicVolume;
        float newAmbientVolume = settings.AmbientVolume;

        GUI.Box(rectBoxOptions, game.GetText("ID_OPTIONS"), guiSkin.FindStyle("box_window"));
        GUI.BeginGroup(rectBoxOptions);

        // SFX volume
        GUI.Label(rectLabelOptionsSfx, game.GetText("ID_SFX_VOLUME"), labelStyle);
        newSfxVolume = GUI.HorizontalSlider(rectSliderOptionsSfx, settings.SfxVolume, 0, 1);

        // Music volume
        GUI.Label(rectLabelOptionsMusic, game.GetText("ID_MUSIC_VOLUME"), labelStyle);
        newMusicVolume = GUI.HorizontalSlider(rectSliderOptionsMusic, settings.MusicVolume, 0, 1);
        game.SetMusicVolume(newMusicVolume);

        // Ambient volume
        GUI.Label(rectLabelOptionsAmbient, game.GetText("ID_AMBIENT_VOLUME"), labelStyle);
        newAmbientVolume = GUI.HorizontalSlider(rectSliderOptionsAmbient, settings.AmbientVolume, 0, 1);
        game.SetAmbientVolume(newAmbientVolume);

        // Video mode
        GUI.Label(rectLabelOptionsVideoMode, game.GetText("ID_VIDEOMODE"), labelStyle);
        GUI.Box(rectLabelOptionsVideoModeDesc, string.Empty, guiSkin.FindStyle("box_frame"));
        GUI.Label(rectLabelOptionsVideoModeDesc, settings.GetVideoModeDesc(settings.VideoMode), valueLabelStyle);
        if (GUI.Button(rectButtonOptionsVideoModeLeft, string.Empty, guiSkin.GetStyle("button_left_large")))
        {
            game.PlaySfx(game.sfxButton);

            // Video mode stepping does nothing inside the editor. Elsewhere it moves one step
            // through Screen.resolutions, clamped at both ends, so index 0 stays 0 on Left.
            if (!Application.isEditor)
            {
                // Position of the current mode in Screen.resolutions; the new mode is taken from
                // that array by the stepped index.
                int index = settings.GetVideoModeIndex(settings.VideoMode);
                if (index > 0) index--;

                settings.VideoMode = Screen.resolutions[index];
            }
        }
        if (GUI.Button(rectButtonOptionsVideoModeRight, string.Empty, guiSkin.GetStyle("button_right_large")))
        {
            game.PlaySfx(game.sfxButton);

            if (!Application.isEditor)
            {
                int index = settings.GetVideoModeIndex(settings.VideoMode);
                if (index < Screen.resolutions.Length - 1) index++;

                settings.VideoMode = Screen.resolutions[index];
            }
        }

        // Quality level
        GUI.Label(rectLabelOptionsQuality, game.GetText("ID_QUALITY"), labelStyle);
        if (GUI.Button(rectButtonOptionsQualityLeft, string.Empty, guiSkin.GetStyle("button_left_large")))
        {
            game.PlaySfx(game.sfxButton);

            // Left cycles quality 0 to 2 to 1 to 0 and Right cycles 0 to 1 to 2 to 0. A value
            // outside 0 to 2 matches no case and is left unchanged, and no description label is
            // drawn for it.
            switch (settings.Quality)
            {
                case 0:
                    settings.Quality = 2;
                    break;

                case 1:
                    settings.Quality = 0;
                    break;

                case 2:
                    settings.Quality = 1;
                    break;
            }
        }
        if (GUI.Button(rectButtonOptionsQualityRight, string.Empty, guiSkin.GetStyle("button_right_large")))
        {
            game.PlaySfx(game.sfxButton);

            switch (settings.Quality)
            {
                case 0:
                    settings.Quality = 1;
                    break;

                case 1:
                    settings.Quality = 2;
                    break;

                case 2:
                    settings.Quality = 0;
                    break;
            }
        }
        GUI.Box(rectLabelOptionsQualityDesc, string.Empty, guiSkin.FindStyle("box_frame"));
        switch (settings.Quality)
        {
            case 0:
                GUI.Label(rectLabelOptionsQualityDesc, game.GetText("ID_QUALITY_LOW"), valueLabelStyle);
                break;

            case 1:
                GUI.Label(rectLabelOptionsQualityDesc, game.GetText("ID_QUALITY_MEDIUM"), valueLabelStyle);
                break;

            case 2:
                GUI.Label(rectLabelOptionsQualityDesc, game.GetText("ID_QUALITY_HIGH"), valueLabelStyle);
                break;
        }

        // Written after all widgets but before OK, Reset and Cancel, so those buttons see, or
        // override, this frame's slider values.
        settings.SfxVolume = newSfxVolume;
        settings.MusicVolume = newMusicVolume;
        settings.AmbientVolume = newAmbientVolume;

        // OK button
        if (GUI.Button(rectButtonOptionsOK, game.GetText("ID_OK")))
        {
            game.PlaySfx(game.sfxButton);

            game.SetMusicVolume(settings.MusicVolume);
            game.SetAmbientVolume(settings.AmbientVolume);
            // Persists the edited settings; the new resolution and quality are applied by the game
            // through mustChangeResolution.
            settings.Save();
            game.mustChangeResolution = true;
            state = optionsReturnState;
        }

        // Reset button
        if (GUI.Button(rectButtonOptionsReset, game.GetText("ID_RESET")))
        {
            game.PlaySfx(game.sfxButton);

            // Restore and Save keep the dialog open and leave the snapshot unchanged. A later
            // Cancel therefore reverts the in-memory settings to the values from before the dialog
            // opened, but does not save them again.
            settings.Restore();
            settings.Save();

            game.SetMusicVolume(settings.MusicVolume);
            game.SetAmbientVolume(settings.AmbientVolume);

            game.mustChangeResolution = true;
        }

        // cancel button
        if (GUI.Button(rectButtonOptionsCancel, game.GetText("ID_CANCEL")))
        {
            game.PlaySfx(game.sfxButton);

            // Undoes every live edit made since the dialog opened, then reapplies the old volumes
            // and resolution.
            settings.SfxVolume = oldSfxVolume;
            settings.MusicVolume = oldMusicVolume;
            settings.AmbientVolume = oldAmbientVolume;

            settings.VideoMode = oldVideoMode;
            settings.Quality = oldQuality;

            game.SetMusicVolume(settings.MusicVolume);
            game.SetAmbientVolume(settings.AmbientVolume);

            game.mustChangeResolution = true;
            state = optionsReturnState;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Saves and restores GUI.enabled instead of forcing it to true, so the state it had before is
    /// kept after drawing the grayed pause menu.
    /// </summary>
    private void CancelGameDialog()
    {
        // prepare background
        bool oldGUIState = GUI.enabled;

        Game.SetGUIEnabled(false);
        PauseDialog();
        Game.SetGUIEnabled(oldGUIState);

        // 0 returns to the pause menu, 1 ends the running game with GameCanceled, and -1 keeps the
        // box open.
        int result = game.DrawYesNoMessageBox("ID_CONFIRM_CANCEL");
        if (result == 0)
        {
            state = State.Pause;
        }
        else if (result == 1)
        {
            state = State.GameCanceled;
        }
    }

    /// <summary>
    /// Returns -1 while undecided, 0 to cancel and 1 to accept. Keys are checked before anything is
    /// drawn, so Escape, Return or keypad Enter return at once for that event. Enter does nothing
    /// while the name is empty.
    /// </summary>
    private int PlayerNameDialog()
    {
        if (Event.current.isKey)
        {
            if (Event.current.keyCode == KeyCode.Escape)
            {
                return 0;
            }
            else if ((Event.current.keyCode == KeyCode.Return) || (Event.current.keyCode == KeyCode.KeypadEnter))
            {
                if (playerName != string.Empty)
                {
                    return 1;
                }
            }
        }

        int result = -1;

        GUI.Box(rectMessageBox, string.Empty, game.guiSkin.FindStyle("box_window"));
        GUI.BeginGroup(rectMessageBox);

        // Text
        Rect rectText = new Rect(30, 30, 740, 40);
        GUI.Label(rectText, game.GetText("ID_REQUEST_PLAYERNAME"));

        // Textfield
        Rect rectTextfield = new Rect(30, 80, 740, 70);
        GUI.SetNextControlName("player_name_textfield");
        // The name is limited to 30 characters; the control name lets the focus call below find
        // the field.
        playerName = GUI.TextField(rectTextfield, playerName, 30);

        // Focus is set again on every pass, so typing always goes into the name field.
        GUI.FocusControl("player_name_textfield");

        if (GUI.Button(rectMessageBoxButtonNo, game.GetText("ID_CANCEL")))
        {
            // The result == -1 guard keeps the first decision made in this pass.
            if (result == -1)
            {
                game.PlaySfx(game.sfxButton);
                result = 0;
            }
        }

        // OK only works once the name has at least one character; otherwise it is drawn disabled
        // with the disabled style.
        if (playerName.Length > 0)
        {
            if (GUI.Button(rectMessageBoxButtonYes, game.GetText("ID_OK")))
            {
                if (result == -1)
                {
                    game.PlaySfx(game.sfxButton);
                    result = 1;
                }
            }
        }
        else
        {
            bool oldGUIState = GUI.enabled;

            Game.SetGUIEnabled(false);
            if (GUI.Button(rectMessageBoxButtonYes, game.GetText("ID_OK"), game.guiSkin.FindStyle("button_disabled")))
            {
            }
            Game.SetGUIEnabled(oldGUIState);
        }

        GUI.EndGroup();

        return result;
    }

    /// <summary>
    /// Shows three portraits. The selected one is drawn as a label in the selected style with its
    /// description in the shared rectLabelWirteAuswahl02, and the others are buttons that change
    /// playerWirt. Returns -1, 0 for Cancel or 1 for Start. Start is always enabled because one
    /// portrait is always selected.
    /// </summary>
    private int WirteAuswahlDialog()
    {
        int result = -1;

        GUIStyle styleButtonWirt = game.guiSkin.FindStyle("button_wirt");
        GUIStyle styleButtonWirtSelected = game.guiSkin.FindStyle("button_wirt_selected");

        GUI.Box(rectBoxWirteAuswahl, string.Empty, game.guiSkin.FindStyle("box_window"));
        GUI.BeginGroup(rectBoxWirteAuswahl);

        // Text
        GUI.Label(rectLabelWirteAuswahl01, game.GetText("ID_WIRTE_AUSWAHL"));

        // Buttons

        // wirt01
        if (playerWirt != 0)
        {
            if (GUI.Button(rectButtonWirt01, game.textureWirt01, styleButtonWirt))
            {
                game.PlaySfx(game.sfxButton);
                playerWirt = 0;
            }
        }
        else
        {
            GUI.Label(rectButtonWirt01, game.textureWirt01, styleButtonWirtSelected);
            GUI.Label(rectLabelWirteAuswahl02, game.GetText("ID_WIRTE_AUSWAHL_DESC_01"));
        }

        // wirt02
        if (playerWirt != 1)
        {
            if (GUI.Button(rectButtonWirt02, game.textureWirt02, styleButtonWirt))
            {
                game.PlaySfx(game.sfxButton);
                playerWirt = 1;
            }
        }
        else
        {
            GUI.Label(rectButtonWirt02, game.textureWirt02, styleButtonWirtSelected);
            GUI.Label(rectLabelWirteAuswahl02, game.GetText("ID_WIRTE_AUSWAHL_DESC_02"));
        }

        // wirt03
        if (playerWirt != 2)
        {
            if (GUI.Button(rectButtonWirt03, game.textureWirt03, styleButtonWirt))
            {
                game.PlaySfx(game.sfxButton);
                playerWirt = 2;
            }
        }
        else
        {
            GUI.Label(rectButtonWirt03, game.textureWirt03, styleButtonWirtSelected);
            GUI.Label(rectLabelWirteAuswahl02, game.GetText("ID_WIRTE_AUSWAHL_DESC_03"));
        }

        // Cancel and Start both write to result. In a pass where both report a click, Start is
        // checked last, so its 1 is returned.
        if (GUI.Button(rectWirteAuswahlButtonCancel, game.GetText("ID_CANCEL")))
        {
            game.PlaySfx(game.sfxButton);
            result = 0;
        }

        // OK button
        if (GUI.Button(rectWirteAuswahlButtonStart, game.GetText("ID_START")))
        {
            game.PlaySfx(game.sfxButton);
            result = 1;
        }

        GUI.EndGroup();

        return result;
    }
}
