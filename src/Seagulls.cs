using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns flocks of gulls (SeagullPath prefabs) ahead of the boat up to maxSpawns; SeagullPath
/// lowers countSpawns when a gull leaves, and removeBirds takes them all away on a teleport.
/// </summary>
[System.Serializable]
public class Seagulls : MonoBehaviour
{
    public Transform[] seagullPrefab;
    public int maxSpawns = 4;

    private float frequent = 12.0f; //sec
    private float visibleDistance = 120;

    [System.NonSerialized]
    public static int countSpawns;
    [System.NonSerialized]
    public static List<GameObject> birdsInstantiated;

    public void OnEnable()
    {
        countSpawns = 0;
        birdsInstantiated = new List<GameObject>();
        StartCoroutine("CreateBirds", frequent);
    }

    public void OnDisable()
    {
        StopAllCoroutines();
    }

    public IEnumerator CreateBirds(float waitTime)
    {
        while(true)
        {
            yield return new WaitForSeconds(waitTime);

            if(Simulation._boat == null){continue;}
            if(Simulation._mode_dive){continue;}
            if(!Simulation._mode_sailing){continue;}
            if(countSpawns >= maxSpawns){continue;}

            Vector3 birdPos = Simulation._boat.transform.TransformPoint(Vector3.forward*visibleDistance);
            birdPos.x += Random.Range(-60,60);
            birdPos.y = 25;
            Transform birds = Instantiate(seagullPrefab[Random.Range(0,seagullPrefab.Length)], birdPos, Quaternion.identity) as Transform;
            birdsInstantiated.Add(birds.gameObject);
            countSpawns += 1;
        }
    }

    public static void removeBirds()
    {
        if(birdsInstantiated == null) return;
        for(int i=0;i<birdsInstantiated.Count;i++)
        {
            if(birdsInstantiated[i] != null) Destroy(birdsInstantiated[i]);
        }
        birdsInstantiated.Clear();
        countSpawns = 0;
    }
}
