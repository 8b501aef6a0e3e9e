using UnityEngine;

/// <summary>
/// Google Play billing for the gold shop.
/// </summary>
public class MyGoogleIABEventListener : MonoBehaviour {
	void Awake () {
		TagMgr.MyGoogleIABEventListener = this;
	}

	/// <summary>
	/// Buys gold pack StoreCtl.selectidx. Paid, the product is consumed and the scene's UI manager
	/// gives the gold; otherwise its wait popup goes.
	/// </summary>
	public void consumeProduct () {
		string sku = TableMgr.shop_exchange[StoreCtl.selectidx].ProductID;
		UIMgrBase uiMgr = Application.loadedLevelName == "GameScene" ? (UIMgrBase)TagMgr.GameUIMgr : TagMgr.MainUIMgr;

		GoogleIAB.purchaseProduct(sku, (bool paid) =>
		{
			if (paid && GoogleIAB.consumeProduct(sku))
			{
				uiMgr.GetGold();
			}
			else
			{
				Destroy((GameObject)uiMgr.waitPopup.Pop());
				WaitPopup.state = WaitPopup.STATE.None;
			}
		});
	}
}
