using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The component on the GameObject named "game" that the engine drives. Its Update and OnGUI run
/// the top-level state machine: language menu, main menu, the setup phase (Aufbauphase), the
/// festival (Wiesenphase), the pause menu and game over. It also holds what every component shares:
/// the references to the other components, the GUI assets, the sounds and music, the texts and the
/// economy rules that the guests run through.
/// </summary>
public class Game : MonoBehaviour
{
	public enum ZeltTyp
	{
		None = -1,
		Imbiss,
		Klein,
		Mittel,
		Gross,
		Riesig
	};

	public enum ZeltDesign
	{
		None = -1,
		Standard,
		Buergerlich,
		Schickimicki
	};

	public enum ToiletteTyp
	{
		Primitiv,
		Standard,
		Komfort
	};

	/// <summary>
	/// Billig is the cheapest grade under the name the character system uses.
	/// </summary>
	public enum PersonalTyp
	{
		Schlecht,
		Mittel,
		Gut,
		Billig = Schlecht
	};

	public enum DirndlTyp
	{
		Schlecht,
		Mittel,
		Gut,
		Billig = Schlecht
	};

	/// <summary>
	/// Count is the number of shares in the beer mix (vars.bierMix), one more than the sorts on
	/// sale.
	/// </summary>
	public enum BierSorte
	{
		Schlecht,
		Mittel,
		Gut,
		Premium,
		Count = 5
	};

	public enum HendlSorte
	{
		Schlecht,
		Mittel,
		Gut,
		Premium
	};

	public enum RideTyp
	{
		Big,
		Medium
	};

	public enum ViewMode
	{
		Aufbauphase,
		Wiesenphase
	};

	public enum State
	{
		LanguageMenu,
		MainMenu,
		Aufbauphase,
		Wiesenphase,
		Pause,
		GameOver
	};

	public class Konkurrent
	{
		public int name;
		public ZeltTyp zeltTyp;
		public int zeltDesign;
		public int stellplatz;
		public int kaufTag;
		public int kaufStunde;
		public int kaufMinute;
		public int gesamtUmsatz;
		public int platzierung;
	}

	public class ZeltStellplatz
	{
		public Transform transform;
		public int preis;
		public int attraction;
		public int besitzer;
		public ZeltTyp zeltTyp;
		public int zeltDesign;
		public int zeltPrefabIndex;
		public float zeltPopUpTime;
	}

	public class RideStellplatz
	{
		public Transform transform;
		public RideTyp rideTyp;
		public bool rideSpawned;
		public int rideSpawnTag;
		public int rideSpawnStunde;
		public int rideSpawnMinute;
		public int ridePrefabIndex;
		public int rideAttraction;
		public float ridePopUpTime;
	}

	/// <summary>
	/// state: 0 no bid, 1 the player leads, 2 outbid by a rival.
	/// </summary>
	public struct EventGebot
	{
		public int state;
		public int gebot;
		public float time;
	}

	public const int ANZAHL_KONKURRENTEN = 32;
	public const int ZELTE_PLUS_ZUSATZZELTE = 32;
	public const int ANZAHL_RIDE_STELLPLAETZE = 16;
	public const int ANZAHL_RIDE_STELLPLAETZE_BIG = 4;
	public const int ANZAHL_RIDE_STELLPLAETZE_MEDIUM = 12;
	public const int RIDES_COUNT = 16;
	// events on offer in the event exchange (event 0 is the Fassanstich) and bands in the band
	// exchange; config shows eventboerseNumEvents and musikboerseNumBands of them
	public const int ANZAHL_EVENTS_GESAMT = 20;
	public const int ANZAHL_EVENTS_BAND = 10;

	// the layouts are made for this virtual screen
	public const float GUI_WIDTH = 1920;
	public const float GUI_HEIGHT = 1200;

	// components (set in the scene)

	public GameVars vars;
	public GameConfig config = new GameConfig ();
	public MainMenu mainMenu;
	public Festplatz festplatz;
	public Aufbauphase aufbauphase;
	public Wiesenphase wiesenphase;
	public CharacterSystem characterSystem;
	public Sky sky;

	public State state;

	// gui

