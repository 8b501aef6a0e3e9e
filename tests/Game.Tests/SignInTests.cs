/*
 * Drives sign-in from the logo scene, which passes through the loading scene to the menu for a new
 * or returning player. Sign-in instead stops at a popup on the logo scene for a locked account, a
 * newer server version or a refused create or store. StartAtLogo runs a fixed number of frames
 * rather than waiting for a scene, so a test can assert that the game is still on Logo.
 */
using AssemblyCSharp;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using GooglePlayGames;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class SignInTests : GameTest
{
    void StartAtLogo(int frames)
    {
        Application.LoadLevel("Logo");
        Frames(frames);
    }

    [Fact]
    public void NewPlayerIsCreatedStoredAndSentToTheMenuThroughLoading()
    {
        // 260 frames are enough for a new player to be created, stored and brought to the menu.
        StartAtLogo(260);
        Assert.Equal("MainUIScene", Application.loadedLevelName);
        Assert.Equal(LoadingMgr.SCENE_MENU, LoadingMgr.sceneName);
        Assert.Contains(SystemInfo.deviceUniqueIdentifier, App42Cloud.pushDevices);
        JSONNode doc = JSON.Parse(Document());
        Assert.Equal(PlayGamesPlatform.playerId, doc[cons.userNameKey].Value);
        Assert.Equal(PlayGamesPlatform.playerName, doc["userNick"].Value);
        Assert.Equal(Constant.NEW_USER_M, doc["userM"].AsInt);
    }

    [Fact]
    public void ReturningPlayersStoredRecordIsReadIntoConstant()
    {
        StartAtLogo(260);
        cons.UpdateUserNick("Ace");
        cons.UpdateUser(1234, 777, 55);
        // A changed record is written straight to storage, and a new Constant is made, so only the
        // stored record can supply these values on the second start.
        new ServiceAPI("", "").BuildStorageService().UpdateDocumentByKeyValue(cons.dbName, cons.USER_COLLECTION, cons.userNameKey, cons.userName, cons.GetUserStr(), new StorageResponseInsert());
        cons = Constant.Instance = new Constant();

        StartAtLogo(260);

        Assert.Equal("MainUIScene", Application.loadedLevelName);
        Assert.Equal(new object[] { "Ace", 1234, 777, 55 }, new object[] { cons.userNick, cons.userBP, cons.userM, cons.userGold });
        // The returning player's start must update the existing document, not add a second one.
        Assert.Single(App42Cloud.documents[cons.dbName + "/" + cons.USER_COLLECTION]);
    }

    [Fact]
    public void LockedAccountStopsAtPopup22WhoseOkQuits()
    {
        new UserService().CreateUser(PlayGamesPlatform.playerId, cons.password, "e", new UserResponseCreate());
        App42Cloud.LockUser(PlayGamesPlatform.playerId);
        StartAtLogo(300);
        Assert.Equal("Logo", Application.loadedLevelName);
        Assert.Equal("This account is locked.", PopupText());
        Assert.False(Application.isQuitRequested);
        Scenes.Find<Popup>().PopupOK();
        Assert.True(Application.isQuitRequested);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void NewerServerVersionAsksForTheUpdate(bool ok)
    {
        // The server version 1.0.1 is newer than the 1.0.0 that each test starts with, so the
        // update prompt appears. OK opens the store address and No quits.
        App42Cloud.latestAppVersion = "1.0.1";
        StartAtLogo(300);
        Assert.Equal("Logo", Application.loadedLevelName);
        Assert.Single(All<Popup>());
        Popup popup = Scenes.Find<Popup>();
        Assert.True(popup.button_ok_cancel.activeSelf);
        if (ok) popup.PopupOK(); else popup.PopupSelectNO();
        Assert.Equal(ok ? cons.playGoogleURL : null, Application.openedURL);
        Assert.Equal(!ok, Application.isQuitRequested);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RefusedCreateOrStoreStopsAtTheNetworkErrorPopupWhoseOkQuits(bool otherPassword)
    {
        // A user created earlier with another password, or isUserDataUpdate set before start, must
        // both end at the same network error popup.
        if (otherPassword)
            new UserService().CreateUser(PlayGamesPlatform.playerId, "another password", "e", new UserResponseCreate());
        else
            cons.isUserDataUpdate = true;
        StartAtLogo(300);
        Assert.Equal("Logo", Application.loadedLevelName);
        Assert.Single(All<Popup>());
        Assert.Equal("Network error. The game will close.", PopupText());
        Scenes.Find<Popup>().PopupOK();
        Assert.True(Application.isQuitRequested);
    }
}
