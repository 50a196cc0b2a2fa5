// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public static class StringUtil
{
    public static string FormatCurrency(int amount) => default;
    public static string FormatAmount(int amount) => default;
}
