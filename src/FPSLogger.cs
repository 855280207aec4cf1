using UnityEngine;

[System.Serializable]
public class FPSLogger : MonoBehaviour
{
	// How quickly the display of FPS updates.
	public static int fpsAvg;
	/// <summary>
	/// Instance copy of the static average so it can be seen in the inspector.
	/// </summary>
	public int show_fpsAvg;
	public		float	updateInterval	= 5;

	private		double	lastInterval; // Last interval end time
	private		int		frames	= 0; // Frames over current interval
	private		float	fps; // Current FPS
	private		int		counts;

	public	void	Start()
	{
		lastInterval	= Time.realtimeSinceStartup;
		frames			= 0;
		counts			= 0;
		fps				= 0;
		fpsAvg			= 0;
	}

	public	void	Update()
	{
		++frames;

		float timeNow	= Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval)
		{
			// fps holds a running sum of interval rates, and the average is sum divided by counts;
			// for example 60 and 50 give 55.
			fps				+= (float)(frames / (timeNow - lastInterval));
			frames			= 0;
			counts++;
			// Rounded down to a whole number.
			fpsAvg			= Mathf.FloorToInt(fps / counts);
			show_fpsAvg		= fpsAvg;

			lastInterval	= timeNow;
		}
	}
}
