using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The festival, played through the Player's commands from a setup phase booked by hand.
/// </summary>
public class WiesenphaseTests
{
	const string Zelt = "game/zelt_innenansichten/";
	const int BEDIENUNG = 0, KUECHE = 1, TECHNIKER = 3, PUTZFRAU = 4;

	// The cheapest season: a snack stand on the first pitch, one toilet, a step of beer and chicken,
	// a waitress, two kitchen hands and one of each other staff; then the festival is opened.
	static Session Festival(int seed = 1, params string[] gebote) => new Session(null, seed).English().Festival(2, 1, gebote);

	// Day one's band choice closed without a band: the ground.
	static Session Ground(int seed = 1)
	{
		Session s = Festival(seed);
		s.Do("click OK", "click Close");
		return s;
	}

	// Into the tent, past its first tutorial.
	static void Tent(Session s)
	{
		s.Do("click button_ansicht_zelt", "click OK");
	}

	// The pick path of the nth staff member of that type in the tent (clones share one name).
	static string Staff(Session s, int typ, int nth = 0)
	{
		var seen = new Dictionary<string, int>();
		foreach (GameObject go in Runtime.Pickable())
		{
			string path = Runtime.PathOf(go);
			int n = seen[path] = seen.GetValueOrDefault(path) + 1;
			CharacterScript c = go.transform.parent != null ? go.transform.parent.GetComponent<CharacterScript>() : null;
			if (c != null && c.character_id >= 2000 && s.Game.characterSystem.personal_type[c.character_id - 2000] == typ && nth-- == 0)
			{
				return n == 1 ? path : path + "#" + n;
			}
		}
		return null;
	}

	// The bar staff only start once the player has sent one to the tap or the grill.
	static void SendBarStaff(Session s)
	{
		s.Do("pick " + Staff(s, KUECHE, 0), "click OK", "pick " + Zelt + "zapfanlage");
		s.Do("pick " + Staff(s, KUECHE, 1), "pick " + Zelt + "grill");
	}

