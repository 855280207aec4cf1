/*
 * Shows a timed pop-up announcing a captain's reputation change and current rank. Start launches
 * rankingCheck, which periodically calls suggestRank to pick a rival captain whose reputation
 * moved, while showMyRank does the same for the player's own skipper. Both fill the shared display
 * fields (name_str, percent_str, skipperImg, indicator), start sortRanking to work out rank_str,
 * and one second later start showPopUp, which fades alpha in and out. OnGUI draws those fields
 * every frame while show is true, laid out in 1600x1200 coordinates scaled to the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Ranking : MonoBehaviour {
    public GUISkin hudSkin;
    public Texture2D rankPopUp;
    public Texture2D b_up;
    public Texture2D b_down;
    /// <summary>
    /// Seconds between rankingCheck wakes; a suggestion needs at least five of them, so 175 seconds
    /// at the default.
    /// </summary>
    public float periodicalTime = 35f;

    /// <summary>
    /// Set when a pop-up starts and cleared when showPopUp ends, so a request arriving meanwhile
    /// updates the text but starts no second fade.
    /// </summary>
    private bool show;
    private float alpha = 0f;
    /// <summary>
    /// 0 means no change to show, 1 a drop drawn with b_down, 2 a rise drawn with b_up.
    /// </summary>
    private int indicator = 0;
    private List<string> rankNamesArray;
    private List<int> rankRepArray;
    private Texture2D skipperImg;
    private string name_str;
    private string percent_str;
    private string rank_str;

    private float ratio_x;
    private float ratio_y;
    private float nativeVerticalResolution = 1200f;
    private float nativeHorizontalResolution = 1600f;
    
    public void Start() {
        // Computed once, so the scale follows the screen size at start; an 800x600 screen gives
        // 0.5 on both axes.
        this.ratio_x = UnityEngine.Screen.width / this.nativeHorizontalResolution;
        this.ratio_y = UnityEngine.Screen.height / this.nativeVerticalResolution;
        this.show = false;
        this.StartCoroutine("rankingCheck", this.periodicalTime);
    }

    public void OnDisable() {
        // This also ends rankingCheck; Start runs only once per component, so enabling it again
        // does not restart the periodic check.
        this.StopAllCoroutines();
    }
    public void OnGUI() {
        // Scales every rectangle below from the 1600x1200 layout to the real screen.
        UnityEngine.GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(this.ratio_x, this.ratio_y, 1f));
        UnityEngine.GUI.skin = this.hudSkin;
        if (this.show) {
            // The fade alpha tints everything drawn after this line, textures and labels alike.
            UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 1, this.alpha);
            UnityEngine.GUI.DrawTexture(new Rect(1289, 132, 310, 96), this.rankPopUp);
            UnityEngine.GUI.DrawTexture(new Rect(1280, 77, 146, 146), this.skipperImg);
            UnityEngine.GUI.Label(new Rect(1410, 138, 190, 30), this.name_str, "fntWhiteLeft");
            UnityEngine.GUI.Label(new Rect(1435, 180, 120, 40), this.percent_str, "fntWhiteBoldCenter");
            // Stays empty until sortRanking finishes, which takes several frames.
            UnityEngine.GUI.Label(new Rect(1510, 180, 120, 40), this.rank_str, "fntWhiteBoldCenter");
            if (this.indicator == 1)
                UnityEngine.GUI.DrawTexture(new Rect(1413, 175, 45, 45), this.b_down);
            else {
                if (this.indicator == 2)
                    UnityEngine.GUI.DrawTexture(new Rect(1413, 175, 45, 45), this.b_up);
            }
        }
    }
    public IEnumerator showMyRank() {
        // Leaves indicator and the display fields untouched when skipped.
        if (Simulation._mode_preview) yield break;
        if (CameraUnderwater._underwater) yield break;
        this.indicator = 0;
        string skipper;
        // Hero 1 uses skipper 9's name and image; any other value uses skipper 10.
        if (StartGame._player_hero == 1) {
            this.name_str = StartGame.str_Skipper9;
            skipper = "skippers/9";
        }
        else {
            this.name_str = StartGame.str_Skipper10;
            skipper = "skippers/10";
        }
        int extra;
        int deviation;
        // The player's current reputation is compared with entry 9 of _old_captains; when they are
        // equal indicator stays 0 and nothing is shown.
        if (Simulation._old_captains[9] < Simulation._player_reputation) {
            this.indicator = 2;
            extra = Simulation._player_reputation - Simulation._old_captains[9];
            deviation = Simulation.Functions_inst.playerReputationPercent(extra);
            // The sign comes from the branch, not from deviation.
            this.percent_str = "+" + deviation + "%";
            this.skipperImg = UnityEngine.Resources.Load(skipper) as Texture2D;
            this.StartCoroutine(this.sortRanking(this.name_str));
        }
        
        if (Simulation._old_captains[9] > Simulation._player_reputation) {
            this.indicator = 1;
            extra = Simulation._player_reputation - Simulation._old_captains[9];
            deviation = Simulation.Functions_inst.playerReputationPercent(extra);
            this.percent_str = "-" + deviation + "%";
            this.skipperImg = UnityEngine.Resources.Load(skipper) as Texture2D;
            this.StartCoroutine(this.sortRanking(this.name_str));
        }
        // Gives sortRanking time to finish before the pop-up appears.
        yield return new WaitForSeconds(1f);
        if ((this.indicator != 0) && (this.show == false)) {
            this.show = true;
            StartCoroutine(this.showPopUp());
        }
    }
    public IEnumerator rankingCheck(float waittime) {
        var count = 0;
        while (true) {
            yield return new WaitForSeconds(waittime);
            count++;
            // Only once more than four waits have passed; any skip below leaves count above four,
            // so the checks repeat after every later wait.
            if (count > 4) {
                // Proceeds only while _player_damage is negative and no port, preview, tutorial or
                // underwater mode is active.
                if (Simulation._player_damage >= 0) continue;
                if (Simulation._mode_port) continue;
                if (Simulation._mode_preview) continue;
                if (Simulation._tutorial_mode) continue;
                if (CameraUnderwater._underwater) continue;
                // Resetting means the next suggestion needs five more waits.
                count = 0;
                StartCoroutine(this.suggestRank());
            }
        }
    }

    public IEnumerator suggestRank() {
        this.indicator = 0;
        // A random starting captain, so different rivals get announced.
        var order = UnityEngine.Random.Range(0, Simulation._captainsRep.Length);
        var i = 0;
        // Scans at most eight captains from the start, wrapping to index 0, and stops at the first
        // whose reputation differs from its old value.
        while ((this.indicator == 0) && (i < 8)) {
            if (Simulation._old_captains[order] < Simulation._captainsRep[order]) {
                this.indicator = 2;
                this.name_str = (string) Simulation._captains[order];
                var extra = Simulation._captainsRep[order] - Simulation._old_captains[order];
                // Change as a percentage of the current reputation: old 80, new 100 gives 20 * 100
                // / 100 = 20, shown as "+20%"; the result is then kept between 1 and 100.
                var deviation = (int) Mathf.Round(Mathf.Abs(extra) * 100 / Simulation._captainsRep[order]);
                if (deviation == 0)
                    deviation = 1;
                if (deviation > 100)
                    deviation = 100;
                this.percent_str = "+" + deviation + "%";
                // The image is loaded from Resources by the captain's index.
                var skipper = "skippers/" + order;
                this.skipperImg = UnityEngine.Resources.Load(skipper) as Texture2D;
                this.StartCoroutine(this.sortRanking(this.name_str));
                break;
            }

            if (Simulation._old_captains[order] > Simulation._captainsRep[order]) {
                this.indicator = 1;
                this.name_str = (string) Simulation._captains[order];
                var extra = Simulation._captainsRep[order] - Simulation._old_captains[order];
                var deviation = (int) Mathf.Round(Mathf.Abs(extra) * 100 / Simulation._captainsRep[order]);
                if (deviation == 0)
                    deviation = 1;
                if (deviation > 100)
                    deviation = 100;
                this.percent_str = "-" + deviation + "%";
                var skipper = "skippers/" + order;
                this.skipperImg = UnityEngine.Resources.Load(skipper) as Texture2D;
                this.StartCoroutine(this.sortRanking(this.name_str));
                break;
            }

            i++;
            order++;
            if (order == Simulation._captainsRep.Length)
                order = 0;
        }
        // If no captain changed, indicator is still 0 and no pop-up starts.
        yield return new WaitForSeconds(1f);
        if ((this.indicator != 0) && (this.show == false)) {
            this.show = true;
            StartCoroutine(this.showPopUp());
        }
    }

    public IEnumerator showPopUp() {
        // Fade in over 1 s, hold 2.5 s, fade out over 2 s, so one pop-up lasts about 5.5 s.
        yield return StartCoroutine(this.FadeOnGUIAlpha(1f, Fade.In));
        yield return new WaitForSeconds(2.5f);
        yield return StartCoroutine(this.FadeOnGUIAlpha(2f, Fade.Out));
        this.show = false;
    }

    /// <summary>
    /// Ranks everyone by reputation and stores the 1-based place of the given name in rank_str.
    /// </summary>
    public IEnumerator sortRanking(string name) {
        string temp_n;
        int temp_r;
        this.rank_str = string.Empty;
        this.rankNamesArray = new List<string>();
        // Names and reputations are built as parallel lists, with the player appended last, so
        // both Simulation arrays must share one order and length.
        for (int i = 0; i < Simulation._captains.length; i++) {
            this.rankNamesArray.Add(Simulation._captains[i].ToString());
        }

        if (StartGame._player_hero == 1) {
            this.rankNamesArray.Add(StartGame.str_Skipper9);
        } else {
            this.rankNamesArray.Add(StartGame.str_Skipper10);
        }
        this.rankRepArray = new List<int>();
        for (int i = 0; i < Simulation._captainsRep.Length; i++) {
            this.rankRepArray.Add(Simulation._captainsRep[i]);
        }
        this.rankRepArray.Add(Simulation._player_reputation);
        // Bubble sort into descending reputation, swapping names alongside; equal values are never
        // swapped, so ties keep their original order. Example: 50, 80 and player 60 become 80, 60,
        // 50, giving the player rank 2.
        for (int i = 0; i < this.rankRepArray.Count; i++) {
            for (int j = 0; j < this.rankRepArray.Count - 1; j++) {
                if (this.rankRepArray[j] < this.rankRepArray[j + 1]) {
                    temp_n = this.rankNamesArray[j + 1];
                    this.rankNamesArray[j + 1] = this.rankNamesArray[j];
                    this.rankNamesArray[j] = temp_n;

                    temp_r = this.rankRepArray[j + 1];
                    this.rankRepArray[j + 1] = this.rankRepArray[j];
                    this.rankRepArray[j] = temp_r;
                }
            }

            // Yields after every pass, spreading the sort over a few frames; rank_str is empty
            // until it finishes.
            yield return null;
        }

        for (int i = 0; i < this.rankRepArray.Count; i++) {
            // With duplicate names the first, highest-ranked match wins.
            if (this.rankNamesArray[i] == name) {
                this.rank_str = (i + 1).ToString();
                break;
            }
        }
        yield return null;
    }
    /// <summary>
    /// Moves alpha between 0 and 1 over roughly timer seconds.
    /// </summary>
    public IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType) {
        float start;
        if (fadeType == Fade.In) {
            start = 0;
        }
        else {
            start = 1.0f;
        }
        float end;
        if (fadeType == Fade.In) {
            end = 1.0f;
        }
        else {
            end = 0;
        }
        float i = 0.0f;
        // For timer 2, i grows by half of each frame time, reaching 1 after about 2 s; Lerp
        // clamps, so the last alpha is exactly end.
        float step = 1.0f / timer;
        while (i < 1.0f) {
            i += step * Time.deltaTime;
            this.alpha = Mathf.Lerp(start, end, i);
            yield return null;
        }
    }

}
