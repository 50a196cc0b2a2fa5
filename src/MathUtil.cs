// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public static class MathUtil
{
    public static void ShuffleIntArray(int[] array) { }
    public static float RemapInterval(float value, float fromMin, float fromMax, float toMin, float toMax) => default;
    public static float Bounce(float t) => default;
    public static float CalcXZDistance(Vector3 a, Vector3 b) => default;
}
