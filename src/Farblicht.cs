/*
 * Cycles the attached light through random colours from a fixed palette while the component is
 * enabled. Each colour lasts a random 1 to 3 seconds before Update picks another, which may repeat
 * the last one.
 */
using UnityEngine;

public class Farblicht : MonoBehaviour
{
	private static readonly Color[] s_lightColors = new Color[]
	{
		new Color32(255, 0, 0, 255),	// RED
		new Color32(255, 223, 0, 255),	// YELLOW
		new Color32(0, 167, 255, 255),	// BLUE
		new Color32(0, 255, 47, 255),	// GREEN
		new Color32(0, 247, 255, 255),	// CYAN
		new Color32(255, 63, 255, 255),	// Magenta
		new Color32(255, 121, 0, 255),	// Orange
		new Color32(255, 255, 255, 255),	// White
	};

	private float timer = 0.0f;
	private float timeToSwitch = 0.0f;

	private void OnEnable()
	{
		light.enabled = true;

		SetRandomColor();
	}

	private void OnDisable ()
	{
		light.enabled = false;
	}

	private void Update()
	{
		timer += Time.deltaTime;

		if (timer > timeToSwitch)
		{
			SetRandomColor();
		}
	}

	private void SetRandomColor ()
	{
		// Integer Random.Range excludes its maximum, so any of the eight entries can be picked.
		light.color = s_lightColors[Random.Range(0, s_lightColors.Length)];

		StartNewPhase();
	}

	private void StartNewPhase()
	{
		timer = 0f;
		timeToSwitch = Random.Range(1f, 3f);
	}
}
