/*
 * Spawns random sea creatures ahead of the boat every 9 seconds while sailing outside dive mode
 * and missions, up to a cap, and stores each in a static list so removeFishes can destroy them
 * all. Spawn depth comes from a downward raycast to the ground below the chosen point. OnEnable
 * resets the count and list and starts the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class RandomFish : MonoBehaviour
{
    public Transform[] fishPrefab;

    private float frequent = 9.0f; //sec
    private float visibleDistance = 90;

    [System.NonSerialized]
    public static int fishCount;
    [System.NonSerialized]
    public static List<GameObject> fishInstantiated;

    public void OnEnable()
    {
        fishCount = 0;
        fishInstantiated = new List<GameObject>();
        StartCoroutine("CreateFish", frequent);
    }

    public void OnDisable()
    {
        StopAllCoroutines();
    }

    public IEnumerator CreateFish(float waitTime)
    {
        while(true)
        {
            yield return new WaitForSeconds(waitTime);

            if(Simulation._mode_dive){continue;}
            if(!Simulation._mode_sailing){continue;}
            if(Simulation._missionId!=-1){continue;}
            // Spawning stops once 8 exist; fishCount is reset only in OnEnable.
            if(fishCount>7){continue;}

            int fishIndex = Random.Range(0,fishPrefab.Length);
            // Picking MedusaParty1 spends the tick without spawning.
            if(fishPrefab[fishIndex].name=="MedusaParty1") {continue;}

            int x2 = Random.Range(-80,80);
            // The point is 90 units ahead of the boat, shifted -80 to 79 on world x.
            Vector3 fishPos_vec3 = Simulation._boat.transform.TransformPoint(Vector3.forward*visibleDistance);
            fishPos_vec3.x += x2;
            fishPos_vec3.y = 20;
            RaycastHit hit;
            // Casts from height 20 down up to 110; with no hit, hit.distance is 0 so delta is 0.
            Physics.Raycast(fishPos_vec3, -Vector3.up, out hit, 110);
            float delta = 0-hit.distance;
            // Spawns only if the ground is more than 23 below the ray start (below y -3) or was
            // not hit.
            if(delta<-23 || delta==0)
            {
                Transform fish;
                if(fishPrefab[fishIndex].name=="Dolphin")
                {
                    // Dolphins need ground at least 30 below the start, so a ray without a hit
                    // never spawns one.
                    if(delta>-30) {continue;}
                    fishPos_vec3.y = -3;
                    fish = Instantiate(fishPrefab[fishIndex], fishPos_vec3, Quaternion.identity) as Transform;
                }
                else
                {
                    // Hit 40 below: delta -18 and y is random between -18 and -3; above -3 (for
                    // example no hit, 22) y is -3.
                    delta+=22;
                    if(!(delta>=-30)) delta = -30;
                    if(!(delta<=-3)) fishPos_vec3.y = -3;
                    else fishPos_vec3.y = Random.Range(delta,-3f);
                    fish = Instantiate(fishPrefab[fishIndex], fishPos_vec3, Quaternion.identity) as Transform;
                }

                fishInstantiated.Add(fish.gameObject);
                fishCount += 1;
            }
        }
    }

    public static void removeFishes()
    {
        // Entries are set to null but stay in the list.
        for(int i=0;i<fishInstantiated.Count;i++)
        {
            if(fishInstantiated[i] == null) {continue;}
            Destroy(fishInstantiated[i]);
            fishInstantiated[i] = null;
        }
    }

    public void Main(){}
}
