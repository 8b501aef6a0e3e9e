/*
 * Profile screen that shows the user's ids and kill counts, changes the nickname on an App42
 * storage document, and backs up or restores the save file through Google Play Games saved games
 * or App42 uploads. Every LateUpdate redraws the values and labels and then polls the App42
 * response fields, which stay set while their status is STATUS_WATEING. Google Play results come
 * through callbacks instead: OnSavedGame then OnSavedGameWritten for backup, and LoadGameData then
 * OnSavedGameDataRead for import. Each flow opens a wait popup and sets WaitPopup.state; its end
 * pops and destroys that popup, shows a result popup only if the state still matches, and resets
 * the state to None.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using AssemblyCSharp;
using UnityEngine.SocialPlatforms;

public class Profile : MonoBehaviour {
    public UILabel uid;
    public UILabel nickName;
    public UILabel infantryKilled;
    public UILabel AircraftsDestroyed;
    public UILabel VehiclesDestroyed;
    public UILabel BuildingsDestroyed;
    public UILabel profileLable;
    public UILabel uidLable ;
    public UILabel nickNameLable ;
    public UILabel infantryKilledLable;
    public UILabel AircraftsDestroyedLable ;
    public UILabel VehiclesDestroyedLable;
    public UILabel BuildingsDestroyedLable;
    public UILabel   OKLable ;
    public UILabel BackupDataToServerLable;
    public UILabel ImportBackupDataLable ;
    public UILabel NewNickNameLable;
    public UILabel NewNIckNameOKLable ;
    public UILabel NewNIckNameCancelLable ;

    UIInput uiInput;
    UILabel textInput;
    public GameObject InputNickName;
    /// <summary>
    /// Built in Start from Constant's apiKey and secretKey; every App42 service here is built from
    /// it, so Start must run before any server call.
    /// </summary>
    ServiceAPI sp;
    StorageService storageService;
    StorageResponseInsert callBackInsert;
    com.shephertz.app42.paas.sdk.csharp.upload.UploadService uploadServic;
    UploadResponse callBackUpload;
    UploadResponse callBackRemove;
    UploadResponse callBackGetfile;
    /// <summary>
    /// Nick in use before UpdateNicknameToServer; it is written back if the storage reply is an
    /// error.
    /// </summary>
    string oldNick;

    void Start()
    {
        TagMgr.Profile = this;
        sp = new ServiceAPI(Constant.Instance.apiKey, Constant.Instance.secretKey);
        uiInput = gameObject.GetComponentInChildren<UIInput>();
        // The UILabel on the UIInput's own object; its text is what UpdateNicknameToServer sends.
        textInput = uiInput.GetComponent<UILabel>();
        InputNickName.SetActive(false);
    }

    void LateUpdate()
    {
        uid.text = Constant.Instance.userName;
        nickName.text = Constant.Instance.userNick;
        // The "#,###" format turns 0 into an empty string, so zero is written as "0" directly;
        // 1234 gives "1,234", with the separator taken from the current culture.
        if (NPCMgr.InfantryKilled == 0)
        {
            infantryKilled.text = "0";
        }
        else
        {
            infantryKilled.text = NPCMgr.InfantryKilled.ToString("#,###");
        }
        if (NPCMgr.AircraftsDestroyed == 0)
        {
            AircraftsDestroyed.text = "0";
        }
        else
        {
            AircraftsDestroyed.text = NPCMgr.AircraftsDestroyed.ToString("#,###");
        }
        if (NPCMgr.VehiclesDestroyed == 0)
        {
            VehiclesDestroyed.text = "0";
        }
        else
        {
            VehiclesDestroyed.text = NPCMgr.VehiclesDestroyed.ToString("#,###");
        }
        if (NPCMgr.BuildingsDestroyed == 0)
        {
            BuildingsDestroyed.text = "0";
        }
        else
        {
            BuildingsDestroyed.text = NPCMgr.BuildingsDestroyed.ToString("#,###");
        }
        // Labels are read from the UI text table every frame, so they follow any change to that
        // table while the screen is open.
        profileLable.text = TableMgr.Text_UIGetText(6);
        uidLable.text = TableMgr.Text_UIGetText(104);
        nickNameLable.text = TableMgr.Text_UIGetText(73);
        infantryKilledLable.text = TableMgr.Text_UIGetText(75);
        AircraftsDestroyedLable.text = TableMgr.Text_UIGetText(76);
        VehiclesDestroyedLable.text = TableMgr.Text_UIGetText(77);
        BuildingsDestroyedLable.text = TableMgr.Text_UIGetText(78);
        OKLable.text = TableMgr.Text_UIGetText(116);
        BackupDataToServerLable.text = TableMgr.Text_UIGetText(80); 
        ImportBackupDataLable.text = TableMgr.Text_UIGetText(81); 
        NewNickNameLable.text = TableMgr.Text_UIGetText(105); 
        NewNIckNameOKLable.text = TableMgr.Text_UIGetText(82); 
        NewNIckNameCancelLable.text = TableMgr.Text_UIGetText(110); 
        // Escape closes only the nickname panel, not the profile screen.
        if (InputNickName.activeSelf && Input.GetKeyUp(KeyCode.Escape))
        {
            uiInput.hideInput = true;
            uiInput.enabled = false;
            InputNickName.SetActive(false);
        }

        string fileUrl;
        // Success pops the wait popup and shows popup 16 if the state is Profile. Any status other
        // than success or STATUS_WATEING pops the wait popup and puts oldNick back. In both cases
        // the response field is cleared, so this block runs only once per request.
        if (callBackInsert != null)
        {
            if (Constant.STATUS_SUCCESS == callBackInsert.getAttErrorCode())
            {
                DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
                callBackInsert = null;
                switch (WaitPopup.state)
                {
                    case WaitPopup.STATE.Profile:
                      
                        TagMgr.MainUIMgr.CreatePopup(16);
                        break;
                }
                WaitPopup.state = WaitPopup.STATE.None;
            }
            else if (Constant.STATUS_WATEING == callBackInsert.getAttErrorCode())
            {

            }
            else
            {
                // The server kept the old nick, so the local one goes back to it.
                DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
                callBackInsert = null;
                Constant.Instance.UpdateUserNick(oldNick);
                WaitPopup.state = WaitPopup.STATE.None;
            }
        }
        // Success and failure of the remove both start the same upload: the file at
        // TableMgr.GetSaveFilePath is sent under the server save name for userName, and the
        // upload's response is stored in callBackUpload for the next block to poll.
        if (callBackRemove != null)
        {
            if (Constant.STATUS_SUCCESS == callBackRemove.getAttErrorCode())
            {
                uploadServic = null;
                callBackRemove = null;
                uploadServic = sp.BuildUploadService();
                uploadServic.UploadFileForUser(Constant.Instance.GET_SERVER_SAVE_FILENAME(), Constant.Instance.userName, TableMgr.GetSaveFilePath(), "BINARY", "SAVE FILE", callBackUpload = new UploadResponse());
            }
            else if (Constant.STATUS_WATEING == callBackRemove.getAttErrorCode())
            {
            }
            else
            {
                uploadServic = null;
                callBackRemove = null;
                uploadServic = sp.BuildUploadService();
                uploadServic.UploadFileForUser(Constant.Instance.GET_SERVER_SAVE_FILENAME(), Constant.Instance.userName, TableMgr.GetSaveFilePath(), "BINARY", "SAVE FILE", callBackUpload = new UploadResponse());
            }
        }
        // Success shows popup 12 and clears TableMgr.saveData only under GoogleCloudUpload.
        // Failure always clears saveData and closes the wait popup without a result popup.
        if (callBackUpload != null)
        {
            if (Constant.STATUS_SUCCESS == callBackUpload.getAttErrorCode())
            {
                uploadServic = null;
                callBackUpload = null;
                System.GC.Collect();
                DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
                
                switch (WaitPopup.state)
                {
                    case WaitPopup.STATE.GoogleCloudUpload:
                        TableMgr.saveData = null;
                        TagMgr.MainUIMgr.CreatePopup(12);
                        break;
                }
                WaitPopup.state = WaitPopup.STATE.None;
            }
            else if (Constant.STATUS_WATEING == callBackUpload.getAttErrorCode())
            {
            }
            else
            {
                uploadServic = null;
                callBackUpload = null;
                System.GC.Collect();
                TableMgr.saveData = null;
                DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
                WaitPopup.state = WaitPopup.STATE.None;
            }
        }
        // On success the wait popup stays open while DownLoadFile fetches the file from the
        // returned URL; that coroutine closes it. On failure popup 14 appears under
        // GoogleCloudDownload.
        if (callBackGetfile != null)
        {

            if (Constant.STATUS_SUCCESS == callBackGetfile.getAttErrorCode())
            {
                fileUrl = callBackGetfile.getUrl();
                uploadServic = null;
                callBackGetfile = null;
                StartCoroutine(DownLoadFile(fileUrl));
            }
            else if (Constant.STATUS_WATEING == callBackGetfile.getAttErrorCode())
            {
            }
            else
            {
                uploadServic = null;
                callBackGetfile = null;
                DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
                
                switch (WaitPopup.state)
                {
                    case WaitPopup.STATE.GoogleCloudDownload:
                        TagMgr.MainUIMgr.CreatePopup(14);
                        break;
                }
                WaitPopup.state = WaitPopup.STATE.None;
            }
        }
    }
    /// <summary>
    /// Waits a frame at a time until the download completes. The bytes are put into
    /// TableMgr.saveData before LoadForDecrypt and SaveForEncrypt run, the same sequence as
    /// OnSavedGameDataRead; a failed download ends as a failed read does and leaves the save.
    /// </summary>
    IEnumerator DownLoadFile(string url)
    {
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            OnSavedGameDataRead(SavedGameRequestStatus.InternalError, null);
            yield break;
        }
        TableMgr.saveData = null;
        TableMgr.saveData = www.bytes;
        
        TableMgr.LoadForDecrypt(true);
        TableMgr.SaveForEncrypt(true);
        DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
        switch (WaitPopup.state)
        {
            case WaitPopup.STATE.GoogleCloudDownload:
                TagMgr.MainUIMgr.CreatePopup(15);
                break;
        }
        WaitPopup.state = WaitPopup.STATE.None;
    }

    /// <summary>
    /// Closes the nickname panel without sending anything, the same as Escape in LateUpdate.
    /// </summary>
    public void Cancel()
    {
        uiInput.hideInput = true;
        uiInput.enabled = false;
        InputNickName.SetActive(false);
    }
    /// <summary>
    /// The input value, its label and textInput are all cleared, so the panel never opens with an
    /// earlier entry.
    /// </summary>
    public void ChangeNickName()
    {
        InputNickName.SetActive(true);
        uiInput.enabled = true;
        uiInput.hideInput = false;
        uiInput.isSelected = true;
        uiInput.value = string.Empty;
        uiInput.label.text = string.Empty;
        textInput.text = string.Empty;
    }
    /// <summary>
    /// The state must be set before the save starts, because OnSavedGameWritten checks it to decide
    /// whether to show popup 12.
    /// </summary>
    public void BackupDataToServer()
    {
        TagMgr.MainUIMgr.CreateWaitPopup();
        WaitPopup.state = WaitPopup.STATE.GoogleCloudUpload;
        ServerSavedGame(Constant.Instance.GET_SERVER_SAVE_FILENAME());
        
    }
    public void ImportBackupData()
    {
        TagMgr.MainUIMgr.CreateWaitPopup();
        WaitPopup.state = WaitPopup.STATE.GoogleCloudDownload;
        ServerLoadGame(Constant.Instance.GET_SERVER_SAVE_FILENAME());
    }
    /// <summary>
    /// Takes the input and label from o only when they are still null.
    /// </summary>
    public void Change(GameObject o)
    {
        if (uiInput == null)
        {
            uiInput = o.GetComponent<UIInput>();
        }
        if (textInput == null)
        {
            textInput = o.GetComponent<UILabel>();
        }
        Debug.Log(uiInput.label.text);
    }
    public void Submit(GameObject o)
    {
    }
    /// <summary>
    /// Text that is empty after trimming is ignored and the panel stays open. The local nick is
    /// updated first so GetUserStr sends the new name, and put back if the server refuses it. The
    /// reply is handled in LateUpdate under state Profile.
    /// </summary>
    public void UpdateNicknameToServer()
    {
        // The trimmed text is written back, so "  Bob  " is sent as "Bob", while "   " becomes
        // empty and nothing is sent.
        textInput.text = textInput.text.Trim();
        if (textInput.text != string.Empty && InputNickName.activeSelf)
        {
            uiInput.hideInput = true;
            uiInput.enabled = false;
            
            TagMgr.MainUIMgr.CreateWaitPopup();
            WaitPopup.state = WaitPopup.STATE.Profile;
            oldNick = Constant.Instance.userNick;
            Constant.Instance.UpdateUserNick(textInput.text);
            storageService = sp.BuildStorageService();
            // The user document whose userNameKey field equals userName is updated with
            // GetUserStr(), which already has the new nick; the reply is polled through
            // callBackInsert.
            storageService.UpdateDocumentByKeyValue(Constant.Instance.dbName, Constant.Instance.USER_COLLECTION, Constant.Instance.userNameKey, Constant.Instance.userName, Constant.Instance.GetUserStr(), callBackInsert = new StorageResponseInsert());
            InputNickName.SetActive(false);
        }
        
    }
    public void ServerSavedGame(string filename)
    {
        // Opens the named save from the cache or the network; on a conflict the library keeps the
        // version with the longest playtime. The result goes to OnSavedGame.
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(
            filename,
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            OnSavedGame);
    }
    public void OnSavedGame(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            // TableMgr.saveData is read right after SaveForEncrypt(false), so that call must come
            // first; the same bytes are set as the cover image and committed as the save data.
            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
            builder = builder.WithUpdatedDescription("WW1_SOWF_SAVE_INFO");
            TableMgr.SaveForEncrypt(false);
            builder = builder.WithUpdatedPngCoverImage(TableMgr.saveData);
            SavedGameMetadataUpdate updatedMetadata = builder.Build();


            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.CommitUpdate(game, updatedMetadata, TableMgr.saveData, OnSavedGameWritten);
        }
        else
        {
            // A failed open closes the wait popup without a result popup and leaves
            // TableMgr.saveData as it was.
            DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
            WaitPopup.state = WaitPopup.STATE.None;
        }
    }

	/// <summary>
	/// Success shows popup 12 under GoogleCloudUpload, as a successful App42 upload does. Failure
	/// clears TableMgr.saveData and closes the wait popup with no message.
	/// </summary>
	public void OnSavedGameWritten (SavedGameRequestStatus status, ISavedGameMetadata game) 
	{
        if (status == SavedGameRequestStatus.Success)
        {
            DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
            switch (WaitPopup.state)
            {
                case WaitPopup.STATE.GoogleCloudUpload:
                    TableMgr.saveData = null;
                    TagMgr.MainUIMgr.CreatePopup(12);
                    break;
            }
            WaitPopup.state = WaitPopup.STATE.None;

        }
        else
        {
            TableMgr.saveData = null;
            DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
            WaitPopup.state = WaitPopup.STATE.None;

        }
    
	}
    /// <summary>
    /// Same open settings as ServerSavedGame, but the result goes to LoadGameData, which reads the
    /// data.
    /// </summary>
    public void ServerLoadGame(string filename)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(
            filename,
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            LoadGameData);
    }
    /// <summary>
    /// Reads the opened save's bytes; the result, or a failed open, is handled in
    /// OnSavedGameDataRead.
    /// </summary>
    private void LoadGameData(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            OnSavedGameDataRead(status, null);
            return;
        }
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
    }

    /// <summary>
    /// Also called with null data by LoadGameData and DownLoadFile on failure. On success the bytes
    /// replace TableMgr.saveData, then LoadForDecrypt(true) and SaveForEncrypt(true) run, and popup
    /// 15 appears under GoogleCloudDownload. On failure popup 14 appears under that state, and
    /// saveData is left as it was.
    /// </summary>
    public void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            TableMgr.saveData = null;
            TableMgr.saveData = data;
            TableMgr.LoadForDecrypt(true);
            TableMgr.SaveForEncrypt(true);

            DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
            switch (WaitPopup.state)
            {
                case WaitPopup.STATE.GoogleCloudDownload:
                    TagMgr.MainUIMgr.CreatePopup(15);
                    break;
            }
            WaitPopup.state = WaitPopup.STATE.None;

        }
        else
        {
            DestroyObject(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
            switch (WaitPopup.state)
            {
                case WaitPopup.STATE.GoogleCloudDownload:
                    TagMgr.MainUIMgr.CreatePopup(14);
                    break;
            }
            WaitPopup.state = WaitPopup.STATE.None;
        }
    }
}
