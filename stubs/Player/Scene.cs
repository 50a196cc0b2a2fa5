// Stand-in for the Unity player: the player's stand-in for the editor's scene. Build() makes what the
// scene file would hold: the GameObject "game" with Game and the components beside it and on its
// children, the children the scripts find by name, the prefabs (blank placeholder objects with the
// components and colliders the scripts look up) and every public field as the editor sets it. Art,
// fonts and sounds are named blank placeholders (Assets). Nothing here does what the scripts do.
using UnityEngine;
using UnityEngine.StandIn;

public static class Scene
{
	// The tent view's raycast masks (WiesenphaseZeltAnsicht.cs:395-425) name these layers by number.
	const int LAYER_PERSONAL = 8;
	const int LAYER_BESUCHER = 9;
	const int LAYER_THEKE = 10;
	const int LAYER_ZAPFANLAGE_GRILL = 11;
	const int LAYER_TECHNIK = 12;
	const int LAYER_TISCHE_PFUETZEN = 13;

	// Templates the scripts copy lie far below the ground, out of sight.
	static readonly Vector3 UNTEN = new Vector3(0, -1000, 0);

	static readonly string[] ZELT_TYPEN = { "imbiss", "klein", "mittel", "gross", "riesig" };
	static readonly string[] ZELT_DESIGNS = { "standard", "buergerlich", "schickimicki" };

	static Game game;
	static Camera mainCamera;

	public static void Build()
	{
		GameObject root = new GameObject("game");
		game = root.AddComponent<Game>();
		game.vars = root.AddComponent<GameVars>();
		game.mainMenu = root.AddComponent<MainMenu>();

		BuildGame(root.transform);
		BuildMainMenu(game.mainMenu);
		BuildStellplaetze(root.transform);
		BuildFestplatz(root.transform);
		BuildAufbauphase(root.transform);
		BuildCharacterVorlagen(root.transform);
		BuildWiesenphase(root.transform);
	}

	// ------------------------------------------------------------------ helpers

	// The child at path under parent (a/b/c), made where missing, at the parent's origin.
	static GameObject Child(Transform parent, string path)
	{
		GameObject go = null;
		foreach (string name in path.Split('/'))
		{
			Transform t = (parent != null) ? parent.Find(name) : null;
			if (t != null)
			{
				go = t.gameObject;
			}
			else
			{
				go = new GameObject(name);
				go.transform.parent = parent;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
			}
			parent = go.transform;
		}
		return go;
	}

	static GameObject Child(Transform parent, string path, Vector3 position)
	{
		GameObject go = Child(parent, path);
		go.transform.localPosition = position;
		return go;
	}

	// A visible part: a Renderer with its own blank material.
	static GameObject Modell(Transform parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<Renderer>().sharedMaterial = Assets.Material(name);
		return go;
	}

	// A visible part that can be clicked: Renderer and BoxCollider in the given layer.
	static GameObject Klickbar(Transform parent, string name, int layer)
	{
		GameObject go = Modell(parent, name);
		go.AddComponent<BoxCollider>();
		go.layer = layer;
		return go;
	}

	// An object of the tent interior the staff work on (WiesenphaseZeltAnsicht.cs:571).
	static GameObject Objekt(Transform parent, string name, CharacterSystemObjectDefine.ObjectType typ, int layer, Vector3 position)
	{
		GameObject go = Klickbar(parent, name, layer);
		go.transform.localPosition = position;
		go.AddComponent<CharacterSystemObjectDefine>().objectType = typ;
		return go;
	}

	static Texture T(string name)
	{
		return Assets.Texture(name);
	}

	static Rect R(float x, float y, float width, float height)
	{
		return new Rect(x, y, width, height);
	}

	static AudioSource Quelle(Transform parent, string name, AudioClip clip, bool loop)
	{
		AudioSource source = Child(parent, name).AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		return source;
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = Runtime.CreatePrefab(name);
		Modell(prefab.transform, "modell");
		return prefab;
	}

