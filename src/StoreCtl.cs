using UnityEngine;

/// <summary>
/// The gold shop: selectidx is the shop_exchange row of the pack being bought.
/// </summary>
public class StoreCtl : MonoBehaviour {
	public static int selectidx;
}
