/*
 * Shows one store entry's price and gold amount, and starts that purchase when clicked.
 */
using UnityEngine;

public class GoldOnClick : MonoBehaviour {

	public int idx;
	
	public UILabel usd;
	public UILabel g;
	
	// Use this for initialization
	void Start () {
		usd.text = TableMgr.shop_exchange [idx].USD;
		// The exchange row's ItemIndex picks the consumable whose Gold value is shown.
		g.text = TableMgr.item_consumable [TableMgr.shop_exchange [idx].ItemIndex].Gold.ToString("#,###");
	
	}
	
	void OnClick () {
		StoreCtl.selectidx = idx;
		
		// Debug builds call GetGold on the scene's UI manager directly; other builds show the wait
		// popup and go through the IAB listener's consumeProduct.
		if(Debug.isDebugBuild)
		{
			Debug.Log("StoreCtl.selectidx : " + StoreCtl.selectidx);
			
			// The game scene and the menu scenes each have their own UI manager.
			if(Application.loadedLevelName == "GameScene")
			{
				TagMgr.GameUIMgr.CreateWaitPopup();
				WaitPopup.state = WaitPopup.STATE.Gold;
				
				TagMgr.GameUIMgr.GetGold();
			}
			else
			{
				TagMgr.MainUIMgr.CreateWaitPopup();
				WaitPopup.state = WaitPopup.STATE.Gold;
				
				TagMgr.MainUIMgr.GetGold();
			}
		}
		else
		{			
			if(Application.loadedLevelName == "GameScene")
			{
				TagMgr.GameUIMgr.CreateWaitPopup();
				WaitPopup.state = WaitPopup.STATE.Gold;
			}
			else
			{
				TagMgr.MainUIMgr.CreateWaitPopup();
				WaitPopup.state = WaitPopup.STATE.Gold;
			}
			
			TagMgr.MyGoogleIABEventListener.consumeProduct();
		}
	}
}
