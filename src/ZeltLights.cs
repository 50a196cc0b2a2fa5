using UnityEngine;

/// <summary>
/// The spot light that Festplatz.SetZelt hangs into every tent (on the light's own GameObject).
/// DoInit places it above the entrance, higher and further out for bigger tents, and tilts it down
/// onto the front; DoUpdate switches it on in the evening. A free pitch (its marker carries
/// ZeltStellplatzObject) has no tent to light, so its light stays off.
/// </summary>
public class ZeltLights : MonoBehaviour
{
	// By ZeltTyp: Imbiss, Klein, Mittel, Gross, Riesig.
	private static float[] hoehe = new float[] { 3.0f, 5.0f, 7.0f, 9.0f, 11.0f };
	private static float[] abstand = new float[] { 2.0f, 4.0f, 6.0f, 8.0f, 10.0f };

	private Game game;
	private Light lampe;
	private bool freierPlatz;

	public void DoInit(Game game, Game.ZeltTyp zeltTyp)
	{
		this.game = game;
		lampe = GetComponent<Light>();
		lampe.color = new Color(1.0f, 0.85f, 0.6f, 1.0f);

		int i = (int) zeltTyp;
		transform.localPosition = new Vector3(0.0f, hoehe[i], abstand[i]);
		// Tilted 60 degrees down, looking back at the tent's front.
		transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up) * Quaternion.AngleAxis(60.0f, Vector3.right);

		freierPlatz = transform.parent.GetComponent<ZeltStellplatzObject>() != null;
	}

	public void DoUpdate()
	{
		lampe.enabled = !freierPlatz && game.sky.LichterAn();
	}
}
