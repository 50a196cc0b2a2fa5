using UnityEngine;

/// <summary>
/// Set in the scene on each pitch placeholder (placeholders_zelte/TYP/NN); GameVars.InitZelte copies
/// both values into the pitch. preis is in cents, like all money.
/// </summary>
public class ZeltStellplatzProperties : MonoBehaviour
{
	public int preis;
	public int attraktivitaet;
}
