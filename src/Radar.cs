/*
 * Draws a minimap in the lower-right corner with blips for objects tagged for the current mission
 * or treasure mode, placed relative to the player's boat and turned with its heading. Awake sizes
 * the map from the screen width; OnEnable, or OnGUI while no centre is set, takes the boat, lets
 * setMissionSettings choose blip texture, scale and tag, and collects the tagged objects once
 * through getTargets. OnGUI then draws the background and every blip each frame, unless a photo,
 * menu, dive or preview mode or pause is on.
 */
using UnityEngine;

[System.Serializable]
public class Radar : MonoBehaviour
{
    public Texture blip;
    public Texture blip2;
    public Texture blip3;
    public Texture radarBG;

    private GameObject[] gos; //array of blip objects in level
    private Transform centerObject; //object at center of radar (player's ship)
    private float radar_ratio; //ratio of radar zone to compass (gui) size
    private string missionTag;
    private Texture blipChoice;

    private float mapScale; //scale of radar to world, determines radius of zone
    private float guiRatio;
    private float pos_x, pos_y, mapWidth, mapHeight;
    private Vector2 mapCenter;
    private float blipWidth, radarWidth;

    public Radar()
    {
    }

    public void Awake()
    {   
        // Layout is based on a 3792-wide screen; at 1896 px guiRatio is 0.5 and the map is 187 px
        // wide.
        guiRatio = (Screen.width*1f/3792);
        pos_x = Screen.width - 590*guiRatio;
        pos_y = Screen.height - 552*guiRatio;
        mapWidth = 374*guiRatio;
        mapHeight = mapWidth;
        radarWidth = 385*guiRatio;
    }
    
    public void OnEnable()
    {
        // Without a boat no targets are gathered; OnGUI gathers them once the boat is there.
        if(Simulation._boat==null) return;
        centerObject = Simulation._boat.transform;
        setMissionSettings();
        getTargets();
    }

    public void OnGUI()
    {
        if(Simulation._mode_photo){return;}
        if(Simulation._mode_menu){return;}
        if(Simulation._mode_dive){return;}
        if(Simulation._mode_preview){return;}
        if(Pause._IsGamePaused) return;

        GUI.depth = 1;

        // Keeps retrying OnEnable each frame until the boat exists.
        if(centerObject==null) OnEnable();
        float mapCenter_x = centerObject.position.x*mapScale;
        float mapCenter_z = centerObject.position.z*mapScale;

        // visible map
        GUI.DrawTexture(new Rect(pos_x, pos_y, mapWidth, mapHeight), radarBG);
        DrawBlips();
    }

    public void drawBlip(Transform go)
    {
        Vector3 centerPos = centerObject.position;
        Vector3 extPos = go.position;
        float distanceToCenter = Vector3.Distance(centerPos,extPos);
        
        // radar_ratio is the world radius shown; with guiRatio 1 and mapScale 0.1 it is
        // 385*0.5/0.1 = 1925 units.
        if(distanceToCenter>radar_ratio) return;

        float deltaX = centerPos.x - extPos.x;
        float deltaY = centerPos.z - extPos.z;

        // The angle comes from the centre-to-target offset, shifted by 270 degrees and the boat's
        // yaw so blips turn with the heading.
        float rotationAngle = Mathf.Atan2(deltaX, deltaY)*Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;

        // Polar offset is turned into screen x and y, then shrunk by mapScale into map pixels.
        float mapDifX = distanceToCenter * Mathf.Cos(rotationAngle*Mathf.Deg2Rad);
        float mapDifY = distanceToCenter * Mathf.Sin(rotationAngle*Mathf.Deg2Rad);
        mapDifX*=mapScale;
        mapDifY*=mapScale;

        // mapCenter is already moved back by half a blip, so the blip is centred on its point.
        GUI.DrawTexture(new Rect(mapCenter.x+mapDifX, mapCenter.y+mapDifY, blipWidth, blipWidth),blipChoice);
    }
        
    public void DrawBlips()
    {
        // The array is filled once by getTargets, so destroyed objects are skipped and objects
        // tagged later never appear.
        foreach (GameObject go in gos)
        if (go!=null) drawBlip(go.transform);
    }
    
    public void getTargets()
    {
        gos = GameObject.FindGameObjectsWithTag(missionTag);
    }

    public void setMissionSettings()
    {
        // The first active mission wins; if none matches, every field keeps its earlier value.
        if(Simulation._mission0.active)
        {
            blipChoice = blip;
            blipWidth = 24*guiRatio;
            mapScale = 0.1f;
            mapCenter = new Vector2(pos_x+mapWidth/2-blipWidth/2,pos_y+mapHeight/2-blipWidth/2);
            radar_ratio = radarWidth*0.5f/mapScale;
            missionTag = "MissionItem";
        }
        else if(Simulation._mission2.active)
        {
            blipChoice = blip;
            blipWidth = 24*guiRatio;
            mapScale = 0.12f;
            mapCenter = new Vector2(pos_x+mapWidth/2-blipWidth/2,pos_y+mapHeight/2-blipWidth/2);
            radar_ratio = radarWidth*0.5f/mapScale;
            missionTag = "MissionItem";
        }
        else if(Simulation._mission1.active)
        {
            blipChoice = blip;
            blipWidth = 24*guiRatio;
            mapScale = 0.04f;
            mapCenter = new Vector2(pos_x+mapWidth/2-blipWidth/2,pos_y+mapHeight/2-blipWidth/2);
            radar_ratio = radarWidth*0.5f/mapScale;
            missionTag = "CruisePropeller";
        }
        else if(Simulation._mission3.active)
        {
            blipChoice = blip2;
            // Tornado blips are drawn larger, 90 layout pixels instead of 24.
            blipWidth = 90*guiRatio;
            mapScale = 0.1f;
            mapCenter = new Vector2(pos_x+mapWidth/2-blipWidth/2,pos_y+mapHeight/2-blipWidth/2);
            radar_ratio = radarWidth*0.5f/mapScale;
            missionTag = "Tornado";
        }
        else if(Simulation._mode_treasure)
        {
            blipChoice = blip3;
            blipWidth = 24*guiRatio;
            mapScale = 0.04f;
            mapCenter = new Vector2(pos_x+mapWidth/2-blipWidth/2,pos_y+mapHeight/2-blipWidth/2);
            radar_ratio = radarWidth*0.5f/mapScale;
            missionTag = "TreasureSpot";
        }
    }

    public void Main(){}
}
