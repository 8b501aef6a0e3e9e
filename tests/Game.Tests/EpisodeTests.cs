/*
 * Checks the episode list for both fighter groups. It covers lock icons, medals and names taken
 * from each group's save bytes, and what a click opens. Clicks go through SendMessage("OnClick")
 * as the UI would send them. A frame is run wherever a label or tween is expected to update after
 * the action.
 */
using UnityEngine;
using Xunit;

public class EpisodeTests : GameTest
{
    EpisodeOnClick[] Episodes() { return All<EpisodeOnClick>(); }

    [Fact]
    public void GroupOneShowsItsSaveAndOpensTheMissionInfoAtEachDifficulty()
    {
        StartGame();
        EpisodeOnClick[] eps = Episodes();
        // On a fresh save only the first episode is open; the second and third show their lock.
        Assert.Equal(new[] { false, true, true }, new[] { eps[0].img_lock.activeSelf, eps[1].img_lock.activeSelf, eps[2].img_lock.activeSelf });
        Assert.False(eps[0].medal_s.enabled);
        Assert.Equal("1. Somme", eps[0].LabelName.text);

        eps[0].gameObject.SendMessage("OnClick");
        Assert.False(TagMgr.MainUIMgr.episodePanel.activeSelf);
        Assert.True(TagMgr.MainUIMgr.missionInfoPanel.activeSelf);
        Assert.Equal("Somme 1 - Easy", TagMgr.MissionInfoCtl.missionTitle.text);
        Assert.Equal("1,000", TagMgr.MissionInfoCtl.clearReward.text);

        Engine.Frame();
        DifficultyBtn[] buttons = All<DifficultyBtn>();
        // Selecting the third difficulty button retitles the mission info as Hard. After one frame
        // only the selected button's TweenColor has differing from and to colors.
        buttons[2].Select();
        Assert.Equal("Somme 1 - Hard", TagMgr.MissionInfoCtl.missionTitle.text);
        Engine.Frame();
        TweenColor selected = buttons[2].GetComponent<TweenColor>(), other = buttons[0].GetComponent<TweenColor>();
        Assert.NotEqual(selected.from, selected.to);
        Assert.Equal(other.from, other.to);
    }

    [Fact]
    public void ClickOnALockedEpisodeChangesNothing()
    {
        StartGame();
        Episodes()[1].gameObject.SendMessage("OnClick");
        Assert.True(TagMgr.MainUIMgr.episodePanel.activeSelf);
        Assert.False(TagMgr.MainUIMgr.missionInfoPanel.activeSelf);
        Assert.Equal("", TagMgr.MissionInfoCtl.missionTitle.text);
    }

    [Fact]
    public void GroupTwoReadsSaveData2AndItsOwnEpisodes()
    {
        StartGame();
        // Group 1's save data is set to other values, so the labels and medals must come from
        // saveData2. With bytes 3 and 2, the first two episodes show medal01 and medal02 and the
        // third stays locked.
        cons.saveData1 = new byte[] { 4, 0, 0 };
        cons.saveData2 = new byte[] { 3, 2, 0 };
        TagMgr.MainPivot.airplane.index = 1;
        Engine.Frame();
        EpisodeOnClick[] eps = Episodes();
        Assert.Equal(new[] { "1. Marne", "2. Cambrai", "3. Amiens" }, new[] { eps[0].LabelName.text, eps[1].LabelName.text, eps[2].LabelName.text });
        Assert.Equal("MD_img_medal01", eps[0].medal_s.spriteName);
        Assert.Equal("MD_img_medal02", eps[1].medal_s.spriteName);
        Assert.False(eps[1].img_lock.activeSelf);
        Assert.True(eps[2].img_lock.activeSelf);

        eps[1].gameObject.SendMessage("OnClick");
        Assert.Equal("Cambrai 1 - Easy", TagMgr.MissionInfoCtl.missionTitle.text);
    }
}
