using System;
using UnityEngine;

[Serializable]
public class HUD_top : MonoBehaviour
{
    public Texture2D HUDInfo;

    public Texture2D HUDInfo_damage;

    public Texture2D HUDMenu;

    public Texture2D bar_bground;

    public Texture2D bar;

    public Texture2D barHighlight;

    [NonSerialized]
    public static string fontType;

    [NonSerialized]
    public static bool _repOn;

    [NonSerialized]
    public static bool _outOfBounds;

    public GUISkin hudSkin;

    public int map;

    public int forecast;

    public int rank;

    public int sell;

    public int skipper_stat;

    public int property;

    public int boat;

    public int treasure;

    public int expenses;

    public bool collideOn;

    private float alpha;

    private bool save_game;

    private bool only_port;

    private Rect rect1;

    private Rect rect2;

    private Rect rect3;

    private Rect rect4;

    private Rect rect5;

    private Rect rect6;

    public float ratio_x;

    public float ratio_y;

    private float nativeVerticalResolution = 1200f;

    private float nativeHorizontalResolution = 1600f;

    public virtual System.Collections.IEnumerator Start()
    {
        HUD_top.fontType = "topDigital";
        rect1 = new Rect(0, 0, 92, 43);
        rect2 = new Rect(168, 0, 92, 43);
        rect3 = new Rect(360, 0, 92, 43);
        rect4 = new Rect(1092, 0, 92, 43);
        rect5 = new Rect(1260, 0, 92, 43);
        rect6 = new Rect(1425, 0, 92, 43);
        // Every GUI rect below is laid out for 1600x1200 and scaled by these ratios, e.g. a
        // 800x600 screen gives 0.5 on both axes. They are computed once, so a resolution change
        // after Start is not picked up.
        ratio_x = UnityEngine.Screen.width / nativeHorizontalResolution;
        ratio_y = UnityEngine.Screen.height / nativeVerticalResolution;
        // Started by name so that StopCoroutine("checkpointCheck") could stop it;
        // StopAllCoroutines in OnDisable also ends it, and OnEnable starts it again.
        StartCoroutine("checkpointCheck", 60f);
        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }

    /// <summary>
    /// Clears transient flags so a re-enabled HUD does not show stale damage, reputation,
    /// checkpoint, out-of-bounds or port-only state.
    /// </summary>
    public virtual void OnEnable()
    {
        collideOn = false;
        HUD_top._repOn = false;
        save_game = false;
        HUD_top._outOfBounds = false;
        only_port = false;
        // Start has run (rect1 is set), so a re-enabled HUD saves again.
        if (rect1.width > 0) {
            StartCoroutine("checkpointCheck", 60f);
        }
    }

    public virtual void OnDisable()
    {
        StopAllCoroutines();
    }

