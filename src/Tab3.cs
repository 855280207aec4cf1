/*
 * Serializable enum of eight choices; None is value 0, so it is the default.
 */
using System;
using UnityEngine;

[Serializable]
public enum Tab3
{
	None,
	Map,
	Forecast,
	Ranking,
	Selling,
	Expenses,
	SkippersStats,
	Treasure
}
