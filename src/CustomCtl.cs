using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the custom-mission list for the fighter group currently chosen, one row per mission with
/// alternating row prefabs.
/// </summary>
public class CustomCtl : MonoBehaviour {
	public List< int > idxs;
	public UILabel		title;
	public UILabel		level;
	public UILabel		missionRe;

	public GameObject mission_01;
	public GameObject mission_02;
	public List< GameObject > objs = new List<GameObject>();
	public float posY = 173;
	public float Height = 92;
	int selectGroup = -1;

	void Awake(){
		TagMgr.CustomCtl = this;
	}
	
	void Start () {
		TagMgr.CustomCtl = this;
		Init();
	}
	
	public void Init(){
		
		//다른 그룹의 커스텀 미션을 보고 있다면 해당 미션 갱신
		int group = TableMgr.fighter[ TagMgr.MainPivot.GetTableIdx() ].Group;
		// Rebuilds only when the group changes; selectGroup starts at -1, so the first call always
		// builds.
		if( selectGroup != group ){
			//현재 선택한 그룹과 다른 경우.
			selectGroup = group;
			
			//에피소드 인덱스 계산.
			int group_select = 0;
			// Group 2 reads missions with EpisodeNo 1; any other group reads EpisodeNo 0.
			if( selectGroup == 2 )group_select = 1;
			
			//기존 데이터 삭제
			for( int i = 0; i < idxs.Count; i++ )idxs.RemoveAt( i );
			idxs = new List<int>();
			
			for(int i = 0; i < TableMgr.mission.Length; i++ ){
				if( TableMgr.mission[i].EpisodeNo == group_select ){
					idxs.Add( i );
				}
			}
			
			// Rows are created as the missions need them; later builds reuse objs by index and hide
			// the rows beyond this group's missions.
			
			//첫 실행일 경우
			for( int i = 0; i < idxs.Count; i++ ){
				
				if( i >= objs.Count ){
					//다음 오브젝트 추가
					if(i % 2 == 0){
						objs.Add( Instantiate(mission_01, Vector3.zero, Quaternion.identity ) as GameObject );
						
						objs[i].transform.parent = this.transform;
						objs[i].transform.localScale = Vector3.one;
						// Rows stack downward from posY: row 2 with Height 92 sits at 173 - 184 =
						// -11.
						objs[i].transform.localPosition = new Vector3(0, posY - i*Height, 0 );
					}else{
						objs.Add( Instantiate(mission_02, Vector3.zero, Quaternion.identity ) as GameObject );
						
						objs[i].transform.parent = this.transform;
						objs[i].transform.localScale = Vector3.one;
						objs[i].transform.localPosition = new Vector3(0, posY - i*Height, 0 );
					}
				}
				
				objs[i].SetActive( true );
				
				//미션 인덱스 세팅
				CustomOnClick co = objs[i].GetComponent<CustomOnClick> ();
				co.missionIdx = idxs[i];
				
				//커스텀 세팅
				co.SetCustom(co.missionIdx);
				
				if(Debug.isDebugBuild)
				{
					Debug.Log("CUSTOM IDX : " + idxs[i]);
				}
			}
			for( int i = idxs.Count; i < objs.Count; i++ )objs[i].SetActive( false );
			
			title.text		 = TableMgr.Text_UIGetText(95);
			level.text		 = TableMgr.Text_UIGetText(96);
			missionRe.text   = TableMgr.Text_UIGetText(20);
		}
	}
}