    public virtual void OnGUI()
    {
        if (Pause._IsGamePaused) {
            return;
        }
        if (Simulation._mode_preview) {
            return;
        }
        // Scales the 1600x1200 layout to the real screen; all rect coordinates below are in native
        // units, not pixels.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1.0f));
        // Lower depth draws on top, so HUD elements at depth 2 sit above GUI drawn at higher
        // depths.
        GUI.depth = 2;
        GUI.skin = hudSkin;
        if (only_port) {
            GUI.Label(new Rect(550, 640, 500, 30), StartGame.str_only_port, "fntWhiteBoldCenter");
        }
        if (save_game) {
            GUI.Label(new Rect(550, 680, 500, 30), StartGame.str_checkpoint, "fntWhiteBoldCenter");
        }
        // Shares its rect with the checkpoint message, so both overlap if a save is shown while
        // out of bounds.
        if (HUD_top._outOfBounds) {
            GUI.Label(new Rect(550, 680, 500, 30), StartGame.str_outOfBounds, "fntWhiteBoldCenter");
        }
        GUI.DrawTexture(new Rect(0, Simulation._hudTopPos - 19, nativeHorizontalResolution, 21), bar_bground, ScaleMode.StretchToFill, true);
        if (collideOn) {
            // The bar's x offset is the damage value itself, so a larger value slides the 547-wide
            // bar further right.
            GUI.DrawTexture(new Rect(Simulation._player_damage, Simulation._hudTopPos - 16, 547, 14), barHighlight);
        }
        else {
            GUI.DrawTexture(new Rect(Simulation._player_damage, Simulation._hudTopPos - 16, 547, 14), bar);
        }
        if (HUD_top._repOn) {
            // Anchored from the right edge: with reputation 300 the bar starts at 1600 - 300 =
            // 1300 and runs off-screen past 1600.
            GUI.DrawTexture(new Rect(nativeHorizontalResolution - Simulation._player_reputation, Simulation._hudTopPos - 16, 547, 14), barHighlight);
        }
        else {
            GUI.DrawTexture(new Rect(nativeHorizontalResolution - Simulation._player_reputation, Simulation._hudTopPos - 16, 547, 14), bar);
        }
        if (Simulation._mode_menu) {
            GUI.DrawTexture(new Rect(0, Simulation._hudTopPos, nativeHorizontalResolution, 43), HUDMenu, ScaleMode.StretchToFill);
            Menu_HUD();
        }
        else {
            if (collideOn) {
                GUI.DrawTexture(new Rect(0, Simulation._hudTopPos, nativeHorizontalResolution, 43), HUDInfo_damage, ScaleMode.StretchToFill);
            }
            else {
                GUI.DrawTexture(new Rect(0, Simulation._hudTopPos, nativeHorizontalResolution, 43), HUDInfo, ScaleMode.StretchToFill);
            }
            //top left HUD
            GUI.Label(new Rect(76, Simulation._hudTopPos + 4, 160, 36), Simulation._player_money, HUD_top.fontType);
            // Hover tests use fixed rects at y 0, while the labels move with _hudTopPos, so the
            // tooltip zones do not follow the bar while it slides.
            if (rect1.Contains(Event.current.mousePosition)) {
                GUI.Label(new Rect(20, 58, 350, 35), StartGame._tooltip1_text, "fntWhiteLeft");
            }
            GUI.Label(new Rect(252, Simulation._hudTopPos + 4, 160, 36), Simulation._player_journeys_completed, "topDigital");
            if (rect2.Contains(Event.current.mousePosition)) {
                GUI.Label(new Rect(188, 58, 350, 35), StartGame._tooltip2_text, "fntWhiteLeft");
            }
            GUI.Label(new Rect(424, Simulation._hudTopPos + 4, 160, 36), Simulation._ownedProperties, "topDigital");
            if (rect3.Contains(Event.current.mousePosition)) {
                GUI.Label(new Rect(380, 58, 350, 35), StartGame._tooltip3_text, "fntWhiteLeft");
            }
            //top right HUD
            GUI.Label(new Rect(1160, Simulation._hudTopPos + 4, 160, 36), CountdownTimer._Timer_text, "topDigital");
            if (rect4.Contains(Event.current.mousePosition)) {
                GUI.Label(new Rect(1118, 58, 350, 35), StartGame._tooltip4_text, "fntWhiteLeft");
            }
            GUI.Label(new Rect(1332, Simulation._hudTopPos + 4, 160, 36), Simulation._player_missions_completed, "topDigital");
            if (rect5.Contains(Event.current.mousePosition)) {
                GUI.Label(new Rect(1280, 58, 350, 35), StartGame._tooltip5_text, "fntWhiteLeft");
            }
            GUI.Label(new Rect(1498, Simulation._hudTopPos + 4, 160, 36), TimeOfDay._TimeOfDay_text, "topDigital");
            if (rect6.Contains(Event.current.mousePosition)) {
                // Right-aligned style with x 1240 keeps this tooltip's 350-wide box inside the
                // 1600 right edge.
                GUI.Label(new Rect(1240, 58, 350, 35), StartGame._tooltip6_text, "fntWhiteRight");
            }
        }
    }

    /// <summary>
    /// Saves roughly every five intervals of waittime (5 x 60 s = 5 min from Start). A blocked
    /// attempt does not reset count, so the save is retried every interval until it succeeds, and
    /// then the counter restarts.
    /// </summary>
    public virtual System.Collections.IEnumerator checkpointCheck(float waittime)
    {
        int count = 0;
        while (true) {
            yield return new WaitForSeconds(waittime);
            count++;
            if (count > 4) {
                if (Simulation.Functions_inst.notAllow()) {
                    continue;
                }
                if (HUD_top._outOfBounds) {
                    continue;
                }
                if (Pause._IsGamePaused) {
                    continue;
                }
                save_game = true;
                Simulation.Functions_inst.SavePrefs();
                // Keeps the checkpoint message up for 3 s. This wait adds to the interval, so the
                // next save falls about 5 x waittime + 3 s later.
                yield return new WaitForSeconds(3);
                save_game = false;
                count = 0;
            }
        }
    }

    /// <summary>
    /// One-off save using the same guards as the periodic one, without touching its counter.
    /// </summary>
    public virtual System.Collections.IEnumerator checkpointCheck_Force()
    {
        if (Simulation.Functions_inst.notAllow()) {
            yield break;
        }
        if (HUD_top._outOfBounds) {
            yield break;
        }
        if (Pause._IsGamePaused) {
            yield break;
        }
        save_game = true;
        Simulation.Functions_inst.SavePrefs();
        yield return new WaitForSeconds(3);
        save_game = false;
    }

    public virtual System.Collections.IEnumerator BuyOnlyAtPort()
    {
        only_port = true;
        yield return new WaitForSeconds(3);
        only_port = false;
    }

