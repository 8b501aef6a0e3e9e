/*
 * Tests the Google Play buttons and achievement reporting against the PlayGamesPlatform instance,
 * which records scores, progress and shown screens. A signed-out player is set up by initializing
 * the platform with null and activating it again.
 */
using System.Collections.Generic;
using GooglePlayGames;
using Xunit;

public class PlayGamesTests : GameTest
{
    const string BOARD = "LEADERBOARD_ID_WORLD_RANKING";

    [Fact]
    public void MenuButtonShowsBothButtonsAndASecondPressHidesThem()
    {
        StartGame();
        GooglePlayCtl play = Scenes.Find<GooglePlayCtl>();
        play.GooglePlayBtn();
        Assert.True(play.googleLeaderboardBtn.activeSelf && play.googleAchievementBtn.activeSelf);
        play.GooglePlayBtn();
        Assert.False(play.googleLeaderboardBtn.activeSelf || play.googleAchievementBtn.activeSelf);
    }

    [Fact]
    public void LeaderboardReportsTheBpAndShowsTheBoard()
    {
        StartGame();
        cons.userBP = 4321;
        Scenes.Find<GooglePlayCtl>().GoogleLeaderboardBtn();
        Assert.Equal(4321, PlayGamesPlatform.Instance.scores[BOARD]);
        Assert.Contains(BOARD, PlayGamesPlatform.Instance.shown);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);

        Scenes.Find<GooglePlayCtl>().GoogleAchievementBtn();
        Assert.Contains("achievements", PlayGamesPlatform.Instance.shown);
    }

    [Fact]
    public void NotSignedInNothingIsReportedAndTheWaitPopupGoes()
    {
        StartGame();
        // Re-initializing with null and activating leaves no signed-in player, so nothing may be
        // reported or shown.
        PlayGamesPlatform.InitializeInstance(null);
        PlayGamesPlatform.Activate();
        Scenes.Find<GooglePlayCtl>().GoogleLeaderboardBtn();
        GooglePlayCtl.CheckGoogleAchievement();
        Assert.Empty(PlayGamesPlatform.Instance.scores);
        Assert.Empty(PlayGamesPlatform.Instance.progress);
        Assert.Empty(PlayGamesPlatform.Instance.shown);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
    }

    /// <summary>
    /// Only one achievement is expected per case. 12000 BP reports the 10000 tier and not the 1000
    /// tier. 999 BP with 7000 infantry reports the infantry one, 1999 infantry reports nothing, and
    /// clearing episode 2 reports its clear.
    /// </summary>
    [Theory]
    [InlineData(12000, 0, 0, "ACHIEVEMENT_ID_STARPOINT_10000")]
    [InlineData(1000, 0, 0, "ACHIEVEMENT_ID_STARPOINT_1000")]
    [InlineData(999, 7000, 0, "ACHIEVEMENT_ID_INFANTRY_COMMONNESS")]
    [InlineData(999, 1999, 0, null)]
    [InlineData(0, 0, 2, "ACHIEVEMENT_ID_EPISODE_2_CLEAR")]
    public void AchievementsReportOnlyTheHighestTierReached(int bp, long infantry, int clearedEpisode, string reported)
    {
        StartGame();
        cons.userBP = bp;
        NPCMgr.InfantryKilled = infantry;
        // An episode counts as cleared when its byte in saveData2, at index episode minus one, is
        // 1.
        if (clearedEpisode > 0) cons.saveData2[clearedEpisode - 1] = 1;
        GooglePlayCtl.CheckGoogleAchievement();
        Assert.Equal(reported == null ? new string[0] : new[] { reported }, new List<string>(PlayGamesPlatform.Instance.progress.Keys));
    }
}
