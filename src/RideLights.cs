using UnityEngine;

/// <summary>
/// On the light of a ride's "RideLight" child (Festplatz.SetRide). In the evening the light is on
/// and runs through the fairground colours, one every half second; by day it is off.
/// </summary>
public class RideLights : MonoBehaviour
{
	private static Color[] farben = new Color[] {
		new Color(1.0f, 0.2f, 0.2f, 1.0f),
		new Color(1.0f, 0.85f, 0.2f, 1.0f),
		new Color(0.2f, 0.5f, 1.0f, 1.0f),
		new Color(0.3f, 1.0f, 0.3f, 1.0f)
	};

	private Game game;
	private Light lampe;
	private float zeit;

	public void DoInit(Game game)
	{
		this.game = game;
		lampe = GetComponent<Light>();
		zeit = 0.0f;
	}

	public void DoUpdate()
	{
		lampe.enabled = game.sky.LichterAn();
		if (lampe.enabled)
		{
			zeit += Time.deltaTime;
			lampe.color = farben[(int) (zeit * 2.0f) % farben.Length];
		}
	}
}