    /// <summary>
    /// Switches to menu mode first, so the menu graphics slide down. t restarts at 0 for each
    /// phase, and each phase lasts about 0.5 s.
    /// </summary>
    public virtual System.Collections.IEnumerator showMenuHUD()
    {
        Simulation._mode_menu = true;
        float t = 0;
        while (t <= 1) {
            t += UnityEngine.Time.deltaTime / 0.5f;
            // Lerps from the current position rather than a fixed start, which eases toward -44.
            // The int cast truncates, so the final step lands exactly because t reaches 1.
            Simulation._hudTopPos = (int)UnityEngine.Mathf.Lerp(Simulation._hudTopPos, -44, t);
            yield return null;
        }
        t = 0;
        while (t <= 1) {
            t += UnityEngine.Time.deltaTime / 0.5f;
            Simulation._hudTopPos = (int)UnityEngine.Mathf.Lerp(Simulation._hudTopPos, 16, t);
            yield return null;
        }
    }

    /// <summary>
    /// Unlike showMenuHUD, menu mode is turned off only after the bar is hidden at -44, so the
    /// switch of graphics is not seen.
    /// </summary>
    public virtual System.Collections.IEnumerator showTopHUD()
    {
        float t = 0;
        while (t <= 1) {
            t += UnityEngine.Time.deltaTime / 0.5f;
            Simulation._hudTopPos = (int)UnityEngine.Mathf.Lerp(Simulation._hudTopPos, -44, t);
            yield return null;
        }
        Simulation._mode_menu = false;
        t = 0;
        while (t <= 1) {
            t += UnityEngine.Time.deltaTime / 0.5f;
            Simulation._hudTopPos = (int)UnityEngine.Mathf.Lerp(Simulation._hudTopPos, 16, t);
            yield return null;
        }
    }

