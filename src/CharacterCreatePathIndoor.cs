// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public static class CharacterCreatePathIndoor
{
    public static float[] ZeltImbissWaypointTable;   // x,z pairs
    public static float[] ZeltKleinWaypointTable;
    public static float[] ZeltMittelWaypointTable;
    public static float[] ZeltGrossWaypointTable;
    public static int[] character_pathtrees;         // 512 entries per visitor
    public static int[] personal_pathtrees;          // 512 entries per staff member
    public static int waypoint_first_seat;
    public static int waypoint_biertheke;
    public static int waypoint_huhntheke;
    public static int waypoint_wc;
    public static void InitPathSystem(int numberBesucher, int maxGesamtpersonal, int spielerzelttyp) { }
    public static int GetNewPath(int chr, bool personal, int type, float xpos, float zpos, int zielort) => default;
}
