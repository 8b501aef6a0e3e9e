/*
 * Holds static state for episode and mission selection and maps the current fighter's group to an
 * episode offset. SetMissionUpdate fills missionIdx with the selected episode's base missions, and
 * CurrentMissionIdx adds the difficulty to one of them.
 */
using UnityEngine;

public class EpisodeCtl : MonoBehaviour {
	public GameObject[] episodes;
	public static int selectIdx;
	
	public static int[] missionIdx = new int[100];

	//========================================================
	
	public static int GetGroupToEpiIdx()
	{
		int i = GetGroup ();
		int eps = 0;

		// Group 2 starts at episode table entry 3; any other group starts at 0.
		if(i == 2)
		{
			eps = 3;
		}

		return eps;
	}

	public static int GetGroup()
	{
		int group = TableMgr.fighter[ TagMgr.MainPivot.GetTableIdx() ].Group;

		return group;
	}

	public static int CurrentMissionIdx()
	{
		// The difficulty is added as an offset from the base mission: base 10 at difficulty 2
		// gives 12, clamped to the last mission.
		int idx = missionIdx[ MissionInfoCtl.mSelectIdx ] + DifficultyBtn.DifficultyLevel;
		
		if( idx > TableMgr.mission.Length-1 ){
			idx = TableMgr.mission.Length-1;
		}
		
		return idx;
		
	}
	//========================================================
	
	public static void SetMissionUpdate()
	{
		MissionInfoCtl.mSelectIdx = 0;

		// -1 marks an empty slot; callers such as CustomOnClick check for values above -1.
		for(int i = 0; i < missionIdx.Length; i++){
			missionIdx[i] = -1;
		}
		int cnt = 0;
		for(int i = 0; i < TableMgr.mission.Length; i++)
		{
			// Only difficulty-0 missions are stored, because CurrentMissionIdx adds the difficulty
			// offset later.
			if(TableMgr.episode[ selectIdx + GetGroupToEpiIdx() ].EpiSodeNo == TableMgr.mission[i].EpisodeNo && TableMgr.mission[i].DifficultyLevel == 0)
			{
				missionIdx[cnt++] = i;
				if(Debug.isDebugBuild)
				{
					if(missionIdx[cnt - 1] != -1)
					{
						if(missionIdx[cnt - 1] < TableMgr.mission_text.Length )
						{
							Debug.Log(missionIdx[cnt - 1] + "  " + TableMgr.mission_text[missionIdx[cnt - 1]].MissOrder_Korean);
						}
						else
						{
							Debug.Log(missionIdx[cnt - 1] + "  Error MissOrder_Korean");
						}
					}
				}
			}
		}

		TagMgr.MissionInfoCtl.UpdateMission();
	}
}
