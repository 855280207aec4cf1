/*
 * A SwimGroup trigger spawns the found prefab, removes particle9_ effects after 4.5 seconds, then
 * two seconds later calls backToBoat with 3 and deactivates this object.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Treasure_item : MonoBehaviour
{
    public GameObject foundPrefab;

    public Treasure_item()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SwimGroup")
            StartCoroutine(foundTreasure());
    }

    public virtual IEnumerator foundTreasure()
    {
        Instantiate(foundPrefab, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(4.5f);
        var effects = UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
        int i = 0;
        int count = effects.Length;
        while (i < count)
        {
            if (effects[i].gameObject.name.IndexOf("particle9_") != -1)
            {
                Destroy(effects[i].gameObject);
            }
            i++;
        }
        yield return new WaitForSeconds(2f);
        // Started on the shared Treasure instance, because coroutines on this object stop when it
        // is deactivated on the next line.
        Simulation.Treasure_inst.StartCoroutine(Simulation.Treasure_inst.backToBoat(3));
        gameObject.active = false;
    }
    public virtual void Main() { }
}
