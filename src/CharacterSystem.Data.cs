using UnityEngine;

/// <summary>
/// The data part of CharacterSystem: seats, tables, start spots and animations of the tent
/// layouts whose waypoints CharacterCreatePathIndoor holds (same local space of
/// obj_zelt_innenansichten), the ride factors, and the end of a day.
/// </summary>
public partial class CharacterSystem : MonoBehaviour
{
	// stellplatzIndex (0-7 Imbiss, 8-15 Klein, 16-23 Mittel, 24-31 Gross) -> tent group on the
	// ground, whose waypoints are 48+group*3 .. +2 (CharacterCreatePathOutdoor)
	private int[] spielerzelt_translate = {0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31};

	// x,z,rot per seat (4 seats per table: -x side +z, -x side -z, +x side +z, +x side -z);
	// the guest walks to waypoint 40+seat and is then put onto the seat
	private float[] sitzordnung_imbiss = {
		-7,-17.2f,90,-7,-18.8f,90,-5,-17.2f,270,-5,-18.8f,270,-1,-17.2f,90,-1,-18.8f,90,1,-17.2f,270,1,-18.8f,270,-7,-10.2f,90,-7,-11.8f,90,-5,-10.2f,270,-5,-11.8f,270,
		-1,-10.2f,90,-1,-11.8f,90,1,-10.2f,270,1,-11.8f,270
	};

	private static float[] sitzordnung_zelt_gross = {
		-7,-17.2f,90,-7,-18.8f,90,-5,-17.2f,270,-5,-18.8f,270,-1,-17.2f,90,-1,-18.8f,90,1,-17.2f,270,1,-18.8f,270,5,-17.2f,90,5,-18.8f,90,7,-17.2f,270,7,-18.8f,270,
		11,-17.2f,90,11,-18.8f,90,13,-17.2f,270,13,-18.8f,270,-7,-10.2f,90,-7,-11.8f,90,-5,-10.2f,270,-5,-11.8f,270,-1,-10.2f,90,-1,-11.8f,90,1,-10.2f,270,1,-11.8f,270,
		5,-10.2f,90,5,-11.8f,90,7,-10.2f,270,7,-11.8f,270,11,-10.2f,90,11,-11.8f,90,13,-10.2f,270,13,-11.8f,270,-7,-3.2f,90,-7,-4.8f,90,-5,-3.2f,270,-5,-4.8f,270,
		-1,-3.2f,90,-1,-4.8f,90,1,-3.2f,270,1,-4.8f,270,5,-3.2f,90,5,-4.8f,90,7,-3.2f,270,7,-4.8f,270,11,-3.2f,90,11,-4.8f,90,13,-3.2f,270,13,-4.8f,270,
		-7,3.8f,90,-7,2.2f,90,-5,3.8f,270,-5,2.2f,270,-1,3.8f,90,-1,2.2f,90,1,3.8f,270,1,2.2f,270,5,3.8f,90,5,2.2f,90,7,3.8f,270,7,2.2f,270,
		11,3.8f,90,11,2.2f,90,13,3.8f,270,13,2.2f,270
	};

	// x,z of the table centres (dirt spot; table t has seats 4t..4t+3)
	private float[] dreckfleck_imbiss_pos = {-6,-18,0,-18,-6,-11,0,-11};

	private static float[] dreckfleck_zelt_gross_pos = {-6,-18,0,-18,6,-18,12,-18,-6,-11,0,-11,6,-11,12,-11,-6,-4,0,-4,6,-4,12,-4,-6,3,0,3,6,3,12,3};

	// The Klein and Mittel tents hold the first two and three rows of the Gross tent's tables (the
	// scripts read only their own seats and tables).
	private static float[] sitzordnung_zelt_klein = sitzordnung_zelt_gross;
	private static float[] sitzordnung_zelt_mittel = sitzordnung_zelt_gross;
	private static float[] dreckfleck_zelt_klein_pos = dreckfleck_zelt_gross_pos;
	private static float[] dreckfleck_zelt_mittel_pos = dreckfleck_zelt_gross_pos;

