using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class BueroTests
{
	const string Platz = "\"button_ansicht_platz_disabled\"";
	const string Zelt = "\"button_ansicht_zelt_disabled\"";
	const string Buero = "\"button_ansicht_buero_disabled\"";

	/// <summary>A new game, the cheapest setup (snack stand, first pitch, one of each), the festival opened, the office.</summary>
	static Session Office()
	{
		Session s = new Session().English();
		s.Do("click New Game", "type Anna", "click OK", "click Start", "click OK", "click OK", "click OK");
		s.Do("click button_aufbau_zelt", "click OK", "wait 1", "click 2", "wait 1", "click button_buy", "wait 1");
		// The pitch tutorial's OK starts the choice; the official's first answer takes the pitch.
		s.Do("click OK", "pick game/festplatz/zelt_01/markierung", "wait 1", "click 5", "wait 1");
		foreach (string menu in new[] { "toiletten", "bier", "essen", "bedienung", "security", "kueche", "techniker", "reinigung" })
		{
			s.Do("click button_aufbau_" + menu, "wait 1", "click OK", "click button_plus");
			if (menu == "bedienung")
			{
				s.Do("click 5", "wait 1");
			}
			s.Do("click button_buy", "wait 1");
		}
		s.Do("click button_start", "wait 1", "click Yes", "wait 1", "click OK", "click Close", "wait 1");
		// In the tent, the kitchen worker (the first staff member) is sent to the tap once; from then on the bar works by itself.
		s.Do("click button_ansicht_zelt", "wait 1", "click OK", "pick game/zelt_innenansichten/bedienung_billig(Clone)/collider", "wait 1", "click OK");
		s.Do("pick game/zelt_innenansichten/zapfanlage", "click button_ansicht_buero", "wait 1", "click OK");
		Assert.Contains(Buero, s.Last);
		return s;
	}

	/// <summary>Opens an office screen and closes its tutorial.</summary>
	static string Open(Session s, string button)
	{
		s.Do("click " + button, "wait 1", "click OK");
		return s.Last;
	}

	static int Nth(string kind, string text, int nth = 0)
	{
		return GuiLog.Controls.Where(c => c.Kind == kind && (c.Text == text || c.Style == text)).ElementAt(nth).Index;
	}

	static float Money(Session s) => s.Game.vars.vermoegen;

	[Fact]
	public void TheOfficeOpensEachScreenAndItsViewButtonsLeadToGroundTentAndOffice()
	{
		Session s = Office();
		string[] screens = { "Tent Settings", "Laboratory", "Staff", "Marketing", "Purchasing", "Back Entrance" };
		foreach (string screen in screens)
		{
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
}
