/*
 * Checks text lookup for the chosen language, a message popup opened in the Logo scene before the
 * tables load, and the save file. The save test writes values, clears them in memory and reads
 * them back from the file. The last test covers loading with no save file present.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TableTests : GameTest
{
    [Fact]
    public void TextsFollowTheLanguagePrefEnglishWhenUnset()
    {
        TableMgr.LoadAll();
        Assert.Equal("Profile", TableMgr.Text_UIGetText(6));
        Assert.Equal("Not enough money.", TableMgr.Text_MessageGetText(1));
        PlayerPrefs.SetInt(TableMgr.PREFS_LANGUAGE, TableMgr.KOREAN);
        // Setting the preference alone does not switch the language; LoadForPrefs must run before
        // lookups return Korean text.
        TableMgr.LoadForPrefs();
        Assert.Equal("프로필", TableMgr.Text_UIGetText(6));
        Assert.Equal("1. 마른", TableMgr.EpisodeGetText(3));
        Assert.Equal("추가 탄약", TableMgr.Item_Consumable_Name(4));
    }

    [Fact]
    public void PopupOpenedBeforeTheTablesLoadFindsItsMessage()
    {
        Application.LoadLevel("Logo");
        Scenes.Find<LogoUIMgr>().CreatePopup(17);
        Assert.Equal("Quit the game?", PopupText());
    }

    [Fact]
    public void SaveReadsBackTheSameThroughTheFile()
    {
        cons.saveData1 = new byte[] { 3, 2, 4 };
        cons.saveData2 = new byte[] { 1, 4, 0 };
        NPCMgr.InfantryKilled = 7000;
        NPCMgr.AircraftsDestroyed = 12;
        NPCMgr.VehiclesDestroyed = 3;
        NPCMgr.BuildingsDestroyed = 1234567;
        TableMgr.SaveForEncrypt(true);
        // Clearing every value first means the later asserts can only pass if the data came back
        // from the file.
        cons.saveData1 = cons.saveData2 = null;
        TableMgr.saveData = null;
        NPCMgr.InfantryKilled = NPCMgr.AircraftsDestroyed = NPCMgr.VehiclesDestroyed = NPCMgr.BuildingsDestroyed = 0;

        TableMgr.LoadForDecrypt(false);

        Assert.Equal(new byte[] { 3, 2, 4 }, cons.saveData1);
        Assert.Equal(new byte[] { 1, 4, 0 }, cons.saveData2);
        Assert.Equal(new long[] { 7000, 12, 3, 1234567 }, new[] { NPCMgr.InfantryKilled, NPCMgr.AircraftsDestroyed, NPCMgr.VehiclesDestroyed, NPCMgr.BuildingsDestroyed });
    }

    [Fact]
    public void MissingSaveFileGivesANewPlayersSave()
    {
        NPCMgr.InfantryKilled = 5;
        // This guards the test's precondition, since the default-save path is only taken when no
        // file exists.
        Assert.False(File.Exists(TableMgr.GetSaveFilePath()));
        TableMgr.LoadForDecrypt(false);
        Assert.Equal(new byte[] { 4, 0, 0 }, cons.saveData1);
        Assert.Equal(new byte[] { 4, 0, 0 }, cons.saveData2);
        // The 5 set above is now 0, so the load overwrites the counter instead of keeping it.
        Assert.Equal(0, NPCMgr.InfantryKilled);
    }
}