	// ------------------------------------------------------------------ game

	static void BuildGame(Transform t)
	{
		game.guiSkin = Assets.Skin("gui_skin");
		game.fontSmallNormal = Assets.Font("font_small_normal");
		game.fontSmallBold = Assets.Font("font_small_bold");
		game.fontMediumNormal = Assets.Font("font_medium_normal");
		game.fontMediumBold = Assets.Font("font_medium_bold");
		game.fontLargeNormal = Assets.Font("font_large_normal");
		game.fontLargeBold = Assets.Font("font_large_bold");
		game.textColorDark = new Color(0.22f, 0.15f, 0.08f, 1f);
		game.textColorGreen = new Color(0.1f, 0.55f, 0.1f, 1f);
		game.textColorRed = new Color(0.8f, 0.1f, 0.1f, 1f);
		game.textureWirt01 = T("wirt_01");
		game.textureWirt02 = T("wirt_02");
		game.textureWirt03 = T("wirt_03");
		game.textureLustknabe = T("lustknabe");

		Transform audio = Child(t, "audio").transform;
		game.sfxSource = Quelle(audio, "sfx", null, false);
		game.sfxEventSource = Quelle(audio, "sfx_event", null, false);
		game.musicSource = Quelle(audio, "musik", Assets.Clip("musik_menue"), true);
		game.musicBand01 = Quelle(audio, "musik_band_01", Assets.Clip("musik_band_01"), true);
		game.musicBand02 = Quelle(audio, "musik_band_02", Assets.Clip("musik_band_02"), true);
		game.musicBand03 = Quelle(audio, "musik_band_03", Assets.Clip("musik_band_03"), true);
		game.atmoFestplatz = Quelle(audio, "atmo_festplatz", Assets.Clip("atmo_festplatz"), true);

		game.sfxButton = Assets.Clip("sfx_button");
		game.sfxBuy = Assets.Clip("sfx_buy");
		game.sfxPlopp = Assets.Clip("sfx_plopp");
		game.sfxPage = Assets.Clip("sfx_page");
		game.sfxCharacterSelektiert = Assets.Clip("sfx_character_selektiert");
		game.sfxCharacterServieren = Assets.Clip("sfx_character_servieren");
		game.sfxCharacterKassieren = Assets.Clip("sfx_character_kassieren");
		game.sfxCharacterSchlagen = Assets.Clip("sfx_character_schlagen");
		game.sfxCharacterKotzen = Assets.Clip("sfx_character_kotzen");
		game.sfxEventWC = Assets.Clip("sfx_event_wc");
		game.sfxEventZapfanlage = Assets.Clip("sfx_event_zapfanlage");
		game.sfxEventGrill = Assets.Clip("sfx_event_grill");
		game.sfxEventSoundanlage = Assets.Clip("sfx_event_soundanlage");
		game.sfxEventStromausfall = Assets.Clip("sfx_event_stromausfall");

		// One camera shows the ground and the tent (both move it); the GUI camera holds the
		// ground's 3-D labels.
		GameObject kamera = Child(t, "main_camera", new Vector3(0, 120, -200));
		mainCamera = kamera.AddComponent<Camera>();
		mainCamera.fov = 40;
		CameraAspect aspect = kamera.AddComponent<CameraAspect>();
		aspect.targetWidth = 16;
		aspect.targetHeight = 10;
		Child(t, "gui_camera").AddComponent<Camera>();

		GameObject sky = Child(t, "sky");
		game.sky = sky.AddComponent<Sky>();
		game.sky.sonne = Child(sky.transform, "sonne").AddComponent<Light>();
		game.sky.sonne.type = LightType.Directional;
		game.sky.stundeLichterAn = 19;
		game.sky.stundeLichterAus = 6;
	}

	// ------------------------------------------------------------------ main menu

