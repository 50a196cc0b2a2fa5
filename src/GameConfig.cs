/// <summary>
/// Fixed game data (game.config). A plain class, not a component: the rectangular and static arrays
/// below cannot be held by the editor, so Game creates it with new GameConfig().
/// All money is in cents, as StringUtil.FormatCurrency shows it: 150000 is 1.500,00 Euro.
/// Arrays are indexed by the Game enums: ZeltTyp (5), ZeltDesign (3), ToiletteTyp (3),
/// PersonalTyp and DirndlTyp (3), BierSorte and HendlSorte (4).
/// </summary>
public class GameConfig
{
	// The per-event tables hold the 20 events of the text table (ID_EVENT_01..20) and the per-band
	// tables its 10 bands (ID_BAND_00..09); the game uses the first Game.ANZAHL_EVENTS_GESAMT and
	// Game.ANZAHL_EVENTS_BAND of them. Event 0 is the Fassanstich, which is never a show.

	// Performer on stage, as the texts describe them: 0 female, 1 male; for a celebrity anything
	// else is a coin flip (a band needs 0 or 1, or it shows nobody).
	public static int[] figurBand = new int[] { 1, 1, 0, 1, 0, 0, 1, 1, 0, 0 };
	public static int[] figurPromi = new int[] { 2, 0, 1, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 1, 2 };

	//----- Zeit -----

	// Rides and rivals appear on days 0 to aufbauphaseTage-2, so there must be at least 2 days.
	public int aufbauphaseTage = 5;
	public int aufbauphaseStundeMin = 8;
	public int aufbauphaseStundeMax = 20;
	// Game seconds per real second: 12 hours take 108 real seconds.
	public float aufbauphaseZeitFaktor = 400f;

	// One day here is shown as two festival days, so 8 gives a festival of 16 days. Savegames
	// depend on this value (the calendar length is not stored).
	public int wiesenphaseTage = 8;
	// Hours 10 to 22 give 720 minutes a day (Wiesenphase.cs); the shows end at 15 and 22.
	public int wiesenphaseStundeMin = 10;
	public int wiesenphaseStundeMax = 22;
	// 720 game minutes take 360 real seconds.
	public float wiesenphaseZeitFaktor = 120f;

	//----- Geld -----

	// Enough for the snack stand on any snack pitch with the least running costs and the 200000
	// reserve of the pitch choice; a small tent is out of reach in the first season.
	public int startkapital = 1500000;

	//----- Zelt -----

	public int[] zeltPreise = new int[] { 150000, 500000, 1200000, 2500000, 5000000 };
	public int[,] zeltDesignAufpreise = new int[,] {
		{ 0, 30000, 75000 },
		{ 0, 100000, 250000 },
		{ 0, 240000, 600000 },
		{ 0, 500000, 1250000 },
		{ 0, 1000000, 2500000 }
	};
	// Real guests per simulated guest: seats 16, 32, 48, 64, 64 give 192, 896, 2880, 7360 and
	// 12800. A sale moves this many litres or pieces, so a staffed tent takes about what a rival
	// of its type takes (konkurrenzUmsatz below), and a snack stand sells about a step of beer a day.
	public int[] besucherMultiplikator = new int[] { 12, 28, 60, 115, 200 };

	public int zeltTemperaturMin = 10;
	public int zeltTemperaturMax = 30;
	public int zeltLautstaerkeMin = 60;
	public int zeltLautstaerkeMax = 110;

	//----- Toiletten -----

	public int maxToiletten = 10;
	// Rent per toilet and day.
	public int[] mieteToiletten = new int[] { 2000, 4000, 7500 };
	// Visits per toilet in one day until they block, by toilet type. Only about one guest in four
	// goes after a beer, so a day counts a few visits a toilet.
	public int[] minAnzahlWCBesucheBisKaputt = new int[] { 2, 3, 4 };
	public int[] maxAnzahlWCBesucheBisKaputt = new int[] { 4, 5, 6 };

	//----- Personal -----

