// Stand-in for the Unity engine: physics. Nothing is rendered, so what lies under the mouse is the object
// the player named with `pick` (PlayerInput.Pick); a raycast hits its collider when the layer is in the mask.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { }

	public sealed class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			GameObject go = Runtime.picked;
			if (go == null || !go.InScene) return false;
			Collider c = FindCollider(go, layerMask);
			if (c == null) return false;
			hitInfo.collider = c;
			return true;
		}

		// The picked object's own collider, or the first one on an active child, whose layer is in the mask.
		static Collider FindCollider(GameObject go, int layerMask)
		{
			if (go.active && (layerMask & (1 << go.layer)) != 0)
			{
				Collider c = go.GetComponent<Collider>();
				if (c != null) return c;
			}
			foreach (Transform t in go.transform.children)
			{
				Collider c = FindCollider(t.gameObject, layerMask);
				if (c != null) return c;
			}
			return null;
		}
	}

	public struct LayerMask
	{
		// The layer names of the project's settings (Unity's built-in ones and the game's).
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
			"", "", "", "", "", "", "Stellplaetze" };

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++) if (names[i] != "" && names[i] == layerName) return i;
			return -1;
		}
	}
}
