/*
 * Groups a finger ID with its First and Last Touchinfo and a stationary flag.
 */
using UnityEngine;

public struct TouchinfoParent
{
	public Touchinfo First;

	public Touchinfo Last;

	public int FingerID;

	public bool GestureStationary;
}
