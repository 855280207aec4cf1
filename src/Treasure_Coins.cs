/*
 * When an object tagged SwimGroup enters the trigger, spawns the found prefab here, waits two
 * seconds, adds a random sum to the player's money, destroys particle objects whose names contain
 * particle10_, and deactivates itself.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Treasure_Coins : MonoBehaviour
{
    public GameObject foundPrefab;

    public Treasure_Coins()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SwimGroup")
            StartCoroutine(foundCoins());
    }

    public virtual IEnumerator foundCoins()
    {
        Instantiate(foundPrefab, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(2f);
        // The money total is parsed from a string; Random.Range with int arguments excludes its
        // upper bound, so the reward is 20 to 149.
        int money = int.Parse(Simulation._player_money) + UnityEngine.Random.Range(20, 150);
        // Started on the shared Functions instance, so it keeps running after this object is
        // deactivated.
        Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(money));
        var effects = UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
        int i = 0;
        int count = effects.Length;
        while (i < count)
        {
            if (effects[i].gameObject.name.IndexOf("particle10_") != -1)
            {
                Destroy(effects[i].gameObject);
            }
            i++;
        }
        gameObject.active = false;
    }
    public virtual void Main() { }
}