	// seat -> table end, the waiter's waypoint is 8 + this
	private int[] sitz_to_table_pos = {0,1,0,1,2,3,2,3,4,5,4,5,6,7,6,7,8,9,8,9,10,11,10,11,12,13,12,13,14,15,14,15,16,17,16,17,18,19,18,19,20,21,20,21,22,23,22,23,24,25,24,25,26,27,26,27,28,29,28,29,30,31,30,31};

	// x,y,z,rot per staff member of a kind (start spot n at n*4)
	private float[] ausgangspositionen_bedienungen = {-11,0,-20,0,-11,0,-18.6f,0,-11,0,-17.2f,0,-11,0,-15.8f,0,-11,0,-14.4f,0,-11,0,-13,0,-11,0,-11.6f,0,-11,0,-10.2f,0,-11,0,-8.8f,0,-11,0,-7.4f,0};
	private float[] ausgangspositionen_thekenpersonal = {-18,0,-14.5f,0,-18,0,-13.5f,0,-18,0,-12.5f,0,-18,0,-11.5f,0,-18,0,-10.5f,0,-18,0,-9.5f,0,-18,0,-8.5f,0,-18,0,-7.5f,0,-18,0,-6.5f,0,-18,0,-5.5f,0};
	private float[] ausgangspositionen_techniker = {-21,0,-19,0,-21,0,-17.8f,0,-21,0,-16.6f,0,-21,0,-15.4f,0,-21,0,-14.2f,0,-21,0,-13,0,-21,0,-11.8f,0,-21,0,-10.6f,0,-21,0,-9.4f,0,-21,0,-8.2f,0};
	private float[] ausgangspositionen_putzfrauen = {-14.5f,0,-19,0,-14.5f,0,-17.7f,0,-14.5f,0,-16.4f,0,-14.5f,0,-15.1f,0,-14.5f,0,-13.8f,0,-14.5f,0,-12.5f,0,-14.5f,0,-11.2f,0,-14.5f,0,-9.9f,0,-14.5f,0,-8.6f,0,-14.5f,0,-7.3f,0};
	private float[] ausgangspositionen_security_imbiss = {7.5f,0,-20,180,7.5f,0,-18.7f,180,7.5f,0,-17.4f,180,7.5f,0,-16.1f,180,7.5f,0,-14.8f,180,7.5f,0,-13.5f,180,7.5f,0,-12.2f,180,7.5f,0,-10.9f,180,7.5f,0,-9.6f,180,7.5f,0,-8.3f,180};
	private float[] ausgangspositionen_security_zelte = {19.5f,0,-20,180,19.5f,0,-18.5f,180,19.5f,0,-17,180,19.5f,0,-15.5f,180,19.5f,0,-14,180,19.5f,0,-12.5f,180,19.5f,0,-11,180,19.5f,0,-9.5f,180,19.5f,0,-8,180,19.5f,0,-6.5f,180};
	private float[] ausgangspositionen_kuenstler_imbiss = {18,0,-28.5f,180};
	private float[] ausgangspositionen_kuenstler_zelte = {-1.5f,0,-33,270};

