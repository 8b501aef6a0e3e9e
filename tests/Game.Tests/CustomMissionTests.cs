/*
 * Drives the custom-mission list in the running game. Each test opens the list for one fighter
 * group, then checks what a row shows, what starting a mission pays and stores in the backend
 * document, and how a short balance, a change of group or a failed cloud write turn out.
 * OpenCustomMissions starts the game, picks the group through the airplane index, activates the
 * episode panel and runs one frame before it collects every CustomOnClick.
 */
using com.shephertz.app42.paas.sdk.csharp;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class CustomMissionTests : GameTest
{
    CustomOnClick[] OpenCustomMissions(int fighter)
    {
        StartGame();
        TagMgr.MainPivot.airplane.index = fighter;
        Scenes.Find<EPCtl>().ActiveEP(1);
        Assert.False(Scenes.Find("EpisodeList").activeSelf);
        Engine.Frame();
        return All<CustomOnClick>();
    }

    /// <summary>
    /// Counts the star sprites whose spriteName equals the row's starSpriteName, so a row with
    /// three of its stars set to that sprite counts 3.
    /// </summary>
    static int Stars(CustomOnClick row) { return row.stars.Count(s => s.spriteName == row.starSpriteName); }

    [Theory]
    [InlineData(0, "Balloon Buster", 1, 3, 5)]
    [InlineData(1, "Ace Duel", 2, 4, 5)]
    public void EachGroupListsItsCustomMissions(int fighter, string firstTitle, int stars0, int stars1, int stars2)
    {
        CustomOnClick[] rows = OpenCustomMissions(fighter);
        Assert.Equal(3, rows.Length);
        Assert.Equal(firstTitle, rows[0].title.text);
        Assert.Equal(new[] { stars0, stars1, stars2 }, rows.Select(Stars).ToArray());
        Assert.Equal(-11f, rows[2].transform.localPosition.y);
    }

    [Fact]
    public void RowShowsMoneyOrGoldRewardAndTheFee()
    {
        CustomOnClick[] rows = OpenCustomMissions(0);
        Assert.True(rows[0].ClearRewardM1.enabled && rows[0].iconM.enabled && !rows[0].ClearRewardG1.enabled);
        Assert.Equal("2,000", rows[0].ClearRewardM1.text);
        Assert.True(rows[1].ClearRewardG1.enabled && rows[1].iconG.enabled && !rows[1].ClearRewardM1.enabled);
        Assert.Equal("50", rows[1].ClearRewardG1.text);
        Assert.Equal("-1,500", rows[1].AccessFee_M.text);
    }

    [Fact]
    public void PaidStartStoresTheMoneyAndReachesTheGame()
    {
        CustomOnClick row = OpenCustomMissions(0)[0];
        row.MissionStart();
        // The first row's fee is 500. A new player's money drops by exactly that amount, and the
        // stored document holds the new amount straight after MissionStart.
        Assert.Equal(AssemblyCSharp.Constant.NEW_USER_M - 500, cons.userM);
        Assert.Equal(cons.userM, JSON.Parse(Document())["userM"].AsInt);
        RunTo("GameScene");
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(row.missionIdx, EpisodeCtl.missionIdx[0]);
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
    }

    [Fact]
    public void MoneyNotAboveTheFeeShowsPopup1AndPaysNothing()
    {
        CustomOnClick row = OpenCustomMissions(0)[0];
        // Money equal to the fee counts as not enough: 500 against a fee of 500 is refused, and
        // neither the balance nor the document changes.
        cons.userM = 500;
        string stored = Document();
        row.MissionStart();
        Engine.Frame();
        Assert.Equal("Not enough money.", PopupText());
        Assert.Equal(500, cons.userM);
        Assert.Equal(stored, Document());
        Assert.Equal("MainUIScene", Application.loadedLevelName);
    }

    [Fact]
    public void ChangingGroupBuildsARowForEachMissionAndHidesTheRest()
    {
        OpenCustomMissions(0);
        // Duplicating the last mission gives group 1 a fourth entry. Switching back to group 0
        // must leave three rows active and the extra row hidden.
        TableMgr.mission = TableMgr.mission.Append(TableMgr.mission[TableMgr.mission.Length - 1]).ToArray();
        TagMgr.MainPivot.airplane.index = 1;
        TagMgr.CustomCtl.Init();
        Assert.Equal(4, All<CustomOnClick>().Count(r => r.gameObject.activeSelf));
        TagMgr.MainPivot.airplane.index = 0;
        TagMgr.CustomCtl.Init();
        Assert.Equal(3, All<CustomOnClick>().Count(r => r.gameObject.activeSelf));
    }

    [Fact]
    public void FailedCloudWriteGivesTheFeeBackAndStaysInTheMenu()
    {
        CustomOnClick row = OpenCustomMissions(0)[0];
        // Emptying the backend's documents makes the write fail. Three frames let the failure come
        // back, and by then the fee is refunded.
        App42Cloud.documents.Clear();
        row.MissionStart();
        Frames(3);
        Assert.Equal(AssemblyCSharp.Constant.NEW_USER_M, cons.userM);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
        Assert.Equal("MainUIScene", Application.loadedLevelName);
    }
}
