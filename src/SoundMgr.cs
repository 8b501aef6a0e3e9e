using UnityEngine;

/// <summary>
/// The sound manager of the SoundMgr scene; kept across scene loads, so that scene is added once.
/// </summary>
public class SoundMgr : MonoBehaviour {
	void Awake () {
		TagMgr.SoundMgr = this;
		DontDestroyOnLoad(this.gameObject);
	}
}
