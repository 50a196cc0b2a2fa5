// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public class ZeltStellplatzObject : MonoBehaviour
{
    public enum Mode { Normal, Gray, Selected, Invisible }
    public int stellplatzIndex;
    public void SetMode(Mode mode) { }
}
