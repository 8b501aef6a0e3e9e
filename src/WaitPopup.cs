using UnityEngine;

/// <summary>
/// The wait popup shown while a request runs. state names the request, so that the handler of its
/// reply knows what to show.
/// </summary>
public class WaitPopup : MonoBehaviour
{
	public enum STATE
	{
		None,
		CustomMissionStart,
		Gold,
		GoogleLeaderboard,
		GoogleAchievement,
		Profile,
		GoogleCloudUpload,
		GoogleCloudDownload,
		DateOut
	}

	public static STATE state = STATE.None;
}
