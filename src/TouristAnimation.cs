/*
 * Attaches one public string identifier, animId, to a scene object.
 */
using System;
using UnityEngine;

[Serializable]
public class TouristAnimation : MonoBehaviour
{
	public string animId;
}
