// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public static class Crc32
{
    public static bool CalcAndAppendChecksum(string path) => default;
    public static bool VerifyChecksum(string path) => default;
}
