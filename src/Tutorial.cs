using UnityEngine;

/// <summary>
/// Tutorial overlay driven by tutorial_state: 0 waits for the first touch, 1 to 4 step through the
/// tips, and tips 2 and 3 pause the game by setting timeScale to 0.
/// </summary>
public class Tutorial : MonoBehaviour {

	public UILabel textIdx98;	// idx 98 text: touch screen to start

	public UILabel textIdx99;	// idx 99 text: accel control
	public UILabel textIdx83;	// idx 83 text: move
	public UILabel textIdx101;	// idx 101 text: press and destroy the enemy with main weapons
	
	public UILabel textIdx117;	// idx 117 text: tutorial complete
	public UILabel textIdx118;	// idx 118 text: you got ... gold

	public GameObject tutorial_tip01;	// touch screen to start
	public GameObject tutorial_tip02;	// accel control. touch screen to proceed
	public GameObject tutorial_tip03;	// press
	public GameObject tutorial_tip04;	// tutorial successfully completed

	int tutorial_state;

	// Use this for initialization
	void Start () {
		textIdx98.text = TableMgr.Text_UIGetText(98);

		textIdx99.text = TableMgr.Text_UIGetText(99);
		textIdx83.text = TableMgr.Text_UIGetText(83);
		textIdx101.text = TableMgr.Text_UIGetText(101);

		textIdx117.text = TableMgr.Text_UIGetText(117);
		textIdx118.text = TableMgr.Text_UIGetText(118);

		tutorial_tip01.SetActive( true );
		tutorial_tip02.SetActive( false );
		tutorial_tip03.SetActive( false );
		tutorial_tip04.SetActive( false );
		
		// The object starts hidden, so whatever shows it later sees tip 1 already active and the
		// others off.
		this.gameObject.SetActive (false);
	}

	public bool isTutorialActive(){
		// && binds tighter than ||, so the isTutorial flag only gates tip 1; any other active tip
		// makes this true on its own.
		return MainUIMgr.isTutorial && tutorial_tip01.activeSelf || tutorial_tip02.activeSelf || tutorial_tip03.activeSelf || tutorial_tip04.activeSelf;
	}
	
	// Update is called once per frame
	public void LateUpdate () {
		if( tutorial_state == 1 )
		{
			// Move_SucConditionCur counts progress from the NPC manager; 1 shows the accel tip and
			// 5 shows the press tip.
			if( TagMgr.NPCMgr.Move_SucConditionCur == 1 )
			{
				tutorial_state = 2;
				tutorial_tip02.SetActive(true);
				Time.timeScale = 0;
			}
		}
		else if( tutorial_state == 2 )
		{
			// Only the first touch while tip 2 is up resumes time; later touches in state 2 do
			// nothing until the count reaches 5.
			if( tutorial_tip02.activeSelf && Input.GetMouseButtonDown(0) )
			{
				tutorial_tip02.SetActive(false);
				Time.timeScale = 1;
			}

			if( TagMgr.NPCMgr.Move_SucConditionCur == 5 )
			{
				tutorial_state = 3;
				tutorial_tip03.SetActive(true);
				Time.timeScale = 0;
			}
		}
		else if( tutorial_state == 3 )
		{
			if( Input.GetMouseButtonDown(0) )
			{
				tutorial_state = 4;
				tutorial_tip03.SetActive(false);
				tutorial_tip04.SetActive(true);
			}
		}
		else if( tutorial_state == 4 )
		{
			// Last touch hides the panel and restores timeScale, otherwise the game would stay
			// frozen.
			if( Input.GetMouseButtonDown(0) )
			{
				tutorial_tip04.SetActive(false);

				this.gameObject.SetActive(false);
				Time.timeScale = 1;
			}
		}

	}

	/// <summary>
	/// Called by the first touch: moves to state 1, starts the game, and unpauses.
	/// </summary>
	public void TouchTutorial(){
		tutorial_state = 1;
		tutorial_tip01.SetActive(false);

		TagMgr.GameUIMgr.TouchScreen_GameStar();

		Time.timeScale = 1;
	}
}
