using UnityEngine;

/// <summary>
/// Small helpers for the game's arithmetic.
/// </summary>
public class MathUtil
{
	/// <summary>
	/// Shuffles in place (Fisher-Yates) with Unity's Random, so a seeded run repeats.
	/// </summary>
	public static void ShuffleIntArray(int[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			// The int Range excludes its maximum, so j runs from 0 to i.
			int j = Random.Range(0, i + 1);
			int temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}

	/// <summary>
	/// Linear map of value from one interval to another, not clamped. Example: 0.165 in 0..0.33
	/// gives 0.5 in 0..1.
	/// </summary>
	public static float RemapInterval(float value, float fromMin, float fromMax, float toMin, float toMax)
	{
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}

	/// <summary>
	/// A bounce that dies away: 1 at t = 0, three hops of falling height, 0 at t = 1. The pop-up
	/// of tents and rides scales with 1 - 0.5 * Bounce(t).
	/// </summary>
	public static float Bounce(float t)
	{
		t = Mathf.Clamp01(t);
		return Mathf.Abs(Mathf.Cos(t * Mathf.PI * 3.0f)) * (1.0f - t);
	}

	/// <summary>
	/// Distance in the ground plane; the height is ignored.
	/// </summary>
	public static float CalcXZDistance(Vector3 a, Vector3 b)
	{
		float dx = a.x - b.x;
		float dz = a.z - b.z;
		return Mathf.Sqrt(dx * dx + dz * dz);
	}
}
