using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// The game scene's UI manager: the touch to start, the tutorial overlay, the ad offer and the
/// battle-zone items taken into the battle.
/// </summary>
public class GameUIMgr : UIMgrBase
{
	public GameObject touchScreen;	// touch screen to start
	public GameObject advertise;	// ad offer button
	public Tutorial tutorial;		// tutorial scenes only
	/// <summary>
	/// item_consumable rows of the battle-zone items taken into this battle.
	/// </summary>
	public List<int> battleItems;

	bool isTutorialShown;

	void Awake()
	{
		TagMgr.GameUIMgr = this;
	}

	void Update()
	{
		// Tutorial.Start hides the overlay; it is shown once that has run.
		if (tutorial != null && !isTutorialShown)
		{
			isTutorialShown = true;
			tutorial.gameObject.SetActive(true);
		}
	}

	public void TouchScreen_GameStar()
	{
		touchScreen.SetActive(false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// The offered item is added when the ad has been watched to the end.
	/// </summary>
	public void UnityAdShow()
	{
		Advertisement.Show((ShowResult result) =>
		{
			if (result == ShowResult.Finished)
				Pause_ItemAdd(false);
		});
	}

	/// <summary>
	/// Adds one of battle-zone item Pause.idx; isBuy pays its price in gold, false gives it free.
	/// </summary>
	public void Pause_ItemAdd(bool isBuy)
	{
		int item = TableMgr.shop_battleZone[Pause.idx].ItemIndex;
		if (isBuy)
		{
			Constant cons = Constant.Instance;
			cons.UpdateUser(cons.userBP, cons.userM, cons.userGold - TableMgr.item_consumable[item].Gold);
		}
		battleItems.Add(item);
	}
}
