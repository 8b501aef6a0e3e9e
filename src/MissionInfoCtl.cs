using UnityEngine;

/// <summary>
/// The mission info panel: title and clear reward of the mission chosen by episode and difficulty.
/// </summary>
public class MissionInfoCtl : MonoBehaviour {
	/// <summary>
	/// The slot of EpisodeCtl.missionIdx being shown.
	/// </summary>
	public static int mSelectIdx;

	public UILabel missionTitle;
	public UILabel clearReward;

	void Awake () {
		TagMgr.MissionInfoCtl = this;
	}

	public void UpdateMission () {
		int idx = EpisodeCtl.CurrentMissionIdx();

		missionTitle.text = TableMgr.MissionText_MissTitle(TableMgr.mission[idx].Mission_Text);
		clearReward.text = TableMgr.mission[idx].ClearRewardM1.ToString("#,###");
	}
}