	static void BuildMainMenu(MainMenu m)
	{
		m.game = game;
		m.textureBackground = T("mainmenu_background");
		m.textureLogoZENDERIA = T("logo");

		m.rectButtonGerman = R(684, 520, 256, 160);
		m.rectButtonEnglish = R(980, 520, 256, 160);

		m.rectButtonMainNew = R(710, 480, 500, 80);
		m.rectButtonMainLoad = R(710, 580, 500, 80);
		m.rectButtonMainOptions = R(710, 680, 500, 80);
		m.rectButtonMainCredits = R(710, 780, 500, 80);
		m.rectButtonMainQuit = R(710, 880, 500, 80);

		m.rectButtonPauseContinue = R(710, 480, 500, 80);
		m.rectButtonPauseOptions = R(710, 580, 500, 80);
		m.rectButtonPauseQuit = R(710, 680, 500, 80);

		// inside the options box
		m.rectBoxOptions = R(410, 200, 1100, 800);
		m.rectLabelOptionsSfx = R(60, 110, 380, 50);
		m.rectSliderOptionsSfx = R(460, 125, 560, 30);
		m.rectLabelOptionsMusic = R(60, 190, 380, 50);
		m.rectSliderOptionsMusic = R(460, 205, 560, 30);
		m.rectLabelOptionsAmbient = R(60, 270, 380, 50);
		m.rectSliderOptionsAmbient = R(460, 285, 560, 30);
		m.rectLabelOptionsVideoMode = R(60, 370, 380, 60);
		m.rectButtonOptionsVideoModeLeft = R(460, 370, 60, 60);
		m.rectLabelOptionsVideoModeDesc = R(540, 370, 400, 60);
		m.rectButtonOptionsVideoModeRight = R(960, 370, 60, 60);
		m.rectLabelOptionsQuality = R(60, 460, 380, 60);
		m.rectButtonOptionsQualityLeft = R(460, 460, 60, 60);
		m.rectLabelOptionsQualityDesc = R(540, 460, 400, 60);
		m.rectButtonOptionsQualityRight = R(960, 460, 60, 60);
		m.rectButtonOptionsOK = R(60, 680, 300, 80);
		m.rectButtonOptionsReset = R(400, 680, 300, 80);
		m.rectButtonOptionsCancel = R(740, 680, 300, 80);

		m.rectBoxCredits = R(460, 150, 1000, 900);
		m.rectButtonCreditsClose = R(375, 800, 250, 70);

		m.rectBoxLoadGame = R(460, 150, 1000, 900);
		m.rectScrollViewLoadGame = R(40, 100, 920, 640);
		m.rectButtonLoadGameLoad = R(40, 780, 280, 80);
		m.rectButtonLoadGameDelete = R(360, 780, 280, 80);
		m.rectButtonLoadGameCancel = R(680, 780, 280, 80);

		// also used by Game's message boxes and the save screen
		m.rectMessageBox = R(560, 400, 800, 400);
		m.rectMessageBoxLabel = R(30, 30, 740, 230);
		m.rectMessageBoxButtonOk = R(275, 290, 250, 80);
		m.rectMessageBoxButtonYes = R(430, 290, 250, 80);
		m.rectMessageBoxButtonNo = R(120, 290, 250, 80);

		m.rectBoxWirteAuswahl = R(360, 150, 1200, 900);
		m.rectLabelWirteAuswahl01 = R(40, 40, 1120, 60);
		m.rectButtonWirt01 = R(90, 130, 300, 360);
		m.rectButtonWirt02 = R(450, 130, 300, 360);
		m.rectButtonWirt03 = R(810, 130, 300, 360);
		m.rectLabelWirteAuswahl02 = R(40, 520, 1120, 220);
		m.rectWirteAuswahlButtonCancel = R(40, 780, 280, 80);
		m.rectWirteAuswahlButtonStart = R(880, 780, 280, 80);
	}

	// ------------------------------------------------------------------ pitches (GameVars finds them)

