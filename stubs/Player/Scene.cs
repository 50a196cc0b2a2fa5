// Stand-in for the Unity player: the player's stand-in for the editor's scene. Build() makes what the
// scene file would hold: the GameObject "game" with Game and the components beside it and on its
// children, the children the scripts find by name, the prefabs (blank placeholder objects with the
// components and colliders the scripts look up) and every public field as the editor sets it. Art,
// fonts and sounds are named blank placeholders (Assets). Nothing here does what the scripts do.
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Build hangs Game, GameVars and MainMenu on one root GameObject, then builds camera and audio,
/// pitches, ground, setup phase, character templates and festival, filling the public fields the
/// scripts read. The static game and mainCamera, set by Build and BuildGame, are read by later
/// builders, so BuildGame must come first. BuildFestplatz must precede the two phases that copy
/// game.festplatz. BuildWiesenphase builds the tent view, then the character system that reads it,
/// then the menus that take the character system. Child makes missing path segments; Modell,
/// Klickbar and Objekt each stack one more component on it.
/// </summary>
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

	// ------------------------------------------------------------------ setup phase

	static void BuildAufbauphase(Transform t)
	{
		GameObject go = Child(t, "aufbauphase");
		Aufbauphase a = go.AddComponent<Aufbauphase>();
		game.aufbauphase = a;
		a.game = game;
		a.festplatz = game.festplatz;
		a.textureFadeIn = T("fade_in");
		a.textureHaekchen = T("haekchen");
		a.textureButtonZeltDisabled = T("button_aufbau_zelt_disabled");
		a.textureButtonStellplatzDisabled = T("button_aufbau_stellplatz_disabled");
		a.textureButtonEventboerseDisabled = T("button_aufbau_eventboerse_disabled");
		a.textureButtonStartDisabled = T("button_start_disabled");

		// The expenses box stands above the menu bar, the bar along the bottom of the screen.
		a.rectBoxInfo = R(20, 580, 480, 450);
		a.rectButtonInfoBoxUnfold = R(40, 1000, 60, 40);
		a.rectButtonInfoBoxFold = R(440, 590, 50, 40);
		a.rectBoxMenuleiste = R(0, 1040, 1920, 160);
		a.rectButtonAusgaben = R(40, 1055, 100, 100);
		a.rectButtonZelt = R(220, 1055, 100, 100);
		a.rectButtonStellplatz = R(330, 1055, 100, 100);
		a.rectButtonToiletten = R(440, 1055, 100, 100);
		a.rectButtonBier = R(620, 1055, 100, 100);
		a.rectButtonHendl = R(730, 1055, 100, 100);
		a.rectButtonBedienung = R(910, 1055, 100, 100);
		a.rectButtonSecurity = R(1020, 1055, 100, 100);
		a.rectButtonKueche = R(1130, 1055, 100, 100);
		a.rectButtonTechniker = R(1240, 1055, 100, 100);
		a.rectButtonReinigung = R(1350, 1055, 100, 100);
		a.rectButtonEventboerse = R(1530, 1055, 100, 100);
		a.rectButtonStart = R(1760, 1045, 120, 120);
		a.rectAnzeigeTage = R(5, 5, 350, 80);
		a.rectAnzeigeUhrzeit = R(5, 90, 350, 80);

		// the pitch talk (Aufbauphase.cs:460)
		Dialog(go.AddComponent<DialogSystem>());

		Transform m = go.transform;
		AufbauphaseMenuZelt zelt = Child(m, "menu_zelt").AddComponent<AufbauphaseMenuZelt>();
		zelt.game = game;
		zelt.carrouselTypItems = Karussell(zelt.transform, "carrousel_typ", "zelt_imbiss", "zelt_klein", "zelt_mittel", "zelt_gross", "zelt_riesig");
		zelt.carrouselTyp = zelt.carrouselTypItems[0].parent;
		zelt.carrouselTypRadius = 6;
		zelt.carrouselTypSpeed = 2;
		zelt.carrouselTypItemSpeed = 20;
		zelt.carrouselDesignItems = Karussell(zelt.transform, "carrousel_design", "zelt_standard", "zelt_buergerlich", "zelt_schickimicki");
		zelt.carrouselDesign = zelt.carrouselDesignItems[0].parent;
		zelt.carrouselDesignRadius = 6;
		zelt.carrouselDesignSpeed = 2;
		zelt.carrouselDesignItemSpeed = 20;
		zelt.textureBuyDisabled = T("button_buy_disabled");
		zelt.rectInfoBox = INFO_BOX;
		zelt.rectButtonLeft = LINKS;
		zelt.rectButtonRight = RECHTS;
		zelt.rectButtonBack = ZURUECK;
		zelt.rectButtonBuy = KAUFEN;
		zelt.rectButtonDesign = SEITE;
		zelt.rectButtonGroesse = SEITE;

		AufbauphaseMenuToilette toilette = Child(m, "menu_toilette").AddComponent<AufbauphaseMenuToilette>();
		toilette.game = game;
		toilette.carrouselItems = Karussell(toilette.transform, "carrousel", "toilette_primitiv", "toilette_standard", "toilette_komfort");
		toilette.carrousel = toilette.carrouselItems[0].parent;
		toilette.carrouselRadius = 4;
		toilette.carrouselSpeed = 2;
		toilette.carrouselItemSpeed = 20;
		toilette.rectInfoBox = INFO_BOX;
		toilette.rectButtonLeft = LINKS;
		toilette.rectButtonRight = RECHTS;
		toilette.rectButtonBack = ZURUECK;
		toilette.rectButtonBuy = KAUFEN;
		toilette.rectBoxMenge = MENGE;
		toilette.rectButtonMinus = MINUS;
		toilette.rectButtonPlus = PLUS;

		AufbauphaseMenuBedienung bedienung = Child(m, "menu_bedienung").AddComponent<AufbauphaseMenuBedienung>();
		bedienung.game = game;
		bedienung.carrouselTypItems = Karussell(bedienung.transform, "carrousel_typ", "bedienung_billig", "bedienung_sexy", "bedienung_gestanden");
		bedienung.carrouselTyp = bedienung.carrouselTypItems[0].parent;
		bedienung.carrouselTypRadius = 4;
		bedienung.carrouselTypSpeed = 2;
		bedienung.carrouselTypItemSpeed = 20;
		bedienung.carrouselDirndlItems = Karussell(bedienung.transform, "carrousel_dirndl", "dirndl_01", "dirndl_02", "dirndl_03");
		bedienung.carrouselDirndl = bedienung.carrouselDirndlItems[0].parent;
		bedienung.carrouselDirndlRadius = 4;
		bedienung.carrouselDirndlSpeed = 2;
		bedienung.carrouselDirndlItemSpeed = 20;
		bedienung.rectInfoBox = INFO_BOX;
		bedienung.rectButtonLeft = LINKS;
		bedienung.rectButtonRight = RECHTS;
		bedienung.rectButtonBack = ZURUECK;
		bedienung.rectButtonBuy = KAUFEN;
		bedienung.rectButtonDirndl = SEITE;
		bedienung.rectButtonTyp = SEITE;
		bedienung.rectBoxAnzahl = MENGE;
		bedienung.rectButtonMinus = MINUS;
		bedienung.rectButtonPlus = PLUS;

		AufbauphaseMenuBier bier = Child(m, "menu_bier").AddComponent<AufbauphaseMenuBier>();
		bier.game = game;
		bier.carrouselItems = Karussell(bier.transform, "carrousel", "bier_schlecht", "bier_mittel", "bier_gut", "bier_premium");
		bier.carrousel = bier.carrouselItems[0].parent;
		bier.carrouselRadius = 4;
		bier.carrouselSpeed = 2;
		bier.carrouselItemSpeed = 20;
		bier.rectInfoBox = INFO_BOX;
		bier.rectButtonLeft = LINKS;
		bier.rectButtonRight = RECHTS;
		bier.rectButtonBack = ZURUECK;
		bier.rectButtonBuy = KAUFEN;
		bier.rectBoxMenge = MENGE;
		bier.rectButtonMinus = MINUS;
		bier.rectButtonPlus = PLUS;

		AufbauphaseMenuHendl hendl = Child(m, "menu_hendl").AddComponent<AufbauphaseMenuHendl>();
		hendl.game = game;
		hendl.carrouselItems = Karussell(hendl.transform, "carrousel", "hendl_schlecht", "hendl_mittel", "hendl_gut", "hendl_premium");
		hendl.carrousel = hendl.carrouselItems[0].parent;
		hendl.carrouselRadius = 4;
		hendl.carrouselSpeed = 2;
		hendl.carrouselItemSpeed = 20;
		hendl.rectInfoBox = INFO_BOX;
		hendl.rectButtonLeft = LINKS;
		hendl.rectButtonRight = RECHTS;
		hendl.rectButtonBack = ZURUECK;
		hendl.rectButtonBuy = KAUFEN;
		hendl.rectBoxMenge = MENGE;
		hendl.rectButtonMinus = MINUS;
		hendl.rectButtonPlus = PLUS;

		AufbauphaseMenuKueche kueche = Child(m, "menu_kueche").AddComponent<AufbauphaseMenuKueche>();
		kueche.game = game;
		kueche.carrouselTypItems = Karussell(kueche.transform, "carrousel_typ", "kueche_schlecht", "kueche_mittel", "kueche_gut");
		kueche.carrouselTyp = kueche.carrouselTypItems[0].parent;
		kueche.carrouselTypRadius = 4;
		kueche.carrouselTypSpeed = 2;
		kueche.carrouselTypItemSpeed = 20;
		kueche.rectInfoBox = INFO_BOX;
		kueche.rectButtonLeft = LINKS;
		kueche.rectButtonRight = RECHTS;
		kueche.rectButtonBack = ZURUECK;
		kueche.rectButtonBuy = KAUFEN;
		kueche.rectBoxAnzahl = MENGE;
		kueche.rectButtonMinus = MINUS;
		kueche.rectButtonPlus = PLUS;

		AufbauphaseMenuReinigung reinigung = Child(m, "menu_reinigung").AddComponent<AufbauphaseMenuReinigung>();
		reinigung.game = game;
		reinigung.carrouselTypItems = Karussell(reinigung.transform, "carrousel_typ", "reinigung_schlecht", "reinigung_mittel", "reinigung_gut");
		reinigung.carrouselTyp = reinigung.carrouselTypItems[0].parent;
		reinigung.carrouselTypRadius = 4;
		reinigung.carrouselTypSpeed = 2;
		reinigung.carrouselTypItemSpeed = 20;
		reinigung.rectInfoBox = INFO_BOX;
		reinigung.rectButtonLeft = LINKS;
		reinigung.rectButtonRight = RECHTS;
		reinigung.rectButtonBack = ZURUECK;
		reinigung.rectButtonBuy = KAUFEN;
		reinigung.rectBoxAnzahl = MENGE;
		reinigung.rectButtonMinus = MINUS;
		reinigung.rectButtonPlus = PLUS;

		AufbauphaseMenuSecurity security = Child(m, "menu_security").AddComponent<AufbauphaseMenuSecurity>();
		security.game = game;
		security.carrouselTypItems = Karussell(security.transform, "carrousel_typ", "security_schlecht", "security_mittel", "security_gut");
		security.carrouselTyp = security.carrouselTypItems[0].parent;
		security.carrouselTypRadius = 4;
		security.carrouselTypSpeed = 2;
		security.carrouselTypItemSpeed = 20;
		security.rectInfoBox = INFO_BOX;
		security.rectButtonLeft = LINKS;
		security.rectButtonRight = RECHTS;
		security.rectButtonBack = ZURUECK;
		security.rectButtonBuy = KAUFEN;
		security.rectBoxAnzahl = MENGE;
		security.rectButtonMinus = MINUS;
		security.rectButtonPlus = PLUS;

		AufbauphaseMenuTechniker techniker = Child(m, "menu_techniker").AddComponent<AufbauphaseMenuTechniker>();
		techniker.game = game;
		techniker.carrouselTypItems = Karussell(techniker.transform, "carrousel_typ", "techniker_schlecht", "techniker_mittel", "techniker_gut");
		techniker.carrouselTyp = techniker.carrouselTypItems[0].parent;
		techniker.carrouselTypRadius = 4;
		techniker.carrouselTypSpeed = 2;
		techniker.carrouselTypItemSpeed = 20;
		techniker.rectInfoBox = INFO_BOX;
		techniker.rectButtonLeft = LINKS;
		techniker.rectButtonRight = RECHTS;
		techniker.rectButtonBack = ZURUECK;
		techniker.rectButtonBuy = KAUFEN;
		techniker.rectBoxAnzahl = MENGE;
		techniker.rectButtonMinus = MINUS;
		techniker.rectButtonPlus = PLUS;

		// Rows of 1350 x 200 (AufbauphaseMenuEventboerse.cs:110).
		AufbauphaseMenuEventboerse boerse = Child(m, "menu_eventboerse").AddComponent<AufbauphaseMenuEventboerse>();
		boerse.game = game;
		boerse.rectWindow = R(240, 100, 1440, 1000);
		boerse.rectScrollView = R(265, 190, 1390, 780);
		boerse.rectScrollViewContent = R(0, 0, 1350, 0);
		boerse.rectButtonClose = R(810, 1000, 300, 80);

		AufbauphaseMenuEventplaner planer = Child(m, "menu_eventplaner").AddComponent<AufbauphaseMenuEventplaner>();
		planer.game = game;
		planer.rectWindow = R(160, 100, 1600, 1000);
		planer.rectScrollViewCalendar = R(200, 190, 740, 780);
		planer.rectScrollViewCalendarContent = R(0, 0, 700, 0);
		planer.rectScrollViewEvents = R(980, 190, 740, 780);
		planer.rectScrollViewEventsContent = R(0, 0, 700, 0);
		planer.rectButtonClose = R(810, 1000, 300, 80);
		planer.calendarListSlotWidth = 700;
		planer.calendarListSlotHeight = 90;
		planer.calendarListItemHeight = 80;
		planer.eventListSlotWidth = 700;
		planer.eventListSlotHeight = 90;
		planer.eventListItemHeight = 80;

		a.menuZelt = zelt;
		a.menuToilette = toilette;
		a.menuBedienung = bedienung;
		a.menuBier = bier;
		a.menuHendl = hendl;
		a.menuKueche = kueche;
		a.menuReinigung = reinigung;
		a.menuSecurity = security;
		a.menuTechniker = techniker;
		a.menuEventboerse = boerse;
		a.menuEventplaner = planer;

		// Starts inactive (Aufbauphase.cs:671-680); its CustomGUIItem children turn as decoration.
		GameObject gewonnen = Child(m, "winning_screen");
		a.winningScreen = gewonnen.AddComponent<WinningScreen>();
		a.winningScreen.game = game;
		a.winningScreen.textureBackground = T("winningscreen_background");
		Deko(gewonnen.transform, "pokal", new Vector3(960, 200, 0), 256);
		Deko(gewonnen.transform, "stern_links", new Vector3(300, 600, 0), 160);
		Deko(gewonnen.transform, "stern_rechts", new Vector3(1620, 600, 0), 160);
		gewonnen.SetActiveRecursively(false);
	}

	// The setup phase's menus share one layout: the carousel in the middle between the arrows,
	// the info box top right, the amount below, back and buy in the corners.
	static readonly Rect INFO_BOX = new Rect(1240, 140, 640, 270);
	static readonly Rect LINKS = new Rect(560, 540, 120, 120);
	static readonly Rect RECHTS = new Rect(1240, 540, 120, 120);
	static readonly Rect ZURUECK = new Rect(40, 1060, 120, 120);
	static readonly Rect KAUFEN = new Rect(1760, 1060, 120, 120);
	static readonly Rect SEITE = new Rect(1760, 900, 120, 120);
	static readonly Rect MENGE = new Rect(760, 900, 400, 90);
	static readonly Rect MINUS = new Rect(650, 900, 90, 90);
	static readonly Rect PLUS = new Rect(1180, 900, 90, 90);

	// The editor's layout of a talk window; the pitch talk and the back entrance share it.
	static void Dialog(DialogSystem d)
	{
		d.game = game;
		d.bulletTexture = T("dialog_bullet");
		d.rectBoxWindow = R(360, 150, 1200, 900);
		d.rectImageTop = R(40, 60, 200, 200);
		d.rectTextTop = R(270, 60, 890, 200);
		d.rectImageBottom = R(40, 300, 200, 200);
		d.rectTextBottom = R(270, 300, 890, 460);
		d.rectButtonClose = R(900, 800, 260, 70);
		d.buttonHeight = 80;
		d.buttonMargin = 10;
	}

	// A turntable of models, one for each choice in the order of its enum.
	static Transform[] Karussell(Transform menu, string name, params string[] items)
	{
		Transform karussell = Child(menu, name, new Vector3(0, -500, 0)).transform;
		Transform[] result = new Transform[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			result[i] = Modell(karussell, items[i]).transform;
		}
		return result;
	}

	// localPosition in 1920x1200 screen units (CustomGUIItem.Draw).
	static void Deko(Transform parent, string name, Vector3 position, float size)
	{
		CustomGUIItem item = Child(parent, name, position).AddComponent<CustomGUIItem>();
		item.texture = T("winningscreen_" + name);
		item.size = new Vector2(size, size);
	}

	// ------------------------------------------------------------------ what CharacterSystem copies

	static void BuildCharacterVorlagen(Transform t)
	{
		Modell(Child(t, "markierung_rot", UNTEN).transform, "ring");
		Modell(Child(t, "markierung_gruen", UNTEN).transform, "ring");

		Transform icons = Child(t, "icons", UNTEN).transform;
		foreach (string icon in new string[] { "bier", "huhn", "sonne", "wolke", "gewitter", "schlecht", "wc", "defekt", "dreckig" })
		{
			Modell(icons, "icon_" + icon);
		}

		Transform vorlagen = Child(t, "character_presets", UNTEN).transform;
		foreach (string typ in new string[] { "billig", "gestanden", "sexy" })
		{
			Figur(vorlagen, "bedienung_" + typ, CharacterScript.CharacterType.BEDIENUNG, LAYER_PERSONAL);
		}
		Figur(vorlagen, "putzfrau", CharacterScript.CharacterType.PUTZFRAU, LAYER_PERSONAL);
		Figur(vorlagen, "techniker", CharacterScript.CharacterType.TECHNIKER, LAYER_PERSONAL);
		Figur(vorlagen, "security", CharacterScript.CharacterType.SECURITY, LAYER_PERSONAL);
		// Artists are on stage, not at the player's command: their collider is in no mask.
		Figur(vorlagen, "kuenstler_female", CharacterScript.CharacterType.KUENSTLER, 0);
		Figur(vorlagen, "kuenstler_male", CharacterScript.CharacterType.KUENSTLER, 0);

		Gaeste(vorlagen, "gast_female_kraeftig", 5);
		Gaeste(vorlagen, "gast_female_normal", 5);
		Gaeste(vorlagen, "gast_female_schlank", 8);
		Gaeste(vorlagen, "gast_male_kraeftig", 8);
		Gaeste(vorlagen, "gast_male_normal", 16);
	}

	static void Gaeste(Transform vorlagen, string name, int anzahl)
	{
		for (int i = 1; i <= anzahl; i++)
		{
			foreach (string ort in new string[] { "_indoor", "_outdoor" })
			{
				CharacterScript s = Figur(vorlagen, name + "_" + i.ToString("00") + ort, CharacterScript.CharacterType.BESUCHER, LAYER_BESUCHER);
				string kleidung = name + "_" + i.ToString("00");
				s.texture_body = T(kleidung + "_body");
				s.texture_head = T(kleidung + "_head");
				if (name.StartsWith("gast_female"))
				{
					s.object_zopf = Modell(s.transform, "zopf");
					s.texture_zopf = T(kleidung + "_zopf");
				}
				else if (name == "gast_male_kraeftig")
				{
					s.object_bart = Modell(s.transform, "bart");
					s.texture_bart = T(kleidung + "_bart");
				}
				if (i % 3 == 0)
				{
					s.object_hut = Modell(s.transform, "hut");
				}
			}
		}
	}

	// A character model: Animation and CharacterScript on the root, body and head with renderers
	// (the waiters' body named as CharacterSystem.create_personal_indoor finds it), the collider on a child.
	static CharacterScript Figur(Transform vorlagen, string name, CharacterScript.CharacterType typ, int layer)
	{
		GameObject go = Child(vorlagen, name);
		go.AddComponent<Animation>();
		CharacterScript s = go.AddComponent<CharacterScript>();
		s.character_type = typ;
		s.object_body = Modell(go.transform, name + " [body]");
		s.object_head = Modell(go.transform, name + " [head]");
		GameObject collider = Child(go.transform, "collider", new Vector3(0, 0.9f, 0));
		collider.AddComponent<BoxCollider>();
		collider.layer = layer;
		return s;
	}

	// ------------------------------------------------------------------ festival

	static void BuildWiesenphase(Transform t)
	{
		GameObject go = Child(t, "wiesenphase");
		Wiesenphase w = go.AddComponent<Wiesenphase>();
		game.wiesenphase = w;
		w.game = game;
		w.festplatz = game.festplatz;
		w.textureBarometerBier = T("barometer_bier");
		w.textureBarometerHendl = T("barometer_hendl");
		w.textureBarometerStimmung = T("barometer_stimmung");
		w.textureBarometerRed = T("barometer_red");
		w.textureBarometerWhite = T("barometer_white");
		w.textureFadeIn = T("fade_in");
		w.textureAnsichtPlatzDisabled = T("button_ansicht_platz_disabled");
		w.textureAnsichtZeltDisabled = T("button_ansicht_zelt_disabled");
		w.textureAnsichtBueroDisabled = T("button_ansicht_buero_disabled");
		w.rectAnzeigeTage = R(5, 5, 350, 80);
		w.rectAnzeigeUhrzeit = R(5, 90, 350, 80);
		w.rectAnzeigeBier = R(365, 5, 400, 80);
		w.rectAnzeigeHendl = R(365, 90, 400, 80);
		w.rectBarometerBier = R(1700, 200, 60, 300);
		w.rectBarometerHendl = R(1770, 200, 60, 300);
		w.rectBarometerStimmung = R(1840, 200, 60, 300);
		w.rectBoxEventMessages = R(560, 1070, 800, 120);
		w.rectLabelEventMessage = R(20, 10, 760, 50);
		w.rectLabelPersonalMessage = R(20, 60, 760, 50);
		w.rectButtonAnsichtPlatz = R(20, 1080, 100, 100);
		w.rectButtonAnsichtZelt = R(130, 1080, 100, 100);
		w.rectButtonAnsichtBuero = R(240, 1080, 100, 100);

		BuildZeltAnsicht(t, w);
		BuildCharacterSystem(t, w);

		Transform m = go.transform;
		WiesenphaseMenuBuero buero = Child(m, "menu_buero").AddComponent<WiesenphaseMenuBuero>();
		buero.game = game;
		buero.wiesenphase = w;
		buero.textureBackground = T("buero_background");
		buero.rectButtonEinstellungen = R(360, 300, 360, 240);
		buero.rectButtonLabor = R(780, 300, 360, 240);
		buero.rectButtonPersonal = R(1200, 300, 360, 240);
		buero.rectButtonMarketing = R(360, 620, 360, 240);
		buero.rectButtonEinkauf = R(780, 620, 360, 240);
		buero.rectButtonHintereingang = R(1200, 620, 360, 240);
		w.menuBuero = buero;

		WiesenphaseMenuEinstellungen einstellungen = Child(m, "menu_einstellungen").AddComponent<WiesenphaseMenuEinstellungen>();
		einstellungen.game = game;
		einstellungen.wiesenphase = w;
		einstellungen.textureBackground = T("buero_background");
		einstellungen.rectBoxMain = R(260, 120, 1400, 900);
		einstellungen.rectDescription = R(40, 70, 1320, 100);
		einstellungen.rectSliderBox = R(40, 190, 1320, 480);
		einstellungen.sliderPosition = new Vector2(80, 230);
		einstellungen.sliderMargin = new Vector2(0, 40);
		einstellungen.rectButtonBack = R(40, 780, 250, 80);
		einstellungen.rectButtonReset = R(575, 780, 250, 80);
		einstellungen.rectButtonOk = R(1110, 780, 250, 80);
		w.menuEinstellungen = einstellungen;

		WiesenphaseMenuLabor labor = Child(m, "menu_labor").AddComponent<WiesenphaseMenuLabor>();
		labor.game = game;
		labor.wiesenphase = w;
		labor.textureBackground = T("buero_background");
		labor.textureOkDisabled = T("button_ok_disabled");
		labor.texturePlusDisabled = T("button_plus_disabled");
		labor.textureMinusDisabled = T("button_minus_disabled");
		labor.rectBoxMain = R(260, 120, 1400, 900);
		labor.rectDescription = R(40, 70, 1320, 100);
		labor.zeilePosition = new Vector2(80, 200);
		labor.zeileMargin = new Vector2(0, 30);
		labor.rectLabelFrei = R(80, 560, 600, 50);
		labor.rectLabelQualitaet = R(720, 560, 400, 50);
		labor.rectButtonBack = R(40, 780, 250, 80);
		labor.rectButtonOk = R(1110, 780, 250, 80);
		w.menuLabor = labor;

		WiesenphaseMenuPersonal personal = Child(m, "menu_personal").AddComponent<WiesenphaseMenuPersonal>();
		personal.game = game;
		personal.wiesenphase = w;
		personal.characterSystem = w.characterSystem;
		personal.textureBackground = T("buero_background");
		personal.textureBuyDisabled = T("button_buy_disabled");
		personal.texturePlusDisabled = T("button_plus_disabled");
		personal.textureMinusDisabled = T("button_minus_disabled");
		personal.textureBedienung01 = T("personal_bedienung_01");
		personal.textureBedienung02 = T("personal_bedienung_02");
		personal.textureBedienung03 = T("personal_bedienung_03");
		personal.textureSecurity = T("personal_security");
		personal.textureKueche = T("personal_kueche");
		personal.textureTechniker = T("personal_techniker");
		personal.textureReinigung = T("personal_reinigung");
		// one row of 140 per kind of staff: picture, name, hired, minus, to hire, plus, wages
		personal.rectBoxMain = R(260, 60, 1400, 1080);
		personal.rectDescription = R(40, 60, 1320, 70);
		personal.rectImageBedienung = R(40, 140, 120, 120);
		personal.rectLabelBedienung = R(180, 150, 320, 40);
		personal.rectLabelBedienung2 = R(180, 200, 320, 40);
		personal.rectButtonBedienungMinus = R(520, 170, 60, 60);
		personal.rectLabelBedienungAnzahl = R(590, 170, 120, 60);
		personal.rectButtonBedienungPlus = R(720, 170, 60, 60);
		personal.rectLabelBedienungGehalt = R(820, 170, 340, 60);
		personal.rectImageSecurity = R(40, 280, 120, 120);
		personal.rectLabelSecurity = R(180, 290, 320, 40);
		personal.rectLabelSecurity2 = R(180, 340, 320, 40);
		personal.rectButtonSecurityMinus = R(520, 310, 60, 60);
		personal.rectLabelSecurityAnzahl = R(590, 310, 120, 60);
		personal.rectButtonSecurityPlus = R(720, 310, 60, 60);
		personal.rectLabelSecurityGehalt = R(820, 310, 340, 60);
		personal.rectImageKueche = R(40, 420, 120, 120);
		personal.rectLabelKueche = R(180, 430, 320, 40);
		personal.rectLabelKueche2 = R(180, 480, 320, 40);
		personal.rectButtonKuecheMinus = R(520, 450, 60, 60);
		personal.rectLabelKuecheAnzahl = R(590, 450, 120, 60);
		personal.rectButtonKuechePlus = R(720, 450, 60, 60);
		personal.rectLabelKuecheGehalt = R(820, 450, 340, 60);
		personal.rectImageTechniker = R(40, 560, 120, 120);
		personal.rectLabelTechniker = R(180, 570, 320, 40);
		personal.rectLabelTechniker2 = R(180, 620, 320, 40);
		personal.rectButtonTechnikerMinus = R(520, 590, 60, 60);
		personal.rectLabelTechnikerAnzahl = R(590, 590, 120, 60);
		personal.rectButtonTechnikerPlus = R(720, 590, 60, 60);
		personal.rectLabelTechnikerGehalt = R(820, 590, 340, 60);
		personal.rectImageReinigung = R(40, 700, 120, 120);
		personal.rectLabelReinigung = R(180, 710, 320, 40);
		personal.rectLabelReinigung2 = R(180, 760, 320, 40);
		personal.rectButtonReinigungMinus = R(520, 730, 60, 60);
		personal.rectLabelReinigungAnzahl = R(590, 730, 120, 60);
		personal.rectButtonReinigungPlus = R(720, 730, 60, 60);
		personal.rectLabelReinigungGehalt = R(820, 730, 340, 60);
		personal.rectLabelGehaltGesamt = R(820, 850, 340, 60);
		personal.rectButtonBack = R(40, 960, 250, 80);
		personal.rectButtonBuy = R(1110, 960, 250, 80);
		w.menuPersonal = personal;

		WiesenphaseMenuEinkauf einkauf = Child(m, "menu_einkauf").AddComponent<WiesenphaseMenuEinkauf>();
		einkauf.game = game;
		einkauf.wiesenphase = w;
		einkauf.textureBackground = T("buero_background");
		einkauf.textureBier01 = T("einkauf_bier_01");
		einkauf.textureBier02 = T("einkauf_bier_02");
		einkauf.textureBier03 = T("einkauf_bier_03");
		einkauf.textureBier04 = T("einkauf_bier_04");
		einkauf.textureHendl01 = T("einkauf_hendl_01");
		einkauf.textureHendl02 = T("einkauf_hendl_02");
		einkauf.textureHendl03 = T("einkauf_hendl_03");
		einkauf.textureHendl04 = T("einkauf_hendl_04");
		einkauf.textureBuyDisabled = T("button_buy_disabled");
		einkauf.rectBoxMain = R(260, 120, 1400, 900);
		einkauf.rectDescription = R(40, 70, 1320, 100);
		einkauf.rectImageBier = R(40, 200, 200, 200);
		einkauf.rectLabelBierSorte = R(270, 200, 500, 50);
		einkauf.rectLabelBierVertrag = R(270, 260, 500, 50);
		einkauf.rectButtonBierMinus = R(270, 330, 60, 60);
		einkauf.rectLabelBierMenge = R(340, 330, 220, 60);
		einkauf.rectButtonBierPlus = R(570, 330, 60, 60);
		einkauf.rectLabelBierGesamtpreis = R(800, 330, 360, 60);
		einkauf.rectImageHendl = R(40, 460, 200, 200);
		einkauf.rectLabelHendlSorte = R(270, 460, 500, 50);
		einkauf.rectLabelHendlVertrag = R(270, 520, 500, 50);
		einkauf.rectButtonHendlMinus = R(270, 590, 60, 60);
		einkauf.rectLabelHendlMenge = R(340, 590, 220, 60);
		einkauf.rectButtonHendlPlus = R(570, 590, 60, 60);
		einkauf.rectLabelHendlGesamtpreis = R(800, 590, 360, 60);
		einkauf.rectButtonBack = R(40, 780, 250, 80);
		einkauf.rectButtonBuy = R(1110, 780, 250, 80);
		w.menuEinkauf = einkauf;

		WiesenphaseMenuMarketing marketing = Child(m, "menu_marketing").AddComponent<WiesenphaseMenuMarketing>();
		marketing.game = game;
		marketing.wiesenphase = w;
		marketing.textureBackground = T("buero_background");
		marketing.textureBuyDisabled = T("button_buy_disabled");
		marketing.texturePlusDisabled = T("button_plus_disabled");
		marketing.textureMinusDisabled = T("button_minus_disabled");
		marketing.rectBoxMain = R(260, 120, 1400, 900);
		marketing.rectDescription = R(40, 70, 1320, 100);
		marketing.zeilePosition = new Vector2(80, 200);
		marketing.zeileMargin = new Vector2(0, 40);
		marketing.rectLabelGesamtpreis = R(720, 560, 440, 60);
		marketing.rectButtonBack = R(40, 780, 250, 80);
		marketing.rectButtonBuy = R(1110, 780, 250, 80);
		w.menuMarketing = marketing;

		// The back entrance runs its own talk (WiesenphaseMenuHintereingang.cs:56).
		GameObject hinten = Child(m, "menu_hintereingang");
		WiesenphaseMenuHintereingang hintereingang = hinten.AddComponent<WiesenphaseMenuHintereingang>();
		hintereingang.game = game;
		hintereingang.wiesenphase = w;
		hintereingang.textureBackground = T("hintereingang_background");
		hintereingang.textureSchattenmann = T("schattenmann");
		hintereingang.rectBoxMain = R(260, 120, 1400, 900);
		hintereingang.rectDescription = R(40, 70, 1320, 200);
		hintereingang.rectLabelDeal = R(40, 320, 1320, 80);
		hintereingang.rectButtonBack = R(40, 780, 250, 80);
		hintereingang.rectButtonOk = R(1110, 780, 250, 80);
		Dialog(hinten.AddComponent<DialogSystem>());
		w.menuHintereingang = hintereingang;

		WiesenphaseMenuBandAuswahl band = Child(m, "menu_band_auswahl").AddComponent<WiesenphaseMenuBandAuswahl>();
		band.game = game;
		band.textureBackground = T("musikboerse_background");
		band.rectWindow = R(240, 100, 1440, 1000);
		band.rectScrollView = R(265, 190, 1390, 780);
		band.rectScrollViewContent = R(0, 0, 1350, 0);
		band.rectButtonClose = R(810, 1000, 300, 80);
		w.menuBandAuswahl = band;

		WiesenphaseMenuStatistiken statistiken = Child(m, "menu_statistiken").AddComponent<WiesenphaseMenuStatistiken>();
		statistiken.game = game;
		statistiken.wiesenphase = w;
		statistiken.textureBackground = T("statistiken_background");
		statistiken.rectBoxMain = R(460, 150, 1000, 900);
		statistiken.tablePosition = new Vector2(60, 100);
		statistiken.rowHeight = 50;
		statistiken.columnWidthLeft = 520;
		statistiken.columnWidthRight = 360;
		statistiken.rectButtonClose = R(375, 790, 250, 80);
		w.menuStatistiken = statistiken;

		WiesenphaseMenuRanking ranking = Child(m, "menu_ranking").AddComponent<WiesenphaseMenuRanking>();
		ranking.game = game;
		ranking.wiesenphase = w;
		ranking.textureBackground = T("ranking_background");
		ranking.textureArrowUp = T("arrow_up");
		ranking.textureArrowDown = T("arrow_down");
		ranking.textureArrowNone = T("arrow_none");
		ranking.rectBoxMain = R(410, 100, 1100, 1000);
		ranking.rectScrollBox = R(40, 90, 1020, 780);
		ranking.tablePosition = new Vector2(10, 0);
		ranking.rowHeight = 50;
		ranking.columnWidthRank = 80;
		ranking.columnWidthArrow = 40;
		ranking.columnWidthName = 520;
		ranking.columnWidthScore = 320;
		ranking.rectButtonClose = R(425, 900, 250, 80);
		w.menuRanking = ranking;

		WiesenphaseMenuSaveGame speichern = Child(m, "menu_save_game").AddComponent<WiesenphaseMenuSaveGame>();
		speichern.game = game;
		speichern.menu = game.mainMenu;
		speichern.textureBackground = T("savegame_background");
		speichern.rectBoxSaveGame = R(460, 150, 1000, 900);
		speichern.rectScrollViewSaveGame = R(40, 100, 920, 640);
		speichern.rectButtonSaveGameSave = R(40, 780, 280, 80);
		speichern.rectButtonSaveGameDelete = R(360, 780, 280, 80);
		speichern.rectButtonSaveGameCancel = R(680, 780, 280, 80);
		w.menuSaveGame = speichern;
	}

	// Table k of a tent stands where its dirt spot goes (CharacterSystem.Data.cs dreckfleck_*_pos):
	// rows of four at z -18, -11, -4 and 3.
	static Vector3 TischPosition(int k)
	{
		return new Vector3(-6 + 6 * (k % 4), 0, -18 + 7 * (k / 4));
	}

	// The tent view and the interior (CharacterSystem.obj_zelt_innenansichten) are one object; its
	// coordinates are those of CharacterCreatePathIndoor: counter and kitchen at the -x side,
	// WC at the back, entrances at +x, stage with power box and sound system at the front.
	static void BuildZeltAnsicht(Transform t, Wiesenphase w)
	{
		GameObject go = Child(t, "zelt_innenansichten");
		Transform i = go.transform;
		WiesenphaseZeltAnsicht z = go.AddComponent<WiesenphaseZeltAnsicht>();
		w.zeltAnsicht = z;
		z.game = game;
		z.wiesenphase = w;
		z.mainCamera = mainCamera;
		z.camPositionMinX = -12.9f;
		z.camPositionMaxX = 17;
		z.camPositionMinZ = -23;
		z.camPositionMaxZ = 12.5f;
		z.camRotationAngleX = 37.5f;
		z.camRotationAngleY = 225;
		z.textureNavigationNormal = T("navigation_normal");
		z.textureNavigationPushed = T("navigation_pushed");
		z.textureNavigationOverlayNormal = T("navigation_overlay_normal");
		z.textureNavigationOverlayPushed = T("navigation_overlay_pushed");
		z.rectNavigation = R(1624, 884, 256, 256);
		z.rectSliderZoom = R(1570, 884, 40, 256);

		GameObject[,] zelte = new GameObject[5, 3];
		for (int typ = 0; typ < 5; typ++)
		{
			for (int design = 0; design < 3; design++)
			{
				zelte[typ, design] = Innenraum(i, typ, design);
			}
		}
		z.zeltImbissStandard = zelte[0, 0];
		z.zeltImbissBuergerlich = zelte[0, 1];
		z.zeltImbissSchickimicki = zelte[0, 2];
		z.zeltKleinStandard = zelte[1, 0];
		z.zeltKleinBuergerlich = zelte[1, 1];
		z.zeltKleinSchickimicki = zelte[1, 2];
		z.zeltMittelStandard = zelte[2, 0];
		z.zeltMittelBuergerlich = zelte[2, 1];
		z.zeltMittelSchickimicki = zelte[2, 2];
		z.zeltGrossStandard = zelte[3, 0];
		z.zeltGrossBuergerlich = zelte[3, 1];
		z.zeltGrossSchickimicki = zelte[3, 2];
		z.zeltRiesigStandard = zelte[4, 0];
		z.zeltRiesigBuergerlich = zelte[4, 1];
		z.zeltRiesigSchickimicki = zelte[4, 2];

		// the speakers beside the stage play their "main" clip during a show
		Child(i, "lautsprecher_imbiss_01", new Vector3(-5, 3, -29)).AddComponent<Animation>();
		Child(i, "lautsprecher_imbiss_02", new Vector3(2, 3, -29)).AddComponent<Animation>();
		Child(i, "lautsprecher_zelte_01", new Vector3(2, 3, -26)).AddComponent<Animation>();
		Child(i, "lautsprecher_zelte_02", new Vector3(9, 3, -26)).AddComponent<Animation>();

		z.scheinwerferImbiss = Child(i, "scheinwerfer_imbiss", new Vector3(-1.5f, 8, -24)).AddComponent<Light>();
		z.scheinwerferZelte = Child(i, "scheinwerfer_zelte", new Vector3(5.5f, 10, -21)).AddComponent<Light>();
		z.scheinwerferImbiss.type = LightType.Spot;
		z.scheinwerferZelte.type = LightType.Spot;
		z.farblicht01 = Farbscheinwerfer(i, "farblicht_01", new Vector3(-1, 7, -25));
		z.farblicht02 = Farbscheinwerfer(i, "farblicht_02", new Vector3(5.5f, 7, -25));
		z.farblicht03 = Farbscheinwerfer(i, "farblicht_03", new Vector3(12, 7, -25));

		// counter with its five beers and plates, tap, grill and WC: the same in every tent
		GameObject theke = Child(i, "theke", new Vector3(-13.5f, 0, -10.6f));
		Modell(theke.transform, "tresen");
		for (int k = 0; k < 5; k++)
		{
			Objekt(theke.transform, "bier_" + (k + 1).ToString("00"), CharacterSystemObjectDefine.ObjectType.BIER_01 + k, LAYER_THEKE, new Vector3(0.6f, 1.1f, -2.6f + 0.4f * k));
			Objekt(theke.transform, "teller_" + (k + 1).ToString("00"), CharacterSystemObjectDefine.ObjectType.TELLER_01 + k, LAYER_THEKE, new Vector3(0.6f, 1.1f, 0.6f + 0.4f * k));
		}
		Objekt(i, "zapfanlage", CharacterSystemObjectDefine.ObjectType.ZAPFANLAGE, LAYER_ZAPFANLAGE_GRILL, new Vector3(-19.5f, 1, -12));
		GameObject grill = Objekt(i, "grill", CharacterSystemObjectDefine.ObjectType.HAEHNCHENGRILL, LAYER_ZAPFANLAGE_GRILL, new Vector3(-19.5f, 1, -7.6f));
		Modell(grill.transform, "spiess_01").transform.localPosition = new Vector3(0, 0.5f, -0.4f);
		Modell(grill.transform, "spiess_02").transform.localPosition = new Vector3(0, 0.5f, 0.4f);
		Objekt(i, "wc_tuere", CharacterSystemObjectDefine.ObjectType.WC_TUERE, LAYER_TECHNIK, new Vector3(-19.5f, 1, -21.5f));
		Modell(i, "pfeil_zapfanlage").transform.localPosition = new Vector3(-19.5f, 4, -12);
		Modell(i, "pfeil_haehnchengrill").transform.localPosition = new Vector3(-19.5f, 4, -7.6f);
		z.pfeilZapfanlage = i.Find("pfeil_zapfanlage").gameObject;
		z.pfeilHaehnchengrill = i.Find("pfeil_haehnchengrill").gameObject;

		// puddles are moved onto their waypoint when they appear (CharacterSystem.draw_kotzfuetzen)
		for (int k = 0; k < 8; k++)
		{
			Objekt(i, "kotzfuetze_" + (k + 1).ToString("00"), CharacterSystemObjectDefine.ObjectType.KOTZFUETZE_01 + k, LAYER_TISCHE_PFUETZEN, UNTEN);
		}
		Modell(i, "dreckfleck").transform.localPosition = UNTEN;

		// saved hidden: the tent view shows it (Wiesenphase.cs:629)
		go.SetActiveRecursively(false);
	}

	static readonly int[] TISCHE = { 4, 8, 12, 16, 16 };
	// entrances (waypoints 3 and 4) and the stage front (waypoint 7) per tent type
	static readonly float[] EINGANG_Z = { -18, -18, -14.5f, -11, -11 };
	static readonly float[] EINGANG_X = { 6.5f, 18.5f, 18.5f, 18.5f, 18.5f };
	static readonly Vector2[] BUEHNE = { new Vector2(-1.5f, -29), new Vector2(5.5f, -26), new Vector2(5.5f, -26), new Vector2(5.5f, -26), new Vector2(5.5f, -26) };

	// One tent model: its tables, entrance doors, power box and sound system. A Riesig tent
	// shows the Gross model (WiesenphaseZeltAnsicht.cs:309-323), so its own stays hidden.
	static GameObject Innenraum(Transform i, int typ, int design)
	{
		GameObject zelt = Child(i, "zelt_" + ZELT_TYPEN[typ] + "_" + ZELT_DESIGNS[design]);
		Transform z = zelt.transform;
		Modell(z, "zeltwand");
		for (int k = 0; k < TISCHE[typ]; k++)
		{
			Objekt(z, "tisch_" + (k + 1).ToString("00"), CharacterSystemObjectDefine.ObjectType.TISCH_00 + k, LAYER_TISCHE_PFUETZEN, TischPosition(k));
		}
		Vector2 b = BUEHNE[typ];
		Objekt(z, "stromkasten", CharacterSystemObjectDefine.ObjectType.STROMKASTEN, LAYER_TECHNIK, new Vector3(b.x - 1.5f, 1, b.y - 0.5f));
		Objekt(z, "musikanlage", CharacterSystemObjectDefine.ObjectType.MUSIKANLAGE, LAYER_TECHNIK, new Vector3(b.x + 1.5f, 1, b.y - 0.5f));
		// the doors are no target of any staff (no collider)
		for (int k = 0; k < 2; k++)
		{
			GameObject tuer = Modell(z, (k == 0) ? "eingangstuere_links" : "eingangstuere_rechts");
			tuer.transform.localPosition = new Vector3(EINGANG_X[typ] + 1, 1, EINGANG_Z[typ] + 7 * k);
			tuer.AddComponent<CharacterSystemObjectDefine>().objectType = CharacterSystemObjectDefine.ObjectType.EINGANGSTUERE_LINKS + k;
		}
		return zelt;
	}

	// Off until a band plays (WiesenphaseZeltAnsicht.cs:1028-1084).
	static Farblicht Farbscheinwerfer(Transform parent, string name, Vector3 position)
	{
		GameObject go = Child(parent, name, position);
		Light licht = go.AddComponent<Light>();
		licht.type = LightType.Spot;
		licht.enabled = false;
		Farblicht f = go.AddComponent<Farblicht>();
		f.enabled = false;
		return f;
	}

	// Outdoor guests become children of this object, indoor ones of the tent interior.
	static void BuildCharacterSystem(Transform t, Wiesenphase w)
	{
		CharacterSystem c = Child(t, "character_system").AddComponent<CharacterSystem>();
		game.characterSystem = c;
		w.characterSystem = c;
		w.zeltAnsicht.characterSystem = c;
		c.game = game;
		c.number_besucher = 100;
		c.bedienungen_dirndl_01 = T("dirndl_01");
		c.bedienungen_dirndl_02 = T("dirndl_02");
		c.bedienungen_dirndl_03 = T("dirndl_03");
		c.obj_zelt_innenansichten = w.zeltAnsicht.gameObject;
		c.scene_camera = mainCamera.gameObject;
	}
}
