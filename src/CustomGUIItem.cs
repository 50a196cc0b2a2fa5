/*
 * Draws a texture with the immediate-mode GUI, centred on the object's local position, scaled from
 * the game's reference GUI size to the current screen, and rotated by angle degrees about its own
 * centre.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CustomGUIItem : MonoBehaviour
{
	public Texture texture;

	public Vector2 size = new Vector2(128, 128);

	public float angle;

	public void Draw()
	{
		if (texture == null)
		{
			return;
		}

		Vector2 ratio = new Vector2(Screen.width / Game.GUI_WIDTH, Screen.height / Game.GUI_HEIGHT);

		// Build rect
		Vector2 xy = new Vector2(transform.localPosition.x * ratio.x, transform.localPosition.y * ratio.y);
		Vector2 size = new Vector2(this.size.x * ratio.x, this.size.y * ratio.y);
		Rect rect = new Rect(xy.x - size.x * 0.5f, xy.y - size.y * 0.5f, size.x, size.y);

		Vector2 rotationPointCenter = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
		Matrix4x4 guimatrix = GUI.matrix;

		GUIUtility.RotateAroundPivot(angle, rotationPointCenter);
		GUI.DrawTexture(rect, texture);
		// Restores the saved matrix so the rotation does not carry over to later GUI calls.
		GUI.matrix = guimatrix;
	}
}