    /// <summary>
    /// Tab states: 1 draws a clickable tab, 2 draws the active tab highlighted, and any other value
    /// draws nothing. Each click returns early because closeHUD and the panel switch change what is
    /// drawn this frame.
    /// </summary>
    public virtual void Menu_HUD()
    {
        if (map == 1) {
            if (GUI.Button(new Rect(12, Simulation._hudTopPos, 100, 40), StartGame.str_TabMap, "tab")) {
                Simulation._click_snd.GetComponent<AudioSource>().Play();
                // Passes the states from before the click so closeHUD can shut whichever panel is
                // currently active.
                closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                Simulation.BIDOther_inst.gameObject.active = true;
                Simulation.BIDOther_inst.StartCoroutine_Auto(Simulation.BIDOther_inst.showMap());
                return;
            }
        }
        else {
            if (map == 2) {
                if (Simulation._mode_port) {
                    // This runs every GUI event while the map tab is active in port, not only
                    // once.
                    Simulation.BIDPassenger_inst.closeHUD();
                }
                GUI.Button(new Rect(12, Simulation._hudTopPos, 100, 40), StartGame.str_TabMap, "tabFontActive");
            }
        }
        if (forecast == 1) {
            if (GUI.Button(new Rect(134, Simulation._hudTopPos, 100, 40), StartGame.str_TabForecast, "tab")) {
                Simulation._click_snd.GetComponent<AudioSource>().Play();
                closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                Simulation.BIDOther_inst.gameObject.active = true;
                Simulation.BIDOther_inst.showForecast();
                return;
            }
        }
        else {
            if (forecast == 2) {
                GUI.Button(new Rect(134, Simulation._hudTopPos, 100, 40), StartGame.str_TabForecast, "tabFontActive");
            }
        }
        if (rank == 1) {
            if (GUI.Button(new Rect(258, Simulation._hudTopPos, 100, 40), StartGame.str_TabRank, "tab")) {
                Simulation._click_snd.GetComponent<AudioSource>().Play();
                closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                Simulation.BIDOther_inst.gameObject.active = true;
                Simulation.BIDOther_inst.showRanking();
                return;
            }
        }
        else {
            if (rank == 2) {
                GUI.Button(new Rect(258, Simulation._hudTopPos, 100, 40), StartGame.str_TabRank, "tabFontActive");
            }
        }
        if (skipper_stat == 1) {
            if (GUI.Button(new Rect(391, Simulation._hudTopPos, 110, 40), StartGame.str_TabSkippers, "tab")) {
                Simulation._click_snd.GetComponent<AudioSource>().Play();
                closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                Simulation.BIDOther_inst.gameObject.active = true;
                Simulation.BIDOther_inst.StartCoroutine_Auto(Simulation.BIDOther_inst.showSkippersStats());
                return;
            }
        }
        else {
            if (skipper_stat == 2) {
                GUI.Button(new Rect(391, Simulation._hudTopPos, 110, 40), StartGame.str_TabSkippers, "tabFontActive");
            }
        }
        if (sell == 1) {
            if (GUI.Button(new Rect(1100, Simulation._hudTopPos, 110, 40), StartGame.str_TabSell, "tab")) {
                Simulation._click_snd.GetComponent<AudioSource>().Play();
                closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                Simulation.BIDOther_inst.gameObject.active = true;
                Simulation.BIDOther_inst.showSelling();
                return;
            }
        }
        else {
            if (sell == 2) {
                GUI.Button(new Rect(1100, Simulation._hudTopPos, 110, 40), StartGame.str_TabSell, "tabFontActive");
            }
        }
        if (boat == 1) {
            if (GUI.Button(new Rect(1240, Simulation._hudTopPos, 100, 40), StartGame.str_TabBoatBuy, "tab")) {
                Simulation._click_snd.GetComponent<AudioSource>().Play();
                closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                //else section is only for boats
                if (Simulation._mode_port == false) {
                    map = 1;
                    forecast = 1;
                    rank = 1;
                    sell = 1;
                    skipper_stat = 1;
                    property = 1;
                    boat = 1;
                    treasure = 1;
                    expenses = 1;
                    StartCoroutine_Auto(BuyOnlyAtPort());
                    Simulation.KeyPress_inst.hideMenu();
                }
                else {
                    Simulation.BIDBoat_inst.gameObject.active = true;
                    Simulation.BIDBoat_inst.showSelection();
                    Simulation.BIDOther_inst.gameObject.active = false;
                    return;
                }
            }
        }
        else {
            if (boat == 2) {
                GUI.Button(new Rect(1240, Simulation._hudTopPos, 100, 40), StartGame.str_TabBoatBuy, "tabFontActive");
            }
        }
        // Treasure is clickable only in treasure mode; otherwise a greyed button is drawn and its
        // clicks are ignored.
        if (treasure == 1) {
            if (Simulation._mode_treasure == false) {
                GUI.Button(new Rect(1365, Simulation._hudTopPos, 100, 40), StartGame.str_TabTreasure, "tabFontInactive");
            }
            else {
                if (GUI.Button(new Rect(1365, Simulation._hudTopPos, 100, 40), StartGame.str_TabTreasure, "tab")) {
                    Simulation._click_snd.GetComponent<AudioSource>().Play();
                    closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                    Simulation.BIDOther_inst.gameObject.active = true;
                    Simulation.BIDOther_inst.StartCoroutine_Auto(Simulation.BIDOther_inst.showTreasure());
                    return;
                }
            }
        }
        else {
            if (treasure == 2) {
                GUI.Button(new Rect(1365, Simulation._hudTopPos, 100, 40), StartGame.str_TabTreasure, "tabFontActive");
            }
        }
        if (expenses == 1) {
            if (GUI.Button(new Rect(1488, Simulation._hudTopPos, 100, 40), StartGame.str_TabExpenses, "tab")) {
                Simulation._click_snd.GetComponent<AudioSource>().Play();
                closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
                Simulation.BIDOther_inst.gameObject.active = true;
                // Last tab, so no return is needed.
                Simulation.BIDOther_inst.showExpenses();
            }
        }
        else {
            if (expenses == 2) {
                GUI.Button(new Rect(1488, Simulation._hudTopPos, 100, 40), StartGame.str_TabExpenses, "tabFontActive");
            }
        }
    }

    /// <summary>
    /// Parameters shadow the fields. Priority: the shared panel tabs win over boat, then boat over
    /// treasure. Treasure closes both panels without calling their closeHUD. With no tab at 2,
    /// nothing happens.
    /// </summary>
    public virtual void closeHUD(int map, int forecast, int rank, int sell, int skipper_stat, int property, int boat, int treasure, int expenses)
    {
        if (map == 2 || forecast == 2 || rank == 2 || sell == 2 || expenses == 2 || skipper_stat == 2) {
            Simulation.BIDOther_inst.closeHUD();
            Simulation.BIDBoat_inst.gameObject.active = false;
        }
        else {
            if (boat == 2) {
                Simulation.BIDBoat_inst.closeHUD();
                Simulation.BIDOther_inst.gameObject.active = false;
            }
            else {
                if (treasure == 2) {
                    Simulation.BIDBoat_inst.gameObject.active = false;
                    Simulation.BIDOther_inst.gameObject.active = false;
                }
            }
        }
    }

    /// <summary>
    /// Flashes the damage bar and info graphic for 0.3 s. Overlapping calls let the earliest
    /// finishing one clear the flag.
    /// </summary>
    public virtual System.Collections.IEnumerator CollideOn()
    {
        collideOn = true;
        yield return new WaitForSeconds(0.3f);
        collideOn = false;
    }

    public virtual void Main()
    {
    }
}
