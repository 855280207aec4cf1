/*
 * Serializable enum with three values: Booking, BookingSelect or None.
 */
using System;
using UnityEngine;

[Serializable]
public enum Tab1
{
	Booking,
	BookingSelect,
	None
}
