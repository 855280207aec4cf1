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
		// land that rises 1 above the sea, some 130 ahead of the start (heading 132)
		GameObject sandbank = Obj("Sandbank");
		sandbank.transform.position = new Vector3(-407f, 0f, 1438f);
		Add<BoxCollider>(sandbank).size = new Vector3(60f, 2f, 60f);
	}
}
