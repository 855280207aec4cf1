/*
 * Shows a tutorial prompt laid out for 1024 by 768 and acts on the player's choice. Accepting
 * starts the fader's FadeInSlowly, waits 1.8 seconds, places the boat and camera at a fixed start
 * with port 25 as both current and destination, starts a 2000 countdown, then starts FadeOutStart.
 * Skipping clears tutorial mode instead. Both paths enable the Messages component and deactivate
 * this object.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Tutorial : MonoBehaviour
{
    public Texture2D AreYouSure;
    public GUISkin hudSkin;
    private bool hide;
    private float nativeHorizontalResolution;
    private float nativeVerticalResolution;

    public Tutorial()
    {
        nativeHorizontalResolution = 1024f;
        nativeVerticalResolution = 768f;
    }

    public virtual void Start()
    {
        hide = false;
        if (Simulation.Functions_inst != null && !Simulation._mode_menu)
            audio.Play();
    }

    public virtual void OnGUI()
    {
        GUI.skin = hudSkin;
        // Every GUI coordinate below is scaled by screen size over 1024 by 768; on a 2048 by 1536
        // screen the 487-wide panel draws 974 pixels wide.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / nativeHorizontalResolution, Screen.height / nativeVerticalResolution, 1f));
        // hide is set at the start of both button paths, so during the 1.8 second wait the buttons
        // are not drawn and cannot start playTutorial twice.
        if (hide)
            return;
        GUILayout.BeginArea(new Rect(270, 294, 487, 245));
        GUI.DrawTexture(new Rect(0, 0, 487, 183), AreYouSure);
        GUI.Label(new Rect(100, 16, 250, 35), StartGame.str_tutorial_title, "fntWhiteBoldCenter");
        GUI.Label(new Rect(50, 75, 360, 60), StartGame.str_tutorial_text, "fntWhiteCenter");
        if (GUI.Button(new Rect(110, 140, 82, 82), string.Empty, "bidAcceptButton"))
            StartCoroutine(playTutorial());

        if (GUI.Button(new Rect(270, 140, 82, 82), string.Empty, "bidSkipButton"))
            dontPlayTutorial();

        GUILayout.EndArea();
    }

    public virtual IEnumerator playTutorial()
    {
        hide = true;
        Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeInSlowly());
        yield return new WaitForSeconds(1.8f);
        GoNearPort();
        Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeOutStart());
        Simulation.Messages_inst.enabled = true;
        gameObject.active = false;
    }

    public virtual void dontPlayTutorial()
    {
        hide = true;
        Simulation._tutorial_mode = false;
        Simulation.Messages_inst.enabled = true;
        gameObject.active = false;
    }

    public virtual void GoNearPort()
    {
        // The rigidbody is kinematic while it is teleported and made non-kinematic again at the
        // end, so physics resumes from the new position.
        Simulation._boat.rigidbody.isKinematic = true;
        Simulation._destination_port = 25;
        Simulation._current_port = 25;
        Simulation._inMission = true;
        Simulation._boat.transform.position = new Vector3(-696.18f, 0.17f, 1230f);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // The camera sits 4 up and 30 behind the boat in the boat's local space, then is aimed at
        // the boat.
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4f, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
        Cameras.SelectCamera(3);
        Simulation._player_time_remaining = 2000;
        Simulation.Countdown_inst.startTimer();
        Simulation._boat.rigidbody.isKinematic = false;
    }
    public virtual void Main() { }
}
