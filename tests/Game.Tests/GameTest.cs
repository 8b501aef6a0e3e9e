using System;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using com.shephertz.app42.paas.sdk.csharp;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, backend, player and save folder, with the example's scenes.</summary>
public abstract class GameTest
{
    protected Constant cons;

    protected GameTest()
    {
        Engine.Reset();
        App42Cloud.Reset();
        App42Cloud.latestAppVersion = "1.0.0";
        PlayerPrefs.DeleteAll();
        Debug.isDebugBuild = false;
        GoogleIAB.paid = false;
        PlayGamesPlatform.playerId = "g" + Guid.NewGuid().ToString("N");
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        Engine.sceneBuilder = Scenes.Build;
        cons = Constant.Instance = new Constant();
        NPCMgr.InfantryKilled = NPCMgr.AircraftsDestroyed = NPCMgr.VehiclesDestroyed = NPCMgr.BuildingsDestroyed = 0;
        WaitPopup.state = WaitPopup.STATE.None;
        MainUIMgr.isTutorial = false;
        DifficultyBtn.DifficultyLevel = 0;
        Pause.idx = 0;
        TableMgr.text_message = null;
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>Runs frames until the scene has loaded (at most 400), then two more.</summary>
    protected static void RunTo(string scene)
    {
        for (int i = 0; i < 400 && Application.loadedLevelName != scene; i++) Engine.Frame();
        Frames(2);
    }

    /// <summary>The game from the logo scene to the main menu, as the example starts it.</summary>
    protected static void StartGame()
    {
        Application.LoadLevel("Logo");
        RunTo("MainUIScene");
        Assert.Equal("MainUIScene", Application.loadedLevelName);
    }

    protected string Document() { return App42Cloud.documents[cons.dbName + "/" + cons.USER_COLLECTION].Single(); }

    protected static T[] All<T>() { return Engine.Objects().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray(); }

    protected static string PopupText() { return Scenes.Find<Popup>().text.text; }
}
