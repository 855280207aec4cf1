// The sea round the driving jobs in the game scene: the sea's look near the coast (SeaBehavior on the water), the
// rain's splashes (Effect_Rain on the camera's rain) and a sandbank ahead of the new career's start, where a boat
// that drives on collides and strands. Its place is a placeholder.
using UnityEngine;

public static partial class Scenes
{
	static void BuildDriving()
	{
		Add<SeaBehavior>(GameObject.FindWithTag("Water"));
		GameObject rain = GameObject.FindWithTag("MainCamera").transform.Find("Rain").gameObject;
		Add<Effect_Rain>(rain).waterParticle = Add<ParticleSystem>(Obj("RainSplash", rain.transform));
		rain.audio.loop = GameObject.Find("Wind-Blowing").audio.loop = true;
		// land that rises from 2 under the sea to 1 above it in its middle, some 160 ahead of the start (heading 132)
		GameObject sandbank = Obj("Sandbank");
		sandbank.transform.position = new Vector3(-435f, -2f, 1432f);
		TerrainData ground = new TerrainData { size = new Vector3(60f, 3f, 60f) };
		ground.SetHeights(0, 0, new float[,] { { 0, 0, 0, 0, 0 }, { 0, 1, 1, 1, 0 }, { 0, 1, 1, 1, 0 }, { 0, 1, 1, 1, 0 }, { 0, 0, 0, 0, 0 } });
		Add<TerrainCollider>(sandbank).terrainData = ground;
	}
}
