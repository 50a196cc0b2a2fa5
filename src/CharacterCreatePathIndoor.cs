using UnityEngine;

/// <summary>
/// Paths of the guests and staff inside the player's tent, one waypoint graph per tent layout
/// (Imbiss, Klein, Mittel, Gross), searched like the ground (CharacterCreatePathOutdoor.SuchePfad).
/// Coordinates are local to CharacterSystem.obj_zelt_innenansichten. Every layout numbers its
/// waypoints alike: 0 chicken counter, 1 beer counter (where the waiters pick up), 2 WC door,
/// 3 and 4 entrances, 5 grill, 6 tap, 7 power box and sound system (where the technician
/// repairs), 8+2t and 9+2t the ends of table t on its +z and -z side, 40+s seat s (table s/4),
/// from 104 on the aisles. Slots a smaller tent has no table or seat for hold 99,99 and stay
/// outside the graph.
/// </summary>
public static class CharacterCreatePathIndoor
{
	public static float[] ZeltImbissWaypointTable = {
		-12.5f,-8.5f,-12.5f,-12.8f,-19,-21,6.5f,-18,6.5f,-11,-18.5f,-7.6f,-18.5f,-12,-1.5f,-29,
		-6,-15,-6,-21,0,-15,0,-21,-6,-8,-6,-14,0,-8,0,-14,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		-8.5f,-17.2f,-8.5f,-18.8f,-3.5f,-17.2f,-3.5f,-18.8f,-2.5f,-17.2f,-2.5f,-18.8f,2.5f,-17.2f,2.5f,-18.8f,-8.5f,-10.2f,-8.5f,-11.8f,-3.5f,-10.2f,-3.5f,-11.8f,-2.5f,-10.2f,-2.5f,-11.8f,2.5f,-10.2f,2.5f,-11.8f,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		-9,-21.5f,-9,-14.5f,-9,-7.5f,-3,-21.5f,-3,-14.5f,-3,-7.5f,3,-21.5f,3,-14.5f,3,-7.5f,-12.5f,-21.5f,6.5f,-21.5f,-12.5f,-18,-12.5f,-14.5f,6.5f,-14.5f,-12.5f,-11,-12.5f,-7.5f,
		6.5f,-7.5f,-15.8f,-21.5f,-18.5f,-18.3f,-18.5f,-15.2f,-18.5f,-9.8f,-2.5f,-24.8f,-2,-27
	};

	public static float[] ZeltKleinWaypointTable = {
		-12.5f,-8.5f,-12.5f,-12.8f,-19,-21,18.5f,-18,18.5f,-11,-18.5f,-7.6f,-18.5f,-12,5.5f,-26,
		-6,-15,-6,-21,0,-15,0,-21,6,-15,6,-21,12,-15,12,-21,-6,-8,-6,-14,0,-8,0,-14,6,-8,6,-14,12,-8,12,-14,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		-8.5f,-17.2f,-8.5f,-18.8f,-3.5f,-17.2f,-3.5f,-18.8f,-2.5f,-17.2f,-2.5f,-18.8f,2.5f,-17.2f,2.5f,-18.8f,3.5f,-17.2f,3.5f,-18.8f,8.5f,-17.2f,8.5f,-18.8f,9.5f,-17.2f,9.5f,-18.8f,14.5f,-17.2f,14.5f,-18.8f,
		-8.5f,-10.2f,-8.5f,-11.8f,-3.5f,-10.2f,-3.5f,-11.8f,-2.5f,-10.2f,-2.5f,-11.8f,2.5f,-10.2f,2.5f,-11.8f,3.5f,-10.2f,3.5f,-11.8f,8.5f,-10.2f,8.5f,-11.8f,9.5f,-10.2f,9.5f,-11.8f,14.5f,-10.2f,14.5f,-11.8f,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		-9,-21.5f,-9,-14.5f,-9,-7.5f,-3,-21.5f,-3,-14.5f,-3,-7.5f,3,-21.5f,3,-14.5f,3,-7.5f,9,-21.5f,9,-14.5f,9,-7.5f,15,-21.5f,15,-14.5f,15,-7.5f,-12.5f,-21.5f,
		18.5f,-21.5f,-12.5f,-18,-12.5f,-14.5f,18.5f,-14.5f,-12.5f,-11,-12.5f,-7.5f,18.5f,-7.5f,-15.8f,-21.5f,-18.5f,-18.3f,-18.5f,-15.2f,-18.5f,-9.8f,4.5f,-24
	};