	// Lets the game run until the condition holds; fails after the given game hours.
	static void WaitUntil(Session s, Func<bool> condition, int stunden = 12, float schritt = 5)
	{
		for (int i = 0; i < stunden * 30 / schritt && !condition(); i++)
		{
			s.Do("wait " + schritt.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		Assert.True(condition());
	}

	// A well-run snack stand (three kitchen hands, four waitresses) in the tent on day one, its bar staff sent to the tap and the grill unless told not to.
	static Session WellRunTent(int seed, bool barStaff = true)
	{
		Session s = new Session(null, seed).English().Festival(3, 4);
		s.Do("click OK", "click Close", "click button_ansicht_zelt", "click OK");
		if (barStaff) SendBarStaff(s);
		return s;
	}

	// Plays on in the tent, day after day, until the condition holds or the season ends.
	static void PlayUntil(Session s, Func<bool> condition, float schritt = 5)
	{
		while (true)
		{
			WaitUntil(s, () => condition() || s.Last.Contains("\"Daily Report\""), 13, schritt);
			if (condition()) return;
			s.Do("click Close", "click Close");
			if (s.Game.state == Game.State.Wiesenphase) s.Do("click Cancel");
			if (s.Game.state != Game.State.Wiesenphase) return;
			// The band choice and, in the last days, the notice of the days left.
			s.OkIfShown();
			s.Do("click Close");
			s.OkIfShown();
			s.Do("click button_ansicht_zelt");
		}
	}

	// The day-end cheat of the editor's festival object: stock sold, clock at closing hour.
	static void EndDay(Session s)
	{
		s.Game.wiesenphase.cheatSkipDay = true;
		s.Do("key PageUp");
	}

	static bool Playing(Session s, string clip)
	{
		return Runtime.PlayingAudio().Any(a => a.StartsWith(clip + " "));
	}

	[Fact]
	public void DayOneOpensWithTheBandChoiceAndBookingABandOpensTheGround()
	{
		Session s = Festival();
		Assert.Equal(Game.State.Wiesenphase, s.Game.state);
		Assert.Equal(0, s.Game.vars.zeitTag);
		Assert.Contains("\"Music Exchange\"", s.Last);
		Assert.DoesNotContain("button_ansicht_zelt", s.Last);
		int geld = s.Game.vars.vermoegen;
		s.Do("click OK", "click Book");
		Assert.NotEqual(-1, s.Game.vars.bandNum);
		Assert.True(s.Game.vars.vermoegen < geld);
		Assert.DoesNotContain("\"Music Exchange\"", s.Last);
		Assert.Contains("<button_ansicht_zelt>", s.Last);
		Assert.Contains("\"10 : 00 h\"", s.Last);
	}

	[Fact]
	public void TheBandChoicesTutorialKeepsTheListInertAlsoBelowABandTooDear()
	{
		// Four waitresses and three kitchen hands leave too little for the dearer bands.
		Session s = new Session(null, 1).English().Festival(3, 4);
		Assert.Contains("(red)", s.Last);
		Assert.DoesNotContain(GuiLog.Controls, c => c.Kind == "Button" && c.Enabled && c.Text != "OK");
		s.Do("click OK", "click Close");
		Assert.Contains("<button_ansicht_zelt>", s.Last);
	}

	[Fact]
	public void ClosingTheBandChoiceWithoutABandOpensTheGround()
	{
		Session s = Ground();
		Assert.Equal(-1, s.Game.vars.bandNum);
		Assert.Contains("<button_ansicht_zelt>", s.Last);
		Assert.Contains("character_system/", s.Last);
		s.Do("wait 2");
		Assert.Contains("\"10 : 04 h\"", s.Last);
	}

	[Fact]
	public void GuestsBuyBeerAndChickenOnceTheBarStaffAreSentAndAnEmptyStockStopsSales()
	{
		Session s = Ground();
		Tent(s);
		GameVars v = s.Game.vars;
		int bier = v.bierVorrat, hendl = v.hendlVorrat, geld = v.vermoegen;
		s.Do("wait 30");
		// Nobody pours before the player sends a kitchen hand: guests come but buy nothing.
		Assert.True(s.Game.characterSystem.besucher_am_tag > 0);
		Assert.Equal(bier, v.bierVorrat);
		Assert.Equal(0, v.statsBier);

		SendBarStaff(s);
		WaitUntil(s, () => v.statsBier > 0);
		// Guests order chicken once beer has made them hungry; the grill is lit meanwhile.
		Assert.True(v.bierVorrat < bier);
		Assert.True(v.hendlVorrat < hendl);
		Assert.True(v.vermoegen > geld);
		Assert.Equal(v.statsUmsatzProTag, v.statsUmsatzGesamt);
		Assert.Equal(v.bierVerkaufspreis * v.statsBier + v.hendlVerkaufspreis * v.statsHendl, v.statsUmsatzProTag);
		Assert.True(v.bierNachfrage > 0 || v.hendlNachfrage > 0);
		Assert.Contains("tooltip \"Demand for beer\"", s.Last);

		// Precondition: the stock is used up.
		v.bierVorrat = 0;
		v.hendlVorrat = 0;
		s.Do("wait 10");
		CharacterSystem cs = s.Game.characterSystem;
		int gezapft = cs.menge_bier_gezapft, gegrillt = cs.menge_huhn_gegrillt, verkauft = v.statsBier;
		s.Do("wait 60");
		// Nothing more is poured or grilled; at most the steins already on the counter are sold.
		Assert.Equal(gezapft, cs.menge_bier_gezapft);
		Assert.Equal(gegrillt, cs.menge_huhn_gegrillt);
		Assert.True(v.statsBier <= verkauft + 5 * s.Game.config.besucherMultiplikator[0]);
		Assert.Contains("\"0 l Beer\"", s.Last);
	}

	[Fact]
	public void TheViewButtonsSwitchBetweenGroundTentAndOffice()
	{
		Session s = Ground();
		Tent(s);
		Assert.Equal(Wiesenphase.State.Zeltansicht, s.Game.wiesenphase.state);
		Assert.Contains(Zelt + "zapfanlage", s.Last);
		s.Do("click button_ansicht_buero");
		Assert.Equal(Wiesenphase.State.Bueroansicht, s.Game.wiesenphase.state);
		Assert.DoesNotContain(Zelt + "zapfanlage", s.Last);
		s.Do("click OK", "click button_ansicht_platz", "wait 0.2");
		Assert.Equal(Wiesenphase.State.Main, s.Game.wiesenphase.state);
		Assert.Contains("character_system/", s.Last);
	}

	[Fact]
	public void TheArrowKeysPanTheTentViewAlongTheScreensAxes()
	{
		Session s = Ground();
		Tent(s);
		Transform cam = s.Game.wiesenphase.zeltAnsicht.mainCamera.transform;
		// The first press brings the camera inside the snack stand's limits.
		s.Do("key UpArrow");
		foreach ((string key, Vector3 achse) in new[] { ("UpArrow", cam.forward), ("LeftArrow", -cam.right) })
		{
			Vector3 vorher = cam.position;
			s.Do("key " + key);
			float dx = cam.position.x - vorher.x, dz = cam.position.z - vorher.z;
			Assert.True(dx * achse.x + dz * achse.z > 0, key);
			Assert.Equal(0, dx * achse.z - dz * achse.x, 3);
		}
	}

	[Fact]
	public void APickedStaffMemberGoesToAPickedTargetOfTheirTypeAndAWrongTargetIsRefused()
	{
		Session s = Ground();
		Tent(s);
		CharacterSystem cs = s.Game.characterSystem;
		s.Do("pick " + Staff(s, KUECHE), "click OK");
		int kueche = cs.character_selected_by_player;
		Assert.NotEqual(-1, kueche);
		// A table is no work for the kitchen: the pick misses and the kitchen hand stays selected.
		s.Do("pick " + Zelt + "zelt_imbiss_standard/tisch_01");
		Assert.Equal(kueche, cs.character_selected_by_player);
		Assert.Contains("\"Kitchen: click the beer tap or the chicken grill.\"", s.Last);
		s.Do("pick " + Zelt + "zapfanlage");
		Assert.Equal(-1, cs.character_selected_by_player);
		int bier = s.Game.vars.bierVorrat;
		s.Do("wait 20");
		Assert.True(s.Game.vars.bierVorrat < bier);

		// A waitress cannot be sent to the grill.
		s.Do("pick " + Staff(s, BEDIENUNG), "click OK");
		int bedienung = cs.character_selected_by_player;
		Assert.NotEqual(-1, bedienung);
		s.Do("pick " + Zelt + "grill");
		Assert.Equal(bedienung, cs.character_selected_by_player);

		// A cleaner is refused the tap but goes to a table.
		s.Do("pick " + Staff(s, PUTZFRAU), "click OK");
		int putzfrau = cs.character_selected_by_player;
		Assert.NotEqual(-1, putzfrau);
		s.Do("pick " + Zelt + "zapfanlage");
		Assert.Equal(putzfrau, cs.character_selected_by_player);
		s.Do("pick " + Zelt + "zelt_imbiss_standard/tisch_02");
		Assert.Equal(-1, cs.character_selected_by_player);
	}

	[Fact]
	public void ABrokenTapShowsItsMessageAndATechnicianRepairsIt()
	{
		Session s = WellRunTent(3);
		CharacterSystem cs = s.Game.characterSystem;
		PlayUntil(s, () => cs.event_zapfanlage);
		WaitUntil(s, () => s.Last.Contains("\"The beer tap is out of order! Send a technician.\""), 1, 0.2f);
		s.Do("pick " + Staff(s, TECHNIKER), "click OK", "pick " + Zelt + "zapfanlage");
		Assert.Equal(-1, cs.character_selected_by_player);
		WaitUntil(s, () => !cs.event_zapfanlage, 2);
	}

	[Fact]
	public void APowerCutStopsTheTapUntilATechnicianRepairsIt()
	{
		Session s = Ground();
		Tent(s);
		CharacterSystem cs = s.Game.characterSystem;
		// Precondition: a power cut is rolled every minute.
		s.Game.config.eventsStromausfall = 720;
		WaitUntil(s, () => cs.event_stromausfall, 1, 0.2f);
		Assert.True(Playing(s, "sfx_event_stromausfall"));
		s.Game.config.eventsStromausfall = 0;
		WaitUntil(s, () => !cs.event_stromausfall, 4);
	}

	[Fact]
	public void ABookedBandPlaysFromItsStartToItsEndHourWithItsMusicInTheTent()
	{
		Session s = Festival();
		s.Do("click OK", "click Book");
		GameVars v = s.Game.vars;
		int ende = v.bandStundeMax;
		Assert.True(v.bandStundeMin >= 10 && ende > v.bandStundeMin);
		Tent(s);
		Assert.False(Playing(s, "musik_band_03"));
		WaitUntil(s, () => v.bandAuftritt);
		s.Do("wait 1");
		Assert.True(Playing(s, "musik_band_03"));
		Assert.Contains(Runtime.Pickable(), go => Runtime.PathOf(go).Contains("/kuenstler_"));
		WaitUntil(s, () => v.bandAuftrittDone);
		Assert.True(v.zeitStunde >= ende);
		Assert.False(Playing(s, "musik_band_03"));
	}

	[Fact]
	public void TheDayEndsWithStatisticsRankingAndSaveScreenThenTheNextDaysBandChoice()
	{
		Session s = Ground();
		EndDay(s);
		Assert.Contains("\"Daily Report\"", s.Last);
		Assert.Contains("\"Takings today\"", s.Last);
		s.Do("click Close");
		Assert.Contains("\"Landlords' Ranking\"", s.Last);
		Assert.Contains("\"Anna\"", s.Last);
		Assert.DoesNotContain("arrow_", s.Last);
		s.Do("click Close");
		Assert.Contains("\"Save Game\"", s.Last);
		s.Do("click Cancel");
		Assert.Equal(1, s.Game.vars.zeitTag);
		Assert.Contains("\"Music Exchange\"", s.Last);
		Assert.Contains("\"14 Days\"", s.Last);

		// The second day's ranking shows the moves against the first.
		s.Do("click Close", "wait 5");
		EndDay(s);
		s.Do("click Close");
		Assert.Contains("arrow_", s.Last);
	}

	[Fact]
	public void ThePauseMenusContinueGoesBackToTheRunningFestival()
	{
		Session s = Ground();
		s.Do("key Escape");
		Assert.Equal(Game.State.Pause, s.Game.state);
		s.Do("click Continue");
		Assert.Equal(Game.State.Wiesenphase, s.Game.state);
		Assert.Contains("<button_ansicht_zelt>", s.Last);
		s.Do("wait 1");
		Assert.DoesNotContain("\"10 : 00 h\"", s.Last);
	}

	[Fact]
	public void TheNoticeOfTheDaysLeftFollowsTheBandChoiceInTheLastDays()
	{
		Session s = Ground();
		// Precondition: four days are left; the day ends.
		s.Game.vars.zeitTag = s.Game.config.wiesenphaseTage - 4;
		EndDay(s);
		s.Do("click Close", "click Close", "click Cancel", "click Close");
		Assert.Equal(Wiesenphase.State.HinweisTage, s.Game.wiesenphase.state);
		Assert.Contains("only 6 days left!", s.Last);
		s.Do("click OK");
		Assert.Equal(Wiesenphase.State.Main, s.Game.wiesenphase.state);
		Assert.Contains("<button_ansicht_zelt>", s.Last);
	}

	[Fact]
	public void ACelebrityAppearsAtTheBookedDayWithMusicUntilTheEndHour()
	{
		// The beauty queen won in the exchange and dragged in the planner onto day one.
		Session s = Festival(1, "click 36");
		s.Do("click OK", "drag 9 1", "click Close", "click OK", "click Close");
		GameVars v = s.Game.vars;
		Assert.Equal(4, v.promiNum);
		Assert.Equal(15, v.promiStundeMax);
		Tent(s);
		WaitUntil(s, () => v.promiAuftritt);
		s.Do("wait 1");
		Assert.True(Playing(s, "musik_band_01") || Playing(s, "musik_band_02"));
		Func<bool> onStage = () => Runtime.Pickable().Any(go => Runtime.PathOf(go).Contains("/kuenstler_female"));
		Assert.True(onStage());
		WaitUntil(s, () => v.promiAuftrittDone);
		s.Do("wait 1");
		Assert.False(Playing(s, "musik_band_01") || Playing(s, "musik_band_02"));
		WaitUntil(s, () => !onStage(), 2);
	}

	[Fact]
	public void BlockedToiletsAndABrokenGrillAreReportedAndRepaired()
	{
		Session s = WellRunTent(3);
		CharacterSystem cs = s.Game.characterSystem;
		PlayUntil(s, () => cs.event_wc);
		WaitUntil(s, () => s.Last.Contains("\"The toilets are blocked! Send a technician.\""), 1, 0.2f);
		s.Do("pick " + Staff(s, TECHNIKER), "click OK", "pick " + Zelt + "wc_tuere");
		WaitUntil(s, () => !cs.event_wc, 2);
		// The grill is repaired by the technician's own round.
		PlayUntil(s, () => cs.event_grill);
		WaitUntil(s, () => s.Last.Contains("\"The chicken grill is broken! Send a technician.\""), 1, 0.2f);
		WaitUntil(s, () => !cs.event_grill, 4);
	}

	[Fact]
	public void NothingTheDayCreatedIsLeftOverTheNextDay()
	{
		Session s = Ground();
		Tent(s);
		s.Do("click button_ansicht_platz", "wait 30");
		int day1 = Count(Runtime.Roots);
		EndDay(s);
		s.Do("click Close", "click Close", "click Cancel", "click Close", "click button_ansicht_zelt", "click button_ansicht_platz", "wait 30");
		Assert.Equal(1, s.Game.vars.zeitTag);
		Assert.InRange(Count(Runtime.Roots), day1 - 50, day1 + 50);
	}

	static int Count(IEnumerable<GameObject> objects)
	{
		return objects.Sum(go => 1 + Count(go.transform.Cast<Transform>().Select(t => t.gameObject)));
	}

	// The sound system's failure chance follows the volume (Wiesenphase.cs:1485): never at the
	// minimum, more often the louder the tent, about every other roll just below the maximum.
	[Fact]
	public void TheSoundSystemFailsByTheVolumeAndATechnicianRepairsIt()
	{
		Session s = Ground();
		Tent(s);
		CharacterSystem cs = s.Game.characterSystem;
		GameConfig c = s.Game.config;
		// Precondition: a failure roll every game minute.
		c.eventsSoundsystem = 720;
		// The failures in 80 game minutes at that volume, each one cleared at once.
		int Ausfaelle(int lautstaerke)
		{
			s.Game.vars.zeltLautstaerke = lautstaerke;
			int n = 0;
			for (int i = 0; i < 80; i++)
			{
				cs.event_soundsystem = cs.event_stromausfall = false;
				s.Do("wait 0.5");
				if (cs.event_soundsystem) n++;
			}
			return n;
		}
		Assert.Equal(0, Ausfaelle(c.zeltLautstaerkeMin));
		int leise = Ausfaelle((c.zeltLautstaerkeMin + c.zeltLautstaerkeMax) / 2), laut = Ausfaelle(c.zeltLautstaerkeMax - 5);
		Assert.True(laut > 2 * leise, laut + " failures loud, " + leise + " at half volume");
		WaitUntil(s, () => cs.event_soundsystem, 1, 0.2f);
		Assert.True(Playing(s, "sfx_event_soundanlage"));
		c.eventsSoundsystem = 0;
		WaitUntil(s, () => !cs.event_soundsystem, 4);
	}

	// Loud music moves the guests' mood by the second: once the snack stand's 16 seats' worth of
	// guests are in, a second at full volume lifts a dull tent and tires a lively one by about a
	// hundredth.
	[Fact]
	public void LoudMusicMovesTheGuestsMoodBySecondsNotByFrames()
	{
		Session s = Ground();
		Tent(s);
		CharacterSystem cs = s.Game.characterSystem;
		WaitUntil(s, () => cs.besucher_im_zelt >= 16);
		s.Game.vars.zeltLautstaerke = s.Game.config.zeltLautstaerkeMax;
		var stimmung = (float[])typeof(CharacterSystem).GetField("besucher_stimmung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cs);
		Array.Fill(stimmung, 0f);
		s.Do("wait 1");
		Assert.InRange(cs.durchschnittsstimmung_spielerzelt, 0f, 0.05f);
		Array.Fill(stimmung, 0.8f);
		s.Do("wait 1");
		Assert.InRange(cs.durchschnittsstimmung_spielerzelt, 0.7f, 1f);
	}

	[Fact]
	public void AStaffMembersBreakFollowsTheGradeOfTheirOwnKind()
	{
		Session s = Festival();
		CharacterSystem cs = s.Game.characterSystem;
		s.Game.vars.bedienungTyp = Game.PersonalTyp.Gut;
		s.Game.vars.securityTyp = Game.PersonalTyp.Schlecht;
		cs.WAHRSCHEINLICHKEIT_EWIGE_PAUSE = int.MaxValue;
		int kellnerin = Array.IndexOf(cs.personal_type, BEDIENUNG);
		var setPausenzeit = typeof(CharacterSystem).GetMethod("setPausenzeit", BindingFlags.NonPublic | BindingFlags.Instance);
		var pausenzeit = (float[])typeof(CharacterSystem).GetField("personal_pausenzeit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cs);
		for (int i = 0; i < 20; i++)
		{
			setPausenzeit.Invoke(cs, new object[] { kellnerin });
			Assert.InRange(pausenzeit[kellnerin], cs.PAUSENZEIT_KLEIN_MIN_BEDIENUNG_GUT, cs.PAUSENZEIT_KLEIN_MAX_BEDIENUNG_GUT);
		}
	}

	[Fact]
	public void AGuestWhoLeavesADirtyTableFreesTheSeat()
	{
		Session s = Ground();
		Tent(s);
		CharacterSystem cs = s.Game.characterSystem;
		BindingFlags privat = BindingFlags.NonPublic | BindingFlags.Instance;
		var dreck = (float[])typeof(CharacterSystem).GetField("dreckfleck_zustand_tisch", privat).GetValue(cs);
		var besetzt = (bool[])typeof(CharacterSystem).GetField("indoor_sitzplatz_status", privat).GetValue(cs);
		int gaeste = 0;
		for (int i = 0; i < 30; i++)
		{
			Array.Fill(dreck, 1f);
			s.Do("wait 3");
			gaeste = Math.Max(gaeste, cs.besucher_im_zelt);
		}
		Assert.True(gaeste > 0);
		Assert.DoesNotContain(true, besetzt);
	}

	[Fact]
	public void ADaySellsNoMoreBeerAndChickenThanLeftTheStock()
	{
		Session s = WellRunTent(2);
		GameVars v = s.Game.vars;
		// Precondition: more stock than the guests want.
		int bier = v.bierVorrat = 5000, hendl = v.hendlVorrat = 2000;
		WaitUntil(s, () => s.Last.Contains("\"Daily Report\""), 13, 30);
		Assert.True(v.statsBier > 0);
		Assert.InRange(v.statsBier, 0, bier - v.bierVorrat);
		Assert.InRange(v.statsHendl, 0, hendl - v.hendlVorrat);
	}

	[Fact]
	public void TheNameOnARivalsPitchIsThatRivalsNameInTheRanking()
	{
		Session s = Ground();
		GameVars v = s.Game.vars;
		// The first rival's pitch (besitzer 1 is konkurrenten[0]).
		int platz = Array.FindIndex(v.stellplaetzeZelte, p => p.besitzer == 1);
		Game.Konkurrent k = v.konkurrenten[v.stellplaetzeZelte[platz].besitzer - 1];
		string name = s.Game.config.namenKonkurrenten[k.name];
		Assert.Contains("text_zelt_" + (platz + 1).ToString("00") + " \"" + name + "\"", s.Last);
		EndDay(s);
		s.Do("click Close");
		int zeile = GuiLog.Controls.FindIndex(c => c.Kind == "Label" && c.Text == name);
		Assert.Equal(StringUtil.FormatCurrency(k.gesamtUmsatz) + " €", GuiLog.Controls[zeile + 1].Text);
	}

	// A snack stand with four waitresses and three kitchen hands, each day watched in the tent.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AWellRunSnackStandsSeasonPaysForTheNextAndAnUnstaffedBarEndsTheGame(bool barStaff)
	{
		Session s = WellRunTent(2, barStaff);
		PlayUntil(s, () => false, 30);
		if (barStaff)
		{
			Assert.Equal(Game.State.Aufbauphase, s.Game.state);
			Assert.Contains("A new season begins!", s.Last);
			Assert.Equal(0, s.Game.vars.zeitTag);
			Assert.Equal(Game.ZeltTyp.Imbiss, s.Game.vars.zeltTypLast);
			s.Do("key Escape");
			Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
			Assert.Contains("\"5 Days\"", s.Last);
			Assert.DoesNotContain("character_system/", s.Last);
		}
		else
		{
			Assert.Equal(Game.State.GameOver, s.Game.state);
			Assert.Contains("There is not enough money left for another season.", s.Last);
			s.Do("click OK");
			Assert.Contains("\"New Game\"", s.Last);
		}
	}
}
