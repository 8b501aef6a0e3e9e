/*
 * Tests the profile panel: the stats labels, nickname editing stored to the backend document,
 * backup and import of progress through saved games, and failures that must still close the wait
 * popup. OpenProfile starts the game and keeps TagMgr.Profile for the test. Results that arrive
 * through the backend or saved games are read after one frame.
 */
using GooglePlayGames;
using com.shephertz.app42.paas.sdk.csharp;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
    Profile profile;

    void OpenProfile()
    {
        StartGame();
        profile = TagMgr.Profile;
    }

    /// <summary>
    /// This helper hides UnityEngine.Input inside the class, so the Escape test names the engine
    /// class in full.
    /// </summary>
    UIInput Input() { return profile.InputNickName.GetComponentInChildren<UIInput>(); }

    [Fact]
    public void StatsShowZeroAndThousandsSeparators()
    {
        OpenProfile();
        NPCMgr.AircraftsDestroyed = 1234567;
        Engine.Frame();
        Assert.Equal("0", profile.infantryKilled.text);
        // The expected text uses the same "#,###" format. That format gives an empty string for 0,
        // so the "0" shown for infantry means zero is handled on its own.
        Assert.Equal(1234567L.ToString("#,###"), profile.AircraftsDestroyed.text);
        Assert.Equal(cons.userName, profile.uid.text);
        Assert.Equal("Infantry Killed", profile.infantryKilledLable.text);
    }

    [Fact]
    public void NicknameIsTrimmedStoredAndConfirmed()
    {
        OpenProfile();
        profile.ChangeNickName();
        Assert.True(profile.InputNickName.activeSelf);
        Assert.Equal("", Input().value);
        // Leading and trailing spaces are trimmed, so "  Ace " is stored as "Ace" and confirmed
        // with message 16.
        Input().value = "  Ace ";
        profile.UpdateNicknameToServer();
        Engine.Frame();
        Assert.Equal("Ace", cons.userNick);
        Assert.Equal("Ace", JSON.Parse(Document())["userNick"].Value);
        Assert.False(profile.InputNickName.activeSelf);
        Assert.Equal(TableMgr.Text_MessageGetText(16), PopupText());
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
    }

    [Fact]
    public void BlankNicknameChangesNothingAndThePanelStays()
    {
        OpenProfile();
        string stored = Document();
        profile.ChangeNickName();
        // A name of spaces only trims to nothing and is rejected: the panel stays open, no popup
        // appears and the document is unchanged.
        Input().value = "   ";
        profile.UpdateNicknameToServer();
        Engine.Frame();
        Assert.True(profile.InputNickName.activeSelf);
        Assert.Equal(stored, Document());
        Assert.Null(Scenes.Find<Popup>());
    }

    [Fact]
    public void CancelAndEscapeCloseTheNicknamePanel()
    {
        OpenProfile();
        profile.ChangeNickName();
        profile.Cancel();
        Assert.False(profile.InputNickName.activeSelf);
        profile.ChangeNickName();
        UnityEngine.Input.SetKeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.False(profile.InputNickName.activeSelf);
    }

    [Fact]
    public void BackupThenImportRestoresTheProgress()
    {
        OpenProfile();
        // Backup must capture both the save bytes and the kill count. Both are then overwritten
        // before the import, so the import alone can restore them.
        cons.saveData1 = new byte[] { 3, 4, 0 };
        NPCMgr.InfantryKilled = 42;
        profile.BackupDataToServer();
        Engine.Frame();
        Assert.Equal("Your data has been backed up.", PopupText());
        Object.Destroy(Scenes.Find<Popup>().gameObject);

        cons.saveData1 = new byte[] { 1, 1, 1 };
        NPCMgr.InfantryKilled = 0;
        profile.ImportBackupData();
        Engine.Frame();
        Assert.Equal(new byte[] { 3, 4, 0 }, cons.saveData1);
        Assert.Equal(42, NPCMgr.InfantryKilled);
        // The import also writes the local save file.
        Assert.True(File.Exists(TableMgr.GetSaveFilePath()));
        Assert.Equal("The backup data has been imported.", PopupText());
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
    }

    [Fact]
    public void ImportWithNoBackupShowsPopup14()
    {
        OpenProfile();
        profile.ImportBackupData();
        Engine.Frame();
        Assert.Equal("There is no backup data.", PopupText());
        // Without a backup, the start-up save bytes stay as they were.
        Assert.Equal(new byte[] { 4, 0, 0 }, cons.saveData1);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
    }

    [Fact]
    public void RefusedNicknameIsPutBackAndTheWaitPopupGoes()
    {
        OpenProfile();
        // With the documents gone, the update is refused and the nickname falls back to the Play
        // Games player name.
        App42Cloud.documents.Clear();
        profile.ChangeNickName();
        Input().value = "Ace";
        profile.UpdateNicknameToServer();
        Engine.Frame();
        Assert.Equal(PlayGamesPlatform.playerName, cons.userNick);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
    }

    [Fact]
    public void SavedGamesThatFailToOpenCloseTheWaitPopup()
    {
        OpenProfile();
        // Re-initializing with null makes saved games fail to open. The backup closes its wait
        // popup at once, and the import reports that there is no backup.
        PlayGamesPlatform.InitializeInstance(null);
        profile.BackupDataToServer();
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        profile.ImportBackupData();
        Engine.Frame();
        Assert.Equal("There is no backup data.", PopupText());
        Assert.Equal(new byte[] { 4, 0, 0 }, cons.saveData1);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
    }
}