	// The staff tables in CharacterSystem are sized by these maxima (4 + 3 + 2 + 2 + 3 + 1 = 15).
	public int maxMitarbeiterBedienung = 4;
	public int maxMitarbeiterKueche = 3;
	public int maxMitarbeiterTechniker = 2;
	public int maxMitarbeiterSecurity = 2;
	public int maxMitarbeiterReinigung = 3;

	// Wage per person and day, booked in the setup phase.
	public int[] aufbauphaseGehaltBedienung = new int[] { 6000, 9000, 13000 };
	public int[] aufbauphaseGehaltKueche = new int[] { 7000, 10500, 15000 };
	public int[] aufbauphaseGehaltSecurity = new int[] { 12000, 18000, 26000 };
	public int[] aufbauphaseGehaltTechniker = new int[] { 15000, 22000, 32000 };
	public int[] aufbauphaseGehaltReinigung = new int[] { 5000, 7500, 11000 };
	// Hired during the festival: a quarter more, and only the waiters by grade.
	public int[] wiesenphaseGehaltBedienung = new int[] { 7500, 11250, 16250 };
	public int wiesenphaseGehaltKueche = 8750;
	public int wiesenphaseGehaltSecurity = 15000;
	public int wiesenphaseGehaltTechniker = 18750;
	public int wiesenphaseGehaltReinigung = 6250;
	// Once per waitress, not per day.
	public int[] dirndlAufpreise = new int[] { 0, 5000, 15000 };

	// Landlord discounts in percent: beer for landlord 1, chicken for 0, waiters' wages for 2.
	public int rabattBier = 15;
	public int rabattHendl = 15;
	public int rabattBedienungen = 10;

	//----- Bier -----

	// Purchase price per litre.
	public int[] aufbauphaseEinkaufspreisBier = new int[] { 150, 200, 260, 340 };
	public int[] wiesenphaseEinkaufspreisBier = new int[] { 190, 250, 330, 430 };
	public int bierStepSize = 250;
	public int maxBierProTag = 10000;
	public int maxBierZukauf = 5000;
	public int bierFuellstandMin = 70;
	public int bierFuellstandMax = 100;
	// Price of one litre.
	public int bierVerkaufspreisMin = 500;
	public int bierVerkaufspreisMax = 1500;
	// Taps break after this many steins poured in one day, by tent design; a staffed snack stand
	// pours about 15 to 30.
	public int[] minAnzahlBierlBisZapfanlageKaputt = new int[] { 20, 26, 32 };
	public int[] maxAnzahlBierlBisZapfanlageKaputt = new int[] { 30, 38, 46 };

	public int DefaultVerkaufspreisBier()
	{
		return 850;
	}

	//----- Hendl -----

	// Purchase price per chicken.
	public int[] aufbauphaseEinkaufspreisHendl = new int[] { 300, 400, 520, 650 };
	public int[] wiesenphaseEinkaufspreisHendl = new int[] { 380, 500, 650, 820 };
	public int hendlStepSize = 100;
	public int maxHendlProTag = 5000;
	public int maxHendlZukauf = 2500;
	public int hendlVerkaufspreisMin = 500;
	public int hendlVerkaufspreisMax = 2000;
	// Grills break after this many chickens grilled in one day, by tent design; a staffed snack
	// stand grills about 5 to 12.
	public int[] minAnzahlHendlBisGrillKaputt = new int[] { 8, 11, 14 };
	public int[] maxAnzahlHendlBisGrillKaputt = new int[] { 12, 16, 20 };

	public int DefaultVerkaufspreisHendl()
	{
		return 1000;
	}

	public int DefaultZeltTemperatur()
	{
		return 20;
	}

	public int DefaultZeltLautstaerke()
	{
		return 85;
	}

	//----- Pannen -----

	// About this many tries a day; see Wiesenphase.TriggerEvents.
	public int eventsSoundsystem = 2;
	public int eventsStromausfall = 1;

	//----- Eventboerse -----

