/*
 * Holds a public integer index on a pivot object, defaulting to zero.
 */
using UnityEngine;

public class AirtPlanePivot : MonoBehaviour {
	public int index = 0;
}
