/*
 * Shows the platform and data path in this object's GUIText, downloads POWERBOAT-1.assetbundle
 * from a platform-dependent base URL, and places its main asset at the origin. The copy is tagged
 * NPC and made kinematic, with SelfRotate on and MoveBoat and BobbingBoat off. It then keeps only
 * Boat-High active, passes a BoatValues entry to calculateBoatPrice, and unloads the bundle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TestBundles : MonoBehaviour
{
	public virtual void Start()
	{
		this.guiText.text = Application.platform + "   " + Application.dataPath;
		this.StartCoroutine(this.LoadBoat());
	}

	public virtual string GetBaseUrl()
	{
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			return "file://" + Application.dataPath + "/../bundles/";
		}
		if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			return "../bundles/";
		}
		if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			return "file://" + Application.dataPath + "/../bundles/";
		}
		return "bundles/";
	}

	public virtual IEnumerator LoadBoat()
	{
		string fullUrl = this.GetBaseUrl() + "POWERBOAT-1.assetbundle";
		WWW cachedDownload = new WWW(fullUrl);
		// Waits for the download to finish; on error the WWW is disposed and loading stops without
		// creating a boat.
		yield return cachedDownload;
		if (cachedDownload.error != null)
		{
			Debug.LogError(cachedDownload.error);
			cachedDownload.Dispose();
			cachedDownload = null;
			yield break;
		}
		AssetBundle currentBundle = cachedDownload.assetBundle;
		cachedDownload.Dispose();
		cachedDownload = null;
		if (currentBundle == null)
		{
			yield break;
		}
		GameObject go = currentBundle.mainAsset as GameObject;
		if (go != null)
		{
			GameObject nextboat = UnityEngine.Object.Instantiate(go, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			nextboat.tag = "NPC";
			nextboat.rigidbody.isKinematic = true;
			nextboat.GetComponent<SelfRotate>().enabled = true;
			nextboat.GetComponent<MoveBoat>().enabled = false;
			nextboat.GetComponent<BobbingBoat>().enabled = false;
			// GameObject.Find searches the whole scene, not just the new instance.
			GameObject lodVersion = GameObject.Find("Boat-High");
			// Only the high detail model stays active; Find returns null if Boat-High is absent or
			// inactive.
			if (lodVersion != null)
			{
				lodVersion.SetActiveRecursively(true);
			}
			lodVersion = GameObject.Find("Boat-Medium");
			if (lodVersion != null)
			{
				lodVersion.SetActiveRecursively(false);
			}
			lodVersion = GameObject.Find("Boat-Low");
			if (lodVersion != null)
			{
				lodVersion.SetActiveRecursively(false);
			}
			BoatValues boatValues = nextboat.GetComponent<BoatValues>();
			Simulation.Functions_inst.calculateBoatPrice(boatValues.boatValues[3]);
		}
		else
		{
			Debug.Log("Couldnt load Boat");
		}
		// The instantiated boat stays; the bundle's own data is released.
		currentBundle.Unload(false);
	}

	public virtual void Main()
	{
	}
}