	// Animation clips by index (the index is what the scripts pass to *_start_animation) and
	// their lengths in seconds, after which the character counts as done with them.
	private string[] besucher_anim_name = {"laufen","zuschauen","klatschen","jubeln","pfeifen","randalieren","kotzen","hinsetzen","ungeduldig","sitzen","trinken","essen","sitzen"};
	private float[] besucher_anim_times = {1f,4f,3f,3f,3f,2f,3f,1.5f,2f,3f,4f,5f,3f};
	private string[] personal_bedienung_anim_name = {"laufen","laufen_bier","laufen_huhn","stehen_01","stehen_02","stehen_03","stehen_04","bier_servieren","huhn_servieren","stehen_bier","stehen_huhn"};
	private float[] personal_bedienung_anim_times = {1f,1f,1f,3f,3f,4f,4f,1.5f,1.5f,2f,2f};
	private string[] personal_theke_anim_name = {"laufen","laufen","laufen","stehen_01","stehen_02","stehen_03","stehen_04","bier_zapfen","huhn_grillen"};
	private float[] personal_theke_anim_times = {1f,1f,1f,3f,3f,4f,4f,2f,2.5f};
	private string[] personal_security_anim_name = {"laufen","stehen_01","stehen_01","stehen_02","stehen_03","schlagen"};
	private float[] personal_security_anim_times = {1f,3f,3f,4f,4f,1f};
	private string[] personal_techniker_anim_name = {"laufen_puempel","laufen_schraubenschluessel","stehen_01","stehen_02","stehen_03","stehen_04","reparieren"};
	private float[] personal_techniker_anim_times = {1f,1f,3f,3f,4f,4f,2.5f};
	private string[] personal_putzfrau_anim_name = {"laufen","laufen_wischmopp","stehen_01","stehen_02","stehen_03","stehen_04","wischen","tisch_putzen"};
	private float[] personal_putzfrau_anim_times = {1f,1f,3f,3f,4f,4f,2f,2f};
	private string[] personal_kuenstler_anim_name = {"laufen","tanzen_01","tanzen_02","tanzen_03","tanzen_04","tanzen_05"};
	private float[] personal_kuenstler_anim_times = {1f,4f,4f,5f,5f,6f};

	// Nausea and thirst one ride adds, by the ride constants (BREAKDANCE/RIESENRAD 0, BOOSTER 1 ..
	// TOPSCAN 14); the big ride pitch by WASSERBAHN 1, ACHTERBAHN 2, LOOPINGBAHN 3.
	private float[] Ride_Uebelkeitsfaktor = {15,35,30,30,25,35,20,5,5,15,20,20,25,30,40};
	private float[] Ride_Durstfaktor = {15,20,15,15,15,20,15,10,15,15,15,15,15,15,20};
	private float[] Big_Ride_Uebelkeitsfaktor = {20,10,30,40};
	private float[] Big_Ride_Durstfaktor = {20,25,25,30};

	/// <summary>
	/// Ends the day before OnInit builds the next one: destroys the guests, staff, markers, icons
	/// and dirt spots the day made and hides the puddles, so nothing is left over in the scene.
	/// </summary>
	public void OnDayEnds()
	{
		for(int i = 0; i < number_besucher; i++)
		{
			if(besucher_object[i] != null) Destroy(besucher_object[i]);
			besucher_object[i] = null;
		}
		for(int i = 0; i < MAX_GESAMTPERSONAL; i++)
		{
			if(personal_object[i] != null) Destroy(personal_object[i]);
			personal_object[i] = null;
			if(character_markierung_object[i] != null) Destroy(character_markierung_object[i]);
			character_markierung_object[i] = null;
			character_markierung_status[i] = 0;
		}
		for(int i = 0; i < MAX_ICONS; i++)
		{
			if(icon_object[i] != null) Destroy(icon_object[i]);
			icon_object[i] = null;
			icon_status[i] = false;
		}
		for(int i = 0; i < 16; i++)
		{
			if(dreckfleck_object[i] != null) Destroy(dreckfleck_object[i]);
			dreckfleck_object[i] = null;
		}
		for(int i = 0; i < MAX_KOTZFUETZEN; i++)
		{
			kotzfuetzen_status[i] = false;
			kotzfuetzen_object[i].transform.localPosition = new Vector3(0f, -10000f, 0f);
			kotzfuetzen_object[i].transform.localScale = new Vector3(0f, 0f, 0f);
		}
		character_selected_by_player = -1;
		besucher_im_spielerzelt = 0;
		num_primaerziel_spielerzelt = 0;
		num_primaerziel_big_ride = 0;
	}
}
