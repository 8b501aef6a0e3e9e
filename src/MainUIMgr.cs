using UnityEngine;

/// <summary>
/// The main menu's UI manager: message popups, the episode and mission info panels, and the way into
/// the tutorial.
/// </summary>
public class MainUIMgr : UIMgrBase
{
	/// <summary>
	/// Set when the player enters the tutorial from the menu.
	/// </summary>
	public static bool isTutorial;

	public GameObject episodePanel;
	public GameObject missionInfoPanel;

	void Awake()
	{
		TagMgr.MainUIMgr = this;
	}

	public void CreatePopup(int popupidx)
	{
		GameObject go = (GameObject)Instantiate(_Popup);
		go.transform.parent = Anchor;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		Popup popup = go.GetComponent<Popup>();
		popup.SetPopup(popupidx);
	}

	public void MissionEp_GoMissionInfo()
	{
		episodePanel.SetActive(false);
		missionInfoPanel.SetActive(true);
	}

	/// <summary>
	/// The tutorial button (Main's label 103): the chosen fighter's group picks the tutorial scene,
	/// loaded through the loading scene.
	/// </summary>
	public void TutorialStart()
	{
		isTutorial = true;
		LoadingMgr.sceneName = EpisodeCtl.GetGroup() == 1 ? LoadingMgr.SCENE_A_TUTORIAL : LoadingMgr.SCENE_C_TUTORIAL;
		Application.LoadLevel("LoadingUIScene");
	}
}
