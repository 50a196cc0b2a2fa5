// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public class ZeltLights : MonoBehaviour
{
    public void DoInit(Game game, Game.ZeltTyp zeltTyp) { }
    public void DoUpdate() { }
}
