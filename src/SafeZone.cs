/*
 * Keeps a trigger volume centred on the player's boat and, while an actor on the PirateActor layer
 * stays inside, periodically damages the player, spawns a timed effect, shakes the main camera and
 * plays break or laugh sounds. All sounds go through the one shared AudioSource on
 * Simulation._collision_snd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SafeZone : MonoBehaviour {
    private Transform tr;
    private GameObject effect;
    public AudioClip break1sound;
    public AudioClip break2sound;
    public AudioClip laughsound;
    public GameObject fxPrefab;


    public void OnEnable() {
        // Caches the transform for Update.
        tr = transform;
    }

    public void Update() {
        if (Simulation._boat == null) return;
        // Follows the boat every frame so the trigger volume moves with it.
        tr.position = Simulation._boat.transform.position;
    }
    public void OnTriggerStay(Collider hit) {
        if (hit.gameObject.layer == LayerMask.NameToLayer("PirateActor")) {
            // Frame-count tests throttle the reactions: a laugh every 220th frame, a break sound
            // and effect every 12th frame.
            if (Time.frameCount % 220 == 0) LaughSound(this.transform.position);
            if (Time.frameCount % 12 == 0) {
                this.StartCoroutine(this.CollisionSound(UnityEngine.Random.value,
                    Simulation._camera.transform.TransformPoint(UnityEngine.Random.Range(-3, 4), 0f, 0f)));
                this.StartCoroutine(this.fx());
            }
        }
    }

    /// <summary>
    /// With magnitude 0.01 each rotation component first jitters by up to 0.12; at 60 fps shakeInt
    /// shrinks by a sixth per frame, ending after about 39 frames.
    /// </summary>
    public IEnumerator ShakeCamera(float magnitude) {
        var cam = UnityEngine.Camera.main.transform;
        var shakeInt = 12f;
        while (shakeInt > 0.01f) {
            // Decays shakeInt by about 10x its value per second, so the loop ends once it drops
            // below 0.01, which a large frame time can cause at once.
            shakeInt -= 10 * shakeInt * Time.deltaTime;
            var rotation = cam.rotation;
            rotation.x += UnityEngine.Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            cam.rotation = rotation;
            rotation = cam.rotation;
            rotation.y += UnityEngine.Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            cam.rotation = rotation;
            rotation = cam.rotation;
            rotation.z += UnityEngine.Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            cam.rotation = rotation;
            yield return null;
        }
    }
    public IEnumerator fx() {
        // While an effect exists further calls return at once, so damage is applied only once per
        // effect.
        if (this.effect != null) yield break;
        // The integer range gives 30 to 59 as the argument.
        Simulation._player_damage = Simulation.Functions_inst.playerDamage(UnityEngine.Random.Range(30, 60));
            this.effect = UnityEngine.Object.Instantiate(this.fxPrefab, this.transform.position,
                UnityEngine.Quaternion.identity) as
                GameObject;
            this.StartCoroutine(this.ShakeCamera(0.01f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.6f, 4f));
            // After destruction Unity treats the field as null, allowing the next effect.
            UnityEngine.Object.Destroy(this.effect);
    }

    public IEnumerator CollisionSound(float rand, Vector3 position) {
        Simulation._collision_snd.transform.position = position;
        var source = Simulation._collision_snd.GetComponent<AudioSource>();
        // The source is moved before this check, even when it is already playing.
        if (source.isPlaying) yield break;
        if (rand >= 0.5f) {
            source.clip = break2sound;
        } else {
            source.clip = break1sound;
        }
        // The clip is chosen now but played half a second later.
        yield return new WaitForSeconds(0.5f);
        source.Play();
    }

    /// <summary>
    /// Plays immediately, replacing whatever clip the shared source held.
    /// </summary>
    public void LaughSound(Vector3 position) {
        Simulation._collision_snd.transform.position = position;
        var source = Simulation._collision_snd.GetComponent<AudioSource>();
        source.clip = laughsound;
        source.Play();
    }
}
