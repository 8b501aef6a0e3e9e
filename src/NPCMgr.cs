using UnityEngine;

/// <summary>
/// The NPC manager of a battle. The flight game raises the kill counters, which the save keeps, and
/// Move_SucConditionCur, the moves made toward the tutorial's goal.
/// </summary>
public class NPCMgr : MonoBehaviour {
	public static long InfantryKilled;
	public static long AircraftsDestroyed;
	public static long VehiclesDestroyed;
	public static long BuildingsDestroyed;

	public int Move_SucConditionCur;

	void Awake () {
		TagMgr.NPCMgr = this;
	}
}
