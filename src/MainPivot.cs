using UnityEngine;

/// <summary>
/// The menu's fighter pivot: the AirtPlanePivot it holds is the chosen fighter.
/// </summary>
public class MainPivot : MonoBehaviour {
	public AirtPlanePivot airplane;

	void Awake () {
		TagMgr.MainPivot = this;
	}

	/// <summary>
	/// The chosen fighter's row in TableMgr.fighter.
	/// </summary>
	public int GetTableIdx () {
		return airplane.index;
	}
}
