using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// What the menu's and the game's UI managers share: the wait popup stack made from its prefab, and
/// the gold of a bought pack saved to App42.
/// </summary>
public class UIMgrBase : MonoBehaviour
{
	public GameObject _Popup;
	public GameObject _WaitPopup;
	public Transform Anchor;
	/// <summary>
	/// NonSerialized keeps Unity from trying to serialize the stack.
	/// </summary>
	[System.NonSerialized] public Stack waitPopup = new Stack();

	private StorageResponseInsert callBackGold;

	/// <summary>
	/// The caller owns the pushed popup and must pop it.
	/// </summary>
	public void CreateWaitPopup()
	{
		GameObject go = (GameObject)Instantiate(_WaitPopup);
		go.transform.parent = Anchor;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		waitPopup.Push(go);
	}

	/// <summary>
	/// Adds the gold of shop pack StoreCtl.selectidx to the user and saves the user document. The wait
	/// popup goes when App42 answers; the paid gold stays with the user either way.
	/// </summary>
	public void GetGold()
	{
		Constant cons = Constant.Instance;
		int gold = TableMgr.item_consumable[TableMgr.shop_exchange[StoreCtl.selectidx].ItemIndex].Gold;
		cons.UpdateUser(cons.userBP, cons.userM, cons.userGold + gold);

		StorageService storageService = new ServiceAPI(cons.apiKey, cons.secretKey).BuildStorageService();
		storageService.UpdateDocumentByKeyValue(cons.dbName, cons.USER_COLLECTION, cons.userNameKey, cons.userName, cons.GetUserStr(), callBackGold = new StorageResponseInsert());
	}

	void LateUpdate()
	{
		if (callBackGold != null && Constant.STATUS_WATEING != callBackGold.getAttErrorCode())
		{
			callBackGold = null;
			Destroy((GameObject)waitPopup.Pop());
			WaitPopup.state = WaitPopup.STATE.None;
		}
	}
}
