// Army NPC Random animations during Idle phase

using UnityEngine;

[System.Serializable]
public class NPCAnimation : MonoBehaviour
{
	private UnityScript.Lang.Array states;
	private string animName;
	public GameObject npcman;
	public AnimationClip[] possibleAnims;
	public bool chk1=false;

	public void Start()
	{
		npcman.animation.Stop();
	}
	
	public void Update()
	{
		// Each time chk1 is set true, one clip from possibleAnims is picked at random (the int
		// Random.Range excludes its upper bound), played with all others stopped, and the flag
		// cleared so it fires once.
		if(chk1)
		{
			animName=possibleAnims[Random.Range(0, possibleAnims.Length)].name;
			chk1=false;
			npcman.animation.Play(animName, PlayMode.StopAll);
		}
	}
}
