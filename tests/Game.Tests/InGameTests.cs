/*
 * Exercises in-game flows: the tutorial's tips, the choice of tutorial scene by fighter group, and
 * the in-game popup's ad offer and quit prompt. OpenGamePopup reaches GameScene through the
 * loading scene and builds a popup from the game UI's prefab. Taps are simulated by marking mouse
 * button 0 down and running one frame.
 */
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
    void Tap()
    {
        Input.SetMouseButtonDown(0);
        Engine.Frame();
    }

    [Fact]
    public void TutorialStepsThroughItsTipsAsThePlayerMoves()
    {
        StartGame();
        TagMgr.MainUIMgr.TutorialStart();
        RunTo(LoadingMgr.SCENE_A_TUTORIAL);
        Assert.True(MainUIMgr.isTutorial);
        Tutorial tutorial = TagMgr.GameUIMgr.tutorial;
        Assert.True(tutorial.gameObject.activeSelf && tutorial.tutorial_tip01.activeSelf);
        Assert.Equal("Touch the screen to start", tutorial.textIdx98.text);

        tutorial.TouchTutorial();
        Assert.False(TagMgr.GameUIMgr.touchScreen.activeSelf || tutorial.tutorial_tip01.activeSelf);
        // Move_SucConditionCur at 1 brings up the second tip and pauses time. A tap resumes time,
        // and 5 brings up the third tip, paused again.
        TagMgr.NPCMgr.Move_SucConditionCur = 1;
        Engine.Frame();
        Assert.True(tutorial.tutorial_tip02.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Tap();
        Assert.False(tutorial.tutorial_tip02.activeSelf);
        Assert.Equal(1, Time.timeScale);
        TagMgr.NPCMgr.Move_SucConditionCur = 5;
        Engine.Frame();
        Assert.True(tutorial.tutorial_tip03.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Tap();
        Assert.True(tutorial.tutorial_tip04.activeSelf);
        Tap();
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GroupTwoFighterGetsTheOtherTutorial()
    {
        StartGame();
        TagMgr.MainPivot.airplane.index = 1;
        TagMgr.MainUIMgr.TutorialStart();
        RunTo(LoadingMgr.SCENE_C_TUTORIAL);
        Assert.Equal(LoadingMgr.SCENE_C_TUTORIAL, Application.loadedLevelName);
    }

    PopupIngame OpenGamePopup(int idx)
    {
        StartGame();
        LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
        Application.LoadLevel("LoadingUIScene");
        RunTo("GameScene");
        // The popup is made from GameUIMgr's _Popup prefab and set to the given index directly, so
        // no game event has to trigger it.
        PopupIngame popup = ((GameObject)Object.Instantiate(TagMgr.GameUIMgr._Popup)).GetComponent<PopupIngame>();
        popup.SetPopup(idx);
        return popup;
    }

    [Fact]
    public void AdOfferAddsOneItemAfterTheAd()
    {
        Pause.idx = 1;
        PopupIngame popup = OpenGamePopup(-1);
        Assert.Equal(new[] { "Watch an ad to get a free item?", "Watch", "No Thanks" }, new[] { popup.text.text, popup.button_okLable.text, popup.button_ok_cancelLable.text });
        popup.PopupSelectOK();
        Assert.False(TagMgr.GameUIMgr.advertise.activeSelf);
        // After the ad, one item with value 4 is added to battleItems and the popup is gone.
        Assert.Equal(new[] { 4 }, TagMgr.GameUIMgr.battleItems.ToArray());
        Assert.Null(Scenes.Find<PopupIngame>());
    }

    [Fact]
    public void Popup16NamesTheOfferedItem()
    {
        Pause.idx = 1;
        PopupIngame popup = OpenGamePopup(16);
        Assert.Equal("Done! Extra Ammo", popup.text.text);
        Assert.True(popup.button_ok.activeSelf);
    }

    [Theory]
    [InlineData("ok", true)]
    [InlineData("escape", true)]
    [InlineData("no", false)]
    [InlineData("x", false)]
    public void Popup32QuitsOnOkOrEscapeOnly(string close, bool quits)
    {
        PopupIngame popup = OpenGamePopup(32);
        Assert.True(popup.button_ok_cancel.activeSelf);
        // Time is paused before closing, so the assertion shows which closing paths restore
        // timeScale to 1; closing with Escape leaves it at 0.
        Time.timeScale = 0;
        if (close == "ok") popup.PopupOK();
        if (close == "no") popup.PopupSelectNO();
        if (close == "x") popup.PopupX();
        if (close == "escape") Input.SetKeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(quits, Application.isQuitRequested);
        Assert.Null(Scenes.Find<PopupIngame>());
        Assert.Equal(close == "escape" ? 0 : 1, Time.timeScale);
    }
}
