using System.Globalization;

/// <summary>
/// Number formats for the texts. Callers add the unit themselves (ID_EURO, ID_LITER, ...).
/// German groups thousands with "." and writes "," before the cents; English the other way round.
/// </summary>
public class StringUtil
{
	/// <summary>
	/// Money is kept in cents: 150000 gives "1.500,00" in German and "1,500.00" in English.
	/// </summary>
	public static string FormatCurrency(int amount)
	{
		return (amount / 100m).ToString("#,0.00", Zahlenformat());
	}

	/// <summary>
	/// Counts with thousands grouped: 12500 gives "12.500" in German and "12,500" in English.
	/// </summary>
	public static string FormatAmount(int amount)
	{
		return amount.ToString("#,0", Zahlenformat());
	}

	private static NumberFormatInfo Zahlenformat()
	{
		NumberFormatInfo format = new NumberFormatInfo();
		if (Settings.Instance.Language == Settings.LanguageID.DE)
		{
			format.NumberGroupSeparator = ".";
			format.NumberDecimalSeparator = ",";
		}
		else
		{
			format.NumberGroupSeparator = ",";
			format.NumberDecimalSeparator = ".";
		}
		return format;
	}
}
