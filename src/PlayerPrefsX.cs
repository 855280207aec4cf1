/*
 * Stores arrays and vectors in PlayerPrefs as single strings whose elements are joined by a
 * separator: | for ints and floats, and a chosen character or a newline for strings. Getters split
 * the string back apart and parse each element. The overloads with defaults build a filled array
 * only when the key is absent. A Vector3 is kept as a three-float array.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class PlayerPrefsX : MonoBehaviour
{
	public PlayerPrefsX()
	{
	}

	public static bool SetVector3(string key, Vector3 vector)
	{
		float[] floatArray = new float[3] { vector.x, vector.y, vector.z };
		return SetFloatArray(key, floatArray);
	}

	public static Vector3 GetVector3(string key)
	{
		float[] floatArray = GetFloatArray(key);
		// A missing key yields an empty array, so fewer than three values reads back as
		// Vector3.zero.
		return (floatArray.Length < 3) ? Vector3.zero : new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}

	public static bool SetIntArray(string key, int[] intArray)
	{
		// An empty array is not stored and returns false; its key is removed, so it reads back empty.
		if (intArray.Length == 0)
		{
			PlayerPrefs.DeleteKey(key);
			return false;
		}
		// Example: {3, 5, 7} is written as 3|5|7. The last element is appended after the loop so
		// no trailing separator is left.
		StringBuilder stringBuilder = new StringBuilder();
		int i;
		for (i = 0; i < intArray.Length - 1; i++)
		{
			stringBuilder.Append(intArray[i]).Append("|");
		}
		stringBuilder.Append(intArray[i]);
		// If PlayerPrefs.SetString throws, the failure is reported as false instead of
		// propagating.
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return new int[0];
		}
		string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
		int[] intArray = new int[stringArray.Length];
		for (int i = 0; i < stringArray.Length; i++)
		{
			intArray[i] = global::UnityScript.Lang.UnityBuiltins.parseInt(stringArray[i]);
		}
		return intArray;
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetIntArray(key);
		}
		// A stored array is returned at its stored length, whatever defaultSize is.
		int[] array = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static bool SetFloatArray(string key, float[] floatArray)
	{
		// Unlike SetIntArray, an empty array leaves any value already under the key in place.
		if (floatArray.Length == 0)
		{
			return false;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i;
		for (i = 0; i < floatArray.Length - 1; i++)
		{
			stringBuilder.Append(floatArray[i]).Append("|");
		}
		stringBuilder.Append(floatArray[i]);
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}

	public static float[] GetFloatArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return new float[0];
		}
		string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
		float[] floatArray = new float[stringArray.Length];
		for (int i = 0; i < stringArray.Length; i++)
		{
			floatArray[i] = global::UnityScript.Lang.UnityBuiltins.parseFloat(stringArray[i]);
		}
		return floatArray;
	}

	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetFloatArray(key);
		}
		float[] array = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static bool SetStringArray(string key, string[] stringArray, char separator)
	{
		if (stringArray.Length == 0)
		{
			PlayerPrefs.DeleteKey(key);
			return false;
		}
		try
		{
			// An element that contains the separator comes back split into extra elements.
			PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		return SetStringArray(key, stringArray, "\n"[0]);
	}

	public static string[] GetStringArray(string key, char separator)
	{
		// A key that holds an empty string reads back as one empty element, not an empty array.
		return (!PlayerPrefs.HasKey(key)) ? new string[0] : PlayerPrefs.GetString(key).Split(separator);
	}

	public static string[] GetStringArray(string key)
	{
		return (!PlayerPrefs.HasKey(key)) ? new string[0] : PlayerPrefs.GetString(key).Split("\n"[0]);
	}

	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator);
		}
		string[] array = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}

	public virtual void Main()
	{
	}
}
