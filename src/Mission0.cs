/*
 * Runs a photo mission. When enabled, it resets the HUD state and starts a coroutine that scatters
 * photographable items around the camera, placing each one from a downward sphere cast and the
 * terrain height that cast finds. Each frame, Update checks for time running out, docking or
 * damage, toggles a photo camera when the right button is released, and fires a shot on left
 * click. A shot raycasts against the Photo layer and scores how close it landed to the item's
 * pivot. A good score destroys the item, pays money and recounts the remaining items, finishing
 * the mission when none are left. OnGUI draws the viewfinder, the counters and a fading success
 * stamp from fields that these coroutines keep updated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Mission0 : MonoBehaviour
{
    //======
    // VARS
    //======	
    public GUISkin hudSkin;
    /// <summary>
    /// Prefabs that can be spawned; itemsType must have a matching entry at each index, because
    /// CreateItem reads both arrays with the same index.
    /// </summary>
    public GameObject[] itemsPrefab;
    /// <summary>
    /// Placement code per prefab, read by CreateItem: 1 spawns 5 units above the hit point with
    /// gravity, 2 spawns at y 40, 3 at y 0, and 4 at y -3 or deeper.
    /// </summary>
    public int[] itemsType;
    public Texture2D MaskTexture;
    public Texture2D photo;
    /// <summary>
    /// Probe object that CreateItem moves to a candidate spawn point, so that
    /// Simulation._spawnerCollided can report overlaps one frame later.
    /// </summary>
    public Transform testCollider;
    public Texture2D successTex;
    public AudioClip stampSound;
    public AudioClip missionSuccessMusic;
    /// <summary>
    /// Every item spawned in this run. Destroyed entries stay in the list and compare equal to
    /// null, which both Wrap_Up and MessageRemaining skip.
    /// </summary>
    public List<GameObject> itemsInstantiated;
    /// <summary>
    /// True for 0.2 s after each shot. During that time OnGUI draws the shutter mask and Update
    /// blocks another shot.
    /// </summary>
    bool photoClick = false;
    string shotPercent_str = "";
    string shotResult_str = "";
    int shotPercent = 0;
    string photosTotalStr = "";
    string pointsStr = "";
    /// <summary>
    /// Running list of localized item names, appended by CreateItem and rebuilt by
    /// MessageRemaining.
    /// </summary>
    public string whole_message = "";
    GameObject sailFRONT;
    public float spawnRay = 2.0f;
    /// <summary>
    /// A shot must score strictly above this percentage to count as a success.
    /// </summary>
    public int shotThreshold = 50;
    int FOV = 0;
    /// <summary>
    /// Outcome flag written by the most recent CreateItem call and read by SpawnItems half a second
    /// later; true means that attempt placed nothing.
    /// </summary>
    bool test_collided = false;
    /// <summary>
    /// Virtual 1600x1200 canvas; all GUI rectangles below are laid out in these units and scaled in
    /// OnGUI.
    /// </summary>
    float nativeVerticalResolution = 1200.0f;
    float nativeHorizontalResolution = 1600.0f;
    bool success = false;
    float alpha = 0;
    /// <summary>
    /// Top-left of the success stamp in virtual units; the points label scrolls upward from here as
    /// scrolly grows.
    /// </summary>
    int tex_x = 605;
    int tex_y = 500;
    float scrolly = 0;

    void OnEnable()
    {
        // Without a mission instance nothing is reset and no items are spawned.
        if (Simulation._mission0 == null) return;

        // sailFRONT is only looked up for sailboats; every later use of it is guarded by the same
        // boat-type check.
        if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
            sailFRONT = Simulation._boat.transform.Find("FrontSail").gameObject;

        // at first, the player does not see the Cameras
        Simulation._mode_photo = false;

        // Set the Numbers of Shots
        shotPercent = 0;
        // The film counter shown in the viewfinder is cached as a string and refreshed by takeShot
        // after each exposure.
        photosTotalStr = Simulation._cameraFilm.ToString();
        shotPercent_str = "";
        shotResult_str = "";
        pointsStr = "";
        success = false;
        photoClick = false;

        // Populate the LIST
        itemsInstantiated = new List<GameObject>();

        // Start Spawner
        StartCoroutine(SpawnItems());
    }

    /// <summary>
    /// Draws the viewfinder only in photo mode, while the shutter mask and success stamp depend on
    /// their own flags and can appear outside it.
    /// </summary>
    void OnGUI()
    {
        // update the resolution
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(
            Screen.width / nativeHorizontalResolution, Screen.height / nativeVerticalResolution, 1));

        // The named label styles used below come from this skin.
        GUI.skin = hudSkin;
        GUI.depth = 1;
        if (Simulation._mode_photo)
        {
            // DRAW THE CAMERA FOV/MASK
            GUI.DrawTexture(new Rect(0, 0, nativeHorizontalResolution, nativeVerticalResolution), photo);
            GUI.Label(new Rect(420, 1125, 100, 70), photosTotalStr, "topDigitalEnlarged");
            // Shows the inner camera's field of view rounded up, for example 79.2 is displayed as
            // 80.
            GUI.Label(new Rect(750, 1125, 160, 70), Mathf.CeilToInt(Simulation._camera_inner.fieldOfView).ToString(), "topDigitalEnlarged");
            GUI.Label(new Rect(700, 45, 600, 70), shotPercent_str, "topDigitalEnlarged");
            GUI.Label(new Rect(1000, 45, 600, 70), shotResult_str, "topDigitalEnlarged");
        }
        // The mask covers the top 1090 of the 1200 virtual rows, leaving the bottom strip with the
        // counters visible.
        if (photoClick)
            GUI.DrawTexture(new Rect(0, 0, 1600, 1090), MaskTexture,
                ScaleMode.StretchToFill, true);

        if (success)
        {
            // alpha is driven by FadeOnGUIAlpha and peaks at 0.5, so the stamp is drawn at most
            // half opaque.
            GUI.color = new Color(1, 1, 1, alpha);
            GUI.DrawTexture(new Rect(tex_x, tex_y, 388, 198), successTex);
            // Subtracting scrolly moves the points text upward over the stamp as the fade runs.
            GUI.Label(new Rect(tex_x, tex_y - scrolly, 360, 200), pointsStr, "fnt_whoa");
        }

    }

    /// <summary>
    /// The failure checks run before any input is read, so once one of them matches, no toggle or
    /// shot is handled in that frame.
    /// </summary>
    void Update()
    {
        // Failure reason 0 leads to a failed-mission update in missionFailed, and Wrap_Up then
        // removes the spawned items.
        if (Simulation._player_time_remaining < 1)
        {
            // TIME -- Mission Failed
            missionFailed(0);
            Wrap_Up();
        }
        else if (Simulation._mode_docking)
        {
            // Reason 3 marks the mission as failed without the reputation penalty that applies to
            // running out of film.
            missionFailed(3);
            Wrap_Up();
        }
        else if (Simulation._player_damage >= 0)
        {
            missionFailed(0);
            Wrap_Up();
        }
        else
        {
            // toggle the photo camera
            if (Input.GetMouseButtonUp(1))
            {
                // Entering photo mode closes the popup and menu first, raises the inner camera to
                // depth 0 and widens the main camera to 80 degrees.
                if (!Simulation._mode_photo)
                {
                    removeHUDS();
                    Simulation._mode_photo = true;
                    Simulation._camera_inner.depth = 0.0f;
                    Simulation._camera.GetComponent<Camera>().fieldOfView = 80;
                    // The main camera collider becomes a trigger while aiming and is set back to
                    // solid on exit and in Wrap_Up.
                    Simulation._camera.GetComponent<Collider>().isTrigger = true;
                    if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
                        sailFRONT.SetActive(false);
                    Cameras.SelectCamera(5);
                }
                else
                {
                    // Leaving photo mode reverses each change made on entry, in the same order.
                    Simulation._mode_photo = false;
                    Simulation._camera_inner.depth = -1.0f;
                    Simulation._camera.GetComponent<Camera>().fieldOfView = 70;
                    Simulation._camera.GetComponent<Collider>().isTrigger = false;
                    if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
                        sailFRONT.SetActive(true);
                    Cameras.SelectCamera(3);
                }
            }

            // Shots are only possible in photo mode.
            if (!Simulation._mode_photo) return;

            // take the shot
            if (Input.GetMouseButton(0) && Simulation._mode_photo && !photoClick)
            {
                // While the left button is held, a new shot starts each time photoClick clears,
                // which means roughly one every 0.2 s until the film runs out.
                if (Simulation._cameraFilm > 0)
                {
                    StartCoroutine(takeShot());
                }
                else
                {
                    // NO MORE PHOTOS
                    shotPercent_str = "";
                    // Pressing the shutter with no film left is a failure of reason 2, which costs
                    // reputation and shows the no-photos popup.
                    missionFailed(2);
                    Wrap_Up();
                }
            }
        }
    }


    /// <summary>
    /// Repeats CreateItem every half second until Simulation._missionItems placements succeed, then
    /// shows the objective and tutorial messages. An attempt counts as a success when test_collided
    /// is still false once the wait is over.
    /// </summary>
    public virtual IEnumerator SpawnItems()
    {
        int spawnedItems = 0;
        int tries = 0;

        whole_message = "\n";
        // START COUNTER
        while (spawnedItems < Simulation._missionItems)
        {
            // Pausing or docking stops spawning. After the loop, pause ends the coroutine without
            // cleanup, while docking calls Wrap_Up.
            if (Pause._IsGamePaused)
            {
                break;
            }

            // Player is Docking or has pressed Esc/StartButton
            if (Simulation._mode_docking)
            {
                break;
            }

            // The cap is reached after 26 attempts, whether they succeeded or not, and the mission
            // goal then shrinks to the number actually placed. For example, a goal of 5 with only
            // 3 successes becomes 3.
            if (tries > 25)
            {
                Simulation._missionItems = spawnedItems;
                break;
            }

            // CreateItem is not awaited; its result is read through test_collided after the 0.5 s
            // wait.
            StartCoroutine(CreateItem());
            yield return new WaitForSeconds(0.5f);
            tries++;
            if (test_collided)
            {
            }
            else
                spawnedItems++;
        }

        // The loop conditions are checked again so that a break out of the loop can be told apart
        // from normal completion.
        if (Pause._IsGamePaused)
        {
            yield break;
        }

        // Player is Docking or has pressed Esc/StartButton
        if (Simulation._mode_docking)
        {
            Wrap_Up();
            yield break;
        }

        // 2ยบ ARG - not so many photo items in that clima, for example
        if (spawnedItems == 0)
        {
            // With nothing placed, the mission is wrapped up at once and no objective is shown.
            Wrap_Up();
            yield break;
        }

        // The probe is hidden so that it no longer reports overlaps once spawning is done.
        testCollider.gameObject.SetActive(false);

        // WE HAVE OUR ITEMS SPAWNED
        Simulation._missionItems = spawnedItems;
        // The objective text gets the final item count, a film warning when the film count is
        // zero, and the list of spawned item names.
        string txt = string.Format(StartGame.str_MissionObjective0, Simulation._missionItems);
        if (Simulation._cameraFilm == 0)
        {
            txt = txt + "\n" + StartGame.str_needFilm;
        }
        txt = txt + whole_message;

        // Show the theTutorial !!!
        Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(txt));
        Simulation._b_radar = 1;
        Simulation._ding_snd.GetComponent<AudioSource>().Play();
        // The help message follows 4 s after the objective popup, and the remaining-items info 3 s
        // after that.
        yield return new WaitForSeconds(4);
        Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysD);

        yield return new WaitForSeconds(3);
        Simulation._b_info = 1;
        Simulation._currentMessage = string.Format(StartGame.str_remainingItems, Simulation._missionItems) + whole_message;
    }

    /// <summary>
    /// Cleanup shared by every failure, early stop and success path: it destroys surviving items
    /// and returns the camera to its non-photo settings.
    /// </summary>
    public virtual void Wrap_Up()
    {
        // DESTROY THE INSTANTIATED OBJECTS !!!
        for (int i = 0; i < itemsInstantiated.Count; i++)
        {
            // Items already photographed have been destroyed and compare equal to null, so they
            // are skipped.
            if (itemsInstantiated[i] == null)
            {
                continue;
            }
            Destroy(itemsInstantiated[i]);
        }

        Simulation._b_radar = 0;
        Simulation._radar.SetActive(false);
        Simulation._mode_preview = false;

        // Restores the same camera selection, depth, field of view and collider state that leaving
        // photo mode sets in Update.
        Cameras.SelectCamera(3);

        // FOV
        Simulation._camera_inner.depth = -1.0f;
        Simulation._camera.GetComponent<Camera>().fieldOfView = 70;
        Simulation._camera.GetComponent<Collider>().isTrigger = false;

        // sailFRONT is only set for sailboats, so the guard also avoids using an unassigned
        // reference.
        if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
            sailFRONT.SetActive(true);

        // turn OFF mission HELPERS
        Simulation.Functions_inst.disableMissionObject();
    }

    /// <summary>
    /// Shows the help hint for every reason code. Codes 0, 2 and 3 record a failed mission; other
    /// codes only show the hint.
    /// </summary>
    public virtual void missionFailed(int type)
    {

        Simulation.Functions_inst.Message_Help("e", StartGame.str_tutorial_E);
        if (type == 0)
        {
            // TIME -- Mission Failed
            Simulation.Functions_inst.updateCompletedMissions(false);
        }
        else if (type == 2)
        {
            // NO MORE PHOTOS
            Simulation.Functions_inst.updateCompletedMissions(false);
            // The integer Random.Range excludes its upper bound, so the penalty is between -18 and
            // -13.
            int newRep = Random.Range(-18, -12);
            Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(newRep));
            Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_noPhotos));

        }
        else if (type == 3)
        {
            // COLLLIDED - Mission Failed
            Simulation.Functions_inst.updateCompletedMissions(false);
        }
    }
    /// <summary>
    /// Attempts one placement. It picks a point 100 to 400 units ahead of the camera, shifted up to
    /// 200 units on x, and sphere-casts down from y 200 to find terrain. The height of the hit then
    /// decides which item types may spawn there. On any rejection it sets test_collided and exits.
    /// </summary>
    public virtual IEnumerator CreateItem()
    {
        int index = 0;
        int itemType = 0;
        GameObject created = null;
        int rndx = Random.Range(-200, 200);
        Vector3 spawnPos = Simulation._camera.transform.TransformPoint(
            Vector3.forward * Random.Range(100, 400));

        // The random offset is applied along world x, not along the camera's right direction.
        spawnPos.x = spawnPos.x + rndx;
        spawnPos.y = 200;

        RaycastHit hit = new RaycastHit();
        Physics.SphereCast(spawnPos, spawnRay, -Vector3.up, out hit, 400.0f);

        // OL-345 - ORIGINAL SIDE EFFECT !!!
        float heightOcean = 200 - hit.distance;

        // could not find the terrain, so disable the spawner and wait for next time
        if (hit.transform == null || hit.transform.name.IndexOf("Terrain") == -1)
        {
            test_collided = true;
            yield break;
        }

        // A hit between -15 and -3 allows types 2, 3 or 4; from 0 to 40 only type 1; above 40 only
        // type 2. Each branch keeps redrawing a random index until the type matches.
        if (heightOcean < -3 && heightOcean > -15)
        {
            index = Random.Range(0, itemsPrefab.Length);
            itemType = itemsType[index];
            while (itemType < 2)
            {
                index = Random.Range(0, itemsPrefab.Length);
                itemType = itemsType[index];
            }
        }
        else if (heightOcean <= 40 && heightOcean > 0)
        {
            index = Random.Range(0, itemsPrefab.Length);
            itemType = itemsType[index];
            while (itemType != 1)
            {
                index = Random.Range(0, itemsPrefab.Length);
                itemType = itemsType[index];
            }
        }
        else if (heightOcean > 40)
        {
            index = Random.Range(0, itemsPrefab.Length);
            itemType = itemsType[index];
            while (itemType != 2)
            {
                index = Random.Range(0, itemsPrefab.Length);
                itemType = itemsType[index];
            }
        }
        else
        {
            // Heights of -15 or below, and from -3 up to 0, give no placement.
            test_collided = true;
            yield break;
        }

        // THE COLLIDER WILL TELL US IF WE CAN INSTANTIATE THE OBJECTS
        Simulation._spawnerCollided = false;
        // The flag is cleared only when a type was chosen, so SpawnItems counts the attempt unless
        // a probe check below sets it again.
        test_collided = false;
        testCollider.gameObject.SetActive(false);

        // Waiting one frame while the probe is hidden lets any overlap state from the previous
        // attempt settle before the new probe is placed.
        yield return null;

        Debug.Log("@@ " + itemsPrefab[index] + " - " + index);

        // OCEAN FLOOR
        if (itemType == 1)
        {
            // Type 1 skips the probe check. It spawns 5 units above the terrain hit, facing the
            // boat, and falls under gravity.
            spawnPos.y = heightOcean + 5;
            created = (GameObject)Instantiate(itemsPrefab[index],
                spawnPos, Quaternion.LookRotation(Simulation._boat.transform.position - spawnPos));

            // OL-473 - USE TAG SpawnPrefab to define Layer && Marked Object on CREATION
            if (created.tag == "SpawnPrefab")
            {
                created.tag = "MissionItem";
                created.layer = LayerMask.NameToLayer("Photo");
            }
            else
            {
                foreach (Transform child in created.transform)
                {
                    if (child.CompareTag("SpawnPrefab"))
                    {
                        child.gameObject.tag = "MissionItem";
                        child.gameObject.layer = LayerMask.NameToLayer("Photo");
                    }
                }

            }

            // Unknown prefab names localize to null, which adds only the separator to the message.
            whole_message = whole_message + " :: " + localizeItemName(itemsPrefab[index].name);
            itemsInstantiated.Add(created);
            created.GetComponent<Rigidbody>().useGravity = true;

        }
        // ON THE SEA
        else if (itemType == 2)
        {
            // Surface items are probed at y 40; one frame is needed before the trigger callback
            // has set Simulation._spawnerCollided.
            spawnPos.y = 40;
            testCollider.position = spawnPos;
            testCollider.gameObject.SetActive(true);
            // wait for spawner update
            yield return null;
            // could not spawn
            if (Simulation._spawnerCollided)
            {
                test_collided = true;
                yield break;
            }

            created = (GameObject)Instantiate(itemsPrefab[index], spawnPos, Quaternion.identity);
            // OL-473 - USE TAG SpawnPrefab to define Layer && Marked Object on CREATION
            if (created.tag == "SpawnPrefab")
            {
                created.tag = "MissionItem";
                created.layer = LayerMask.NameToLayer("Photo");
            }
            else
            {
                foreach (Transform child in created.transform)
                {
                    if (child.CompareTag("SpawnPrefab"))
                    {
                        child.gameObject.tag = "MissionItem";
                        child.gameObject.layer = LayerMask.NameToLayer("Photo");
                    }
                }

            }

            whole_message = whole_message + " :: " + localizeItemName(itemsPrefab[index].name);
            itemsInstantiated.Add(created);
        }
        // UNDER WATER
        else if (itemType == 3)
        {
            // Type 3 follows the same probe-then-spawn sequence, at y 0.
            spawnPos.y = 0;
            testCollider.position = spawnPos;
            testCollider.gameObject.SetActive(true);
            // wait for spawner update
            yield return null;
            // could not spawn
            if (Simulation._spawnerCollided)
            {
                test_collided = true;
                yield break;
            }

            created = (GameObject)Instantiate(itemsPrefab[index], spawnPos, Quaternion.identity);
            // OL-473 - USE TAG SpawnPrefab to define Layer && Marked Object on CREATION
            if (created.tag == "SpawnPrefab")
            {
                created.tag = "MissionItem";
                created.layer = LayerMask.NameToLayer("Photo");
            }
            else
            {
                foreach (Transform child in created.transform)
                {
                    if (child.CompareTag("SpawnPrefab"))
                    {
                        child.gameObject.tag = "MissionItem";
                        child.gameObject.layer = LayerMask.NameToLayer("Photo");
                    }
                }

            }


            whole_message = whole_message + " :: " + localizeItemName(itemsPrefab[index].name);
            itemsInstantiated.Add(created);
        }
        // AIR / FLYING
        else if (itemType == 4)
        {
            // The item named Dolphin always uses y -3; other type 4 items get a random height
            // between -3 and the terrain height found below.
            if (itemsPrefab[index].name == "Dolphin")
            {
                spawnPos.y = -3;
                testCollider.position = spawnPos;
                testCollider.gameObject.SetActive(true);
                // wait for spawner update
                yield return null;
                // could not spawn
                if (Simulation._spawnerCollided)
                {
                    test_collided = true;
                    yield break;
                }

            }
            else
            {
                spawnPos.y = UnityEngine.Random.Range(-3, heightOcean);
                testCollider.position = spawnPos;
                testCollider.gameObject.SetActive(true);
                // wait for spawner update
                yield return null;
                // could not spawn
                if (Simulation._spawnerCollided)
                {
                    test_collided = true;
                    yield break;
                }
            }

            created = (GameObject)Instantiate(itemsPrefab[index], spawnPos, Quaternion.identity);
            // OL-473 - USE TAG SpawnPrefab to define Layer && Marked Object on CREATION
            if (created.tag == "SpawnPrefab")
            {
                created.tag = "MissionItem";
                created.layer = LayerMask.NameToLayer("Photo");
            }
            else
            {
                foreach (Transform child in created.transform)
                {
                    if (child.CompareTag("SpawnPrefab"))
                    {
                        child.gameObject.tag = "MissionItem";
                        child.gameObject.layer = LayerMask.NameToLayer("Photo");
                    }
                }

            }
            whole_message = whole_message + " :: " + localizeItemName(itemsPrefab[index].name);
            itemsInstantiated.Add(created);
        }
    }

    /// <summary>
    /// Plays the shutter sound, holds the mask for 0.2 s and then uses up one unit of film before
    /// scoring. Film is therefore deducted even for a shot that misses every item.
    /// </summary>
    public virtual IEnumerator takeShot()
    {
        photoClick = true;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.2f);
        photoClick = false;

        Simulation._cameraFilm--;

        photosTotalStr = Simulation._cameraFilm.ToString();
        shotPercent_str = "";
        shotResult_str = "";

        // Clearing both strings first means that a miss leaves the score and result labels empty.
        StartCoroutine(determineShotPercent());

    }

    /// <summary>
    /// Casts up to 800 units along the camera's forward axis against the Photo layer only. The
    /// score is 100 minus the distance from the hit point to the item's pivot, multiplied by 260
    /// divided by the collider's x-by-y bounds area, with the area floored at 5. For example, an
    /// area of 12 gives a factor of about 21.67, and a hit 2 units off pivot scores int(56.67),
    /// which is 56.
    /// </summary>
    public virtual IEnumerator determineShotPercent()
    {
        RaycastHit hit = new RaycastHit();
        shotPercent = 0;

        int layerMask = 1 << LayerMask.NameToLayer("Photo");

        if (Physics.Raycast(Simulation._camera.transform.position, Simulation._camera.transform.forward, out hit, 800.0f, layerMask))
        {
            if (hit.transform.tag == "MissionItem")
            {
                float accuracy = Vector3.Distance(hit.point, hit.transform.position);

                // The floor of 5 limits the factor to at most 52 per unit of distance, so very
                // small items are not scored to 0 by tiny misses.
                float accuracyBounds = hit.collider.bounds.size.x * hit.collider.bounds.size.y;
                if (accuracyBounds < 5.0f)
                    accuracyBounds = 5.0f;

                float threshold = 260 / accuracyBounds;

                shotPercent = (int)(100 - accuracy * threshold);
                shotPercent = Mathf.Clamp(shotPercent, 0, 100);

                Debug.Log("@@" + Time.time+ " HIT: " + hit.transform.name + "  " + hit.transform.tag + "...accuracy:" + accuracy + " thres:" + hit.distance + " shotPercent:" + shotPercent + " bounds:" + accuracyBounds);

                StartCoroutine(countShotPercent());
                if (shotPercent > shotThreshold)
                {
                    // SUCCESS
                    success = true;

                    // One success lowers the goal by one and destroys the whole item, or its
                    // parent when the tagged collider is a child.
                    Simulation._missionItems--;
                    if (hit.transform.parent == null)
                        Destroy(hit.transform.gameObject);
                    else
                        Destroy(hit.transform.parent.gameObject);

                    // Scores of 51 to 75 succeed without the OK label.
                    if (shotPercent > 75)
                        shotResult_str = StartGame.str_shootOK;
                    // The reward is the score minus 20, so a score of 56 pays 36.
                    int pointsAwarded = shotPercent - 20;
                    pointsStr = pointsAwarded.ToString() + StartGame.moneySymbol;
                    // Simulation._player_money is stored as a string and is parsed here before the
                    // reward is added.
                    Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + pointsAwarded));
                    AudioSource.PlayClipAtPoint(stampSound, Simulation._camera.transform.position);


                    // Waits out the 3 s stamp fade before recounting the items, so the remaining
                    // list and any mission finish come after the animation.
                    yield return StartCoroutine(FadeOnGUIAlpha(3.0f, Fade.Out));
                    StartCoroutine(MessageRemaining());

                }
                else
                {
                    shotResult_str = StartGame.str_shootFailed;
                }
            }


        }
    }

    /// <summary>
    /// Animates the displayed score in steps of 4 per frame and stops early if a new shot starts.
    /// It can overshoot: a score of 58 ends on 60/100.
    /// </summary>
    public virtual IEnumerator countShotPercent()
    {
        int shotCount = 0;
        shotPercent_str = shotCount.ToString() + "/100";
        // CREATE SHOT PERCENT
        while (shotCount < shotPercent && !photoClick)
        {
            shotCount += 4;
            yield return null;
            shotPercent_str = shotCount.ToString() + "/100";
        }

    }

    /// <summary>
    /// Awards 5 to 12 reputation, because the integer Random.Range excludes 13. It also sets the
    /// goal to zero and records the mission as completed.
    /// </summary>
    public virtual void SuccessFinish()
    {
        int newRep = Random.Range(5, 13);
        Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(newRep));

        Simulation._missionItems = 0;

        Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic, Vector3.zero, 0.3f);

        Simulation.Functions_inst.updateCompletedMissions(true);
        Simulation.Messages_inst.AddMessage(StartGame.str_allPhotos);

    }

    /// <summary>
    /// Called on entering photo mode so that the popup and any open menu do not cover the
    /// viewfinder.
    /// </summary>
    public virtual void removeHUDS()
    {
        // POPUP
        Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.HideHover());

        // MENU
        if (Simulation._mode_menu)
            Simulation.KeyPress_inst.hideMenu();
    }


    /// <summary>
    /// Moves i from 0 to 1 over timer seconds. alpha follows the lerp scaled by 0.5, and the label
    /// rises 130 virtual units per second, about 390 over the 3 s fade. Completion clears the stamp
    /// and resets the scroll for the next success.
    /// </summary>
    public IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;
        while (i < 1.0f)
        {
            i += step * Time.deltaTime;
            alpha = Mathf.Lerp(start, end, i) * 0.5f;

            scrolly = scrolly + 130 * Time.deltaTime;
            yield return null;
        }

        success = false;
        scrolly = 0;
        pointsStr = "";

    }

    /// <summary>
    /// Rebuilds the remaining-items message from surviving entries, yielding one frame per item. It
    /// then either finishes the mission, when none remain, or posts the count.
    /// </summary>
    public IEnumerator MessageRemaining()
    {
        

        int count = 0;
        whole_message = "";
        
        for (int i = 0; i < itemsInstantiated.Count; i++)
        {
            if (itemsInstantiated[i] == null) continue;

            string nameStr = itemsInstantiated[i].name;
            // Instantiated objects carry a "(Clone)" suffix, which is removed so the name matches
            // the keys in localizeItemName.
            nameStr = nameStr.Replace("(Clone)", "");

            whole_message = whole_message + " :: " + localizeItemName(nameStr);
            Simulation.Messages_inst.AddMessage(":: " + localizeItemName(nameStr));

            count++;
            yield return null;

        }

        // No surviving items means that every spawned item has been photographed, so the success
        // path and the cleanup both run.
        if ( count == 0) {
            SuccessFinish();
            Wrap_Up();
        } else {
            whole_message = string.Format(StartGame.str_remainingItems, count) + whole_message;
            Simulation._b_info = 1;
            Simulation._currentMessage = whole_message;
            Simulation.Messages_inst.AddMessage(string.Format(StartGame.str_remainingItems, count));
        }
    }

    /// <summary>
    /// Maps prefab names to localized display strings and returns null for any other name; matching
    /// is exact and case-sensitive.
    /// </summary>
    public virtual string localizeItemName(string itemName)
    {
        return itemName == "Shark" ? StartGame._photo_Shark :
             itemName == "Salaxi" ? StartGame._photo_Ray :
            itemName == "Whale" ? StartGame._photo_Whale :
            itemName == "Dolphin" ? StartGame._photo_Dolphin :
            itemName == "Ancient Statue" ? StartGame._photo_AncientStatue :
            itemName == "Tropic Bird" ? StartGame._photo_TropicBird :
            itemName == "Water Plane" ? StartGame._photo_WaterPlane :
            null;
    }

}
