using System;
using UnityEngine;

[Serializable]
public class HeroAccesories : MonoBehaviour
{
    public GameObject mask;

    public GameObject pedilo1;

    public GameObject pedilo2;

    public GameObject oxygene;

    public GameObject bubbles;

    public GameObject sunglasses;

    /// <summary>
    /// Each enable resets to the surface look: diving gear off, sunglasses on.
    /// </summary>
    public virtual void OnEnable()
    {
        // Recursive activation is used for mask and sunglasses so their child objects switch as
        // well; the other parts toggle only their own object.
        mask.SetActiveRecursively(false);
        pedilo1.active = false;
        pedilo2.active = false;
        oxygene.active = false;
        bubbles.active = false;
        sunglasses.SetActiveRecursively(true);
    }

    public virtual void divingOn()
    {
        mask.SetActiveRecursively(true);
        pedilo1.active = true;
        pedilo2.active = true;
        oxygene.active = true;
        bubbles.active = true;
        sunglasses.SetActiveRecursively(false);
        // The bubbles must be active before Play, otherwise the particle system would not run.
        bubbles.GetComponent<ParticleSystem>().Play();
    }

    public virtual void divingOff()
    {
        mask.SetActiveRecursively(false);
        pedilo1.active = false;
        pedilo2.active = false;
        oxygene.active = false;
        bubbles.active = false;
        sunglasses.SetActiveRecursively(true);
    }

    public virtual void Main()
    {
    }
}
