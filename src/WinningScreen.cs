// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public class WinningScreen : MonoBehaviour
{
    public void OnInit() { }
    public void OnActivate() { }
    public void OnUpdate() { }
    public void OnDrawGUI() { }
    public bool IsClosed() => default;
}
