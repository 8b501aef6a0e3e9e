/*
 * Tests the gold store buttons in the menu and in the game. GoogleIAB.paid decides whether a click
 * counts as a completed purchase. After a paid click the wait popup opens at once, and one frame
 * later the gold is added and written to the document.
 */
using com.shephertz.app42.paas.sdk.csharp;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class GoldTests : GameTest
{
    [Fact]
    public void GoldButtonShowsPriceAndGold()
    {
        StartGame();
        GoldOnClick[] buttons = All<GoldOnClick>();
        Assert.Equal("$4.99", buttons[1].usd.text);
        Assert.Equal("5,500", buttons[1].g.text);
    }

    [Fact]
    public void UnpaidPurchaseInTheMenuLeavesGoldAndTheDocument()
    {
        StartGame();
        string stored = Document();
        // Without payment, the third button only records its index in StoreCtl.selectidx; no wait
        // popup opens and the document stays as it was.
        All<GoldOnClick>()[2].gameObject.SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal(2, StoreCtl.selectidx);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Empty(All<WaitPopup>());
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
        Assert.Equal(0, cons.userGold);
        Assert.Equal(stored, Document());
    }

    [Fact]
    public void PaidPurchaseInTheGameAddsThePacksGoldAndStoresIt()
    {
        StartGame();
        LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
        Application.LoadLevel("LoadingUIScene");
        RunTo("GameScene");
        // Payment is switched on only after the game scene loads, so the click goes through the
        // in-game UI's wait popup list.
        GoogleIAB.paid = true;
        All<GoldOnClick>()[0].gameObject.SendMessage("OnClick");
        Assert.Equal(WaitPopup.STATE.Gold, WaitPopup.state);
        Assert.Single(TagMgr.GameUIMgr.waitPopup);
        Engine.Frame();
        Assert.Equal(1000, cons.userGold);
        Assert.Equal(1000, JSON.Parse(Document())["userGold"].AsInt);
        Assert.Empty(TagMgr.GameUIMgr.waitPopup);
        Assert.Empty(All<WaitPopup>());
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
    }

    [Fact]
    public void FailedGoldSaveKeepsThePaidGoldAndClosesTheWaitPopup()
    {
        StartGame();
        // With the documents gone the save fails, yet the paid 1,000 gold stays and the wait popup
        // still closes.
        App42Cloud.documents.Clear();
        GoogleIAB.paid = true;
        All<GoldOnClick>()[0].gameObject.SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal(1000, cons.userGold);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(WaitPopup.STATE.None, WaitPopup.state);
    }
}
