// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public static class RaycastHelper
{
    public static Collider Raycast(GameObject origin, Ray ray, float distance, int layerMask) => default;
}
