/*
 * Shows one episode button's medal, lock and name from the saved state of the current group. It
 * refreshes every LateUpdate. A click on an unlocked episode resets the difficulty, builds that
 * episode's mission list and opens the mission info screen.
 */
using UnityEngine;
using AssemblyCSharp;

[AddComponentMenu("NGUI/Interaction/Center Scroll View on Click")]
public class EpisodeOnClick : MonoBehaviour {
	public int epIndex;

	public UILabel LabelClear;
	public UILabel LabelName;
	public UISprite medal_s;
	public GameObject img_lock;

	public byte state; //0 = 미해금 1 = EX 2 = 2성클리어 3 = 1성클리어

	string MD_img_medal01 = "MD_img_medal01";
	string MD_img_medal02 = "MD_img_medal02";
	string MD_img_medal03 = "MD_img_medal03";

	void Start(){
		LabelClear.enabled = false;
	}

	void SetEpisode() {
		int tGroup = EpisodeCtl.GetGroup();

		// Group 1 reads saveData1; any other group reads saveData2.
		if(tGroup == 1)
		{
			state = Constant.Instance.saveData1[epIndex];
		}
		else
		{
			state = Constant.Instance.saveData2[epIndex];
		}

		//메달
		if(state == 3){
			medal_s.spriteName = MD_img_medal01;
			medal_s.enabled = true;
		}else if(state == 2){
			medal_s.spriteName = MD_img_medal02;
			medal_s.enabled = true;
		}else if(state == 1){
			medal_s.spriteName = MD_img_medal03;
			medal_s.enabled = true;
		}else{
			medal_s.enabled = false;
		}
		if(state == 0){
			img_lock.SetActive( true );
		}else{
			img_lock.SetActive( false );
		}

		//이름
		int eptIdx = EpisodeCtl.GetGroupToEpiIdx() + epIndex;

		LabelName.text = TableMgr.EpisodeGetText(eptIdx);
	}

	void LateUpdate () {
		SetEpisode();
	}

	void OnClick()
	{

		// Locked episodes ignore clicks.
		if( state == 0 ){
			return;
		}

		// Difficulty is reset to 0 before SetMissionUpdate triggers UpdateMission.
		DifficultyBtn.DifficultyLevel = 0;
		EpisodeCtl.selectIdx = epIndex;
		
		EpisodeCtl.SetMissionUpdate();
		
		TagMgr.MainUIMgr.MissionEp_GoMissionInfo();
	}
}
