using System;
using System.IO;

/// <summary>
/// CRC-32 (the common one: polynomial 0xEDB88320, start and final xor 0xFFFFFFFF) over a whole
/// file, kept as four little-endian bytes at its end. GameVars.Save appends it after writing,
/// GameVars.Load verifies it before reading; the reader never gets to the last four bytes.
/// </summary>
public class Crc32
{
	private static uint[] tabelle;

	/// <summary>
	/// Appends the checksum of the file's present content. False if the file cannot be read or
	/// written.
	/// </summary>
	public static bool CalcAndAppendChecksum(string path)
	{
		try
		{
			byte[] daten = File.ReadAllBytes(path);
			uint crc = Berechne(daten, daten.Length);
			using (FileStream fs = new FileStream(path, FileMode.Append))
			{
				fs.Write(BitConverter.GetBytes(crc), 0, 4);
			}
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// True only if the last four bytes are the checksum of everything before them. A missing,
	/// short or changed file gives false.
	/// </summary>
	public static bool VerifyChecksum(string path)
	{
		try
		{
			byte[] daten = File.ReadAllBytes(path);
			if (daten.Length < 4)
			{
				return false;
			}
			int laenge = daten.Length - 4;
			uint gespeichert = BitConverter.ToUInt32(daten, laenge);
			return Berechne(daten, laenge) == gespeichert;
		}
		catch (Exception)
		{
			return false;
		}
	}

	private static uint Berechne(byte[] daten, int laenge)
	{
		if (tabelle == null)
		{
			tabelle = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = ((c & 1) != 0) ? (0xEDB88320u ^ (c >> 1)) : (c >> 1);
				}
				tabelle[n] = c;
			}
		}

		uint crc = 0xFFFFFFFFu;
		for (int i = 0; i < laenge; i++)
		{
			crc = tabelle[(crc ^ daten[i]) & 0xFF] ^ (crc >> 8);
		}
		return crc ^ 0xFFFFFFFFu;
	}
}