	// Per pitch the editor's attraction (1..8); the rent grows with it. A new game can afford
	// the snack stand on every snack pitch (GameConfig.startkapital).
	static readonly int[][] ATTRAKTIVITAET = {
		new int[] { 4, 2, 6, 3, 8, 5, 1, 7 },
		new int[] { 5, 3, 7, 2, 6, 8, 4, 1 },
		new int[] { 6, 4, 2, 8, 5, 3, 7, 1 },
		new int[] { 3, 7, 5, 1, 8, 2, 6, 4 }
	};
	static readonly int[] PREIS_BASIS = { 100000, 200000, 400000, 800000 };
	static readonly int[] PREIS_PRO_PUNKT = { 15000, 30000, 60000, 120000 };

	static void BuildStellplaetze(Transform t)
	{
		// Two rows along the main street, snack stands at the entrance, the large tents at the
		// far end; the left row faces +x, the right row -x.
		for (int typ = 0; typ < 4; typ++)
		{
			for (int i = 0; i < 8; i++)
			{
				bool links = (i % 2 == 0);
				float x = links ? -50 - 10 * typ : 50 + 10 * typ;
				float z = -330 + 170 * typ + 40 * (i / 2);
				GameObject platz = Child(t, "placeholders_zelte/" + ZELT_TYPEN[typ] + "/" + (i + 1).ToString("00"), new Vector3(x, 0, z));
				platz.transform.localRotation = Quaternion.AngleAxis(links ? 90 : 270, Vector3.up);
				ZeltStellplatzProperties p = platz.AddComponent<ZeltStellplatzProperties>();
				p.attraktivitaet = ATTRAKTIVITAET[typ][i];
				p.preis = PREIS_BASIS[typ] + PREIS_PRO_PUNKT[typ] * p.attraktivitaet;
			}
		}

		for (int i = 0; i < Game.ANZAHL_RIDE_STELLPLAETZE_BIG; i++)
		{
			Child(t, "placeholders_rides/big/" + (i + 1).ToString("00"), new Vector3((i % 2 == 0) ? -120 : 120, 0, (i < 2) ? -150 : 150));
		}
		for (int i = 0; i < Game.ANZAHL_RIDE_STELLPLAETZE_MEDIUM; i++)
		{
			GameObject platz = Child(t, "placeholders_rides/medium/" + (i + 1).ToString("00"), new Vector3((i % 2 == 0) ? -140 : 140, 0, -300 + 55 * (i / 2)));
			platz.transform.localRotation = Quaternion.AngleAxis((i % 2 == 0) ? 90 : 270, Vector3.up);
		}
	}

	// ------------------------------------------------------------------ ground

