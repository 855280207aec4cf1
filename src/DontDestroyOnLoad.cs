/*
 * Keeps its object alive across scene loads, then destroys it once the scene named sceneLoaded is
 * active.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroyOnLoad : MonoBehaviour
{
    public	 string sceneLoaded;

    public	 void Awake() {
        DontDestroyOnLoad(transform.gameObject);
    }

    public	 void Update() {
        if(Application.loadedLevelName == sceneLoaded)
            Destroy(gameObject);
    }
}
