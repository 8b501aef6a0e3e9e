/*
 * Runs the startup sequence as a state machine that LateUpdate steps once per frame, with the
 * current step kept in type. Three logo screens are shown for DelayTime each, and then Google Play
 * Games sign-in runs. App42 calls then authenticate or create the user, find, insert or update the
 * user's storage document, and run the server-side AppVersionCheck before the menu loads. Each
 * call stores a new response object in a field, and later frames poll its getAttErrorCode until it
 * leaves the waiting status. Start must run first, and errors end in a numbered popup and the CNT
 * step.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using AssemblyCSharp;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using SimpleJSON;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp.customcode;

public class LogoUIMgr : MonoBehaviour
{

    // 구글 로고
    public GameObject googleLogo;

    // 보라 로고
    public GameObject purple;

    // 2015-05-22 느낌을 떠올리다
    public GameObject feel;

    // 로딩 타이틀
    public GameObject LoadingTitle;
    public Transform loadingBar;

    /// <summary>
    /// Seconds each logo screen stays up. It is counted down in place, so DelayTimeBackup keeps the
    /// start value to restore it between screens.
    /// </summary>
    public float DelayTime = 1.5f;
    private float DelayTimeBackup;

    // 로딩 타입
    private enum LOGO_TYPE
    {
        GOOGLE = 0,
        PURPLE,
        FEEL,
        GOOGLE_PLAY,
        Authenticate,
        AppVersionCheck,
        AccountLocked,
        /// <summary>
        /// Has no case in LateUpdate and falls to default, so it is the resting step after an error
        /// popup or the version result.
        /// </summary>
        CNT,
        Create = 101,
        Insert = 102,
        FindDocument = 105,
        GooglePlayLoginWait = 1000
    }

	public GameObject _Popup;
	public GameObject _WaitPopup;
    public Transform Anchor;
	/// <summary>
	/// NonSerialized keeps this runtime stack out of Unity serialization. CreateWaitPopup pushes
	/// each new wait popup, and callers pop and destroy the newest one.
	/// </summary>
	[System.NonSerialized] public Stack waitPopup = new Stack();

    /// <summary>
    /// Built in Start from the App42 key pair. Every user, storage and custom code service used
    /// here is built from it.
    /// </summary>
    private ServiceAPI sp;

    private LOGO_TYPE type;

    private UserService userService;
    private UserResponseAuthenticate callBackAuthenticate;

    private UserResponseCreate callBackCreate;

    private StorageService storageService;
    private StorageResponseInsert callBackInsert;
    private StorageResponseFindDocumentKeyValue callBackFindDocumentByKeyValue;

    private AssemblyCSharp.Constant cons = AssemblyCSharp.Constant.Instance;

    private CustomCodeService customCodeService;
    private CustomCodeResponseAppVersionCheck callBackCustomCodeResponseAppVersionCheck;

    private PushNotificationAndroid pushAndroid;

    /// <summary>
    /// Grows by 5 on each frame the loading bar is visible and is never reset.
    /// </summary>
    float m_fElapsedTimer = 0.0f;

    void Start()
    {        
        // Registers this instance so other code can reach it through TagMgr.
        TagMgr.LogoUIMgr = this;

        googleLogo.SetActive(true);
        purple.SetActive(false);
        feel.SetActive(false);
        LoadingTitle.SetActive(false);
        DelayTimeBackup = DelayTime;

        type = LOGO_TYPE.GOOGLE;

        loadingBar.gameObject.SetActive(false);

        // Play Games is configured and activated here, before LateUpdate reaches GOOGLE_PLAY. That
        // step uses Social.Active, and Authenticate reads PlayGamesPlatform.Instance.
        PlayGamesClientConfiguration config =
            new PlayGamesClientConfiguration.Builder()
                // Enables saving game progress.
                .EnableDeprecatedCloudSave()
                // Enables retrieving game progress.
                .EnableSavedGames()
              .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        sp = new ServiceAPI(cons.apiKey, cons.secretKey);

        // The device identifier serves as the user name until Authenticate replaces it with the
        // Play Games user id.
        cons.userName = SystemInfo.deviceUniqueIdentifier;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.targetFrameRate = 30;

        GameObject pushObj = new GameObject("pushObj");
        pushAndroid = pushObj.AddComponent<PushNotificationAndroid>();
        // Kept across scene loads, so the push component outlives this scene.
        DontDestroyOnLoad(pushObj);

        pushAndroid.CallAndroidAPIGetCountry();
    }

	public void CreatePopup(int popupidx)
	{
		// Parents a new popup under Anchor and resets its local transform, so it sits at the
		// anchor origin with unit scale. popupidx selects the content, for example 19 for the
		// network error and 22 for a locked account.
		GameObject go = (GameObject)Instantiate(_Popup);
		go.transform.parent = Anchor;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		Popup popup = go.GetComponent<Popup>();
		popup.SetPopup(popupidx);		
	}

    public void CreateWaitPopup()
    {
		GameObject go = (GameObject)Instantiate(_WaitPopup);
		go.transform.parent = Anchor;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		waitPopup.Push(go);
    }

    void Authenticate()
    {
        // App42 then authenticates with the Play Games id and the shared password instead of the
        // device identifier.
        cons.userName = PlayGamesPlatform.Instance.GetUserId();
        cons.userNick = PlayGamesPlatform.Instance.GetUserDisplayName();

        userService = sp.BuildUserService();
        // The new response object is kept in callBackAuthenticate, which the Authenticate step
        // polls on later frames.
        userService.Authenticate(cons.userName, cons.password, callBackAuthenticate = new UserResponseAuthenticate());
        loadingBar.gameObject.SetActive(true);
    }

    /// <summary>
    /// Set once the sign-in request is sent. GOOGLE_PLAY runs every frame until the callback
    /// arrives, and this flag stops it from asking again.
    /// </summary>
    bool isAuthenticate = false;
    public void LoginCallBackGPGS(bool result)
    {
        // On success, it waits a short 0.3 second step in GooglePlayLoginWait before Authenticate.
        // On failure, it quits the app.
        if (result)
        {
            loadingBar.gameObject.SetActive(true);
            DelayTime = 0.3f;
            type = LOGO_TYPE.GooglePlayLoginWait;
        }
        else
            Application.Quit();
    }

    void LateUpdate()
    {
        if (loadingBar.gameObject.activeSelf)
        {
            // The angle passed to Rotate grows each frame, so the bar turns further each frame
            // than the last. After three frames it has turned 5 + 10 + 15 = 30 degrees.
            m_fElapsedTimer += 5.0f;
            loadingBar.Rotate(0, 0, m_fElapsedTimer);
        }

        switch (type)
        {
            // 구글 로고
            case LOGO_TYPE.GOOGLE:
                {
                    // Subtracts the fixed step, not the frame time, once per frame. With a
                    // fixedDeltaTime of 0.02 at 30 frames per second, 1.5 lasts 75 frames, which
                    // is about 2.5 seconds.
                    DelayTime -= Time.fixedDeltaTime;

                    if (DelayTime < 0)
                    {
                        purple.SetActive(true);
                        googleLogo.SetActive(false);
                        DelayTime = DelayTimeBackup;
                        type = LOGO_TYPE.PURPLE;
                    }
                }
                break;
            
            // 보라 로고
            case LOGO_TYPE.PURPLE:
                {
                    DelayTime -= Time.fixedDeltaTime;

                    if (DelayTime < 0)
                    {
                        purple.SetActive(false);
                        feel.SetActive(true);
                        DelayTime = DelayTimeBackup;
                        type = LOGO_TYPE.FEEL;
                    }
                }
                break;

            // 2015-05-22 느낌을 떠올리다
            case LOGO_TYPE.FEEL:
                {
                    DelayTime -= Time.fixedDeltaTime;

                    if (DelayTime < 0)
                    {
                        // Loads tables from saved prefs before sign-in. DelayTime is not reset
                        // here because GOOGLE_PLAY does not count it down.
                        TableMgr.LoadForPrefs();
                        feel.SetActive(false);
                        LoadingTitle.SetActive(true);
                        type = LOGO_TYPE.GOOGLE_PLAY;
                    }
                }
                break;    

            // 로딩 타이틀
            case LOGO_TYPE.GOOGLE_PLAY:
                {
                    // 디버그
                    // Debug builds skip the Play Games sign-in and go straight to App42.
                    if (Debug.isDebugBuild)
                    {
                        Authenticate();
                        type = LOGO_TYPE.Authenticate;
                    }
                    else if (!Social.Active.localUser.authenticated)
                    {
                        // While sign-in is pending the step stays GOOGLE_PLAY, and
                        // LoginCallBackGPGS moves it on.
                        if (!isAuthenticate)
                        {
                            isAuthenticate = true;
                            Social.Active.localUser.Authenticate((success) => LoginCallBackGPGS(success));
                        }
                    }
                    else
                    {
                        Authenticate();
                        type = LOGO_TYPE.Authenticate;
                    }
                }
                break;  

            case LOGO_TYPE.GooglePlayLoginWait:
                {
                    DelayTime -= Time.fixedDeltaTime;

                    if (DelayTime < 0)
                    {
                        Authenticate();
                        type = LOGO_TYPE.Authenticate;
                    }
                }
                break;

            // Authenticate
            case LOGO_TYPE.Authenticate:
                {
                    // Polled every frame. Success moves on, and the waiting code just waits for
                    // the next frame. Any other code is treated as no account, so CreateUser
                    // registers one with userName plus emailId as the email.
                    if (Constant.STATUS_SUCCESS == callBackAuthenticate.getAttErrorCode())
                    {

                        // 푸시 Notification 초기화
                        pushAndroid.RegisterForPush();

                        // A locked account shows popup 22 and parks in AccountLocked, whose case
                        // does nothing, so sign-in goes no further.
                        if (Constant.Instance.IsAccountLocked)
                        {
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Account Locked !!");
                            }

                            // 계정 잠김 팝업 띄우고
                            CreatePopup(22);
                            
                            type = LOGO_TYPE.AccountLocked;
                        }
                        else
                        {
                            storageService = sp.BuildStorageService();
                            storageService.FindDocumentByKeyValue(cons.dbName, cons.USER_COLLECTION, cons.userNameKey, Constant.Instance.userName, callBackFindDocumentByKeyValue = new StorageResponseFindDocumentKeyValue());
                            type = LOGO_TYPE.FindDocument;
                        }
                    }
                    else if (Constant.STATUS_WATEING == callBackAuthenticate.getAttErrorCode())
                    { }
                    else
                    {
                        userService = sp.BuildUserService();
                        userService.CreateUser(cons.userName, cons.password, cons.userName + cons.emailId, callBackCreate = new UserResponseCreate());
                        type = LOGO_TYPE.Create;
                    }
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log(callBackAuthenticate.getAttErrorCode());
                    }
                }
                break;

            // Create
            case LOGO_TYPE.Create:
                if (Constant.STATUS_SUCCESS == callBackCreate.getAttErrorCode())
                {
                    // 푸시 Notification 초기화
                    pushAndroid.RegisterForPush();

                    storageService = sp.BuildStorageService();
                    storageService.FindDocumentByKeyValue(cons.dbName, cons.USER_COLLECTION, cons.userNameKey, Constant.Instance.userName, callBackFindDocumentByKeyValue = new StorageResponseFindDocumentKeyValue());
                    type = LOGO_TYPE.FindDocument;
                }
                else if (Constant.STATUS_WATEING == callBackCreate.getAttErrorCode())
                { }
                else
                {
                    // Any other error stops the sign-in with the network error popup, whose OK quits.
                    CreatePopup(19);
                    type = LOGO_TYPE.CNT;
                }
                if (Debug.isDebugBuild)
                {
                    Debug.Log(callBackCreate.getAttErrorCode());
                }
                break;

            case LOGO_TYPE.Insert:
                // After a successful insert or update, the document is fetched again. Because
                // isUserDataUpdate is already cleared, FindDocument then reaches its success
                // branch.
                if (Constant.STATUS_SUCCESS == callBackInsert.getAttErrorCode())
                {
                    storageService = sp.BuildStorageService();
                    storageService.FindDocumentByKeyValue(cons.dbName, cons.USER_COLLECTION, cons.userNameKey, Constant.Instance.userName, callBackFindDocumentByKeyValue = new StorageResponseFindDocumentKeyValue());
                    type = LOGO_TYPE.FindDocument;
                }
                else if (Constant.STATUS_WATEING == callBackInsert.getAttErrorCode())
                { }
                else
                {
                    CreatePopup(19);
                    type = LOGO_TYPE.CNT;
                }
                if (Debug.isDebugBuild)
                {
                    Debug.Log(callBackInsert.getAttErrorCode());
                }
                break;

            // FindDocument
            case LOGO_TYPE.FindDocument:
                // 데이터 Update 상태에 따라서
                if (cons.isUserDataUpdate)
                {
                    // A pending local change is checked before the find result and is uploaded
                    // with UpdateDocumentByKeyValue. Clearing the flag makes the loop run once:
                    // update, fetch again, then version check.
                    storageService = sp.BuildStorageService();
                    storageService.UpdateDocumentByKeyValue(cons.dbName, cons.USER_COLLECTION, cons.userNameKey, cons.userName, cons.GetUserStr(), callBackInsert = new StorageResponseInsert());
                    type = LOGO_TYPE.Insert;
                    cons.isUserDataUpdate = false;
                }
                else if (Constant.STATUS_SUCCESS == callBackFindDocumentByKeyValue.getAttErrorCode())
                {
                    // Sends the client's version under APP_VERSION_KEY to the AppVersionCheck
                    // custom code.
                    JSONClass data = new JSONClass();

                    data.Add(cons.APP_VERSION_KEY, cons.APP_VERSION);
                    if (Debug.isDebugBuild) {
                        Debug.Log(data.ToString());
                    }

                    customCodeService = sp.BuildCustomCodeService();
                    customCodeService.RunJavaCode("AppVersionCheck", data, callBackCustomCodeResponseAppVersionCheck = new CustomCodeResponseAppVersionCheck());
                    type = LOGO_TYPE.AppVersionCheck;
                }
                else if (Constant.STATUS_WATEING == callBackFindDocumentByKeyValue.getAttErrorCode())
                { }
                else if (callBackFindDocumentByKeyValue.getAttErrorCode() == 2601)
                {
                    // Error code 2601 resets the user data with UserInit and inserts it as a new
                    // document, which the Insert step then fetches again.
                    cons.UserInit();
                    storageService = sp.BuildStorageService();
                    storageService.InsertJSONDocument(cons.dbName, cons.USER_COLLECTION, cons.GetUserStr(), callBackInsert = new StorageResponseInsert());
                    type = LOGO_TYPE.Insert;
                }
                else
                {
                    CreatePopup(19);
                    type = LOGO_TYPE.CNT;
                }
                if (Debug.isDebugBuild)
                {
                    Debug.Log(callBackFindDocumentByKeyValue.getAttErrorCode());
                }
                break;

            case LOGO_TYPE.AppVersionCheck:
                if (Constant.STATUS_SUCCESS == callBackCustomCodeResponseAppVersionCheck.getAttErrorCode())
                {
                    // The latest version goes on to the main menu through the loading scene; an
                    // older one asks for the update with popup 18. CNT then does nothing more.
                    if (callBackCustomCodeResponseAppVersionCheck.latestVersion == cons.APP_VERSION)
                    {
                        // Sets the target scene before LoadingUIScene is loaded.
                        LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
                        Application.LoadLevel("LoadingUIScene");
                    }
                    else
                        CreatePopup(18);
                    type = LOGO_TYPE.CNT;
                }
                else if (Constant.STATUS_WATEING != callBackCustomCodeResponseAppVersionCheck.getAttErrorCode())
                {
                    // Any code other than success or waiting shows the network error popup. The
                    // waiting code skips both branches and polls again next frame.
                    CreatePopup(19);
                    type = LOGO_TYPE.CNT;
                }
                break;

            case LOGO_TYPE.AccountLocked:
                // Does nothing, and the locked-account popup stays on screen.
                break;

            default:
                break;
        }
    }
}
