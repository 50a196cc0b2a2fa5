// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public class WiesenphaseMenuHintereingang : MonoBehaviour
{
    public enum State { AnsichtBueroSelected, AnsichtPlatzSelected, AnsichtZeltSelected }
    public State state;
    public void OnInit() { }
    public void OnActivate() { }
    public void OnUpdate() { }
    public void OnDrawGUI() { }
}
