using UnityEngine;

/// <summary>
/// The in-game pause menu: idx is the shop_battleZone row of the item offered.
/// </summary>
public class Pause : MonoBehaviour {
	public static int idx;
}