	public static float[] ZeltMittelWaypointTable = {
		-12.5f,-8.5f,-12.5f,-12.8f,-19,-21,18.5f,-14.5f,18.5f,-7.5f,-18.5f,-7.6f,-18.5f,-12,5.5f,-26,
		-6,-15,-6,-21,0,-15,0,-21,6,-15,6,-21,12,-15,12,-21,-6,-8,-6,-14,0,-8,0,-14,6,-8,6,-14,12,-8,12,-14,
		-6,-1,-6,-7,0,-1,0,-7,6,-1,6,-7,12,-1,12,-7,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		-8.5f,-17.2f,-8.5f,-18.8f,-3.5f,-17.2f,-3.5f,-18.8f,-2.5f,-17.2f,-2.5f,-18.8f,2.5f,-17.2f,2.5f,-18.8f,3.5f,-17.2f,3.5f,-18.8f,8.5f,-17.2f,8.5f,-18.8f,9.5f,-17.2f,9.5f,-18.8f,14.5f,-17.2f,14.5f,-18.8f,
		-8.5f,-10.2f,-8.5f,-11.8f,-3.5f,-10.2f,-3.5f,-11.8f,-2.5f,-10.2f,-2.5f,-11.8f,2.5f,-10.2f,2.5f,-11.8f,3.5f,-10.2f,3.5f,-11.8f,8.5f,-10.2f,8.5f,-11.8f,9.5f,-10.2f,9.5f,-11.8f,14.5f,-10.2f,14.5f,-11.8f,
		-8.5f,-3.2f,-8.5f,-4.8f,-3.5f,-3.2f,-3.5f,-4.8f,-2.5f,-3.2f,-2.5f,-4.8f,2.5f,-3.2f,2.5f,-4.8f,3.5f,-3.2f,3.5f,-4.8f,8.5f,-3.2f,8.5f,-4.8f,9.5f,-3.2f,9.5f,-4.8f,14.5f,-3.2f,14.5f,-4.8f,
		99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,99,
		-9,-21.5f,-9,-14.5f,-9,-7.5f,-9,-0.5f,-3,-21.5f,-3,-14.5f,-3,-7.5f,-3,-0.5f,3,-21.5f,3,-14.5f,3,-7.5f,3,-0.5f,9,-21.5f,9,-14.5f,9,-7.5f,9,-0.5f,
		15,-21.5f,15,-14.5f,15,-7.5f,15,-0.5f,-12.5f,-21.5f,18.5f,-21.5f,-12.5f,-18,18.5f,-18,-12.5f,-14.5f,-12.5f,-11,18.5f,-11,-12.5f,-7.5f,-12.5f,-4,18.5f,-4,-12.5f,-0.5f,18.5f,-0.5f,
		-15.8f,-21.5f,-18.5f,-18.3f,-18.5f,-15.2f,-18.5f,-9.8f,4.5f,-24
	};

