// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public partial class CharacterSystem
{
    private float[] spielerzelt_translate;          // [guess] element type; src casts each element to int
    private float[] dreckfleck_imbiss_pos;          // x,z pairs, 4 spots
    private float[] dreckfleck_zelt_klein_pos;      // 8 spots
    private float[] dreckfleck_zelt_mittel_pos;     // 12 spots
    private float[] dreckfleck_zelt_gross_pos;      // 16 spots
    private float[] ausgangspositionen_bedienungen;       // x,y,z,rot quadruples
    private float[] ausgangspositionen_thekenpersonal;
    private float[] ausgangspositionen_techniker;
    private float[] ausgangspositionen_putzfrauen;
    private float[] ausgangspositionen_security_imbiss;
    private float[] ausgangspositionen_security_zelte;
    private float[] ausgangspositionen_kuenstler_imbiss;
    private float[] ausgangspositionen_kuenstler_zelte;
    private float[] sitzordnung_imbiss;             // x,z,rot triples per seat
    private float[] sitzordnung_zelt_klein;
    private float[] sitzordnung_zelt_mittel;
    private float[] sitzordnung_zelt_gross;
    private int[] sitz_to_table_pos;
    private string[] besucher_anim_name;
    private float[] besucher_anim_times;
    private string[] personal_bedienung_anim_name;
    private string[] personal_theke_anim_name;
    private string[] personal_security_anim_name;
    private string[] personal_techniker_anim_name;
    private string[] personal_putzfrau_anim_name;
    private string[] personal_kuenstler_anim_name;
    private float[] personal_bedienung_anim_times;
    private float[] personal_theke_anim_times;
    private float[] personal_security_anim_times;
    private float[] personal_techniker_anim_times;
    private float[] personal_putzfrau_anim_times;
    private float[] personal_kuenstler_anim_times;
    private float[] Ride_Durstfaktor;                // indexed by ride id
    private float[] Ride_Uebelkeitsfaktor;
    private float[] Big_Ride_Durstfaktor;
    private float[] Big_Ride_Uebelkeitsfaktor;
    public void OnDayEnds() { }
}
