using UnityEngine;

/// <summary>
/// On the root of each pitch marker prefab (the collider sits on a child, layer "Stellplaetze").
/// Festplatz sets the index when it places the marker and the mode while the player chooses a
/// pitch: Normal = free and affordable, Gray = not to be chosen, Selected = under the mouse.
/// The mode colours every renderer of the marker.
/// </summary>
public class ZeltStellplatzObject : MonoBehaviour
{
	public enum Mode
	{
		Normal = 0,
		Gray = 1,
		Selected = 2,
		Invisible = 3
	}

	public int stellplatzIndex = -1;
	public Mode mode = Mode.Gray;

	public Color colorNormal = new Color(0.3f, 0.9f, 0.3f, 1.0f);
	public Color colorGray = new Color(0.5f, 0.5f, 0.5f, 0.6f);
	public Color colorSelected = new Color(1.0f, 0.8f, 0.1f, 1.0f);
	public Color colorInvisible = new Color(0.5f, 0.5f, 0.5f, 0.0f);

	public void SetMode(Mode mode)
	{
		this.mode = mode;

		Color color;
		switch (mode)
		{
		case Mode.Normal:
			color = colorNormal;
			break;
		case Mode.Selected:
			color = colorSelected;
			break;
		case Mode.Invisible:
			color = colorInvisible;
			break;
		default:
			color = colorGray;
			break;
		}

		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material.color = color;
		}
	}
}