	public GUISkin guiSkin;
	public Font fontSmallNormal;
	public Font fontSmallBold;
	public Font fontMediumNormal;
	public Font fontMediumBold;
	public Font fontLargeNormal;
	public Font fontLargeBold;
	public Color textColorDark;
	public Color textColorGreen;
	public Color textColorRed;
	public Texture textureWirt01;
	public Texture textureWirt02;
	public Texture textureWirt03;
	public Texture textureLustknabe;

	public Rect rectAnzeigeGeld = new Rect (1565, 5, 350, 80);
	public Rect rectMessageBoxTutorial = new Rect (360, 250, 1200, 700);

	public bool mustChangeResolution;

	// audio

	public AudioSource sfxSource;
	public AudioSource sfxEventSource;
	public AudioSource musicSource;
	public AudioSource musicBand01;
	public AudioSource musicBand02;
	public AudioSource musicBand03;
	public AudioSource atmoFestplatz;

	public AudioClip sfxButton;
	public AudioClip sfxBuy;
	public AudioClip sfxPlopp;
	public AudioClip sfxPage;
	public AudioClip sfxCharacterSelektiert;
	public AudioClip sfxCharacterServieren;
	public AudioClip sfxCharacterKassieren;
	public AudioClip sfxCharacterSchlagen;
	public AudioClip sfxCharacterKotzen;
	public AudioClip sfxEventWC;
	public AudioClip sfxEventZapfanlage;
	public AudioClip sfxEventGrill;
	public AudioClip sfxEventSoundanlage;
	public AudioClip sfxEventStromausfall;

	// savegames

	[HideInInspector] public FileInfo[] savegameFileList;
	[HideInInspector] public int savegameFileIndex = -1;
	[HideInInspector] public string savegameFilename = string.Empty;
	[HideInInspector] public Vector2 savegameScrollPos;

	// internal

	private State pauseState;
	private bool characterSystemGestartet;
	private Dictionary<string, string>[] texts;

	private GUIStyle styleAnzeigeGeld;
	private GUIStyle styleMessageBoxLabel;
	private GUIStyle styleTooltip;

	public static void SetGUIEnabled (bool enabled)
	{
		GUI.enabled = enabled;
	}

	// events

	void Start ()
	{
		// The arrays in vars are sized from config, so it comes first.
		vars.OnInit (this);

		styleAnzeigeGeld = new GUIStyle (guiSkin.FindStyle ("box_frame_orange"));
		styleAnzeigeGeld.font = fontMediumBold;
		styleAnzeigeGeld.alignment = TextAnchor.MiddleCenter;
		styleAnzeigeGeld.padding = new RectOffset (0, 0, 0, 0);

		styleMessageBoxLabel = new GUIStyle (guiSkin.FindStyle ("label"));
		styleMessageBoxLabel.alignment = TextAnchor.MiddleCenter;
		styleMessageBoxLabel.wordWrap = true;

		styleTooltip = new GUIStyle (guiSkin.FindStyle ("box_frame_orange"));
		styleTooltip.font = fontSmallBold;
		styleTooltip.normal.textColor = textColorDark;
		styleTooltip.alignment = TextAnchor.MiddleCenter;
		styleTooltip.wordWrap = true;

		mainMenu.OnInit ();
		// Festplatz creates its labels once; Rebuild places the tents each season.
		festplatz.OnInit ();

		// The ground and the guests stay hidden in the menus.
		festplatz.gameObject.SetActiveRecursively (false);
		characterSystem.gameObject.SetActiveRecursively (false);

		SetMusicVolume (Settings.Instance.MusicVolume);
		SetAmbientVolume (Settings.Instance.AmbientVolume);
		mustChangeResolution = true;

		PlayMusic ();
		mainMenu.StartLanguageMenu ();
		state = State.LanguageMenu;
	}

