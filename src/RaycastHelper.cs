using UnityEngine;

/// <summary>
/// Picking for the tent view: the collider that the ray hits first within distance on the layers of
/// layerMask, or null. origin is the object that asks (WiesenphaseZeltAnsicht); it takes no part in
/// the test.
/// </summary>
public class RaycastHelper
{
	public static Collider Raycast(GameObject origin, Ray ray, float distance, int layerMask)
	{
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, distance, layerMask))
		{
			return hit.transform.GetComponent<Collider>();
		}
		return null;
	}
}
