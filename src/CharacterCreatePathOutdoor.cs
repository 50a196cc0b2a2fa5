// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public static class CharacterCreatePathOutdoor
{
    public static float[] WaypointTable;         // x,z pairs
    public static int[] character_pathtrees;     // 512 entries per visitor
    public static void InitPathSystem(int numberBesucher) { }
    public static int GetNewPath(int chr, float xpos, float zpos, int zielort) => default;
}
