/*
 * Tests of the office screens during the festival, driven through Session's console commands
 * (click, pick, slide, type, key, wait). Each test builds its own game with Office(), which plays
 * the setup phase with the cheapest choices, opens the festival and ends on the office view.
 * Helpers then open office screens, find controls by their position in GuiLog.Controls, let the
 * tent run for a while or move on a day. Assertions read both the drawn screen text in s.Last and
 * the game's variables and config. GuiLog.Controls describes only the latest screen, so every
 * lookup must follow the command that drew that screen.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class BueroTests
{
	/// <summary>
	/// The quoted style names of the three view buttons in their disabled state. Finding one in the
	/// screen output shows which view is open, since the open view's button is drawn disabled.
	/// </summary>
	const string Platz = "\"button_ansicht_platz_disabled\"";
	const string Zelt = "\"button_ansicht_zelt_disabled\"";
	const string Buero = "\"button_ansicht_buero_disabled\"";

	/// <summary>A new game, the cheapest setup (snack stand, first pitch, one of each), the festival opened, the office.</summary>
	static Session Office()
	{
		Session s = new Session().English();
		// Name Anna, the first landlord, then the three OKs that close the setup tutorials, as in
		// Session.NewGame.
		s.Do("click New Game", "type Anna", "click OK", "click Start", "click OK", "click OK", "click OK");
		s.Do("click button_aufbau_zelt", "click OK", "wait 1", "click 2", "wait 1", "click button_buy", "wait 1");
		// The pitch tutorial's OK starts the choice; the official's first answer takes the pitch.
		s.Do("click OK", "pick game/festplatz/zelt_01/markierung", "wait 1", "click 5", "wait 1");
		// One of each booking at the lowest count. The waitresses' menu needs an extra "click 5"
		// (its dirndl page, as in Session.BookEverything) before buy.
		foreach (string menu in new[] { "toiletten", "bier", "essen", "bedienung", "security", "kueche", "techniker", "reinigung" })
		{
			s.Do("click button_aufbau_" + menu, "wait 1", "click OK", "click button_plus");
			if (menu == "bedienung")
			{
				s.Do("click 5", "wait 1");
			}
			s.Do("click button_buy", "wait 1");
		}
		// Starting the festival asks for confirmation; the dialogs that follow are closed until
		// the festival view is reached.
		s.Do("click button_start", "wait 1", "click Yes", "wait 1", "click OK", "click Close", "wait 1");
		// In the tent, the kitchen worker (the first staff member) is sent to the tap once; from then on the bar works by itself.
		s.Do("click button_ansicht_zelt", "wait 1", "click OK", "pick game/zelt_innenansichten/bedienung_billig(Clone)/collider", "wait 1", "click OK");
		s.Do("pick game/zelt_innenansichten/zapfanlage", "click button_ansicht_buero", "wait 1", "click OK");
		// Every test relies on this: Office() hands back a session whose office view is open.
		Assert.Contains(Buero, s.Last);
		return s;
	}

	/// <summary>Opens an office screen and closes its tutorial when it shows.</summary>
	static string Open(Session s, string button)
	{
		s.Do("click " + button, "wait 1");
		// The match is on the text "OK", not on the style button_ok, so a screen's own OK button
		// is not clicked here. The result is the screen after the tutorial closes.
		if (GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == "OK" && c.Enabled))
		{
			s.Do("click OK");
		}
		return s.Last;
	}

	/// <summary>
	/// Matches by style, so it finds image buttons such as button_buy. A refused button is drawn as
	/// a Texture instead (see button_buy_disabled below), so this returns false for it.
	/// </summary>
	static bool Enabled(string style) => GuiLog.Controls.Any(c => c.Kind == "Button" && c.Style == style && c.Enabled);

	/// <summary>
	/// Counts how often part occurs: "a x b x" split on "x" gives three pieces, so the count is 2.
	/// Text without part gives 0.
	/// </summary>
	static int Count(string text, string part) => text.Split(part).Length - 1;

	/// <summary>Lets the festival run in the tent for that many seconds, then returns to the office.</summary>
	static void Run(Session s, int seconds)
	{
		// Waits that many seconds with the tent view open, then switches back so an office screen
		// can be opened next.
		s.Do("click button_ansicht_zelt", "wait " + seconds, "click button_ansicht_buero", "wait 1");
	}

	/// <summary>From the office through the rest of the day (report, ranking, saving skipped, no band) to the next day's office.</summary>
	static void NextDay(Session s)
	{
		int tag = s.Game.vars.zeitTag;
		// The closes go through the day's report, the ranking, the save prompt (Cancel) and the
		// band choice, in that order.
		s.Do("click button_ansicht_zelt", "wait 380", "click Close", "wait 1", "click Close", "wait 1", "click Cancel", "wait 1", "click Close", "wait 1");
		s.Do("click button_ansicht_buero", "wait 1");
		// Fails unless exactly one day passed.
		Assert.Equal(tag + 1, s.Game.vars.zeitTag);
	}

	/// <summary>The control that many places after the label with that text (a row's plus or minus).</summary>
	static GuiControl After(string label, int offset)
	{
		// In the staff and marketing rows, offset 2 is the minus button, 3 the "+n staff" count
		// label and 4 the plus button, which becomes a Texture once no more can be added. The
		// returned control's Index is what "click" takes.
		int start = GuiLog.Controls.FindIndex(c => c.Kind == "Label" && c.Text == label);
		return GuiLog.Controls[start + offset];
	}

	/// <summary>The back entrance's talk: OK opens the door, each answer is clicked when offered, "Go on" between, Close at the end.</summary>
	static void Talk(Session s, params string[] answers)
	{
		// Open also closes the screen's tutorial on its first showing.
		Open(s, "Back Entrance");
		s.Do("click button_ok");
		foreach (string answer in answers)
		{
			// Session.Do fails on "no enabled button", so an answer that never appears ends the
			// test instead of looping forever.
			while (!GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == answer))
			{
				s.Do("click Go on …");
			}
			s.Do("click " + answer);
		}
		// Plays the remaining lines after the last answer.
		while (GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == "Go on …"))
		{
			s.Do("click Go on …");
		}
		// A talk that ends on the player's answer closes by itself, one that ends on his line waits for Close.
		if (GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == "Close"))
		{
			s.Do("click Close");
		}
		s.Do("wait 1");
	}

	/// <summary>
	/// Matches text or style, so both labelled buttons and image buttons such as button_plus are
	/// found. nth counts from 0 in screen order; button_plus 0 is the beer row and 1 the chicken
	/// row on the purchase screen.
	/// </summary>
	static int Nth(string kind, string text, int nth = 0)
	{
		return GuiLog.Controls.Where(c => c.Kind == kind && (c.Text == text || c.Style == text)).ElementAt(nth).Index;
	}

	[Fact]
	public void TheOfficeOpensEachScreenAndItsViewButtonsLeadToGroundTentAndOffice()
	{
		Session s = Office();
		string[] screens = { "Tent Settings", "Laboratory", "Staff", "Marketing", "Purchasing", "Back Entrance" };
		foreach (string screen in screens)
		{
			// Each screen is checked from inside: the ground and tent buttons leave it, the office
			// button returns to the plain office, and Escape closes it.
			Assert.Contains("Box \"" + screen + "\"", Open(s, screen));
			Assert.Contains(Platz, s.Do("click button_ansicht_platz", "wait 1"));
			s.Do("click button_ansicht_buero", "wait 1", "click " + screen, "wait 1");
			Assert.Contains("Box \"" + screen + "\"", s.Last);
			Assert.Contains(Zelt, s.Do("click button_ansicht_zelt", "wait 1"));
			s.Do("click button_ansicht_buero", "wait 1", "click " + screen, "wait 1");
			Assert.Contains(Buero, s.Do("click button_ansicht_buero", "wait 1"));
			s.Do("click " + screen, "wait 1", "key Escape", "wait 1");
			Assert.Contains(Buero, s.Last);
		}
	}

	// ------------------------------------------------------------------ settings

	[Fact]
	public void SettingsAreKeptByOkDroppedByBackAndResetToTheDefaults()
	{
		Session s = Office();
		GameVars v = s.Game.vars;
		Open(s, "Tent Settings");
		// Sliders are addressed by control index; the five values go to fill level, beer price,
		// chicken price, temperature and volume. Prices are in cents, so 1200 shows as "12.00 €".
		s.Do("slide 4 80", "slide 7 1200", "slide 10 1500", "slide 13 25", "slide 16 100");
		Assert.Contains("\"12.00 €\"", s.Last);
		s.Do("click button_ok", "wait 1");
		Assert.Equal(new[] { 80, 1200, 1500, 25, 100 }, new[] { v.bierFuellstand, v.bierVerkaufspreis, v.hendlVerkaufspreis, v.zeltTemperatur, v.zeltLautstaerke });

		Open(s, "Tent Settings");
		// Back and Escape both discard the 600, so the 1200 saved by OK stays.
		s.Do("slide 7 600", "click button_back", "wait 1");
		Assert.Equal(1200, v.bierVerkaufspreis);
		Open(s, "Tent Settings");
		s.Do("slide 7 600", "key Escape", "wait 1");
		Assert.Equal(1200, v.bierVerkaufspreis);

		Open(s, "Tent Settings");
		// Reset sets the fill level to 100 and the rest to the config defaults. They are only
		// stored by OK.
		s.Do("click Reset", "click button_ok", "wait 1");
		GameConfig c = s.Game.config;
		Assert.Equal(new[] { 100, c.DefaultVerkaufspreisBier(), c.DefaultVerkaufspreisHendl(), c.DefaultZeltTemperatur(), c.DefaultZeltLautstaerke() },
			new[] { v.bierFuellstand, v.bierVerkaufspreis, v.hendlVerkaufspreis, v.zeltTemperatur, v.zeltLautstaerke });
	}

	[Fact]
	public void SettingsStayWithinTheirLimitsAndSnapToTheirSteps()
	{
		Session s = Office();
		GameVars v = s.Game.vars;
		GameConfig c = s.Game.config;
		Open(s, "Tent Settings");
		// Values far outside each range are clamped to the config's minimum or maximum.
		s.Do("slide 4 0", "slide 7 99999", "slide 10 -5", "slide 13 99", "slide 16 0", "click button_ok", "wait 1");
		Assert.Equal(new[] { c.bierFuellstandMin, c.bierVerkaufspreisMax, c.hendlVerkaufspreisMin, c.zeltTemperaturMax, c.zeltLautstaerkeMin },
			new[] { v.bierFuellstand, v.bierVerkaufspreis, v.hendlVerkaufspreis, v.zeltTemperatur, v.zeltLautstaerke });
		Open(s, "Tent Settings");
		s.Do("slide 4 83", "slide 7 1234", "click button_ok", "wait 1");
		// 83 becomes 85 and 1234 becomes 1230, so slider values are rounded to each setting's
		// step.
		Assert.Equal(85, v.bierFuellstand);
		Assert.Equal(1230, v.bierVerkaufspreis);
	}

	[Fact]
	public void TheGuestsBuyLessBeerWhenItIsDearAndTheSteinsAreShort()
	{
		// Each setting gets a fresh session with the default seed, so the two runs differ only in
		// price and fill level.
		int Verkauft(int preis, int fuellstand)
		{
			Session s = Office();
			Open(s, "Tent Settings");
			s.Do("slide 4 " + fuellstand, "slide 7 " + preis, "click button_ok", "wait 1");
			Run(s, 150);
			return s.Game.vars.statsBier;
		}
		int billig = Verkauft(500, 100);
		int teuer = Verkauft(1500, 70);
		Assert.True(teuer < billig, teuer + " sold dear, " + billig + " sold cheap");
	}

	// ------------------------------------------------------------------ staff

	[Fact]
	public void StaffAreChosenWithinTheMaximumBoughtWithTheirWagesAndAppearInTheTent()
	{
		Session s = Office();
		GameVars v = s.Game.vars;
		// Counts waitress objects in the tent before hiring, to compare after the purchase.
		int vorher = Count(s.Do("click button_ansicht_zelt", "wait 1"), "bedienung_billig(Clone)");
		s.Do("click button_ansicht_buero", "wait 1");
		Open(s, "Staff");
		// One waitress is hired; three more reach the maximum of four, then plus is gone.
		for (int i = 0; i < 3; i++)
		{
			s.Do("click " + After("Waitresses", 4).Index);
		}
		Assert.Equal("+3 staff", After("Waitresses", 3).Text);
		Assert.Equal("Texture", After("Waitresses", 4).Kind);
		// Two minus clicks take the three extra hires back down to one.
		s.Do("click " + After("Waitresses", 2).Index, "click " + After("Waitresses", 2).Index);
		Assert.Equal("+1 staff", After("Waitresses", 3).Text);
		int geld = v.vermoegen;
		s.Do("click button_buy", "wait 1");
		Assert.Equal(2, v.anzahlBedienung);
		// The hire is paid in advance: one waitress's first-grade wage times the number of
		// festival days.
		Assert.Equal(geld - s.Game.config.wiesenphaseGehaltBedienung[0] * s.Game.config.wiesenphaseTage, v.vermoegen);
		Assert.Equal(vorher + 1, Count(s.Do("click button_ansicht_zelt", "wait 1"), "bedienung_billig(Clone)"));
	}

	[Fact]
	public void EachKindOfStaffStopsAtItsMaximumAndAHireBeyondTheMoneyIsRefused()
	{
		Session s = Office();
		GameConfig c = s.Game.config;
		Open(s, "Staff");
		string[] rows = { "Waitresses", "Security", "Kitchen & Bar", "Technicians", "Cleaning" };
		int[] max = { c.maxMitarbeiterBedienung, c.maxMitarbeiterSecurity, c.maxMitarbeiterKueche, c.maxMitarbeiterTechniker, c.maxMitarbeiterReinigung };
		for (int r = 0; r < rows.Length; r++)
		{
			// Presses plus until it turns into a Texture. The limit of 10 keeps the loop finite.
			for (int i = 0; i < 10 && After(rows[r], 4).Kind == "Button"; i++)
			{
				s.Do("click " + After(rows[r], 4).Index);
			}
			// Office() already hired one of each, so the count stops at the maximum minus one.
			Assert.Equal("+" + (max[r] - 1) + " staff", After(rows[r], 3).Text);
		}
		// All of them cost more than the money left: buy is refused and nothing changes.
		Assert.False(Enabled("button_buy"));
		Assert.Contains(GuiLog.Controls, x => x.Kind == "Texture" && x.Text == "button_buy_disabled");
		s.Do("click button_back", "wait 1");
		Assert.Equal(1, s.Game.vars.anzahlBedienung);
		// 310000 cents (3,100.00 €) is the money left after Office(), unchanged because nothing
		// was bought.
		Assert.Equal(310000, s.Game.vars.vermoegen);
	}

	// ------------------------------------------------------------------ purchasing

	[Fact]
	public void BeerAndChickenAreBoughtInStepsAndPaid()
	{
		Session s = Office();
		GameVars v = s.Game.vars;
		Open(s, "Purchasing");
		// Two beer steps and one chicken step: 500 l for 950.00 € (250 l per step at 1.90 €) and
		// 100 pieces for 380.00 €.
		s.Do("click " + Nth("Button", "button_plus", 0), "click " + Nth("Button", "button_plus", 0), "click " + Nth("Button", "button_plus", 1));
		Assert.Contains("\"+500 l\"", s.Last);
		Assert.Contains("\"950.00 €\"", s.Last);
		Assert.Contains("\"+100 pcs.\"", s.Last);
		Assert.Contains("\"380.00 €\"", s.Last);
		int bier = v.bierVorrat, hendl = v.hendlVorrat, geld = v.vermoegen;
		s.Do("click button_buy", "wait 1");
		Assert.Equal(bier + 500, v.bierVorrat);
		Assert.Equal(hendl + 100, v.hendlVorrat);
		// Money is held in cents: 950.00 € is 95000 and 380.00 € is 38000.
		Assert.Equal(geld - 95000 - 38000, v.vermoegen);
	}

	[Fact]
	public void PurchasesStopAtTheCapsAndWhatCannotBePaidIsRefused()
	{
		Session s = Office();
		GameConfig c = s.Game.config;
		Open(s, "Purchasing");
		// 25 steps each is more than enough to reach both caps.
		for (int i = 0; i < 25; i++)
		{
			s.Do("click " + Nth("Button", "button_plus", 0), "click " + Nth("Button", "button_plus", 1));
		}
		Assert.Contains("\"+" + StringUtil.FormatAmount(c.maxBierZukauf) + " l\"", s.Last);
		Assert.Contains("\"+" + StringUtil.FormatAmount(c.maxHendlZukauf) + " pcs.\"", s.Last);
		Assert.False(Enabled("button_buy"));
		// Back down to what the money covers, buy is offered again.
		for (int i = 0; i < 24; i++)
		{
			s.Do("click " + Nth("Button", "button_minus", 0), "click " + Nth("Button", "button_minus", 1));
		}
		Assert.True(Enabled("button_buy"));
		s.Do("click button_back", "wait 1");
		Assert.Equal(310000, s.Game.vars.vermoegen);
	}

	// ------------------------------------------------------------------ laboratory

	[Fact]
	public void AChangedMixChangesTheBeerQualityTheGuestsGet()
	{
		Session s = Office();
		Open(s, "Laboratory");
		// One of the five shares moves from pure beer to water.
		s.Do("click " + After("Pure beer", 1).Index, "click " + After("Water", 3).Index);
		// Four of five shares are pure beer, so the quality is 4/5 = 80 %.
		Assert.Contains("\"Beer quality: 80 %\"", s.Last);
		s.Do("click button_ok", "wait 1");
		// The mix array starts with pure beer and ends with water.
		Assert.Equal(new[] { 4, 0, 0, 0, 1 }, s.Game.vars.bierMix);
		s.Do("click button_ansicht_zelt", "wait 1");
		// Once the tent is shown, the guests' system uses the mix quality as a fraction, 0.8.
		Assert.Equal(0.8f, s.Game.wiesenphase.characterSystem.bier_qualitaet, 3);
	}

	[Fact]
	public void TheMixIsOnlyTakenWhenEveryShareIsGivenOutAndBackDropsIt()
	{
		Session s = Office();
		Open(s, "Laboratory");
		s.Do("click " + After("Pure beer", 1).Index);
		// One share out of five is unassigned, so 20 % remains and OK stays disabled until it is
		// placed.
		Assert.Contains("\"Still to share out: 20 %\"", s.Last);
		Assert.False(Enabled("button_ok"));
		s.Do("click " + After("Stale beer", 3).Index);
		Assert.True(Enabled("button_ok"));
		s.Do("click button_back", "wait 1");
		Assert.Equal(new[] { 5, 0, 0, 0, 0 }, s.Game.vars.bierMix);
	}

	// ------------------------------------------------------------------ marketing

	[Fact]
	public void AdvertisingCostsMoneyAndSendsMoreGuestsToTheTentThatDay()
	{
		// A session without advertising gives the baseline number of guests, with the same seed as
		// the second session.
		Session ohne = Office();
		Run(ohne, 60);
		int gaesteOhne = ohne.Game.wiesenphase.characterSystem.num_primaerziel_spielerzelt;

		Session s = Office();
		GameVars v = s.Game.vars;
		Open(s, "Marketing");
		s.Do("click " + After("Flyers", 4).Index, "click " + After("Radio ad", 4).Index, "click " + After("TV ad", 4).Index);
		// Flyers, radio and TV together cost 2,300.00 €, which is 230000 cents.
		Assert.Contains("\"2,300.00 €\"", s.Last);
		s.Do("click button_buy", "wait 1");
		Assert.Equal(310000 - 230000, v.vermoegen);
		Assert.True(v.werbungFlyer && v.werbungRadio && v.werbungTV && !v.werbungPlakat);
		Run(s, 60);
		Assert.True(s.Game.wiesenphase.characterSystem.num_primaerziel_spielerzelt > gaesteOhne);
		// Booked advertising cannot be booked twice the same day.
		Open(s, "Marketing");
		// The booked TV ad's plus button is now a Texture.
		Assert.Equal("Texture", After("TV ad", 4).Kind);
	}

	[Fact]
	public void PostersStayForTheSeasonTheRestForTheDayAndABookingBeyondTheMoneyIsRefused()
	{
		Session s = Office();
		GameVars v = s.Game.vars;
		Open(s, "Marketing");
		s.Do("click " + After("TV ad", 4).Index, "click " + After("Posters", 4).Index);
		// TV and posters together cost more than the money left.
		Assert.False(Enabled("button_buy"));
		// TV is taken back with its minus button and flyers are added. Posters and flyers together
		// cost 270000 cents.
		s.Do("click " + After("TV ad", 2).Index, "click " + After("Flyers", 4).Index);
		s.Do("click button_buy", "wait 1");
		Assert.Equal(310000 - 250000 - 20000, v.vermoegen);
		NextDay(s);
		// Posters last the whole season; flyers are gone the next day.
		Assert.True(v.werbungPlakat);
		Assert.False(v.werbungFlyer);
		Open(s, "Marketing");
		Assert.Equal("Texture", After("Posters", 4).Kind);
		Assert.Equal("Button", After("Flyers", 4).Kind);
	}

	// ------------------------------------------------------------------ back entrance

	[Fact]
	public void TheBeerDealsDiscountShowsInThePurchaseScreenThatDay()
	{
		Session s = Office();
		// This answer path ends in a 10 % beer discount for the day.
		Talk(s, "What is it?", "My beer is too expensive. Can you do anything about that?", "Tell me more.", "Just a few kegs for now.");
		Assert.Equal(10, s.Game.vars.schattenmannBierRabatt);
		Assert.Contains("Discount on your beer purchases today: 10 %", s.Last);
		s.Do("click button_ansicht_buero", "wait 1");
		Open(s, "Purchasing");
		s.Do("click " + Nth("Button", "button_plus", 0));
		// 250 l at 1.90 € are 475.00 €, less 10 %.
		Assert.Contains("\"427.50 €\"", s.Last);
		s.Do("click button_buy", "wait 1");
		Assert.Equal(310000 - 42750, s.Game.vars.vermoegen);
		NextDay(s);
		// The discount lasts only that day; the next day's price is the full 475.00 €.
		Assert.Equal(0, s.Game.vars.schattenmannBierRabatt);
		Open(s, "Purchasing");
		s.Do("click " + Nth("Button", "button_plus", 0));
		Assert.Contains("\"475.00 €\"", s.Last);
	}

	/// <summary>
	/// Each answer path ends in its own discount. None of them sets sabotage or costs money.
	/// </summary>
	[Theory]
	[InlineData(20, "What is it?", "My beer is too expensive. Can you do anything about that?", "Tell me more.", "A whole load.")]
	[InlineData(30, "What is it?", "My beer is too expensive. Can you do anything about that?", "Tell me more.", "Everything that fits on the lorry!")]
	[InlineData(5, "What is it?", "My beer is too expensive. Can you do anything about that?", "I only pay once the beer is in my cellar.", "In your line of business? Certainly not.")]
	public void EachEndingOfTheTalkSetsItsDeal(int rabatt, params string[] antworten)
	{
		Session s = Office();
		int geld = s.Game.vars.vermoegen;
		Talk(s, antworten);
		Assert.Equal(rabatt, s.Game.vars.schattenmannBierRabatt);
		Assert.False(s.Game.vars.schattenmannSabotage);
		Assert.Equal(geld, s.Game.vars.vermoegen);
		Assert.Contains("Discount on your beer purchases today: ", s.Last);
	}

	[Fact]
	public void WithTheSabotageDealMoreGuestsHeadForThePlayersTentThatDay()
	{
		// Two runs with the same seed that differ only in the final answer: declining, then
		// accepting.
		int[] gaeste = new int[2];
		string[] ende = { "I need to sleep on it first.", "Deal. Get to work." };
		for (int i = 0; i < 2; i++)
		{
			Session s = Office();
			Talk(s, "What is it?", "My rivals are doing too well.", "Go on.", "And what's in it for me?", "And if it gets out?", ende[i]);
			// "sabot" is a substring of the acceptance message.
			Assert.Contains(i == 1 ? "sabot" : "No deal today.", s.Last);
			int vorher = s.Game.characterSystem.num_primaerziel_spielerzelt;
			Run(s, 300);
			gaeste[i] = s.Game.characterSystem.num_primaerziel_spielerzelt - vorher;
		}
		// The deal must bring more than 1.2 times as many guests: with 50 without the deal, more
		// than 60 are needed.
		Assert.True(gaeste[1] > gaeste[0] * 1.2f, gaeste[1] + " with the deal, " + gaeste[0] + " without");
	}

	[Fact]
	public void ATalkBrokenOffByEscapeOrCloseLeavesTheDayWithoutADeal()
	{
		Session s = Office();
		Open(s, "Back Entrance");
		// Escape is pressed in the middle of the beer talk, before any deal is offered.
		s.Do("click button_ok", "click What is it?", "click Go on …", "click My beer is too expensive. Can you do anything about that?", "click Tell me more.", "key Escape", "wait 1");
		Assert.Contains("No deal today.", s.Last);
		// The second attempt breaks off with Close after the first exchange.
		s.Do("click button_ok", "click What is it?", "click Go on …", "click Close", "wait 1");
		Assert.Contains("No deal today.", s.Last);
		Assert.Equal(0, s.Game.vars.schattenmannBierRabatt);
		Assert.False(s.Game.vars.schattenmannSabotage);
	}
}
