/*
 * Holds the game state in public fields of a Unity component and writes and reads it as a binary
 * savegame. OnInit allocates the arrays and binds tent and ride spots to child transforms. Every
 * reset method and Load write into those arrays, so OnInit has to run first. ResetNewGame sets up
 * a fresh career and its rivals, and ResetNewSeason clears per-season values and reshuffles spots,
 * rides and the event markets. ResetNewDayAufbauphase and ResetNewDayWiesenphase prepare a single
 * build day or festival day. Save and Load walk the same fields in the same order, guarded by a
 * version string and by a checksum step.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameVars : MonoBehaviour {
	/// <summary>
	/// Written first by Save and compared by Load, which rejects any other string, so any change to
	/// the field order in Save and Load needs a new value here.
	/// </summary>
	public const string SAVEGAME_VERSION = "V1.0f";

	public string spielerName;
	public int spielerWirt;
	public int spielerPlatzierung;
	public int vermoegen;
	public bool fassanstichErsteigert;
	
	public Game.ZeltTyp zeltTyp;
	public Game.ZeltDesign zeltDesign;
	
	public Game.ToiletteTyp toiletteTyp;
	public int anzahlToiletten;
	
	public Game.PersonalTyp bedienungTyp;
	public Game.DirndlTyp bedienungDirndl;
	public Game.PersonalTyp kuecheTyp;
	public Game.PersonalTyp securityTyp;
	public Game.PersonalTyp technikerTyp;
	public Game.PersonalTyp reinigungTyp;
	
	public Game.BierSorte bierSorte;
	public int bierVorrat;
	
	public Game.HendlSorte hendlSorte;
	public int hendlVorrat;
	
	public int anzahlBedienung;
	public int anzahlKueche;
	public int anzahlSecurity;
	public int anzahlTechniker;
	public int anzahlReinigung;
	
	/// <summary>
	/// ResetNewSeason sets this to -1. InitZelte declares a local variable with the same name, and
	/// that local never touches this field.
	/// </summary>
	public int stellplatzIndex;
	/// <summary>
	/// ResetNewGame sets this to None. ResetNewSeason copies the current zeltTyp into it before a
	/// season starts.
	/// </summary>
	public Game.ZeltTyp zeltTypLast;
	public Game.ZeltDesign zeltDesignLast;
	
	public int bierFuellstand;
	public int bierVerkaufspreis;
	public int hendlVerkaufspreis;
	public int zeltTemperatur;
	public int zeltLautstaerke;
	
	/// <summary>
	/// -1 means no band is booked. ResetNewDayWiesenphase sets it to -1, and InitBandPromiAuftritt
	/// plans a band slot only for other values.
	/// </summary>
	public int bandNum;
	public int bandQualitaet;
	public int bandStundeMin;
	public int bandStundeMax;
	public bool bandAuftritt;
	public bool bandAuftrittDone;
	public int bandMusik;
	
	/// <summary>
	/// InitBandPromiAuftritt reads this from eventplanerCalendar for the current day. -1 means no
	/// celebrity that day.
	/// </summary>
	public int promiNum;
	public int promiQualitaet;
	public int promiStundeMin;
	public int promiStundeMax;
	public bool promiAuftritt;
	public bool promiAuftrittDone;
	
	public bool werbungFlyer;
	public bool werbungPlakat;
	public bool werbungRadio;
	public bool werbungTV;
	
	public int statsBier;
	public int statsHendl;
	public int statsBesucher;
	public int statsUmsatzProTag;
	public int statsUmsatzGesamt;
	public int anzahlWCBesuche;
	public int anzahlBierGezapft;
	public int anzahlHendlGegrillt;
	
	public float bierNachfrage;
	public float hendlNachfrage;
	
	public float cameraHeight;
	public float cameraAngleY;
	public float cameraAngleX;
	public Vector3 cameraPosition;
	
	public int aufbauphaseMengeBier;
	public int aufbauphaseMengeHendl;
	public bool aufbauphaseInfoBoxVisible;
	public bool showMusikboerse;
	
	public bool winningScreenShown;
	
	public bool schattenmannSabotage;
	public int schattenmannBierRabatt;
	
	public int zeitTag;
	public int zeitStunde;
	public int zeitMinute;
	public int zeitSekunde;
	public float zeitMSecs;
	
	[HideInInspector]
	public bool tutorialAufbauphase01Done;
	[HideInInspector]
	public bool tutorialAufbauphase02Done;
	[HideInInspector]
	public bool tutorialAufbauphase03Done;
	[HideInInspector]
	public bool tutorialAufbauphaseZeltDone;
	[HideInInspector]
	public bool tutorialAufbauphaseToiletteDone;
	[HideInInspector]
	public bool tutorialAufbauphaseStellplatzDone;
	[HideInInspector]
	public bool tutorialAufbauphaseBierDone;
	[HideInInspector]
	public bool tutorialAufbauphaseHendlDone;
	[HideInInspector]
	public bool tutorialAufbauphaseBedienungDone;
	[HideInInspector]
	public bool tutorialAufbauphaseSecurityDone;
	[HideInInspector]
	public bool tutorialAufbauphaseKuecheDone;
	[HideInInspector]
	public bool tutorialAufbauphaseTechnikerDone;
	[HideInInspector]
	public bool tutorialAufbauphaseReinigungDone;
	[HideInInspector]
	public bool tutorialAufbauphaseEventboerseDone;
	[HideInInspector]
	public bool tutorialAufbauphaseEventplanerDone;
	
	[HideInInspector]
	public bool tutorialWiesenphaseMusikboerseDone;
	[HideInInspector]
	public bool tutorialWiesenphaseZeltansichtDone;
	[HideInInspector]
	public bool tutorialWiesenphaseBueroansichtDone;
	[HideInInspector]
	public bool tutorialWiesenphaseEinkaufDone;
	[HideInInspector]
	public bool tutorialWiesenphaseEinstellungenDone;
	[HideInInspector]
	public bool tutorialWiesenphaseHintereingangDone;
	[HideInInspector]
	public bool tutorialWiesenphaseLaborDone;
	[HideInInspector]
	public bool tutorialWiesenphaseMarketingDone;
	[HideInInspector]
	public bool tutorialWiesenphasePersonalDone;
	
	[HideInInspector]
	public bool tutorialPfeilZapfanlageDone;
	[HideInInspector]
	public bool tutorialPfeilHaehnchengrillDone;
	
	[HideInInspector]
	public bool tutorialPersonalBedienungDone;
	[HideInInspector]
	public bool tutorialPersonalKuecheDone;
	[HideInInspector]
	public bool tutorialPersonalReinigungDone;
	[HideInInspector]
	public bool tutorialPersonalTechnikerDone;
	[HideInInspector]
	public bool tutorialPersonalSecurityDone;

	/// <summary>
	/// One entry per BierSorte, from 0 up to Count. ResetNewSeason sets the first entry to 5 and
	/// the next four entries to 0.
	/// </summary>
	[HideInInspector]
	public int[] bierMix;
	
	/// <summary>
	/// Exactly ANZAHL_KONKURRENTEN entries. OnInit fills them, CreateKonkurrenten sets their
	/// identity, and ResetKonkurrenten sets their per-season timing.
	/// </summary>
	[HideInInspector]
	public Game.Konkurrent[] konkurrenten;
	
	/// <summary>
	/// A shuffled permutation of 0 to ANZAHL_KONKURRENTEN-1, rebuilt each season by ResetZelte.
	/// </summary>
	[HideInInspector]
	public int[] stellplaetzeZelteOrder;
	[HideInInspector]
	public Game.ZeltStellplatz[] stellplaetzeZelte;
	
	[HideInInspector]
	public Game.RideStellplatz[] stellplaetzeRides;
	
	[HideInInspector]
	public int[] musikboerseOrder;
	
	[HideInInspector]
	public int[] eventboerseOrder;
	[HideInInspector]
	public Game.EventGebot[] eventboerseGebote;
	
	[HideInInspector]
	public List<int> eventplanerEvents;
	/// <summary>
	/// One slot per festival day. -1 marks a free day; any other value is an event number.
	/// InitBandPromiAuftritt takes that number as promiNum and uses it to index
	/// config.eventAttraktivitaet.
	/// </summary>
	[HideInInspector]
	public int[] eventplanerCalendar;

	/// <summary>
	/// Written as the last value of the save file.
	/// </summary>
	public bool continueWiesenphase;
	
	/// <summary>
	/// All array lengths come from Game constants, except the calendar, whose length comes from
	/// config.wiesenphaseTage. Save and Load loop over these lengths, so a file written under a
	/// different day count will not line up on reading.
	/// </summary>
	public void OnInit(Game game) {
		cameraHeight = 0.5f;
		cameraAngleY = 0;
		// Lerp between two equal ends gives 10 for any cameraHeight.
		cameraAngleX = Mathf.Lerp(10, 10, cameraHeight);
		cameraPosition.x = 0;
		cameraPosition.y = 0;
		cameraPosition.z = 0;
		
		// Both methods look up child objects by path under this component's transform, so the
		// scene hierarchy must contain them.
		InitZelte();
		InitRides();
		
		bierMix = new int[(int)Game.BierSorte.Count];
		
		konkurrenten = new Game.Konkurrent[Game.ANZAHL_KONKURRENTEN];
		for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			konkurrenten[i] = new Game.Konkurrent();
		}
		
		musikboerseOrder = new int[Game.ANZAHL_EVENTS_BAND];
		eventboerseOrder = new int[Game.ANZAHL_EVENTS_GESAMT];
		eventboerseGebote = new Game.EventGebot[Game.ANZAHL_EVENTS_GESAMT];
		eventplanerEvents = new List<int>();
		eventplanerCalendar = new int[game.config.wiesenphaseTage];
	}
	
	/// <summary>
	/// Rewinds the clock to the first build-phase hour. It leaves zeitTag and all other state
	/// unchanged.
	/// </summary>
	public void ResetNewDayAufbauphase(Game game) {
		Debug.Log("GameVars.ResetNewDayAufbauphase");
		zeitMinute = 0;
		zeitSekunde = 0;
		zeitMSecs = 0;
		zeitStunde = game.config.aufbauphaseStundeMin;
	}
	
	/// <summary>
	/// Plans the hours of today's band and celebrity appearances. It uses bandNum and bandQualitaet
	/// as they stand; this method does not set either one.
	/// </summary>
	public void InitBandPromiAuftritt(Game game) {
		// zeitTag indexes the calendar directly, so it must stay below config.wiesenphaseTage.
		promiNum = eventplanerCalendar[zeitTag];
		bool promiBeforeBand = false;
		
		if(bandNum != -1) {
			// Band gebucht
			int bandAuftrittsslotLength = Mathf.Max(1+bandQualitaet/3, 2);
			if(promiNum == -1) {
				// kein Promi an diesem Tag
				bandStundeMin = Random.Range(game.config.wiesenphaseStundeMin, game.config.wiesenphaseStundeMax-bandAuftrittsslotLength-1);
				bandStundeMax = bandStundeMin + bandAuftrittsslotLength;
			} else {
				// Promi an diesem Tag
				if(Random.value < 0.5f) {
					// spielt VOR dem Promi
					promiBeforeBand = true;
				}
				
				// A 50/50 draw decides the order. When the flag is true, the band ends at 15 and
				// the celebrity ends at 22; when it is false, the two swap.
				if(promiBeforeBand) {
					// With a slot of 3, the band plays from 12 to 15.
					bandStundeMin = (15-bandAuftrittsslotLength);
					bandStundeMax = 15;
				} else {
					// spielt NACH dem Promi
					bandStundeMin = (22-bandAuftrittsslotLength);
					bandStundeMax = 22;
				}
			}
		}
		
		// When no band is booked, promiBeforeBand stays false, so the celebrity always gets the
		// slot that ends at 15.
		if(promiNum != -1) {
			promiQualitaet = game.config.eventAttraktivitaet[promiNum];
			// The celebrity slot is capped at 3 hours. For example, attraction 0 to 2 gives 1
			// hour, 3 to 5 gives 2 hours, and 6 or more gives 3 hours.
			int promiAuftrittsslotLength = Mathf.Min(1+promiQualitaet/3, 3);
			
			if(promiNum == -1) {
				// kein Promi an diesem Tag
				promiStundeMin = Random.Range(game.config.wiesenphaseStundeMin, game.config.wiesenphaseStundeMax-promiAuftrittsslotLength-1);
				promiStundeMax = promiStundeMin + promiAuftrittsslotLength;
			} else {
				// Promi an diesem Tag
				if(promiBeforeBand) {
					// spielt VOR der Band
					promiStundeMin = (22-promiAuftrittsslotLength);
					promiStundeMax = 22;
				} else {
					// spielt NACH der Band
					promiStundeMin = (15-promiAuftrittsslotLength);
					promiStundeMax = 15;
				}
			}
		}
		
		Debug.Log("InitBandPromiAuftritt done.");
	}
	
	/// <summary>
	/// Starts a festival day. It rewinds the clock, clears today's band and celebrity, and zeroes
	/// the daily counters. It then books each rival's revenue for the day.
	/// </summary>
	public void ResetNewDayWiesenphase(Game game) {
		Debug.Log("GameVars.ResetNewDayWiesenphase");
		zeitMinute = 0;
		zeitSekunde = 0;
		zeitMSecs = 0;
		zeitStunde = game.config.wiesenphaseStundeMin;
		
		promiNum = -1;
		promiAuftritt = false;
		promiAuftrittDone = false;
		
		bandNum = -1;
		bandMusik = -1;
		bandAuftritt = false;
		bandAuftrittDone = false;
		
		showMusikboerse = true;
		
		// The amounts are added, not set, and aufbauphaseMengeBier and aufbauphaseMengeHendl are
		// not cleared here, so every call adds them to the stock again.
		bierVorrat += aufbauphaseMengeBier;
		hendlVorrat += aufbauphaseMengeHendl;
		
		// werbungPlakat is left as it is, so it carries over from day to day; only ResetNewSeason
		// clears it.
		werbungFlyer = false;
		werbungRadio = false;
		werbungTV = false;
		
		// Only the daily figures are cleared. statsUmsatzGesamt keeps accumulating across the
		// days.
		statsBier = 0;
		statsHendl = 0;
		statsBesucher = 0;
		statsUmsatzProTag = 0;
		anzahlWCBesuche = 0;
		anzahlBierGezapft = 0;
		anzahlHendlGegrillt = 0;
		
		bierNachfrage = 0;
		hendlNachfrage = 0;

		schattenmannSabotage = false;
		schattenmannBierRabatt = 0;
		
		// Each rival gains a random amount that depends on its tent type. The +1 makes the
		// configured maximum reachable: with a minimum of 100 and a maximum of 200, Range(100,
		// 201) yields 100 to 200. A tent type not listed in the switch adds nothing.
		for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			Game.Konkurrent ko = konkurrenten[i];
			switch(ko.zeltTyp) {
			case Game.ZeltTyp.Imbiss:
				ko.gesamtUmsatz += Random.Range(game.config.konkurrenzUmsatzImbissMin, game.config.konkurrenzUmsatzImbissMax+1);
				break;
			case Game.ZeltTyp.Klein:
				ko.gesamtUmsatz += Random.Range(game.config.konkurrenzUmsatzKleinMin, game.config.konkurrenzUmsatzKleinMax+1);
				break;
			case Game.ZeltTyp.Mittel:
				ko.gesamtUmsatz += Random.Range(game.config.konkurrenzUmsatzMittelMin, game.config.konkurrenzUmsatzMittelMax+1);
				break;
			case Game.ZeltTyp.Gross:
				ko.gesamtUmsatz += Random.Range(game.config.konkurrenzUmsatzGrossMin, game.config.konkurrenzUmsatzGrossMax+1);
				break;
			case Game.ZeltTyp.Riesig:
				ko.gesamtUmsatz += Random.Range(game.config.konkurrenzUmsatzRiesigMin, game.config.konkurrenzUmsatzRiesigMax+1);
				break;
			}
		}
	}

	/// <summary>
	/// Clears everything that belongs to one season. It keeps the player's money, tent choice,
	/// staff counts and tutorial flags. It then redraws rival timings, tent and ride spots, and the
	/// band and event markets.
	/// </summary>
	public void ResetNewSeason(Game game) {
		spielerPlatzierung = -1;
		
		zeitTag = 0;
		zeitStunde = game.config.aufbauphaseStundeMin;
		zeitMinute = 0;
		zeitSekunde = 0;
		zeitMSecs = 0;
		
		// -1 means the player has no spot yet this season.
		stellplatzIndex = -1;
		
		toiletteTyp = Game.ToiletteTyp.Primitiv;
		
		bedienungTyp = Game.PersonalTyp.Schlecht;
		bedienungDirndl = Game.DirndlTyp.Schlecht;
		kuecheTyp = Game.PersonalTyp.Schlecht;
		securityTyp = Game.PersonalTyp.Schlecht;
		technikerTyp = Game.PersonalTyp.Schlecht;
		reinigungTyp = Game.PersonalTyp.Schlecht;
		
		bierSorte = Game.BierSorte.Schlecht;
		hendlSorte = Game.HendlSorte.Schlecht;
		bierVorrat = 0;
		hendlVorrat = 0;
		bierFuellstand = 100;
		bierVerkaufspreis = game.config.DefaultVerkaufspreisBier();
		hendlVerkaufspreis = game.config.DefaultVerkaufspreisHendl();
		zeltTemperatur = game.config.DefaultZeltTemperatur();
		zeltLautstaerke = game.config.DefaultZeltLautstaerke();
		
		bandNum = -1;
		bandStundeMin = -1;
		bandStundeMax = -1;
		bandAuftritt = false;
		bandAuftrittDone = false;
		bandMusik = 0;
		
		promiNum = -1;
		promiStundeMin = -1;
		promiStundeMax = -1;
		promiAuftritt = false;
		promiAuftrittDone = false;
		
		werbungFlyer = false;
		werbungPlakat = false;
		werbungRadio = false;
		werbungTV = false;
		
		statsBier = 0;
		statsHendl = 0;
		statsBesucher = 0;
		statsUmsatzProTag = 0;
		statsUmsatzGesamt = 0;
		
		bierNachfrage = 0;
		hendlNachfrage = 0;
		
		// These assignments write indices 0 through 4 and rely on bierMix, which OnInit allocates,
		// holding at least five entries.
		bierMix[0] = 5;
		bierMix[1] = 0;
		bierMix[2] = 0;
		bierMix[3] = 0;
		bierMix[4] = 0;
		
		aufbauphaseMengeBier = 0;
		aufbauphaseMengeHendl = 0;
		aufbauphaseInfoBoxVisible = false;
		showMusikboerse = true;
		
		// This stores the tent the player had before the season is set up.
		zeltTypLast = zeltTyp;
		zeltDesignLast = zeltDesign;
		
		// ResetKonkurrenten zeroes each rival's gesamtUmsatz, so ResetNewDayWiesenphase then
		// builds up that revenue from zero over the season.
		ResetKonkurrenten(game);
		ResetZelte();
		ResetRides(game);
		
		ResetMusikboerse(game);
		ResetEventboerse(game);
		ResetEventplaner(game);
	}
	
	/// <summary>
	/// Sets up a new career: the starting tent, config.startkapital, no staff or toilets, and every
	/// tutorial flag cleared. It also creates a fresh set of rivals. It does not touch the clock,
	/// the stock or the event markets.
	/// </summary>
	public void ResetNewGame(Game game) {
		spielerPlatzierung = -1;
		
		zeltTyp = Game.ZeltTyp.Imbiss;
		zeltDesign = Game.ZeltDesign.Standard;
		// The player's wealth starts at the configured starting capital.
		vermoegen = game.config.startkapital;
		
		zeltTypLast = Game.ZeltTyp.None;
		zeltDesignLast = Game.ZeltDesign.None;
		anzahlToiletten = 0;
		anzahlBedienung = 0;
		anzahlKueche = 0;
		anzahlSecurity = 0;
		anzahlTechniker = 0;
		anzahlReinigung = 0;
		
		tutorialAufbauphase01Done = false;
		tutorialAufbauphase02Done = false;
		tutorialAufbauphase03Done = false;
		tutorialAufbauphaseZeltDone = false;
		tutorialAufbauphaseToiletteDone = false;
		tutorialAufbauphaseStellplatzDone = false;
		tutorialAufbauphaseBierDone = false;
		tutorialAufbauphaseHendlDone = false;
		tutorialAufbauphaseBedienungDone = false;
		tutorialAufbauphaseSecurityDone = false;
		tutorialAufbauphaseKuecheDone = false;
		tutorialAufbauphaseTechnikerDone = false;
		tutorialAufbauphaseReinigungDone = false;
		tutorialAufbauphaseEventboerseDone = false;
		tutorialAufbauphaseEventplanerDone = false;
		
		tutorialWiesenphaseMusikboerseDone = false;
		tutorialWiesenphaseZeltansichtDone = false;
		tutorialWiesenphaseBueroansichtDone = false;
		tutorialWiesenphaseEinkaufDone = false;
		tutorialWiesenphaseEinstellungenDone = false;
		tutorialWiesenphaseHintereingangDone = false;
		tutorialWiesenphaseLaborDone = false;
		tutorialWiesenphaseMarketingDone = false;
		tutorialWiesenphasePersonalDone = false;
		
		tutorialPfeilZapfanlageDone = false;
		tutorialPfeilHaehnchengrillDone = false;
		
		tutorialPersonalBedienungDone = false;
		tutorialPersonalKuecheDone = false;
		tutorialPersonalReinigungDone = false;
		tutorialPersonalTechnikerDone = false;
		tutorialPersonalSecurityDone = false;
		
		winningScreenShown = false;
		
		// This gives the rivals new names, tent types and designs. Their per-season timing comes
		// from ResetKonkurrenten.
		CreateKonkurrenten(game);
	}
	
	/// <summary>
	/// Deals the tent spots in a new random order and marks every spot as unowned, with no tent
	/// prefab and no pop-up time.
	/// </summary>
	void ResetZelte() {
		for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			// The identity fill ensures that the shuffle yields each spot index exactly once.
			stellplaetzeZelteOrder[i] = i;
		}
		MathUtil.ShuffleIntArray(stellplaetzeZelteOrder);

		for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			stellplaetzeZelte[i].besitzer = -1;
			stellplaetzeZelte[i].zeltPrefabIndex = -1;
			stellplaetzeZelte[i].zeltPopUpTime = 0;
		}
	}

	/// <summary>
	/// Draws the day and time at which each ride appears. It then hands out prefab indices so that
	/// no two rides of the same size share a prefab.
	/// </summary>
	void ResetRides(Game game) {
		int i;
		
		for(i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE; i++) {
			stellplaetzeRides[i].rideSpawned = false;
			// The int overload excludes the upper bound. With 5 build days, Range(0, 4) gives days
			// 0 to 3.
			stellplaetzeRides[i].rideSpawnTag = Random.Range(0, game.config.aufbauphaseTage-1);
			stellplaetzeRides[i].rideSpawnStunde = Random.Range(game.config.aufbauphaseStundeMin, game.config.aufbauphaseStundeMax);
			stellplaetzeRides[i].rideSpawnMinute = Random.Range(0, 60);
		}
		
		// Big rides draw from four shuffled prefab indices. Each Big spot takes the next index, so
		// a Big spot can receive any of the values 0 to 3.
		int[] rideSpotIndices = new int[4];
		for(i=0; i<4; i++) {
			rideSpotIndices[i] = i;
		}
		MathUtil.ShuffleIntArray(rideSpotIndices);

		int[] rideMediumSpotIndices = new int[Game.ANZAHL_RIDE_STELLPLAETZE_MEDIUM];
		for(i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE_MEDIUM; i++) {
			rideMediumSpotIndices[i] = i;
		}
		MathUtil.ShuffleIntArray(rideMediumSpotIndices);

		int ridePrefabIndex = 0;
		int rideMediumPrefabIndex = 0;
		// Two separate counters walk the two shuffled lists. For example, with Big, Medium, Big,
		// each Big spot takes the next Big index and the Medium spot takes the first Medium index.
		for(i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE; i++) {
			switch(stellplaetzeRides[i].rideTyp) {
			case Game.RideTyp.Big:
				stellplaetzeRides[i].ridePrefabIndex = rideSpotIndices[ridePrefabIndex];
				ridePrefabIndex++;
				break;
			case Game.RideTyp.Medium:
				stellplaetzeRides[i].ridePrefabIndex = rideMediumSpotIndices[rideMediumPrefabIndex];
				rideMediumPrefabIndex++;
				break;
			}
		}
	}
	
	/// <summary>
	/// Gives each rival a unique name index, a tent type and a random design. It sets each rival's
	/// revenue to 0 and its placement to -1.
	/// </summary>
	void CreateKonkurrenten(Game game) {
		int i;
		
		// Spielzeltnamen per "Lotterie"
		int[] indices = new int[Game.ANZAHL_KONKURRENTEN];
		for(i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			indices[i] = i;
		}
		// Because of the shuffle, no two rivals share a name index.
		MathUtil.ShuffleIntArray(indices);
		
		// Zufällige Zelttypen
		int[] zelttypen = new int[Game.ANZAHL_KONKURRENTEN];
		
		int index = 0;
		// The four loops write 32 entries in total, 8 of each group, so they need
		// ANZAHL_KONKURRENTEN to be at least 32.
		for(i=0; i<8; i++) {
			zelttypen[index] = (int)Game.ZeltTyp.Imbiss;
			index++;
		}
		for(i=0; i<8; i++) {
			zelttypen[index] = (int)Game.ZeltTyp.Klein;
			index++;
		}
		for(i=0; i<8; i++) {
			zelttypen[index] = (int)Game.ZeltTyp.Mittel;
			index++;
		}
		for(i=0; i<8; i++) {
			// Gross and Riesig
			if(Random.Range(0, 5) == 0) {
				zelttypen[index] = (int)Game.ZeltTyp.Riesig;
			} else {
				zelttypen[index] = (int)Game.ZeltTyp.Gross;
			}
			index++;
		}
		// Shuffling after the fill spreads the tent sizes at random over the rivals. Each rival
		// still draws its size from this fixed pool.
		MathUtil.ShuffleIntArray(zelttypen);
		
		// Werte
		for(i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			Game.Konkurrent ko = konkurrenten[i];
			ko.name = indices[i];
			ko.gesamtUmsatz = 0;
			
			ko.zeltTyp = (Game.ZeltTyp)zelttypen[i];
			// The draw gives design 0, 1 or 2.
			ko.zeltDesign = Random.Range(0, 3);
			
			ko.platzierung = -1; // noch unplatziert
		}
	}
	
	/// <summary>
	/// Prepares the rivals for a new season. It sets each rival's revenue to 0 and draws the
	/// build-phase moment at which that rival claims a spot.
	/// </summary>
	void ResetKonkurrenten(Game game) {
		// Konkurrenten auf der Wiese platzieren
		for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			Game.Konkurrent ko = konkurrenten[i];
			ko.stellplatz = -1; // noch auf keinem Stellplatz platziert
			ko.gesamtUmsatz = 0;
			
			// The day comes from 0 to aufbauphaseTage-2, because the int overload excludes its
			// upper bound. The minute comes from 0 to 59.
			ko.kaufTag = Random.Range(0, game.config.aufbauphaseTage-1);
			ko.kaufStunde = Random.Range(game.config.aufbauphaseStundeMin, game.config.aufbauphaseStundeMax);
			ko.kaufMinute = Random.Range(0, 60);

			ko.platzierung = -1; // noch unplatziert
		}
	}
	
	/// <summary>
	/// Fills the band list with its indices and shuffles them into a new offer order.
	/// </summary>
	void ResetMusikboerse(Game game) {
		for(int i=0; i<Game.ANZAHL_EVENTS_BAND; i++) {
			musikboerseOrder[i] = i;
		}
		MathUtil.ShuffleIntArray(musikboerseOrder);
	}

	/// <summary>
	/// Reopens every event auction at its configured minimum bid with a random timer. It then
	/// shuffles the display order but keeps event 0 in front.
	/// </summary>
	void ResetEventboerse(Game game) {
		// States & Times
		int i;
		for(i=0; i<Game.ANZAHL_EVENTS_GESAMT; i++) {
			eventboerseGebote[i].state = 0;
			// config.eventboerseMindestgebote is indexed by event number, so it needs at least
			// ANZAHL_EVENTS_GESAMT entries.
			eventboerseGebote[i].gebot = game.config.eventboerseMindestgebote[i];
			eventboerseGebote[i].time = Random.Range(game.config.eventboerseGebotZeitMin, game.config.eventboerseGebotZeitMax);
		}
		
		// Shuffle Order
		for(i=0; i<Game.ANZAHL_EVENTS_GESAMT; i++) {
			eventboerseOrder[i] = i;
		}
		MathUtil.ShuffleIntArray(eventboerseOrder);
		
		// Move Fassanstich to beginning
		for(i=0; i<Game.ANZAHL_EVENTS_GESAMT; i++) {
			// Swapping keeps the order a permutation. For example, [3,0,2,1] becomes [0,3,2,1].
			if(eventboerseOrder[i] == 0) {
				int temp = eventboerseOrder[0];
				eventboerseOrder[0] = 0;
				eventboerseOrder[i] = temp;
				break;
			}
		}
	}
	
	/// <summary>
	/// Empties the list of planned events and marks every calendar day as free with -1.
	/// </summary>
	void ResetEventplaner(Game game) {
		eventplanerEvents.Clear();
		for(int i=0; i<eventplanerCalendar.Length; i++) {
			eventplanerCalendar[i] = -1;
		}
	}

	/// <summary>
	/// Creates 32 tent spots in four groups of 8 (Imbiss, Klein, Mittel, Gross). Each spot is bound
	/// to a child transform, and its price and attraction are copied from that child's
	/// ZeltStellplatzProperties.
	/// </summary>
	void InitZelte() {
		stellplaetzeZelte = new Game.ZeltStellplatz[Game.ANZAHL_KONKURRENTEN];
		for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
			stellplaetzeZelte[i] = new Game.ZeltStellplatz();
		}
		
		stellplaetzeZelteOrder = new int[Game.ANZAHL_KONKURRENTEN];
		
		// This local has the same name as the field stellplatzIndex, which shadows the field. It
		// runs across all four loops from 0 to 31.
		int stellplatzIndex = 0;
		for(int i=0; i<8; i++) {
			// ToString("00") pads the number, so the paths run from .../imbiss/01 to
			// .../imbiss/08.
			string path = "placeholders_zelte/imbiss/" + (i+1).ToString("00");
			
			Transform t = transform.Find(path);
			
			stellplaetzeZelte[stellplatzIndex].zeltTyp = Game.ZeltTyp.Imbiss;
			stellplaetzeZelte[stellplatzIndex].transform = t;
			// If a child is missing or lacks the component, this line throws before the spot is
			// filled.
			stellplaetzeZelte[stellplatzIndex].preis = t.GetComponent<ZeltStellplatzProperties>().preis;
			stellplaetzeZelte[stellplatzIndex].attraction = t.GetComponent<ZeltStellplatzProperties>().attraktivitaet;
			stellplatzIndex++;
		}

		for(int i=0; i<8; i++) {
			string path = "placeholders_zelte/klein/" + (i+1).ToString("00");

			Transform t = transform.Find(path);

			stellplaetzeZelte[stellplatzIndex].zeltTyp = Game.ZeltTyp.Klein;
			stellplaetzeZelte[stellplatzIndex].transform = t;
			stellplaetzeZelte[stellplatzIndex].preis = t.GetComponent<ZeltStellplatzProperties>().preis;
			stellplaetzeZelte[stellplatzIndex].attraction = t.GetComponent<ZeltStellplatzProperties>().attraktivitaet;
			stellplatzIndex++;
		}

		for(int i=0; i<8; i++) {
			string path = "placeholders_zelte/mittel/" + (i+1).ToString("00");

			Transform t = transform.Find(path);

			stellplaetzeZelte[stellplatzIndex].zeltTyp = Game.ZeltTyp.Mittel;
			stellplaetzeZelte[stellplatzIndex].transform = t;
			stellplaetzeZelte[stellplatzIndex].preis = t.GetComponent<ZeltStellplatzProperties>().preis;
			stellplaetzeZelte[stellplatzIndex].attraction = t.GetComponent<ZeltStellplatzProperties>().attraktivitaet;
			stellplatzIndex++;
		}

		for(int i=0; i<8; i++) {
			string path = "placeholders_zelte/gross/" + (i+1).ToString("00");

			Transform t = transform.Find(path);

			stellplaetzeZelte[stellplatzIndex].zeltTyp = Game.ZeltTyp.Gross;
			stellplaetzeZelte[stellplatzIndex].transform = t;
			stellplaetzeZelte[stellplatzIndex].preis = t.GetComponent<ZeltStellplatzProperties>().preis;
			stellplaetzeZelte[stellplatzIndex].attraction = t.GetComponent<ZeltStellplatzProperties>().attraktivitaet;
			stellplatzIndex++;
		}
	}
	
	/// <summary>
	/// Creates the ride spots, Big spots first and Medium spots after them, each bound to the child
	/// transform at its padded path.
	/// </summary>
	void InitRides() {
		stellplaetzeRides = new Game.RideStellplatz[Game.ANZAHL_RIDE_STELLPLAETZE];
		for(int i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE; i++) {
			stellplaetzeRides[i] = new Game.RideStellplatz();
		}
		
		int stellplatzIndex = 0;
		// Because the Big spots are created first, the Medium spots start at index
		// ANZAHL_RIDE_STELLPLAETZE_BIG in stellplaetzeRides.
		for(int i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE_BIG; i++) {
			string path = "placeholders_rides/big/" + (i+1).ToString("00");
			
			Transform t = transform.Find(path);
			
			stellplaetzeRides[stellplatzIndex].rideTyp = Game.RideTyp.Big;
			stellplaetzeRides[stellplatzIndex].transform = t;
			stellplaetzeRides[stellplatzIndex].ridePopUpTime = 0;
			stellplatzIndex++;
		}

		for(int i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE_MEDIUM; i++) {
			string path = "placeholders_rides/medium/" + (i+1).ToString("00");

			Transform t = transform.Find(path);

			stellplaetzeRides[stellplatzIndex].rideTyp = Game.RideTyp.Medium;
			stellplaetzeRides[stellplatzIndex].transform = t;
			stellplaetzeRides[stellplatzIndex].ridePopUpTime = 0;
			stellplatzIndex++;
		}
	}
	
	/// <summary>
	/// Returns true only if both the write and the checksum step succeed. FileMode.Create replaces
	/// any existing file at the path.
	/// </summary>
	public bool Save(string path) {
		Debug.Log("Saving game to '" + path + "'");
		bool success = true;
		
		try {
			// BinaryWriter writes each int and float as 4 bytes and each bool as 1 byte, and
			// writes strings with a length prefix. Load must read the same types in the same
			// order.
			using(System.IO.BinaryWriter bw = new System.IO.BinaryWriter(new System.IO.FileStream(path, System.IO.FileMode.Create))) {
				// The version goes first, so that Load can reject a foreign layout before reading
				// anything else.
				bw.Write(SAVEGAME_VERSION);
				
				// BinaryWriter throws on a null string, and the catch below turns that into a
				// false return.
				bw.Write(spielerName);
				bw.Write(spielerWirt);
				bw.Write(spielerPlatzierung);
				bw.Write(vermoegen);
				bw.Write(fassanstichErsteigert);
				
				bw.Write((int)zeltTyp);
				bw.Write((int)zeltDesign);
				
				bw.Write((int)toiletteTyp);
				bw.Write(anzahlToiletten);
				
				bw.Write((int)bedienungTyp);
				bw.Write((int)bedienungDirndl);
				bw.Write((int)kuecheTyp);
				bw.Write((int)securityTyp);
				bw.Write((int)technikerTyp);
				bw.Write((int)reinigungTyp);
				
				bw.Write((int)bierSorte);
				bw.Write(bierVorrat);
				bw.Write((int)hendlSorte);
				bw.Write(hendlVorrat);
				
				bw.Write(anzahlBedienung);
				bw.Write(anzahlKueche);
				bw.Write(anzahlSecurity);
				bw.Write(anzahlTechniker);
				bw.Write(anzahlReinigung);
				
				bw.Write(stellplatzIndex);
				bw.Write((int)zeltTypLast);
				bw.Write((int)zeltDesignLast);
				
				bw.Write(bierFuellstand);
				bw.Write(bierVerkaufspreis);
				bw.Write(hendlVerkaufspreis);
				bw.Write(zeltTemperatur);
				bw.Write(zeltLautstaerke);

				bw.Write(bandNum);
				bw.Write(bandQualitaet);
				bw.Write(bandStundeMin);
				bw.Write(bandStundeMax);
				bw.Write(bandAuftritt);
				bw.Write(bandAuftrittDone);
				bw.Write(bandMusik);
				
				bw.Write(promiNum);
				bw.Write(promiQualitaet);
				bw.Write(promiStundeMin);
				bw.Write(promiStundeMax);
				bw.Write(promiAuftritt);
				bw.Write(promiAuftrittDone);
				
				bw.Write(werbungFlyer);
				bw.Write(werbungPlakat);
				bw.Write(werbungRadio);
				bw.Write(werbungTV);
				
				bw.Write(statsBier);
				bw.Write(statsHendl);
				bw.Write(statsBesucher);
				bw.Write(statsUmsatzProTag);
				bw.Write(statsUmsatzGesamt);
				bw.Write(anzahlWCBesuche);
				bw.Write(anzahlBierGezapft);
				bw.Write(anzahlHendlGegrillt);
				
				bw.Write(bierNachfrage);
				bw.Write(hendlNachfrage);
				
				bw.Write(cameraHeight);
				bw.Write(cameraAngleY);
				bw.Write(cameraAngleX);
				bw.Write(cameraPosition.x);
				bw.Write(cameraPosition.y);
				bw.Write(cameraPosition.z);
				
				bw.Write(aufbauphaseMengeBier);
				bw.Write(aufbauphaseMengeHendl);
				bw.Write(aufbauphaseInfoBoxVisible);
				bw.Write(showMusikboerse);
				
				bw.Write(winningScreenShown);

				bw.Write(schattenmannSabotage);
				bw.Write(schattenmannBierRabatt);

				bw.Write(zeitTag);
				bw.Write(zeitStunde);
				bw.Write(zeitMinute);
				bw.Write(zeitSekunde);
				bw.Write(zeitMSecs);
				
				bw.Write(tutorialAufbauphase01Done);
				bw.Write(tutorialAufbauphase02Done);
				bw.Write(tutorialAufbauphase03Done);
				
				bw.Write(tutorialAufbauphaseZeltDone);
				bw.Write(tutorialAufbauphaseToiletteDone);
				bw.Write(tutorialAufbauphaseStellplatzDone);
				bw.Write(tutorialAufbauphaseBierDone);
				bw.Write(tutorialAufbauphaseHendlDone);
				bw.Write(tutorialAufbauphaseBedienungDone);
				bw.Write(tutorialAufbauphaseSecurityDone);
				bw.Write(tutorialAufbauphaseKuecheDone);
				bw.Write(tutorialAufbauphaseTechnikerDone);
				bw.Write(tutorialAufbauphaseReinigungDone);
				bw.Write(tutorialAufbauphaseEventboerseDone);
				bw.Write(tutorialAufbauphaseEventplanerDone);
				
				bw.Write(tutorialWiesenphaseMusikboerseDone);
				bw.Write(tutorialWiesenphaseZeltansichtDone);
				bw.Write(tutorialWiesenphaseBueroansichtDone);
				bw.Write(tutorialWiesenphaseEinkaufDone);
				bw.Write(tutorialWiesenphaseEinstellungenDone);
				bw.Write(tutorialWiesenphaseHintereingangDone);
				bw.Write(tutorialWiesenphaseLaborDone);
				bw.Write(tutorialWiesenphaseMarketingDone);
				bw.Write(tutorialWiesenphasePersonalDone);

				bw.Write(tutorialPfeilZapfanlageDone);
				bw.Write(tutorialPfeilHaehnchengrillDone);

				bw.Write(tutorialPersonalBedienungDone);
				bw.Write(tutorialPersonalKuecheDone);
				bw.Write(tutorialPersonalReinigungDone);
				bw.Write(tutorialPersonalTechnikerDone);
				bw.Write(tutorialPersonalSecurityDone);

				// The arrays are written without a length prefix, because OnInit fixes their
				// lengths.
				for(int i=0; i<(int)Game.BierSorte.Count; i++) {
					bw.Write(bierMix[i]);
				}
				
				for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
					bw.Write(konkurrenten[i].name);
					bw.Write((int)konkurrenten[i].zeltTyp);
					bw.Write(konkurrenten[i].zeltDesign);
					bw.Write(konkurrenten[i].stellplatz);
					bw.Write(konkurrenten[i].kaufTag);
					bw.Write(konkurrenten[i].kaufStunde);
					bw.Write(konkurrenten[i].kaufMinute);
					bw.Write(konkurrenten[i].gesamtUmsatz);
					bw.Write(konkurrenten[i].platzierung);
				}
				
				for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
					bw.Write(stellplaetzeZelteOrder[i]);
				}
				
				for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
					bw.Write(stellplaetzeZelte[i].preis);
					bw.Write(stellplaetzeZelte[i].attraction);
					bw.Write(stellplaetzeZelte[i].besitzer);
					bw.Write((int)stellplaetzeZelte[i].zeltTyp);
					bw.Write(stellplaetzeZelte[i].zeltDesign);
					bw.Write(stellplaetzeZelte[i].zeltPrefabIndex);
					bw.Write(stellplaetzeZelte[i].zeltPopUpTime);
				}
				
				for(int i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE; i++) {
					bw.Write((int)stellplaetzeRides[i].rideTyp);
					bw.Write(stellplaetzeRides[i].rideSpawned);
					bw.Write(stellplaetzeRides[i].rideSpawnTag);
					bw.Write(stellplaetzeRides[i].rideSpawnStunde);
					bw.Write(stellplaetzeRides[i].rideSpawnMinute);
					bw.Write(stellplaetzeRides[i].ridePrefabIndex);
					bw.Write(stellplaetzeRides[i].rideAttraction);
					bw.Write(stellplaetzeRides[i].ridePopUpTime);
				}
				
				for(int i=0; i<Game.ANZAHL_EVENTS_BAND; i++) {
					bw.Write(musikboerseOrder[i]);
				}
				
				for(int i=0; i<Game.ANZAHL_EVENTS_GESAMT; i++) {
					bw.Write(eventboerseOrder[i]);
				}
				
				for(int i=0; i<Game.ANZAHL_EVENTS_GESAMT; i++) {
					bw.Write(eventboerseGebote[i].state);
					bw.Write(eventboerseGebote[i].gebot);
					bw.Write(eventboerseGebote[i].time);
				}
				
				// The event list can vary in length, so its count is written first so that Load
				// knows how many entries follow.
				bw.Write(eventplanerEvents.Count);
				for(int i=0; i<eventplanerEvents.Count; i++) {
					bw.Write(eventplanerEvents[i]);
				}
				
				// The calendar has a fixed length, so it needs no count; its length comes from
				// config.wiesenphaseTage at OnInit.
				for(int i=0; i<eventplanerCalendar.Length; i++) {
					bw.Write(eventplanerCalendar[i]);
				}
				
				bw.Write(continueWiesenphase);
			}
		} catch {
			Debug.LogError("Error while creating savegame!");
			success = false;
		}
		
		// The checksum step runs only after the using block has closed the file. It is skipped
		// when writing failed.
		if(success) {
			success = Crc32.CalcAndAppendChecksum(path);
			if(!success) {
				Debug.LogError("Error while creating CRC for savegame!");
			}
		}
		return success;
	}
	
	/// <summary>
	/// Reads a save written by Save back into the existing fields and arrays, so OnInit must have
	/// run. Returns false on a checksum failure, a version mismatch or a read error.
	/// </summary>
	public bool Load(string path) {
		Debug.Log("Loading game from '" + path + "'");

		// A failed checksum returns before any field is touched.
		bool success = Crc32.VerifyChecksum(path);
		if(!success) {
			Debug.LogError("CRC check failed!");
			return false;
		}

		try {
			// FileMode.Open throws if the file does not exist, and the catch below turns that into
			// a false return.
			using(System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.FileStream(path, System.IO.FileMode.Open))) {
				string version = br.ReadString();
				// On a version mismatch, only the version string has been read, so the state stays
				// unchanged. The using block still closes the file.
				if(version != SAVEGAME_VERSION) {
					Debug.LogError("Bad savegame version!");
					return false;
				}
				
				spielerName = br.ReadString();
				spielerWirt = br.ReadInt32();
				spielerPlatzierung = br.ReadInt32();
				vermoegen = br.ReadInt32();
				fassanstichErsteigert = br.ReadBoolean();
				
				zeltTyp = (Game.ZeltTyp)br.ReadInt32();
				zeltDesign = (Game.ZeltDesign)br.ReadInt32();

				toiletteTyp = (Game.ToiletteTyp)br.ReadInt32();
				anzahlToiletten = br.ReadInt32();

				bedienungTyp = (Game.PersonalTyp)br.ReadInt32();
				bedienungDirndl = (Game.DirndlTyp)br.ReadInt32();
				kuecheTyp = (Game.PersonalTyp)br.ReadInt32();
				securityTyp = (Game.PersonalTyp)br.ReadInt32();
				technikerTyp = (Game.PersonalTyp)br.ReadInt32();
				reinigungTyp = (Game.PersonalTyp)br.ReadInt32();

				bierSorte = (Game.BierSorte)br.ReadInt32();
				bierVorrat = br.ReadInt32();
				hendlSorte = (Game.HendlSorte)br.ReadInt32();
				hendlVorrat = br.ReadInt32();
				
				anzahlBedienung = br.ReadInt32();
				anzahlKueche = br.ReadInt32();
				anzahlSecurity = br.ReadInt32();
				anzahlTechniker = br.ReadInt32();
				anzahlReinigung = br.ReadInt32();
				
				stellplatzIndex = br.ReadInt32();
				zeltTypLast = (Game.ZeltTyp)br.ReadInt32();
				zeltDesignLast = (Game.ZeltDesign)br.ReadInt32();
				
				bierFuellstand = br.ReadInt32();
				bierVerkaufspreis = br.ReadInt32();
				hendlVerkaufspreis = br.ReadInt32();
				zeltTemperatur = br.ReadInt32();
				zeltLautstaerke = br.ReadInt32();

				bandNum = br.ReadInt32();
				bandQualitaet = br.ReadInt32();
				bandStundeMin = br.ReadInt32();
				bandStundeMax = br.ReadInt32();
				bandAuftritt = br.ReadBoolean();
				bandAuftrittDone = br.ReadBoolean();
				bandMusik = br.ReadInt32();
				
				promiNum = br.ReadInt32();
				promiQualitaet = br.ReadInt32();
				promiStundeMin = br.ReadInt32();
				promiStundeMax = br.ReadInt32();
				promiAuftritt = br.ReadBoolean();
				promiAuftrittDone = br.ReadBoolean();
				
				werbungFlyer = br.ReadBoolean();
				werbungPlakat = br.ReadBoolean();
				werbungRadio = br.ReadBoolean();
				werbungTV = br.ReadBoolean();
				
				statsBier = br.ReadInt32();
				statsHendl = br.ReadInt32();
				statsBesucher = br.ReadInt32();
				statsUmsatzProTag = br.ReadInt32();
				statsUmsatzGesamt = br.ReadInt32();
				anzahlWCBesuche = br.ReadInt32();
				anzahlBierGezapft = br.ReadInt32();
				anzahlHendlGegrillt = br.ReadInt32();
				
				bierNachfrage = br.ReadSingle();
				hendlNachfrage = br.ReadSingle();
				
				cameraHeight = br.ReadSingle();
				cameraAngleY = br.ReadSingle();
				cameraAngleX = br.ReadSingle();
				cameraPosition.x = br.ReadSingle();
				cameraPosition.y = br.ReadSingle();
				cameraPosition.z = br.ReadSingle();
				
				aufbauphaseMengeBier = br.ReadInt32();
				aufbauphaseMengeHendl = br.ReadInt32();
				aufbauphaseInfoBoxVisible = br.ReadBoolean();
				showMusikboerse = br.ReadBoolean();
				
				winningScreenShown = br.ReadBoolean();
				
				schattenmannSabotage = br.ReadBoolean();
				schattenmannBierRabatt = br.ReadInt32();

				zeitTag = br.ReadInt32();
				zeitStunde = br.ReadInt32();
				zeitMinute = br.ReadInt32();
				zeitSekunde = br.ReadInt32();
				zeitMSecs = br.ReadSingle();
				
				tutorialAufbauphase01Done = br.ReadBoolean();
				tutorialAufbauphase02Done = br.ReadBoolean();
				tutorialAufbauphase03Done = br.ReadBoolean();
				
				tutorialAufbauphaseZeltDone = br.ReadBoolean();
				tutorialAufbauphaseToiletteDone = br.ReadBoolean();
				tutorialAufbauphaseStellplatzDone = br.ReadBoolean();
				tutorialAufbauphaseBierDone = br.ReadBoolean();
				tutorialAufbauphaseHendlDone = br.ReadBoolean();
				tutorialAufbauphaseBedienungDone = br.ReadBoolean();
				tutorialAufbauphaseSecurityDone = br.ReadBoolean();
				tutorialAufbauphaseKuecheDone = br.ReadBoolean();
				tutorialAufbauphaseTechnikerDone = br.ReadBoolean();
				tutorialAufbauphaseReinigungDone = br.ReadBoolean();
				tutorialAufbauphaseEventboerseDone = br.ReadBoolean();
				tutorialAufbauphaseEventplanerDone = br.ReadBoolean();
				
				tutorialWiesenphaseMusikboerseDone = br.ReadBoolean();
				tutorialWiesenphaseZeltansichtDone = br.ReadBoolean();
				tutorialWiesenphaseBueroansichtDone = br.ReadBoolean();
				tutorialWiesenphaseEinkaufDone = br.ReadBoolean();
				tutorialWiesenphaseEinstellungenDone = br.ReadBoolean();
				tutorialWiesenphaseHintereingangDone = br.ReadBoolean();
				tutorialWiesenphaseLaborDone = br.ReadBoolean();
				tutorialWiesenphaseMarketingDone = br.ReadBoolean();
				tutorialWiesenphasePersonalDone = br.ReadBoolean();
				
				tutorialPfeilZapfanlageDone = br.ReadBoolean();
				tutorialPfeilHaehnchengrillDone = br.ReadBoolean();
				
				tutorialPersonalBedienungDone = br.ReadBoolean();
				tutorialPersonalKuecheDone = br.ReadBoolean();
				tutorialPersonalReinigungDone = br.ReadBoolean();
				tutorialPersonalTechnikerDone = br.ReadBoolean();
				tutorialPersonalSecurityDone = br.ReadBoolean();
				
				// The read order mirrors Save exactly. Moving one line without moving its matching
				// write shifts every value read after it.
				for(int i=0; i<(int)Game.BierSorte.Count; i++) {
					bierMix[i] = br.ReadInt32();
				}
				
				for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
					konkurrenten[i].name = br.ReadInt32();
					konkurrenten[i].zeltTyp = (Game.ZeltTyp)br.ReadInt32();
					konkurrenten[i].zeltDesign = br.ReadInt32();
					konkurrenten[i].stellplatz = br.ReadInt32();
					konkurrenten[i].kaufTag = br.ReadInt32();
					konkurrenten[i].kaufStunde = br.ReadInt32();
					konkurrenten[i].kaufMinute = br.ReadInt32();
					konkurrenten[i].gesamtUmsatz = br.ReadInt32();
					konkurrenten[i].platzierung = br.ReadInt32();
				}
				
				for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
					stellplaetzeZelteOrder[i] = br.ReadInt32();
				}
				
				for(int i=0; i<Game.ANZAHL_KONKURRENTEN; i++) {
					stellplaetzeZelte[i].preis = br.ReadInt32();
					stellplaetzeZelte[i].attraction = br.ReadInt32();
					stellplaetzeZelte[i].besitzer = br.ReadInt32();
					stellplaetzeZelte[i].zeltTyp = (Game.ZeltTyp)br.ReadInt32();
					stellplaetzeZelte[i].zeltDesign = br.ReadInt32();
					stellplaetzeZelte[i].zeltPrefabIndex = br.ReadInt32();
					stellplaetzeZelte[i].zeltPopUpTime = br.ReadSingle();
				}
				
				for(int i=0; i<Game.ANZAHL_RIDE_STELLPLAETZE; i++) {
					stellplaetzeRides[i].rideTyp = (Game.RideTyp)br.ReadInt32();
					stellplaetzeRides[i].rideSpawned = br.ReadBoolean();
					stellplaetzeRides[i].rideSpawnTag = br.ReadInt32();
					stellplaetzeRides[i].rideSpawnStunde = br.ReadInt32();
					stellplaetzeRides[i].rideSpawnMinute = br.ReadInt32();
					stellplaetzeRides[i].ridePrefabIndex = br.ReadInt32();
					stellplaetzeRides[i].rideAttraction = br.ReadInt32();
					stellplaetzeRides[i].ridePopUpTime = br.ReadSingle();
				}
				
				for(int i=0; i<Game.ANZAHL_EVENTS_BAND; i++) {
					musikboerseOrder[i] = br.ReadInt32();
				}
				
				for(int i=0; i<Game.ANZAHL_EVENTS_GESAMT; i++) {
					eventboerseOrder[i] = br.ReadInt32();
				}
				
				for(int i=0; i<Game.ANZAHL_EVENTS_GESAMT; i++) {
					eventboerseGebote[i].state = br.ReadInt32();
					eventboerseGebote[i].gebot = br.ReadInt32();
					eventboerseGebote[i].time = br.ReadSingle();
				}

				// The list is cleared before refilling, so events already in it do not remain.
				int numEvents = br.ReadInt32();
				eventplanerEvents.Clear();
				for(int i=0; i<numEvents; i++) {
					eventplanerEvents.Add(br.ReadInt32());
				}

				// The number of calendar entries read comes from the current eventplanerCalendar
				// length, not from the file.
				for(int i=0; i<eventplanerCalendar.Length; i++) {
					eventplanerCalendar[i] = br.ReadInt32();
				}
				
				continueWiesenphase = br.ReadBoolean();
			}
		} catch {
			Debug.LogError("Error while loading savegame!");
			success = false;
		}
		
		// success is still true from the checksum check unless the catch has reset it.
		return success;
	}
}
