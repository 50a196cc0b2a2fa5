/*
 * Tests of the main menu, driven through Session: language flags, the options dialog and its saved
 * values, video mode and quality, credits, quit and the new-game dialog. Whether options are saved
 * is checked with a new Session on the same DataPath. The Session constructor drops the Settings
 * singleton, so that session reads the saved file again.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void TheFlagsChooseTheLanguageOfTheMainMenu()
	{
		Session s = new Session();
		// The first screen shows only the language flags.
		Assert.Contains("<button_flag_de>", s.Last);
		Assert.Contains("Neues Spiel", s.Do("click button_flag_de"));

		Session e = new Session();
		string screen = e.Do("click button_flag_en");
		Assert.Contains("\"New Game\"", screen);
		Assert.Contains("\"Quit Game\"", screen);
	}

	[Fact]
	public void OptionsAreKeptBySavingAndPutBackByCancelEscapeAndReset()
	{
		Session s = new Session().English();
		s.Do("click Options");
		// Slider 1 is the music volume. The log line for audio reports the new value right away.
		s.Do("slide " + s.Index("HorizontalSlider", 1) + " 0.2");
		Assert.Matches(@"audio: [^\n]*volume 0\.2", s.Last);
		s.Do("click OK");
		Assert.Contains("\"New Game\"", s.Last);

		// A restart of the Player reads the saved options.
		Session again = new Session(s.DataPath).English();
		again.Do("click Options");
		// The restarted session shows the 0.2 saved by OK.
		Assert.Equal(0.2f, GuiLog.Controls[again.Index("HorizontalSlider", 1)].Value, 3);

		// Cancel and Escape put back what was there when the dialog opened.
		again.Do("slide " + again.Index("HorizontalSlider", 0) + " 0.1", "click Cancel", "click Options");
		Assert.Equal(Settings.Instance.SfxVolume, GuiLog.Controls[again.Index("HorizontalSlider", 0)].Value, 3);
		Assert.NotEqual(0.1f, Settings.Instance.SfxVolume, 3);
		// Slider 2 is the ambient volume; Escape discards the change and leaves the dialog.
		again.Do("slide " + again.Index("HorizontalSlider", 2) + " 0.05", "key Escape");
		Assert.NotEqual(0.05f, Settings.Instance.AmbientVolume, 3);
		Assert.Contains("\"New Game\"", again.Last);

		// Reset gives the defaults and saves them.
		again.Do("click Options", "click Reset");
		Settings defaults = Settings.Instance;
		// The default differs from the saved 0.2, so the check after the restart shows that
		// Reset's values were written.
		Assert.NotEqual(0.2f, defaults.MusicVolume, 3);
		float musicDefault = defaults.MusicVolume;
		again.Do("click OK");
		Session third = new Session(s.DataPath).English();
		Assert.Equal(musicDefault, Settings.Instance.MusicVolume, 3);
	}

	[Fact]
	public void VideoModeAndQualityStepAndAreAppliedOnOk()
	{
		Session s = new Session().English();
		s.Do("click Options");
		int quality = Settings.Instance.Quality;
		Resolution mode = Settings.Instance.VideoMode;
		// The first button after "Resolution" and the second after "Graphics quality" each step a
		// value. Settings changes at once, before OK.
		s.Do("click " + ButtonAfter("Resolution", 0), "click " + ButtonAfter("Graphics quality", 1));
		Assert.NotEqual(mode.width, Settings.Instance.VideoMode.width);
		Assert.NotEqual(quality, Settings.Instance.Quality);
		// OK keeps both; Game.Update applies the quality together with the mode.
		s.Do("click OK");
		Assert.NotEqual(quality, Settings.Instance.Quality);
		// After OK the screen width matches the chosen mode.
		Assert.Equal(Settings.Instance.VideoMode.width, Screen.width);
	}

	// The index of the nth button after the label with that text.
	static int ButtonAfter(string label, int nth)
	{
		int start = GuiLog.Controls.FindIndex(c => c.Kind == "Label" && c.Text == label);
		// Skip starts at the label itself, which the button filter drops, so nth 0 is the first
		// button after it.
		return GuiLog.Controls.Skip(start).Where(c => c.Kind == "Button").ElementAt(nth).Index;
	}

	[Fact]
	public void CreditsCloseByButtonAndByEscape()
	{
		Session s = new Session().English();
		Assert.Contains("\"Programming\"", s.Do("click Credits"));
		Assert.Contains("\"New Game\"", s.Do("click Close"));
		s.Do("click Credits", "key Escape");
		Assert.DoesNotContain("\"Programming\"", s.Last);
		Assert.Contains("\"New Game\"", s.Last);
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Session s = new Session().English();
		// The last line of output is "quit" and the Player reports that it has finished.
		Assert.EndsWith("quit\n", s.Do("click Quit Game"));
		Assert.True(s.Player.Finished);
	}

	[Fact]
	public void ANewGameTakesANameAndALandlord()
	{
		Session s = new Session().English();
		s.Do("click New Game");
		// Without a name, OK is refused.
		Assert.Equal(-1, GuiLog.Controls.FindIndex(c => c.Kind == "Button" && c.Text == "OK" && c.Enabled));
		s.Do("click Cancel");
		Assert.Contains("\"New Game\"", s.Last);
		s.Do("click New Game", "type Anna", "key Escape");
		Assert.Contains("\"New Game\"", s.Last);

		s.Do("click New Game", "type Anna", "click OK");
		Assert.Equal("Anna", s.Game.vars.spielerName);
		// The name is stored on OK. Escape leaves before Start; the second game replaces the name
		// with Berta.
		s.Do("key Escape", "click New Game", "type Berta", "click OK");
		s.Do("click wirt_03", "click Start");
		Assert.Equal("Berta", s.Game.vars.spielerName);
		// Choosing wirt_03 stores 2 as the landlord.
		Assert.Equal(2, s.Game.vars.spielerWirt);
	}
}
