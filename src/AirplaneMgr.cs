using UnityEngine;

/// <summary>
/// The airplane manager of the AirplaneMgr scene; kept across scene loads, so that scene is added
/// once.
/// </summary>
public class AirplaneMgr : MonoBehaviour {
	void Awake () {
		TagMgr.AirplaneMgr = this;
		DontDestroyOnLoad(this.gameObject);
	}
}
