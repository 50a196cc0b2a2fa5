using UnityEngine;

/// <summary>
/// Day and night on the ground: a clock of its own that the phases set at the start of each day
/// (timeHour, timeMinutes = 0) and move by giving timeSpeed for the frames in which their clock
/// runs (game seconds per real second; they zero it every frame). From the hour it turns and
/// colours the sun (a directional light set in the scene) and tells the tent and ride lights when
/// it is dark enough for them.
/// </summary>
public class Sky : MonoBehaviour
{
	public int timeHour;
	public float timeMinutes;
	public float timeSpeed;

	public Light sonne;

	// Lamps burn from this hour on until the morning.
	public float stundeLichterAn = 18.0f;
	public float stundeLichterAus = 6.0f;

	public void OnUpdate()
	{
		timeMinutes += Time.deltaTime * timeSpeed / 60.0f;
		while (timeMinutes >= 60.0f)
		{
			timeMinutes -= 60.0f;
			timeHour++;
		}
		timeHour = timeHour % 24;

		UpdateSonne();
	}

	/// <summary>
	/// The time of day in hours, e.g. 18.5 for half past six.
	/// </summary>
	public float Tageszeit()
	{
		return timeHour + timeMinutes / 60.0f;
	}

	public bool LichterAn()
	{
		float t = Tageszeit();
		return t >= stundeLichterAn || t < stundeLichterAus;
	}

	/// <summary>
	/// The sun rises at 6, stands highest at 12 and sets at 18: the angle runs from 0 (level,
	/// looking along the ground) through 90 (straight down) to 180. Its colour goes from white at
	/// day through orange when low to a dim blue at night.
	/// </summary>
	private void UpdateSonne()
	{
		float t = Tageszeit();
		float winkel = (t - 6.0f) / 12.0f * 180.0f;
		sonne.transform.localRotation = Quaternion.AngleAxis(winkel, Vector3.right);

		// Height of the sun: 1 at noon, 0 at 6 and 18, below 0 at night.
		float hoehe = Mathf.Sin(winkel * Mathf.Deg2Rad);
		if (hoehe >= 0.3f)
		{
			sonne.color = new Color(1.0f, 0.97f, 0.9f, 1.0f);
		}
		else if (hoehe >= 0.0f)
		{
			// From orange at the horizon to white at a height of 0.3.
			float f = hoehe / 0.3f;
			sonne.color = new Color(1.0f, Mathf.Lerp(0.55f, 0.97f, f), Mathf.Lerp(0.3f, 0.9f, f), 1.0f);
		}
		else
		{
			// From orange to the night's blue within a height of 0.2 below the horizon.
			float f = Mathf.Clamp01(-hoehe / 0.2f);
			sonne.color = new Color(Mathf.Lerp(1.0f, 0.12f, f), Mathf.Lerp(0.55f, 0.15f, f), 0.3f, 1.0f);
		}
	}
}