	public static float[] ZeltGrossWaypointTable = {
		-12.5f,-8.5f,-12.5f,-12.8f,-19,-21,18.5f,-11,18.5f,-4,-18.5f,-7.6f,-18.5f,-12,5.5f,-26,
		-6,-15,-6,-21,0,-15,0,-21,6,-15,6,-21,12,-15,12,-21,-6,-8,-6,-14,0,-8,0,-14,6,-8,6,-14,12,-8,12,-14,
		-6,-1,-6,-7,0,-1,0,-7,6,-1,6,-7,12,-1,12,-7,-6,6,-6,0,0,6,0,0,6,6,6,0,12,6,12,0,
		-8.5f,-17.2f,-8.5f,-18.8f,-3.5f,-17.2f,-3.5f,-18.8f,-2.5f,-17.2f,-2.5f,-18.8f,2.5f,-17.2f,2.5f,-18.8f,3.5f,-17.2f,3.5f,-18.8f,8.5f,-17.2f,8.5f,-18.8f,9.5f,-17.2f,9.5f,-18.8f,14.5f,-17.2f,14.5f,-18.8f,
		-8.5f,-10.2f,-8.5f,-11.8f,-3.5f,-10.2f,-3.5f,-11.8f,-2.5f,-10.2f,-2.5f,-11.8f,2.5f,-10.2f,2.5f,-11.8f,3.5f,-10.2f,3.5f,-11.8f,8.5f,-10.2f,8.5f,-11.8f,9.5f,-10.2f,9.5f,-11.8f,14.5f,-10.2f,14.5f,-11.8f,
		-8.5f,-3.2f,-8.5f,-4.8f,-3.5f,-3.2f,-3.5f,-4.8f,-2.5f,-3.2f,-2.5f,-4.8f,2.5f,-3.2f,2.5f,-4.8f,3.5f,-3.2f,3.5f,-4.8f,8.5f,-3.2f,8.5f,-4.8f,9.5f,-3.2f,9.5f,-4.8f,14.5f,-3.2f,14.5f,-4.8f,
		-8.5f,3.8f,-8.5f,2.2f,-3.5f,3.8f,-3.5f,2.2f,-2.5f,3.8f,-2.5f,2.2f,2.5f,3.8f,2.5f,2.2f,3.5f,3.8f,3.5f,2.2f,8.5f,3.8f,8.5f,2.2f,9.5f,3.8f,9.5f,2.2f,14.5f,3.8f,14.5f,2.2f,
		-9,-21.5f,-9,-14.5f,-9,-7.5f,-9,-0.5f,-9,6.5f,-3,-21.5f,-3,-14.5f,-3,-7.5f,-3,-0.5f,-3,6.5f,3,-21.5f,3,-14.5f,3,-7.5f,3,-0.5f,3,6.5f,9,-21.5f,
		9,-14.5f,9,-7.5f,9,-0.5f,9,6.5f,15,-21.5f,15,-14.5f,15,-7.5f,15,-0.5f,15,6.5f,-12.5f,-21.5f,18.5f,-21.5f,-12.5f,-18,18.5f,-18,-12.5f,-14.5f,18.5f,-14.5f,-12.5f,-11,
		-12.5f,-7.5f,18.5f,-7.5f,-12.5f,-4,-12.5f,-0.5f,18.5f,-0.5f,-12.5f,3,18.5f,3,-12.5f,6.5f,18.5f,6.5f,-15.8f,-21.5f,-18.5f,-18.3f,-18.5f,-15.2f,-18.5f,-9.8f,4.5f,-24
	};

	public static int[] character_pathtrees;		// 512 eintraege je besucher
	public static int[] personal_pathtrees;			// 512 eintraege je personal

	public static int waypoint_first_seat = 40;
	public static int waypoint_biertheke = 1;
	public static int waypoint_huhntheke = 0;
	public static int waypoint_wc = 2;

	private const float NACHBAR_RADIUS = 3.55f;
	private static float[] tabelle;
	private static int[][] nachbarn;

	public static void InitPathSystem(int numberBesucher, int maxGesamtpersonal, int spielerzelttyp)
	{
		character_pathtrees = new int[512*numberBesucher];
		personal_pathtrees = new int[512*maxGesamtpersonal];
		switch(spielerzelttyp)
		{
			case 0: tabelle = ZeltImbissWaypointTable; break;
			case 1: tabelle = ZeltKleinWaypointTable; break;
			case 2: tabelle = ZeltMittelWaypointTable; break;
			default: tabelle = ZeltGrossWaypointTable; break;
		}
		nachbarn = CharacterCreatePathOutdoor.ErzeugeNachbarn(tabelle, NACHBAR_RADIUS);
	}

	/// <summary>
	/// Writes the path to zielort into the guest's (personal false) or staff member's block and
	/// returns its start index, -1 if there is none. type is the staff member's grade (0 schlecht,
	/// 1 mittel, 2 gut, 3 artist): the worse the grade, the more roundabout the way. Guests pass 0.
	/// </summary>
	public static int GetNewPath(int chr, bool personal, int type, float xpos, float zpos, int zielort)
	{
		if(personal == false)
		{
			return CharacterCreatePathOutdoor.SuchePfad(tabelle, nachbarn, character_pathtrees, chr, xpos, zpos, zielort, 0.3f);
		}
		float umweg = 0f;
		if(type == 0) umweg = 0.6f;
		else if(type == 1) umweg = 0.3f;
		return CharacterCreatePathOutdoor.SuchePfad(tabelle, nachbarn, personal_pathtrees, chr, xpos, zpos, zielort, umweg);
	}
}
