using System;
using UnityEngine;

[Serializable]
public class HeroDiving : MonoBehaviour
{
    private AnimationState stand;

    private AnimationState mvForward;

    /// <summary>
    /// Enabling this component puts the diving gear on. Nothing here takes it off, so divingOff has
    /// to be called elsewhere.
    /// </summary>
    public virtual void OnEnable()
    {
        mvForward = gameObject.animation["SwimForward"];
        gameObject.GetComponent<HeroAccesories>().divingOn();
    }

    public virtual void Update()
    {
        float v = UnityEngine.Input.GetAxis("Vertical");
        // Swim speed drives the animation rate: speed 20 gives 0.5 + 0.3 = 0.8. Otherwise input v
        // drives it, and a negative v below -0.2 gives a negative speed, which plays the clip
        // backward.
        if (Swim.speed > 0) {
            mvForward.speed = 0.5f + 0.015f * Swim.speed;
            gameObject.animation.CrossFade("SwimForward");
        }
        else {
            if (v != 0) {
                mvForward.speed = 0.2f + v;
                gameObject.animation.CrossFade("SwimForward");
            }
            else {
                gameObject.animation.CrossFade("SwimStands");
            }
        }
    }

    public virtual void Main()
    {
    }
}