	// Rows offered each season: the Fassanstich and five of the other events, drawn anew.
	public int eventboerseNumEvents = 6;
	// Rival rounds played out when the festival starts early.
	public int eventboerseSimulationSteps = 20;
	public int eventboerseErhoehungMin = 10000;
	// Seconds until a rival looks at a bid again, times 1 plus the event's attraction.
	public float eventboerseGebotZeitMin = 4f;
	public float eventboerseGebotZeitMax = 12f;
	// Bids are capped at 1000000 for the Fassanstich and 500000 for the others (Aufbauphase.cs).
	// 40000 plus 20000 for each point of attraction; the Fassanstich starts at 300000.
	public int[] eventboerseMindestgebote = new int[] {
		300000, 160000, 140000, 180000, 100000, 120000, 160000, 80000, 100000, 220000,
		120000, 80000, 100000, 180000, 140000, 120000, 200000, 60000, 200000, 140000
	};
	// 0 to 9, by how famous the guest is. A rival raises an attractive event less often, and a
	// show of attraction q lasts Min(1+q/3, 3) hours.
	public int[] eventAttraktivitaet = new int[] {
		5, 6, 5, 7, 3, 4, 6, 2, 3, 9,
		4, 2, 3, 7, 5, 4, 8, 1, 8, 5
	};

	//----- Musikboerse -----

	// Bands offered each day ("five bands give a content height of 1100").
	public int musikboerseNumBands = 5;
	// The bands are written in rising quality.
	public int[] musikboerseBandPreise = new int[] { 15000, 20000, 30000, 40000, 50000, 65000, 80000, 100000, 130000, 160000 };
	// 0 to 9; a band of quality q plays Max(1+q/3, 2) hours.
	public int[] musikboerseBandQualitaet = new int[] { 1, 2, 3, 3, 4, 5, 6, 7, 8, 9 };

	//----- Werbung (per day; posters for the season) -----

	public int werbungPreisFlyer = 20000;
	public int werbungPreisRadio = 60000;
	public int werbungPreisTV = 150000;
	public int werbungPreisPlakat = 250000;

	//----- Konkurrenz: revenue per day by tent type -----

	public int konkurrenzUmsatzImbissMin = 150000;
	public int konkurrenzUmsatzImbissMax = 400000;
	public int konkurrenzUmsatzKleinMin = 400000;
	public int konkurrenzUmsatzKleinMax = 900000;
	public int konkurrenzUmsatzMittelMin = 900000;
	public int konkurrenzUmsatzMittelMax = 1800000;
	public int konkurrenzUmsatzGrossMin = 1800000;
	public int konkurrenzUmsatzGrossMax = 3500000;
	public int konkurrenzUmsatzRiesigMin = 3500000;
	public int konkurrenzUmsatzRiesigMax = 6000000;

	//----- Namen -----

	// One per rival (Game.ANZAHL_KONKURRENTEN = 32).
	public string[] namenKonkurrenten = new string[] {
		"Zum Goldenen Krug", "Alpenstadl", "Hopfengarten", "Zur Linde",
		"Bergwirt", "Seehaus-Zelt", "Gamsbart", "Zum Roten Ochsen",
		"Brotzeitstube", "Wiesenhof", "Edelweiss", "Zum Schwarzen Adler",
		"Kastanienhof", "Almhuette", "Fischerstube", "Zum Weissen Ross",
		"Dorfkrug", "Sonnenzelt", "Enzianhuette", "Zum Hirschen",
		"Maibaum", "Bauerngarten", "Zur Post", "Bachstuebl",
		"Kronenzelt", "Tannenhof", "Zum Loewen", "Schuetzenzelt",
		"Muehlenstube", "Kirchweih-Zelt", "Zum Stern", "Heuboden"
	};
	// Index by ride prefab: at least the 4 big and 16 medium ride prefabs of the scene.
	public string[] namenRidesBig = new string[] {
		"Riesenrad", "Achterbahn", "Freifallturm", "Wildwasserbahn"
	};
	public string[] namenRidesMedium = new string[] {
		"Kettenkarussell", "Autoscooter", "Geisterbahn", "Schiffschaukel",
		"Krake", "Wellenflug", "Spiegelkabinett", "Toboggan",
		"Teufelsrad", "Flohzirkus", "Hexenschaukel", "Breakdance",
		"Kinderkarussell", "Schießbude", "Losbude", "Pferdekarussell"
	};
}
