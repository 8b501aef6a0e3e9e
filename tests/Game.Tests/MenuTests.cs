/*
 * Menu checks after a normal start: a second pass through the loading scene must not duplicate the
 * manager objects. Labels switch language one frame after the preference changes. Popups show the
 * buttons their row calls for and act on OK or X, and Escape is blocked while WaitPopup is in its
 * DateOut state. The cloud renderers take the store or the main tint.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoadingTwiceAddsTheManagerScenesOnce()
    {
        StartGame();
        LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
        Application.LoadLevel("LoadingUIScene");
        RunTo("MainUIScene");
        // Five extra frames give any duplicate manager time to appear before the single-instance
        // checks.
        Frames(5);
        Assert.Equal("MainUIScene", Application.loadedLevelName);
        Assert.Single(All<SoundMgr>());
        Assert.Single(All<AirplaneMgr>());
        Assert.Single(All<MainUIMgr>());
    }

    [Fact]
    public void MenuLabelsShowInTheChosenLanguageFromTheNextFrame()
    {
        StartGame();
        Main main = Scenes.Find<Main>();
        Assert.Equal(new[] { "Tutorial", "Profile", "Ranking", "Store", "Tech Lab", "Lucky Box", "Mission" },
            new[] { main.tutorialLable.text, main.profileLable.text, main.rankingLable.text, main.storeLable.text, main.techLabLable.text, main.luckyboxLable.text, main.missionLable.text });
        Assert.Equal("Custom Missions", Scenes.Find<Episode>().customMissionsLable.text);
        Assert.Equal("1st", Scenes.Find<Rank>().Rank1Lable.text);

        PlayerPrefs.SetInt(TableMgr.PREFS_LANGUAGE, TableMgr.KOREAN);
        // The labels are still in the old language right after LoadForPrefs; they are expected
        // only after the next frame.
        TableMgr.LoadForPrefs();
        Engine.Frame();
        Assert.Equal("튜토리얼", main.tutorialLable.text);
        Assert.Equal("미션", Scenes.Find<EpisodeCustomMissions>().labelCustonMission.text);
    }

    /// <summary>
    /// Index 0 shows no button, 1 shows OK alone and 17 shows OK and Cancel; the X button stays
    /// hidden in all three.
    /// </summary>
    [Theory]
    [InlineData(0, false, false)]
    [InlineData(1, true, false)]
    [InlineData(17, false, true)]
    public void PopupShowsTheButtonsItsRTypeSays(int idx, bool ok, bool okCancel)
    {
        StartGame();
        TagMgr.MainUIMgr.CreatePopup(idx);
        Popup popup = Scenes.Find<Popup>();
        Assert.Equal(new[] { ok, okCancel, false }, new[] { popup.button_ok.activeSelf, popup.button_ok_cancel.activeSelf, popup.button_x.activeSelf });
        Assert.Equal(TableMgr.Text_MessageGetText(idx), popup.text.text);
    }

    /// <summary>
    /// OK quits on 17 and 19 and opens the store address on 21. On 22 the X button quits. X does
    /// nothing on 17 or 21.
    /// </summary>
    [Theory]
    [InlineData(17, true, true, false)]
    [InlineData(17, false, false, false)]
    [InlineData(19, true, true, false)]
    [InlineData(21, true, false, true)]
    [InlineData(21, false, false, false)]
    [InlineData(22, false, true, false)]
    public void PopupOkAndCancelQuitOrOpenTheStore(int idx, bool ok, bool quits, bool opensStore)
    {
        StartGame();
        TagMgr.MainUIMgr.CreatePopup(idx);
        Popup popup = Scenes.Find<Popup>();
        if (ok) popup.PopupOK(); else popup.PopupX();
        Assert.Equal(quits, Application.isQuitRequested);
        Assert.Equal(opensStore ? cons.playGoogleURL : null, Application.openedURL);
        Assert.Null(Scenes.Find<Popup>());
    }

    [Fact]
    public void EscapeClosesAPopupButNotWhileDateOut()
    {
        StartGame();
        TagMgr.MainUIMgr.CreatePopup(1);
        // While the state is DateOut, Escape leaves the popup open. In the Gold state, Escape
        // closes it and resets the state to None.
        WaitPopup.state = WaitPopup.STATE.DateOut;
        Input.SetKeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.NotNull(Scenes.Find<Popup>());

        WaitPopup.state = WaitPopup.STATE.Gold;
        Input.SetKeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.Null(Scenes.Find<Popup>());
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
    }

    [Fact]
    public void CloudsTakeTheMainOrTheStoreTint()
    {
        StartGame();
        MSCloudCtl clouds = TagMgr.MSCloudCtl;
        Renderer[] renderers = clouds.GetComponentsInChildren<Renderer>();
        Assert.Equal(3, renderers.Length);
        clouds.SetCloudColor(false);
        foreach (Renderer r in renderers) Assert.Equal(clouds.storeColor, r.material.GetColor("_TintColor"));
        clouds.SetCloudColor(true);
        foreach (Renderer r in renderers) Assert.Equal(clouds.mainColor, r.material.GetColor("_TintColor"));
    }
}