	static void BuildFestplatz(Transform t)
	{
		GameObject go = Child(t, "festplatz");
		Festplatz f = go.AddComponent<Festplatz>();
		game.festplatz = f;
		Modell(go.transform, "skydome");
		Modell(go.transform, "baeume");
		Modell(go.transform, "laternen");
		Modell(go.transform, "backplane_fence");

		f.game = game;
		f.mainCamera = mainCamera;
		f.guiCamera = t.Find("gui_camera").GetComponent<Camera>();
		f.textMaterial = Assets.Material("text_festplatz");
		f.textShadowOffset = new Vector3(0.001f, -0.0015f, 0);
		f.textColorRide = new Color(1f, 0.85f, 0.3f, 1f);
		f.textColorStellplatzPreis1 = new Color(0.3f, 0.9f, 0.3f, 1f);
		f.textColorStellplatzPreis2 = new Color(0.9f, 0.3f, 0.3f, 1f);
		f.textColorZeltSpieler = new Color(1f, 0.95f, 0.4f, 1f);
		f.textColorZeltKonkurrent = new Color(1f, 1f, 1f, 1f);
		f.textColorDefault = new Color(1f, 1f, 1f, 1f);
		f.textColorShadow = new Color(0f, 0f, 0f, 0.7f);

		f.textPrefab = Runtime.CreatePrefab("text_3d");
		f.textPrefab.AddComponent<GUIText>();

		// Pitch markers: ZeltStellplatzObject on the root, the picked collider on a child
		// (Festplatz.cs:297-333).
		f.prefabStellplatzZeltImbiss = StellplatzPrefab("stellplatz_zelt_imbiss");
		f.prefabStellplatzZeltKlein = StellplatzPrefab("stellplatz_zelt_klein");
		f.prefabStellplatzZeltMittel = StellplatzPrefab("stellplatz_zelt_mittel");
		f.prefabStellplatzZeltGross = StellplatzPrefab("stellplatz_zelt_gross");
		f.prefabStellplatzRideBig = Prefab("stellplatz_ride_big");
		f.prefabStellplatzRideMedium = Prefab("stellplatz_ride_medium");

		f.prefabsZelteSpielerImbiss = ZeltPrefabs("zelt_spieler_imbiss");
		f.prefabsZelteSpielerKlein = ZeltPrefabs("zelt_spieler_klein");
		f.prefabsZelteSpielerMittel = ZeltPrefabs("zelt_spieler_mittel");
		f.prefabsZelteSpielerGross = ZeltPrefabs("zelt_spieler_gross");
		f.prefabsZelteSpielerRiesig = ZeltPrefabs("zelt_spieler_riesig");
		f.prefabsZelteKonkurrentImbiss = ZeltPrefabs("zelt_konkurrent_imbiss");
		f.prefabsZelteKonkurrentKlein = ZeltPrefabs("zelt_konkurrent_klein");
		f.prefabsZelteKonkurrentMittel = ZeltPrefabs("zelt_konkurrent_mittel");
		f.prefabsZelteKonkurrentGross = ZeltPrefabs("zelt_konkurrent_gross");
		f.prefabsZelteKonkurrentRiesig = ZeltPrefabs("zelt_konkurrent_riesig");

		f.prefabsRidesBig = RidePrefabs("ride_big", Game.ANZAHL_RIDE_STELLPLAETZE_BIG);
		f.prefabsRidesMedium = RidePrefabs("ride_medium", Game.ANZAHL_RIDE_STELLPLAETZE_MEDIUM);

		FestplatzNavigation n = go.AddComponent<FestplatzNavigation>();
		n.game = game;
		n.mainCamera = mainCamera;
		n.screenBordersEnabled = true;
		n.textureNavigationNormal = T("navigation_normal");
		n.textureNavigationPushed = T("navigation_pushed");
		n.textureNavigationOverlayNormal = T("navigation_overlay_normal");
		n.textureNavigationOverlayPushed = T("navigation_overlay_pushed");
		n.rectNavigation = R(1624, 884, 256, 256);
		n.rectSliderZoom = R(1570, 884, 40, 256);
		n.rectButtonReset = R(1712, 810, 80, 60);
	}

	static GameObject StellplatzPrefab(string name)
	{
		GameObject prefab = Runtime.CreatePrefab(name);
		prefab.AddComponent<ZeltStellplatzObject>();
		Klickbar(prefab.transform, "markierung", LayerMask.NameToLayer("Stellplaetze"));
		return prefab;
	}

	static GameObject[] ZeltPrefabs(string name)
	{
		GameObject[] prefabs = new GameObject[ZELT_DESIGNS.Length];
		for (int i = 0; i < prefabs.Length; i++)
		{
			prefabs[i] = Prefab(name + "_" + ZELT_DESIGNS[i]);
		}
		return prefabs;
	}

	// Every ride has the light that RideLights switches (Festplatz.cs:426-434).
	static GameObject[] RidePrefabs(string name, int anzahl)
	{
		GameObject[] prefabs = new GameObject[anzahl];
		for (int i = 0; i < anzahl; i++)
		{
			prefabs[i] = Prefab(name + "_" + (i + 1).ToString("00"));
			Light licht = Child(prefabs[i].transform, "RideLight", new Vector3(0, 12, 0)).AddComponent<Light>();
			licht.type = LightType.Point;
			licht.enabled = false;
		}
		return prefabs;
	}
}
