/*
 * Tests for saving, overwriting, deleting and loading games, driven through Session's console
 * commands and checked against the files in each session's data folder. ToSaveScreen plays a new
 * game to the end of its first day through EndDay, reaching the save screen. On the way it records
 * the ground's text line in the static field boden, which the load test later compares against.
 * Loading always starts a new Session on the same DataPath, so the .sav files are all that carries
 * a game from one session to the next. Shown checks only the enabled controls of the last screen.
 */
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class SaveGameTests
{
	// A new game through the setup phase with the cheapest booking, one festival day (its clock
	// set to the last minute: a precondition, not the job) and the day's reports: the save screen.
	static Session ToSaveScreen(string dataPath = null, bool letzterTag = false)
	{
		Session s = new Session(dataPath).English().Festival();
		s.Do("click OK", "click Close");
		// Day one starts at ten; EndDay moves the clock afterwards, so this reading only holds
		// before that call.
		Assert.Contains("\"10 : 00 h\"", s.Last);
		// Captured on the first ground screen, before the day ends; later ToSaveScreen calls
		// overwrite it.
		boden = Boden(s);
		return EndDay(s, letzterTag);
	}

	// The tent and ride names standing on the ground, as the day started in ToSaveScreen.
	static string boden;

	static string Boden(Session s)
	{
		// First throws, failing the test, when no line starts with "texts:"; with several, the
		// first one wins.
		return s.Last.Split('\n').First(x => x.StartsWith("texts:"));
	}

	static Session EndDay(Session s, bool letzterTag = false)
	{
		GameVars v = s.Game.vars;
		if (letzterTag)
		{
			// zeitTag counts from 0, so this makes the ending day the season's last.
			v.zeitTag = s.Game.config.wiesenphaseTage - 1;
			// A fixed sum that the next-season load test reads back exactly.
			v.vermoegen = 10000000;
		}
		// One "wait" step is two game minutes (wait 20 moves 10:00 to 10:40), so from :59 it
		// crosses into the closing hour and the daily report opens.
		v.zeitStunde = s.Game.config.wiesenphaseStundeMax - 1;
		v.zeitMinute = 59;
		s.Do("wait 1");
		Assert.Contains("\"Daily Report\"", s.Last);
		// The first Close leaves the daily report, the second the landlords' ranking.
		s.Do("click Close", "click Close");
		Assert.Contains("\"Save Game\"", s.Last);
		return s;
	}

	static bool Shown(string text)
	{
		// A disabled control counts as not shown, which is how the refused empty name is detected.
		return GuiLog.Controls.Exists(c => c.Text == text && c.Enabled);
	}

	static Session SaveAs(Session s, string name)
	{
		// For an existing name, OK brings up the overwrite question instead of saving.
		s.Do("click Save", "type " + name, "click OK");
		return s;
	}

	[Fact]
	public void SavingUnderANewNameAddsTheFileToBothLists()
	{
		Session s = ToSaveScreen();
		s.Do("click Save");
		// An empty name is refused: OK is disabled and Return does nothing.
		Assert.False(Shown("OK"));
		s.Do("key Return");
		Assert.Contains("\"Please enter a name for the saved game:\"", s.Last);
		s.Do("type Tag1", "key Return");
		Assert.Contains("\"Music Exchange\"", s.Last);
		// The typed name plus ".sav" is the file name in the data folder.
		Assert.True(File.Exists(Path.Combine(s.DataPath, "Tag1.sav")));

		s.Do("click Close");
		// Ending day two reaches a fresh save screen, whose list must now hold Tag1.
		EndDay(s);
		Assert.True(Shown("Tag1"));
		Session menu = new Session(s.DataPath).English();
		menu.Do("click Load Game");
		Assert.True(Shown("Tag1"));
	}

	[Fact]
	public void SavingUnderAnExistingNameAsksBeforeOverwriting()
	{
		// The folder is made first, so an old save exists before the game starts.
		string data = Directory.CreateTempSubdirectory("festzelt-test-").FullName;
		string path = Path.Combine(data, "Tag1.sav");
		File.WriteAllText(path, "alt");
		Session s = ToSaveScreen(data);

		// Selected, then no: back to the list, the file unchanged.
		s.Do("click Tag1", "click Save");
		Assert.Contains("\"Do you really want to overwrite this saved game?\"", s.Last);
		s.Do("click No");
		Assert.Contains("\"Save Game\"", s.Last);
		Assert.Equal("alt", File.ReadAllText(path));

		// Typed, then yes: the file is the game now, and the festival goes on.
		s.Do("click – New saved game –");
		SaveAs(s, "Tag1");
		Assert.Contains("\"Do you really want to overwrite this saved game?\"", s.Last);
		s.Do("click Yes");
		Assert.Contains("\"Music Exchange\"", s.Last);
		Session l = new Session(data).English();
		l.Do("click Load Game", "click Tag1", "click Load");
		// "Anna" comes from the game, so the "alt" text has been replaced by a real save.
		Assert.Equal("Anna", l.Game.vars.spielerName);
	}

	[Fact]
	public void DeletingAsksFirstOnTheSaveScreenAndOnTheLoadScreen()
	{
		string data = Directory.CreateTempSubdirectory("festzelt-test-").FullName;
		File.WriteAllText(Path.Combine(data, "Weg.sav"), "x");
		File.WriteAllText(Path.Combine(data, "Auch weg.sav"), "x");
		Session s = ToSaveScreen(data);
		s.Do("click Weg", "click Delete", "click No");
		Assert.True(File.Exists(Path.Combine(data, "Weg.sav")));
		s.Do("click Delete");
		Assert.Contains("\"Do you really want to delete the selected saved game?\"", s.Last);
		s.Do("click Yes");
		Assert.False(File.Exists(Path.Combine(data, "Weg.sav")));
		Assert.False(Shown("Weg"));

		Session menu = new Session(data).English();
		menu.Do("click Load Game", "click Auch weg", "click Delete", "click No");
		Assert.True(File.Exists(Path.Combine(data, "Auch weg.sav")));
		menu.Do("click Delete", "click Yes");
		Assert.False(File.Exists(Path.Combine(data, "Auch weg.sav")));
		Assert.False(Shown("Auch weg"));
	}

	[Fact]
	public void ALoadedFestivalDayGoesOnWithTheSavedStateAndPlaysOn()
	{
		Session s = ToSaveScreen();
		string gespielt = boden;
		GameVars v = s.Game.vars;
		// Read before saving, to compare with the loaded state.
		int tag = v.zeitTag, geld = v.vermoegen, bier = v.bierVorrat, hendl = v.hendlVorrat, bedienung = v.anzahlBedienung;
		Game.ZeltTyp zelt = v.zeltTyp;
		SaveAs(s, "Tag1");

		Session l = new Session(s.DataPath).English();
		l.Do("click Load Game", "click Tag1", "click Load");
		Assert.Contains("\"Music Exchange\"", l.Last);
		v = l.Game.vars;
		Assert.Equal(("Anna", tag, geld, bier, hendl, bedienung, zelt), (v.spielerName, v.zeitTag, v.vermoegen, v.bierVorrat, v.hendlVorrat, v.anzahlBedienung, v.zeltTyp));
		// One day has ended, so the saved day is 1.
		Assert.Equal(1, tag);
		Assert.Contains("\"" + StringUtil.FormatCurrency(geld) + " €\"", l.Last);

		// The ground stands again with the saved tents, the guests walk, the clock runs.
		l.Do("click Close");
		Assert.Contains("game/festplatz/text_zelt_01 \"Anna\"", l.Last);
		Assert.Equal(gespielt, Boden(l));
		l.Do("wait 20");
		Assert.Contains("\"10 : 40 h\"", l.Last);
		Assert.Contains("game/character_system/", l.Last);
		l.Do("click button_ansicht_zelt", "click OK");
		Assert.Contains("zelt_innenansichten/zelt_imbiss_standard/", l.Last);
		EndDay(l);
	}

	[Fact]
	public void ASaveAfterTheLastDayLoadsIntoTheNextSeason()
	{
		Session s = ToSaveScreen(letzterTag: true);
		// Ending the last day leaves no festival to continue, so the save holds a season's end.
		Assert.False(s.Game.vars.continueWiesenphase);
		SaveAs(s, "Saison");

		Session l = new Session(s.DataPath).English();
		l.Do("click Load Game", "click Saison", "click Load");
		// The new season's setup phase, with the money and last tent of the save.
		Assert.Contains("\"A new season begins!", l.Last);
		Assert.Equal(10000000, l.Game.vars.vermoegen);
		Assert.Equal(Game.ZeltTyp.Imbiss, l.Game.vars.zeltTypLast);
	}

	[Fact]
	public void ADamagedOrForeignFileShowsTheErrorAndStaysInTheMenu()
	{
		Session s = ToSaveScreen();
		SaveAs(s, "Gut");
		byte[] gut = File.ReadAllBytes(Path.Combine(s.DataPath, "Gut.sav"));
		byte[] kaputt = (byte[])gut.Clone();
		// One bit flipped while the old trailing checksum stays in place.
		kaputt[20] ^= 1;
		File.WriteAllBytes(Path.Combine(s.DataPath, "Kaputt.sav"), kaputt);
		// "V1.0f" becomes "V1.1f", under a correct checksum.
		string fremd = Path.Combine(s.DataPath, "Fremd.sav");
		// The last four bytes are the appended checksum; dropping them lets CalcAndAppendChecksum
		// write one that matches the changed bytes.
		byte[] version = gut.Take(gut.Length - 4).ToArray();
		version[4] ^= 1;
		File.WriteAllBytes(fremd, version);
		Assert.True(Crc32.CalcAndAppendChecksum(fremd));

		Session l = new Session(s.DataPath).English();
		l.Do("click Load Game");
		foreach (string name in new[] { "Kaputt", "Fremd" })
		{
			l.Do("click " + name, "click Load");
			Assert.Contains("\"The saved game could not be loaded.\\nThe file is damaged or belongs to a different version.\"", l.Last);
			l.Do("click OK");
			Assert.Contains("\"Load Game\"", l.Last);
			// No name means nothing from the failed file reached the game.
			Assert.Null(l.Game.vars.spielerName);
		}
		// The good one still loads.
		l.Do("click Gut", "click Load");
		Assert.Equal("Anna", l.Game.vars.spielerName);
	}

}
