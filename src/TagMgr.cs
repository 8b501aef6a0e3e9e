/// <summary>
/// Where each manager registers itself in Awake or Start, so that the other scripts find it.
/// </summary>
public class TagMgr
{
	public static CustomCtl CustomCtl;
	public static MainPivot MainPivot;
	public static MainUIMgr MainUIMgr;
	public static GameUIMgr GameUIMgr;
	public static MissionInfoCtl MissionInfoCtl;
	public static LogoUIMgr LogoUIMgr;
	public static LoadingMgr LoadingMgr;
	public static SoundMgr SoundMgr;
	public static AirplaneMgr AirplaneMgr;
	public static MSCloudCtl MSCloudCtl;
	public static Profile Profile;
	public static NPCMgr NPCMgr;
	public static MyGoogleIABEventListener MyGoogleIABEventListener;
}
