// Stand-in for the water package's Ocean (the renderer of the sea): its static render flags and colours,
// the wave scale, and the height of the surface, here a flat sea at height 0.
using UnityEngine;

public class Ocean : MonoBehaviour
{
	public static bool renderReflection = true;
	public static bool renderRefraction = true;
	public static bool renderUnderwaterRefraction;
	public static bool renderUnderwater;
	public static bool renderWaterDepth;
	public static float waterDirtyness = 0.02f;
	public static Color waterColor = new Color(0.1f, 0.3f, 0.4f, 1f);
	public static Color surfaceColor = new Color(0.2f, 0.4f, 0.5f, 1f);
	public static float scale = 1f;
	public static float choppy_scale = 1f;
	public float seaLevel;

	public float GetWaterHeightAtLocation(float x, float z) { return seaLevel; }
}
