/*
 * Tests that drive a whole game through its setup phase with scripted player commands and check
 * both the game's variables and the controls of the last complete frame. Each test builds a fresh
 * Session, sends commands such as "click", "pick", "key", "drag" and "wait" through Do, then reads
 * s.Game's fields, the Last text or GuiLog.Controls, which lists the recorded controls in draw
 * order. The helpers below read that list by kind and position, so they depend on each menu's
 * layout. Some tests set game variables directly between commands to move the clock or the money.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class AufbauphaseTests
{
	/// <summary>
	/// A pick command for the first pitch's marker, named by its path from the scene root down to
	/// the marker object.
	/// </summary>
	const string Pitch01 = "pick game/festplatz/zelt_01/markierung";

	/// <summary>
	/// closeTutorials defaults to true, so most tests start past the opening tutorials; only the
	/// first test passes false to walk through them.
	/// </summary>
	static Session NewGame(bool closeTutorials = true) => new Session().English().NewGame(closeTutorials);

	/// <summary>
	/// True only when some control of the last frame has exactly this text; a prefix or substring
	/// does not count.
	/// </summary>
	static bool Shows(string text) => GuiLog.Controls.Any(c => c.Text == text);

	/// <summary>
	/// Counts labels only and skips the first ten, so row 0 is the eleventh label; the expenses
	/// test reads rows 0 to 9, and any label drawn before the box shifts every row.
	/// </summary>
	static string Expense(int row) => GuiLog.Controls.Where(c => c.Kind == "Label").ElementAt(10 + row).Text;

	// A booking menu's total: its last label in euros.
	static string Shown() => GuiLog.Controls.Last(c => c.Kind == "Label" && c.Text.EndsWith(" €")).Text;

	// --- the jobs ---

	[Fact]
	public void ANewGameOpensTheSetupPhaseWhoseTutorialsCloseByButtonAndEscape()
	{
		// Without closing the tutorials the welcome text is the first screen; OK, then two
		// Escapes, step through Tutorial02 and Tutorial03 to Main.
		Session s = NewGame(closeTutorials: false);
		Assert.Equal(Game.State.Aufbauphase, s.Game.state);
		Assert.Contains("Welcome to the fair!", s.Last);
		s.Do("click OK");
		Assert.Equal(Aufbauphase.State.Tutorial02, s.Game.aufbauphase.state);
		s.Do("key Escape");
		Assert.Equal(Aufbauphase.State.Tutorial03, s.Game.aufbauphase.state);
		s.Do("key Escape");
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
		Assert.Contains("\"5 Days\"", s.Last);
		Assert.Contains("\"08 : 00 h\"", s.Last);
	}

	[Fact]
	public void TheTentMenuShowsTypesDesignsAndPricesAndSellsAnAffordableTent()
	{
		Session s = NewGame();
		s.Do("click button_aufbau_zelt", "click OK");
		Assert.Contains("\"Snack stand\"", s.Last);
		Assert.Contains("\"1,500.00 €\"", s.Last);
		s.Do("click button_right_large", "wait 1");
		Assert.Contains("\"Small festival tent\"", s.Last);
		Assert.Contains("\"5,000.00 €\"", s.Last);
		// The snack stand is the one a new game affords.
		s.Do("click button_left_large", "wait 1", "click 2");
		Assert.Contains("\"Surcharge\"", s.Last);
		Assert.Contains("<button_buy>", s.Last);
		s.Do("click button_buy");
		// zeltBestaetigt is static, so it is read from the Aufbauphase type rather than from the
		// session's instance.
		Assert.Equal(Game.ZeltTyp.Imbiss, s.Game.vars.zeltTyp);
		Assert.True(Aufbauphase.zeltBestaetigt);
		// The pitch choice follows, after its tutorial.
		Assert.Equal(Aufbauphase.State.TutorialStellplatz, s.Game.aufbauphase.state);
	}

	[Fact]
	public void APitchIsChosenTalkedForAndTheTentStandsThere()
	{
		Session s = NewGame();
		s.BuySnackStand();
		// Money is taken after the tent is bought, so the later difference is the pitch's rent
		// alone.
		int vermoegen = s.Game.vars.vermoegen;
		// Away: the window's Close; back: "look around".
		s.Do(Pitch01, "click Close");
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
		s.Do("click button_aufbau_stellplatz", Pitch01, "click Thanks, I'd rather look around a bit more.");
		Assert.Equal(Aufbauphase.State.StellplatzAuswahl, s.Game.aufbauphase.state);
		// The first price: the rent.
		s.Do(Pitch01);
		Assert.Contains("The rent for this festival is 1,600.00 €.", s.Last);
		s.Do("click Fine. I'll take the pitch for 1,600.00 €.");
		Assert.Equal(0, s.Game.vars.stellplatzIndex);
		Assert.Equal(0, s.Game.vars.stellplaetzeZelte[0].besitzer);
		// Money is held in cents: the 1,600.00 € rent is 1600 × 100 = 160000 off vermoegen.
		Assert.Equal(vermoegen - 160000, s.Game.vars.vermoegen);
		Assert.DoesNotContain("zelt_01/markierung", s.Last);
		// The pitch's marker has given way to the player's tent.
		Assert.NotNull(GameObject.Find("game/festplatz/zelt_01"));
		Assert.Null(GameObject.Find("game/festplatz/zelt_01/markierung"));
		// The tent stands a quarter turn from its pitch, also in the frames after.
		s.Do("wait 1");
		Vector3 zelt = GameObject.Find("game/festplatz/zelt_01").transform.forward;
		// Two direction vectors count as equal when their difference is shorter than 0.01, which
		// allows for float rounding.
		Assert.True((zelt - s.Game.vars.stellplaetzeZelte[0].transform.right).magnitude < 0.01f);
		Assert.Contains("button_aufbau_zelt_disabled", s.Last);
	}

	[Fact]
	public void TheOfficialsSecondPriceIsTheRentAndADonation()
	{
		Session s = NewGame();
		s.BuySnackStand();
		int vermoegen = s.Game.vars.vermoegen;
		// Click indices are positions in the last frame's GuiLog.Controls, so "click 7" names
		// whichever control was drawn eighth in that dialog.
		s.Do("pick game/festplatz/zelt_02/markierung", "click 7", "click Go on …", "click Perhaps a generous donation to your folk costume club would help?",
			"click Go on …", "click Go on …", "click Close");
		Assert.Equal(1, s.Game.vars.stellplatzIndex);
		// The second price is the pitch's preis plus a further 200000 cents, that is 2,000.00 €.
		Assert.Equal(vermoegen - s.Game.vars.stellplaetzeZelte[1].preis - 200000, s.Game.vars.vermoegen);
	}

	[Fact]
	public void TheBookingMenusShowTheirCostsInTheExpensesBox()
	{
		Session s = NewGame();
		// Each menu's total just before buying is the box's row.
		s.Do("click button_aufbau_zelt", "click OK", "click 2");
		// Shown takes the last label ending in " €", the menu's total before buying.
		var gezeigt = new List<string> { Shown() };
		s.Do("click button_buy", "click OK", Pitch01, "click 5");
		s.Do("click button_aufbau_toiletten", "click OK", "click button_plus", "click button_plus", "click button_right_large", "wait 1");
		Assert.Contains("\"Toilet trailer\"", s.Last);
		Assert.Contains("\"640.00 €\"", s.Last);
		gezeigt.Add(Shown());
		s.Do("click button_buy");
		foreach (string menu in new[] { "bier", "essen", "bedienung", "security", "kueche", "techniker", "reinigung" })
		{
			s.Do("click button_aufbau_" + menu, "click OK", "click button_plus");
			if (menu == "bedienung")
			{
				s.Do("click 5", "click button_right_large", "wait 1");
				Assert.Contains("\"Smart dirndl\"", s.Last);
				Assert.Contains("\"530.00 €\"", s.Last);
			}
			gezeigt.Add(Shown());
			s.Do("click button_buy");
		}
		// Each shown total is turned back into cents by removing the thousands commas, the decimal
		// point and the euro suffix: "1,500.00 €" becomes 150000, the unit vermoegen uses.
		int summe = gezeigt.Sum(t => int.Parse(t.Replace(",", "").Replace(".", "").Replace(" €", "")));
		gezeigt.Add(StringUtil.FormatCurrency(summe) + " €");
		s.Do("click button_aufbau_ausgaben");
		// Ten rows: tent, toilets and seven menus give nine totals, and the tenth is their
		// formatted sum.
		Assert.Equal(gezeigt, Enumerable.Range(0, 10).Select(Expense));
		Assert.DoesNotContain("0.00 €", gezeigt);
		Assert.Equal(Game.ToiletteTyp.Standard, s.Game.vars.toiletteTyp);
		// The box shows the money left once every booked cost is paid.
		Assert.Contains("\"" + StringUtil.FormatCurrency(s.Game.vars.vermoegen - summe) + " €\"", s.Last);
		s.Do("click button_aufbau_ausgaben2");
		Assert.False(Shows("Total"));
	}

	[Fact]
	public void RivalsOutbidThePlayerInTheEventExchangeOverTime()
	{
		Session s = NewGame();
		s.Do("click button_aufbau_eventboerse", "click OK");
		// The event at position 1 of the exchange's order is the one this test bids on.
		int mayor = s.Game.vars.eventboerseOrder[1];
		// The first bid, like a raise, gives the rivals a fresh delay, even when theirs was running out.
		s.Game.vars.eventboerseGebote[mayor].time = 0f;
		s.Do("click 12");
		Assert.True(s.Game.vars.eventboerseGebote[mayor].time >= s.Game.config.eventboerseGebotZeitMin);
		s.Do("click 12");
		Assert.Equal(1, s.Game.vars.eventboerseGebote[mayor].state);
		Assert.Equal("Highest bid:", GuiLog.Controls[10].Text);
		Assert.Equal("1,000.00 €", GuiLog.Controls[11].Text);
		s.Do("click Close", "wait 30", "click button_aufbau_eventboerse");
		// Counts, among the first six events of the order, those whose bid state is 2.
		int outbid = Enumerable.Range(0, 6).Select(i => s.Game.vars.eventboerseOrder[i]).Count(e => s.Game.vars.eventboerseGebote[e].state == 2);
		Assert.True(outbid > 0);
		Assert.Contains("\"Raise bid\"", s.Last);
	}

	[Fact]
	public void HoursAndDaysPassWhileRivalsTakePitchesAndRidesAppear()
	{
		Session s = NewGame();
		s.Do("wait 40");
		Assert.True(s.Game.vars.zeitStunde > 8);
		s.Do("wait 80");
		Assert.Contains("\"4 Days\"", s.Last);
		Assert.Contains(s.Game.vars.konkurrenten, k => k.stellplatz != -1);
		// A rival's pitch index maps to the marker path with one added and two digits: pitch 0 is
		// "zelt_01"; none of these markers may still be drawn.
		Assert.DoesNotContain(s.Game.vars.konkurrenten, k => k.stellplatz != -1 && s.Last.Contains("zelt_" + (k.stellplatz + 1).ToString("00") + "/markierung"));
		Assert.Contains(s.Game.vars.stellplaetzeRides, r => r.rideSpawned);
		// After the last evening the clock stands at the last hour and no further day is counted.
		s.Game.vars.zeitTag = s.Game.config.aufbauphaseTage - 1;
		s.Do("wait 240");
		Assert.Contains("\"20 : 00 h\"", s.Last);
		Assert.Equal(s.Game.config.aufbauphaseTage, s.Game.vars.zeitTag);
	}

	[Fact]
	public void ThePauseMenuContinuesShowsOptionsAndQuitsAfterConfirmation()
	{
		Session s = NewGame();
		s.Do("key Escape");
		Assert.Equal(Game.State.Pause, s.Game.state);
		s.Do("click Options");
		Assert.Contains("\"Resolution\"", s.Last);
		s.Do("click OK", "click Continue");
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
		s.Do("key Escape", "click Quit Game", "click No");
		Assert.Equal(Game.State.Pause, s.Game.state);
		s.Do("click Quit Game", "click Yes");
		Assert.Equal(Game.State.MainMenu, s.Game.state);
		Assert.Contains("\"New Game\"", s.Last);
		Assert.DoesNotContain("atmo_festplatz", s.Last);
	}

	[Fact]
	public void StartingTheFestivalChargesTheCostsAndPlacesTheWonEvents()
	{
		Session s = NewGame();
		s.BuySnackStand();
		s.Do(Pitch01, "click 5");
		s.BookEverything();
		s.Do("click button_aufbau_eventboerse", "click OK", "click 12", "click Close");
		int mayor = s.Game.vars.eventboerseOrder[1];
		// The last day: the exchange has closed on the bids held.
		s.Game.vars.zeitTag = s.Game.config.aufbauphaseTage;
		s.Do("wait 0.1");
		Assert.Contains("button_aufbau_eventboerse_disabled", s.Last);
		// The expected money is computed before starting: current money minus KostenGesamt and the
		// bid held on the chosen event.
		int erwartet = s.Game.vars.vermoegen - s.Game.aufbauphase.KostenGesamt() - s.Game.vars.eventboerseGebote[mayor].gebot;
		s.Do("click button_start");
		Assert.Contains("Do you want to open the festival?", s.Last);
		s.Do("click No");
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
		s.Do("click button_start", "click Yes");
		Assert.Equal(Aufbauphase.State.MenuEventplaner, s.Game.aufbauphase.state);
		Assert.Equal(erwartet, s.Game.vars.vermoegen);
		// Only the one event with a held bid is handed to the planner.
		Assert.Equal(new[] { mayor }, s.Game.vars.eventplanerEvents);
		s.Do("click OK");
		Assert.Contains("\"Lord mayor\"", s.Last);
		s.Do("click Close");
		Assert.Equal(Game.State.Wiesenphase, s.Game.state);
	}

	[Fact]
	public void ThePlannerPutsTheWonEventsOnFreeDaysByDragAndDrop()
	{
		Session s = new Session().English().Festival(1, 1, "click 12", "click 36");
		// Days 01/02 to 15/16 are controls 1 to 8, the list (mayor, beauty queen) follows.
		s.Do("click OK", "drag 9 3");
		// A drag holds the mouse over PlayerInput.DragFrames frames, pressing over the first
		// control and releasing over the second.
		Assert.Contains("3 Box \"Day 05/06: Lord mayor\"", s.Last);
		s.Do("drag 3 2");
		Assert.Contains("2 Box \"Day 03/04: Lord mayor\"", s.Last);
		Assert.Contains("3 Box \"Day 05/06: \"", s.Last);
		// A taken day refuses the drop: the event goes back into the list.
		s.Do("drag 9 2");
		Assert.Contains("9 Box \"Beauty queen\"", s.Last);
		s.Do("drag 9 1", "drag 2 1");
		Assert.Contains("1 Box \"Day 01/02: Beauty queen\"", s.Last);
		Assert.Contains("9 Box \"Lord mayor\"", s.Last);
		// The first calendar slot holds event 4 and the next two are free, marked -1.
		Assert.Equal(new[] { 4, -1, -1 }, s.Game.vars.eventplanerCalendar.Take(3));
	}

	[Fact]
	public void TheFirstKegWithAGiantTentShowsTheWinningScreen()
	{
		Session s = NewGame();
		// 100000000 cents is 1,000,000.00 €, enough for the largest tent.
		s.Game.vars.vermoegen = 100000000;
		s.Do("click button_aufbau_zelt", "click OK", "click button_left_large", "wait 1", "click 2", "click button_buy", "click OK");
		Assert.Equal(Game.ZeltTyp.Riesig, s.Game.vars.zeltTyp);
		// Marker zelt_25 is pitch index 24, since marker numbers start at 01.
		s.Do("pick game/festplatz/zelt_25/markierung", "click 5");
		Assert.Equal(24, s.Game.vars.stellplatzIndex);
		s.BookEverything();
		s.Do("click button_aufbau_eventboerse", "click OK", "click 6", "click Close");
		s.Game.vars.zeitTag = s.Game.config.aufbauphaseTage;
		s.Do("click button_start", "click Yes");
		Assert.Equal(Aufbauphase.State.WinningScreen, s.Game.aufbauphase.state);
		Assert.True(s.Game.vars.fassanstichErsteigert);
		s.Do("click Close");
		Assert.True(s.Game.vars.winningScreenShown);
		Assert.Equal(Game.State.Wiesenphase, s.Game.state);
	}

	// --- the rules they rest on ---

	[Fact]
	public void ATentBeyondTheMoneyCannotBeBought()
	{
		Session s = NewGame();
		// Two right arrows, each followed by a wait, reach the medium tent's page.
		s.Do("click button_aufbau_zelt", "click OK", "click button_right_large", "wait 1", "click button_right_large", "wait 1", "click 2");
		// The medium tent's total on its design page.
		Assert.Contains("\"12,000.00 €\"", s.Last);
		Assert.Contains("\"button_buy_disabled\"", s.Last);
		Assert.DoesNotContain("<button_buy>", s.Last);
		// Back and Escape leave the tent as it was.
		s.Do("click 2", "key Escape");
		Assert.Equal(Game.ZeltTyp.Imbiss, s.Game.vars.zeltTyp);
		Assert.False(Aufbauphase.zeltBestaetigt);
	}

	[Fact]
	public void APitchOfAnotherSizeOrWithoutATentIsRefused()
	{
		Session s = NewGame();
		// No pitch button before a tent is confirmed.
		Assert.Contains("button_aufbau_stellplatz_disabled", s.Last);
		s.Do(Pitch01);
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
		s.BuySnackStand();
		// zelt_09 is a pitch for a small tent.
		s.Do("pick game/festplatz/zelt_09/markierung");
		Assert.Equal(Aufbauphase.State.StellplatzAuswahl, s.Game.aufbauphase.state);
		s.Do("key Escape");
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
		// -1 means no pitch has been taken.
		Assert.Equal(-1, s.Game.vars.stellplatzIndex);
	}

	[Fact]
	public void TheFestivalIsRefusedWhileSomethingIsMissingOrTooDear()
	{
		Session s = NewGame();
		s.Do("click button_start");
		Assert.Contains("The festival cannot be opened yet.", s.Last);
		s.Do("click OK");
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
		s.BuySnackStand();
		s.Do(Pitch01, "click 5");
		s.BookEverything();
		// Two more steps of beer are more than the money.
		s.Do("click button_aufbau_bier", "click button_plus", "click button_plus", "click button_buy");
		// The extra beer pushes the booked costs above the money, which alone blocks the start
		// here.
		Assert.True(s.Game.vars.vermoegen < s.Game.aufbauphase.KostenGesamt());
		s.Do("click button_start");
		Assert.Contains("The festival cannot be opened yet.", s.Last);
		s.Do("key Escape");
		Assert.Equal(Aufbauphase.State.Main, s.Game.aufbauphase.state);
	}

	[Fact]
	public void WithoutWonEventsTheFestivalStartsWithoutThePlanner()
	{
		Session s = NewGame();
		s.BuySnackStand();
		s.Do(Pitch01, "click 5");
		s.BookEverything();
		int erwartet = s.Game.vars.vermoegen - s.Game.aufbauphase.KostenGesamt();
		s.Do("click button_start", "click Yes");
		Assert.Equal(erwartet, s.Game.vars.vermoegen);
		Assert.Empty(s.Game.vars.eventplanerEvents);
		Assert.Equal(Game.State.Wiesenphase, s.Game.state);
		// Every rival stands on a pitch, every ride has come.
		// Eight rivals of each size for eight pitches each: the one beside the player's pitch goes
		// without.
		Assert.Equal(Game.ZeltTyp.Imbiss, Assert.Single(s.Game.vars.konkurrenten, k => k.stellplatz == -1).zeltTyp);
		// All of the first 32 tent pitches have an owner, the player's included.
		Assert.DoesNotContain(s.Game.vars.stellplaetzeZelte.Take(32), p => p.besitzer == -1);
		Assert.DoesNotContain(s.Game.vars.stellplaetzeRides, r => !r.rideSpawned);
	}

	[Fact]
	public void TheDirndlPagesTotalKeepsTheLandlordsWageDiscount()
	{
		Session s = new Session().English();
		// A game started by hand with landlord wirt_03, whose wage discount the dirndl total must
		// keep.
		s.Do("click New Game", "type Anna", "click OK", "click wirt_03", "click Start", "click OK", "click OK", "click OK");
		s.Do("click button_aufbau_bedienung", "click OK", "click button_plus");
		// The amount is the control drawn right after the "Total" label, so this relies on that
		// order.
		string gradeTotal = GuiLog.Controls[GuiLog.Controls.FindIndex(c => c.Text == "Total") + 1].Text;
		s.Do("click 5");
		Assert.Contains("\"Simple dirndl\"", s.Last);
		Assert.Equal(gradeTotal, GuiLog.Controls[GuiLog.Controls.FindIndex(c => c.Text == "Total") + 1].Text);
	}
}