	void Update ()
	{
		if (mustChangeResolution)
		{
			Resolution mode = Settings.Instance.VideoMode;
			Screen.SetResolution (mode.width, mode.height, true);
			QualitySettings.SetQualityLevel (Settings.Instance.Quality);
			mustChangeResolution = false;
		}

		// The phases map the mouse into GUI space in their OnUpdate, so the matrix is set here too.
		SetupGUIMatrix ();

		switch (state)
		{
		case State.LanguageMenu:
			mainMenu.OnUpdate ();
			if (mainMenu.SelectedLanguage () != -1)
			{
				// The phases keep some texts from OnInit, so they start once the language is known.
				aufbauphase.OnInit ();
				wiesenphase.OnInit ();
				mainMenu.StartMainMenu ();
				state = State.MainMenu;
			}
			break;

		case State.MainMenu:
			mainMenu.OnUpdate ();
			if (mainMenu.NewGameStarted ())
			{
				StartNewGame ();
			}
			else if (mainMenu.GameLoaded ())
			{
				ContinueLoadedGame ();
			}
			else if (mainMenu.GameQuit ())
			{
				Application.Quit ();
			}
			break;

		case State.Aufbauphase:
			aufbauphase.OnUpdate ();
			if (aufbauphase.IsPaused ())
			{
				StartPause ();
			}
			else if (aufbauphase.IsFinished ())
			{
				StartWiesenphase ();
			}
			break;

		case State.Wiesenphase:
			wiesenphase.OnUpdate ();
			if (wiesenphase.IsPaused ())
			{
				StartPause ();
			}
			else if (wiesenphase.IsFinished ())
			{
				vars.ResetNewSeason (this);
				StartAufbauphase ();
			}
			else if (wiesenphase.IsGameOver ())
			{
				state = State.GameOver;
			}
			break;

		case State.Pause:
			mainMenu.OnUpdate ();
			if (mainMenu.GameResumed ())
			{
				state = pauseState;
				if (state == State.Aufbauphase)
				{
					Aufbauphase.activatedFromPause = true;
					aufbauphase.OnActivate ();
				}
				else
				{
					wiesenphase.OnActivate ();
				}
			}
			else if (mainMenu.GameCanceled ())
			{
				EndGame ();
			}
			break;

		case State.GameOver:
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				EndGame ();
			}
			break;
		}
	}

	void OnGUI ()
	{
		SetupGUIMatrix ();
		GUI.skin = guiSkin;

		switch (state)
		{
		case State.LanguageMenu:
		case State.MainMenu:
		case State.Pause:
			mainMenu.OnDrawGUI ();
			break;

		case State.Aufbauphase:
			aufbauphase.OnDrawGUI ();
			break;

		case State.Wiesenphase:
			wiesenphase.OnDrawGUI ();
			break;

		case State.GameOver:
			SetGUIEnabled (true);
			DrawAnzeigeGeld (vars.vermoegen);
			if (DrawMessageBox ("ID_MSG_GAME_OVER"))
			{
				EndGame ();
			}
			break;
		}

		// The tooltip of the control under the mouse is drawn on top of the screen, beside the
		// mouse.
		if (!string.IsNullOrEmpty (GUI.tooltip))
		{
			Vector3 posMouse = GUI.matrix.inverse.MultiplyPoint3x4 (Input.mousePosition);
			posMouse.y = GUI_HEIGHT - posMouse.y;
			float x = Mathf.Min (posMouse.x + 20, GUI_WIDTH - 420);
			float y = Mathf.Min (posMouse.y + 20, GUI_HEIGHT - 80);
			bool oldGUIState = GUI.enabled;
			SetGUIEnabled (true);
			GUI.Box (new Rect (x, y, 400, 60), GUI.tooltip, styleTooltip);
			SetGUIEnabled (oldGUIState);
		}
	}

	// game flow

	private void StartPause ()
	{
		pauseState = state;
		mainMenu.StartPauseMenu ();
		state = State.Pause;
	}

	/// <summary>
	/// Back to the main menu from a running game: the ground and the guests are hidden, the
	/// festival sounds stop and the menu music plays (StartMainMenu).
	/// </summary>
	private void EndGame ()
	{
		festplatz.gameObject.SetActiveRecursively (false);
		characterSystem.gameObject.SetActiveRecursively (false);
		wiesenphase.zeltAnsicht.gameObject.SetActiveRecursively (false);
		mainMenu.StartMainMenu ();
		state = State.MainMenu;
	}

	/// <summary>
	/// Name and landlord are already in vars. The season is reset before the game, so that a new
	/// game starts without a last tent (zeltTypLast None).
	/// </summary>
	private void StartNewGame ()
	{
		vars.ResetNewSeason (this);
		vars.ResetNewGame (this);
		StartAufbauphase ();
	}

	/// <summary>
	/// Starts the setup phase of a season whose vars are already reset.
	/// </summary>
	private void StartAufbauphase ()
	{
		characterSystem.gameObject.SetActiveRecursively (false);
		festplatz.gameObject.SetActiveRecursively (true);
		festplatz.Rebuild ();

		state = State.Aufbauphase;
		festplatz.SetViewMode (ViewMode.Aufbauphase);
		festplatz.SetStellplaetzeVisible (true);
		festplatz.OnActivate ();
		festplatz.ResetCamera ();

		sky.timeHour = vars.zeitStunde;
		sky.timeMinutes = vars.zeitMinute;
		sky.timeSpeed = 0f;

		StartFestplatzAtmo ();
		PlayMusic ();

		Aufbauphase.activatedFromPause = false;
		aufbauphase.OnActivate ();
	}

	/// <summary>
	/// The setup phase has charged the costs; day one of the festival starts.
	/// </summary>
	private void StartWiesenphase ()
	{
		vars.zeitTag = 0;
		vars.ResetNewDayWiesenphase (this);
		wiesenphase.StartNewDay ();
		EnterWiesenphase ();
	}

	/// <summary>
	/// Enters the festival at the day in vars (already reset for that day). The state is set
	/// before the camera reset, which picks the festival's camera angle from it.
	/// </summary>
	private void EnterWiesenphase ()
	{
		state = State.Wiesenphase;
		festplatz.gameObject.SetActiveRecursively (true);
		festplatz.SetViewMode (ViewMode.Wiesenphase);
		festplatz.SetStellplaetzeVisible (false);
		festplatz.OnActivate ();
		festplatz.ResetCamera ();

		// The characters are built for the player's tent of this season. What an earlier festival
		// left (its last day end builds them for a day that does not come) is cleared first.
		if (characterSystemGestartet)
		{
			characterSystem.OnDayEnds ();
		}
		characterSystem.OnInit ();
		characterSystemGestartet = true;

		StartFestplatzAtmo ();
		PlayMusic ();

		// Opens the band choice first, which hides the ground until it closes.
		wiesenphase.OnActivate ();
	}

	/// <summary>
	/// A save made during the festival goes on with the next day (already reset before the save);
	/// a save made after the last day goes on with the next season.
	/// </summary>
	private void ContinueLoadedGame ()
	{
		if (vars.continueWiesenphase)
		{
			festplatz.gameObject.SetActiveRecursively (true);
			festplatz.Rebuild ();
			wiesenphase.StartNewDay ();
			EnterWiesenphase ();
		}
		else
		{
			vars.ResetNewSeason (this);
			StartAufbauphase ();
		}
	}

	// texts

	/// <summary>
	/// The text for the ID in the chosen language. An unknown ID answers the ID itself.
	/// </summary>
	public string GetText (string textId)
	{
		if (texts == null)
		{
			LoadTexts ();
		}
		int language = (Settings.Instance.Language == Settings.LanguageID.EN) ? 1 : 0;
		string text;
		if (texts[language].TryGetValue (textId, out text))
		{
			return text;
		}
		return textId;
	}

	/// <summary>
	/// Reads Resources/Texts.txt: one entry a line, ID, German and English separated by tabs;
	/// lines starting with # are comments; the two characters \n stand for a line break.
	/// </summary>
	private void LoadTexts ()
	{
		texts = new Dictionary<string, string>[] { new Dictionary<string, string> (), new Dictionary<string, string> () };
		TextAsset tabelle = (TextAsset) Resources.Load ("Texts");
		foreach (string line in tabelle.text.Split (new char[] { '\r', '\n' }))
		{
			if (line.StartsWith ("#"))
			{
				continue;
			}
			string[] parts = line.Split ('\t');
			if (parts.Length < 3)
			{
				continue;
			}
			texts[0][parts[0]] = parts[1].Replace ("\\n", "\n");
			texts[1][parts[0]] = parts[2].Replace ("\\n", "\n");
		}
	}

	// gui

	/// <summary>
	/// A pure scale from the 1920x1200 layout to the screen, without offset, so that the phases
	/// can map the mouse back with the inverse matrix.
	/// </summary>
	public void SetupGUIMatrix ()
	{
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / GUI_WIDTH, Screen.height / GUI_HEIGHT, 1f));
	}

	public void DrawAnzeigeGeld (int geld)
	{
		styleAnzeigeGeld.normal.textColor = (geld < 0) ? textColorRed : textColorDark;
		GUI.Box (rectAnzeigeGeld, StringUtil.FormatCurrency (geld) + " " + GetText ("ID_EURO"), styleAnzeigeGeld);
	}

	/// <summary>
	/// A box with the text and an OK button, in the message box layout of the main menu. True in
	/// the frame OK is clicked.
	/// </summary>
	public bool DrawMessageBox (string textId)
	{
		bool result = false;

		GUI.Box (mainMenu.rectMessageBox, string.Empty, guiSkin.FindStyle ("box_window"));
		GUI.BeginGroup (mainMenu.rectMessageBox);

		GUI.Label (mainMenu.rectMessageBoxLabel, GetText (textId), styleMessageBoxLabel);
		if (GUI.Button (mainMenu.rectMessageBoxButtonOk, GetText ("ID_OK")))
		{
			PlaySfx (sfxButton);
			result = true;
		}

		GUI.EndGroup ();
		return result;
	}

	/// <summary>
	/// -1 while open, 0 for no and 1 for yes.
	/// </summary>
	public int DrawYesNoMessageBox (string textId)
	{
		int result = -1;

		GUI.Box (mainMenu.rectMessageBox, string.Empty, guiSkin.FindStyle ("box_window"));
		GUI.BeginGroup (mainMenu.rectMessageBox);

		GUI.Label (mainMenu.rectMessageBoxLabel, GetText (textId), styleMessageBoxLabel);
		if (GUI.Button (mainMenu.rectMessageBoxButtonNo, GetText ("ID_NO")))
		{
			PlaySfx (sfxButton);
			result = 0;
		}
		if (GUI.Button (mainMenu.rectMessageBoxButtonYes, GetText ("ID_YES")))
		{
			PlaySfx (sfxButton);
			result = 1;
		}

		GUI.EndGroup ();
		return result;
	}

	/// <summary>
	/// The larger box of the tutorials and notices: the player's landlord beside the text, and an
	/// OK button. True in the frame OK is clicked.
	/// </summary>
	public bool DrawMessageBoxTutorial (string textId)
	{
		bool result = false;
		Rect r = rectMessageBoxTutorial;

		Texture textureWirt = textureWirt01;
		if (vars.spielerWirt == 1)
		{
			textureWirt = textureWirt02;
		}
		else if (vars.spielerWirt == 2)
		{
			textureWirt = textureWirt03;
		}

		GUI.Box (r, string.Empty, guiSkin.FindStyle ("box_window"));
		GUI.BeginGroup (r);

		GUI.DrawTexture (new Rect (30, 30, 300, 400), textureWirt);
		GUI.Label (new Rect (360, 30, r.width - 390, r.height - 160), GetText (textId), styleMessageBoxLabel);
		if (GUI.Button (new Rect (r.width - 230, r.height - 110, 200, 80), GetText ("ID_OK")))
		{
			PlaySfx (sfxButton);
			result = true;
		}

		GUI.EndGroup ();
		return result;
	}

	// audio

	public void PlaySfx (AudioClip clip)
	{
		sfxSource.clip = clip;
		sfxSource.volume = Settings.Instance.SfxVolume;
		sfxSource.Play ();
	}

	/// <summary>
	/// Breakdowns sound on their own source, so a button click does not cut them off.
	/// </summary>
	public void PlaySfxEvent (AudioClip clip)
	{
		sfxEventSource.clip = clip;
		sfxEventSource.volume = Settings.Instance.SfxVolume;
		sfxEventSource.Play ();
	}

	/// <summary>
	/// Plays the music, or carries it on where it was paused; harmless while it plays.
	/// </summary>
	public void PlayMusic ()
	{
		ResumeSource (musicSource);
	}

	public void PauseMusic ()
	{
		musicSource.Pause ();
	}

	// A band track that was paused (the player left the tent) is carried on, not started anew.
	public void StartMusicBand01 ()
	{
		ResumeSource (musicBand01);
	}

	public void StartMusicBand02 ()
	{
		ResumeSource (musicBand02);
	}

	public void StartMusicBand03 ()
	{
		ResumeSource (musicBand03);
	}

	public void PauseMusicBand01 ()
	{
		musicBand01.Pause ();
	}

	public void PauseMusicBand02 ()
	{
		musicBand02.Pause ();
	}

	public void PauseMusicBand03 ()
	{
		musicBand03.Pause ();
	}

	public void StopMusicBand01 ()
	{
		musicBand01.Stop ();
	}

	public void StopMusicBand02 ()
	{
		musicBand02.Stop ();
	}

	public void StopMusicBand03 ()
	{
		musicBand03.Stop ();
	}

	public void StopFestplatzAtmo ()
	{
		atmoFestplatz.Stop ();
	}

	private void StartFestplatzAtmo ()
	{
		ResumeSource (atmoFestplatz);
	}

	/// <summary>
	/// The music volume is that of the music and the band tracks.
	/// </summary>
	public void SetMusicVolume (float volume)
	{
		musicSource.volume = volume;
		musicBand01.volume = volume;
		musicBand02.volume = volume;
		musicBand03.volume = volume;
	}

	public void SetAmbientVolume (float volume)
	{
		atmoFestplatz.volume = volume;
	}

	/// <summary>
	/// Play on a paused source carries it on from where it stopped.
	/// </summary>
	private void ResumeSource (AudioSource source)
	{
		if (!source.isPlaying)
		{
			source.Play ();
		}
	}

	// savegames

	/// <summary>
	/// The *.sav files in the data folder, by name. Nothing is selected afterwards, which both
	/// lists expect after a reload.
	/// </summary>
	public void GetSavegameFileList ()
	{
		DirectoryInfo dir = new DirectoryInfo (Application.persistentDataPath);
		if (dir.Exists)
		{
			savegameFileList = dir.GetFiles ("*.sav");
			Array.Sort (savegameFileList, (a, b) => string.Compare (a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
		}
		else
		{
			savegameFileList = new FileInfo[0];
		}
		savegameFileIndex = -1;
		savegameFilename = string.Empty;
	}

	/// <summary>
	/// True when a save with this full path exists. It is then selected in the list, because the
	/// overwrite question saves to the selected file.
	/// </summary>
	public bool CheckIfFilenameExists (string path)
	{
		GetSavegameFileList ();
		string fullPath = Path.GetFullPath (path);
		for (int i = 0; i < savegameFileList.Length; i++)
		{
			if (Path.GetFullPath (savegameFileList[i].FullName) == fullPath)
			{
				savegameFileIndex = i;
				savegameFilename = savegameFileList[i].FullName;
				return true;
			}
		}
		return false;
	}

	// game rules

	/// <summary>
	/// The least a season costs without tent and pitch: the cheapest booking that lets the
	/// festival start (one toilet, one step of beer and chicken a day, one of each staff at the
	/// cheapest grade and dirndl), at the setup phase's prices, without landlord discounts.
	/// </summary>
	public int MinKostenOhneZeltUndStellplatz ()
	{
		int tage = config.wiesenphaseTage;
		int kosten = Min (config.mieteToiletten) * tage;
		kosten += Min (config.aufbauphaseEinkaufspreisBier) * config.bierStepSize * tage;
		kosten += Min (config.aufbauphaseEinkaufspreisHendl) * config.hendlStepSize * tage;
		kosten += Min (config.aufbauphaseGehaltBedienung) * tage + Min (config.dirndlAufpreise);
		kosten += Min (config.aufbauphaseGehaltKueche) * tage;
		kosten += Min (config.aufbauphaseGehaltSecurity) * tage;
		kosten += Min (config.aufbauphaseGehaltTechniker) * tage;
		kosten += Min (config.aufbauphaseGehaltReinigung) * tage;
		return kosten;
	}

	/// <summary>
	/// The least a season costs without the tent but with the cheapest pitch for the tent type
	/// (a Riesig tent stands on a Gross pitch; None, before the first tent, takes any pitch).
	/// </summary>
	public int MinKostenOhneZeltMitStellplatz (ZeltTyp zeltTyp)
	{
		if (zeltTyp == ZeltTyp.Riesig)
		{
			zeltTyp = ZeltTyp.Gross;
		}
		int preis = int.MaxValue;
		for (int i = 0; i < ANZAHL_KONKURRENTEN; i++)
		{
			ZeltStellplatz stellplatz = vars.stellplaetzeZelte[i];
			if (zeltTyp == ZeltTyp.None || stellplatz.zeltTyp == zeltTyp)
			{
				preis = Mathf.Min (preis, stellplatz.preis);
			}
		}
		return MinKostenOhneZeltUndStellplatz () + preis;
	}

	private static int Min (int[] werte)
	{
		int min = werte[0];
		for (int i = 1; i < werte.Length; i++)
		{
			min = Mathf.Min (min, werte[i]);
		}
		return min;
	}

	/// <summary>
	/// The share of the guests on the ground that head for the player's tent (0..1): a base share,
	/// the pitch's attraction, the advertising, a band or celebrity on stage and the day's sabotage of
	/// the rivals.
	/// </summary>
	public float PrimaerzielSpielerzelt ()
	{
		float anteil = 0.2f;
		if (vars.stellplatzIndex != -1)
		{
			anteil += 0.03f * vars.stellplaetzeZelte[vars.stellplatzIndex].attraction;
		}
		if (vars.werbungFlyer) anteil += 0.05f;
		if (vars.werbungPlakat) anteil += 0.1f;
		if (vars.werbungRadio) anteil += 0.15f;
		if (vars.werbungTV) anteil += 0.2f;
		if (vars.bandAuftritt) anteil += 0.02f * vars.bandQualitaet;
		if (vars.promiAuftritt) anteil += 0.02f * vars.promiQualitaet;
		if (vars.schattenmannSabotage) anteil += 0.1f;
		return Mathf.Clamp (anteil, 0.05f, 0.95f);
	}

	/// <summary>
	/// Quality of the stored beer mix (vars.bierMix).
	/// </summary>
	public float BierMixQuality ()
	{
		return BierMixQuality (vars.bierMix);
	}

	/// <summary>
	/// Quality of a beer mix, 0..100: the mix shares weighted from 100 for the first share down
	/// to 0 for the last. The starting mix, all on the first share, gives 100.
	/// </summary>
	public float BierMixQuality (int[] bierMix)
	{
		int anzahl = (int) BierSorte.Count;
		int summe = 0;
		float qualitaet = 0f;
		for (int i = 0; i < anzahl; i++)
		{
			summe += bierMix[i];
			qualitaet += bierMix[i] * 100f * (anzahl - 1 - i) / (anzahl - 1);
		}
		if (summe == 0)
		{
			return 100f;
		}
		return qualitaet / summe;
	}

	// Each simulated guest stands for besucherMultiplikator real guests of the tent type, so a
	// serving moves that many litres or pieces.

	private int Portion ()
	{
		return config.besucherMultiplikator[(int) vars.zeltTyp];
	}

	public bool NochBierDa ()
	{
		return vars.bierVorrat >= Portion ();
	}

	public bool NochHendlDa ()
	{
		return vars.hendlVorrat >= Portion ();
	}

	public void VerringereBierVorrat ()
	{
		vars.bierVorrat = Mathf.Max (vars.bierVorrat - Portion (), 0);
	}

	public void VerringereHendlVorrat ()
	{
		vars.hendlVorrat = Mathf.Max (vars.hendlVorrat - Portion (), 0);
	}

	/// <summary>
	/// A guest pays for the beer at the set price: into the money and the day's and season's
	/// statistics.
	/// </summary>
	public void GibBierAnBesucher ()
	{
		int menge = Portion ();
		int einnahmen = vars.bierVerkaufspreis * menge;
		vars.vermoegen += einnahmen;
		vars.statsBier += menge;
		vars.statsUmsatzProTag += einnahmen;
		vars.statsUmsatzGesamt += einnahmen;
	}

	public void GibHendlAnBesucher ()
	{
		int menge = Portion ();
		int einnahmen = vars.hendlVerkaufspreis * menge;
		vars.vermoegen += einnahmen;
		vars.statsHendl += menge;
		vars.statsUmsatzProTag += einnahmen;
		vars.statsUmsatzGesamt += einnahmen;
	}
}
