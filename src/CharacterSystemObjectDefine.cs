/*
 * Tags a scene object with its role in the tent interior. The role is chosen through the public
 * objectType field.
 */
using UnityEngine;

public class CharacterSystemObjectDefine : MonoBehaviour
{
	/// <summary>
	/// The trailing comments show each member's integer value. Inserting a member shifts every
	/// later value.
	/// </summary>
	public enum ObjectType
	{
		TISCH_00,	//0
		TISCH_01,	//1
		TISCH_02,	//2
		TISCH_03,	//3
		TISCH_04,	//4
		TISCH_05,	//5
		TISCH_06,	//6
		TISCH_07,	//7
		TISCH_08,	//8
		TISCH_09,	//9
		TISCH_10,	//10
		TISCH_11,	//11
		TISCH_12,	//12
		TISCH_13,	//13
		TISCH_14,	//14
		TISCH_15,	//15
		ZAPFANLAGE,
		HAEHNCHENGRILL,
		WC_TUERE,
		EINGANGSTUERE_LINKS,
		EINGANGSTUERE_RECHTS,
		STROMKASTEN,
		MUSIKANLAGE,
		BIER_01,	//23
		BIER_02,	//24
		BIER_03,	//25
		BIER_04,	//26
		BIER_05,	//27
		TELLER_01,	//28
		TELLER_02,	//29
		TELLER_03,	//30
		TELLER_04,	//31
		TELLER_05,	//32
		KOTZFUETZE_01,	//33
		KOTZFUETZE_02,	//34
		KOTZFUETZE_03,	//35
		KOTZFUETZE_04,	//36
		KOTZFUETZE_05,	//37
		KOTZFUETZE_06,	//38
		KOTZFUETZE_07,	//39
		KOTZFUETZE_08,	//40
	}
	
	public ObjectType	objectType;
}
