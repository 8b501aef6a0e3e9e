/*
 * Fills one custom-mission row from the mission table and starts that mission when asked.
 * SetCustom writes the title, stars, reward and fee, and LateUpdate repeats it every third frame.
 * MissionStart puts the mission in EpisodeCtl's first slot, takes the fee from local money and
 * sends the user record to App42 storage. LateUpdate then polls that callback to either load the
 * game or refund the fee.
 */
using UnityEngine;
using AssemblyCSharp;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class CustomOnClick : MonoBehaviour {
	public int	missionIdx;
	
	public UILabel title;
	public UISprite[] stars;
	public UISprite img_icon;
	public UILabel AccessFee_M;
	public UILabel Mission_Start;
	public UILabel ClearRewardM1;
	public UILabel ClearRewardG1;
	public UISprite iconM;
	public UISprite iconG;

	//StorageService 설정.
	private ServiceAPI sp;
	private StorageService storageService;
	private StorageResponseInsert callBackInsert;

	private int accessFee_M;

	public string starSpriteName = "CM_img_diff_star";

	public void SetTitle( string s ){
		title.text = s;
	}
	public void SetStar( int cnt ){
		// Sets only the first cnt star sprites; the rest keep whatever sprite they already had.
		for(int i = 0; i < cnt; i++ ){
			stars[i].spriteName = starSpriteName;			
		}
	}

	public void SetCustom( int midx ){
		SetTitle( TableMgr.MissionText_MissTitle( TableMgr.mission[midx].Mission_Text ));
		SetStar( TableMgr.mission[midx].DifficultyLevel );
		// A money reward takes priority: the gold reward and icon show only when the money reward
		// is zero or less.
		if(TableMgr.mission[midx].ClearRewardM1 > 0){
			ClearRewardM1.enabled = true;
			// "#,###" adds group separators, so 1500 shows as "1,500".
			ClearRewardM1.text = TableMgr.mission[midx].ClearRewardM1.ToString("#,###");
			iconM.enabled = true;
			iconG.enabled = false;
			ClearRewardG1.enabled = false;
		}else{
			ClearRewardG1.enabled = true;
			ClearRewardG1.text = TableMgr.mission[midx].ClearRewardG1.ToString("#,###");
			iconM.enabled = false;
			iconG.enabled = true;
			ClearRewardM1.enabled = false;
		}
		accessFee_M = TableMgr.mission[midx].AccessFee_M;
		// The fee is shown as a negative amount, so 300 appears as "-300".
		AccessFee_M.text = (-accessFee_M).ToString("#,###");
		Mission_Start.text = TableMgr.Text_UIGetText(21);
	}

	void OnClick(){
		Debug.Log ("MissionInfoCtl.mSelectIdx : " + MissionInfoCtl.mSelectIdx);
	}

	public void MissionStart(){
		// Custom missions always use slot 0, so EpisodeCtl.CurrentMissionIdx reads this mission
		// plus the chosen difficulty.
		MissionInfoCtl.mSelectIdx = 0;

		EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx] = missionIdx;
		
		Debug.Log ("MISSION IDX : " + EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx]);

		if(EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx] > -1)
		{
			// The player's money must be strictly greater than the fee; otherwise popup 1 is shown
			// instead.
			if(accessFee_M < Constant.Instance.userM)
			{
				TagMgr.MainUIMgr.CreateWaitPopup();
				WaitPopup.state = WaitPopup.STATE.CustomMissionStart;

				// Money is deducted locally before the remote save, and LateUpdate adds the fee
				// back if the save fails.
				Constant.Instance.UpdateUser(Constant.Instance.userBP, Constant.Instance.userM - accessFee_M, Constant.Instance.userGold);

				sp =  new ServiceAPI( Constant.Instance.apiKey, Constant.Instance.secretKey );
				storageService = sp.BuildStorageService();
				// The callback is kept in a field so LateUpdate can poll its error code on later
				// frames.
				storageService.UpdateDocumentByKeyValue (Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey,
				                                  Constant.Instance.userName, Constant.Instance.GetUserStr(), callBackInsert = new StorageResponseInsert() );
			}
			else
			{
				TagMgr.MainUIMgr.CreatePopup(1);
			}
		}
	}

	// Update is called once per frame
	void LateUpdate () {
		// Refreshing every third frame keeps the row in step with table text changes without
		// redoing it every frame.
		if( Time.frameCount % 3 == 0 ){
			SetCustom( missionIdx );
		}

		// Polls the App42 callback each frame; on success it closes the wait popup and acts on the
		// saved popup state, on failure it closes the wait popup and gives the fee back.
		if(callBackInsert != null)
		{
			if(Constant.STATUS_SUCCESS == callBackInsert.getAttErrorCode())
			{
				Destroy ((GameObject)TagMgr.MainUIMgr.waitPopup.Pop ());
				callBackInsert = null;
				
				switch (WaitPopup.state) {
				case WaitPopup.STATE.CustomMissionStart:
					// LoadingUIScene's LoadingMgr reads sceneName, so this makes the loading
					// screen go on to the game scene.
					LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;	// game -> main menu
					Application.LoadLevel ("LoadingUIScene");
					break;
				case WaitPopup.STATE.None:
					break;
				}
				
				WaitPopup.state = WaitPopup.STATE.None;

			}
			else if(Constant.STATUS_WATEING == callBackInsert.getAttErrorCode())
			{
				
			}
			else
			{
				Destroy ((GameObject)TagMgr.MainUIMgr.waitPopup.Pop ());
				callBackInsert = null;
				Constant.Instance.UpdateUser(Constant.Instance.userBP, Constant.Instance.userM + accessFee_M, Constant.Instance.userGold);
				WaitPopup.state = WaitPopup.STATE.None;
			}
			
		}
	}
}
