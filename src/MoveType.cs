/*
 * Serializable enum choosing whether a move is measured by Time or Speed.
 */
using System;
using UnityEngine;

[Serializable]
public enum MoveType
{
	Time,
	Speed
}
