/*
 * Connects the main menu to Google Play Games. A toggle shows or hides the leaderboard and
 * achievement buttons, and those buttons open the Play Games leaderboard and achievement screens.
 * A static check turns saved progress and kill counters into achievement reports. The buttons and
 * the check reach Play Games only when Social.localUser.authenticated is true, and otherwise they
 * only log. The leaderboard handler casts Social.Active to PlayGamesPlatform, so the Play Games
 * platform must already be active, as LogoUIMgr.Start makes it. Score and counters are read from
 * shared state in Constant.Instance and NPCMgr.
 */
using UnityEngine;
using GooglePlayGames;

#region Social
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
#endregion

using AssemblyCSharp;

public class GooglePlayCtl : MonoBehaviour {

    // Achievement stuff
    #region Achievement
    static string achievement_episode_1_clear = "ACHIEVEMENT_ID_EPISODE_1_CLEAR";
    static string achievement_episode_2_clear = "ACHIEVEMENT_ID_EPISODE_2_CLEAR";
    static string achievement_episode_3_clear = "ACHIEVEMENT_ID_EPISODE_3_CLEAR";

    /// <summary>
    /// Star point tiers. CheckGoogleAchievement reports only the highest one that userBP has
    /// reached.
    /// </summary>
    static string achievement_starpoaint_1000 = "ACHIEVEMENT_ID_STARPOINT_1000";
    static string achievement_starpoaint_10000 = "ACHIEVEMENT_ID_STARPOINT_10000";
    static string achievement_starpoaint_50000 = "ACHIEVEMENT_ID_STARPOINT_50000";

    /// <summary>
    /// Each counter has six tiers: fresher 2000, commonness 5000, practiced 10000, expert 20000,
    /// artisan 50000 and master 100000. The same order repeats for planes, tanks and buildings.
    /// </summary>
    static string achievement_infantry_bonus__fresher = "ACHIEVEMENT_ID_INFANTRY_FRESHER";
    static string achievement_infantry_bonus__commonness = "ACHIEVEMENT_ID_INFANTRY_COMMONNESS";
    static string achievement_infantry_bonus__practiced = "ACHIEVEMENT_ID_INFANTRY_PRACTICED";
    static string achievement_infantry_bonus__expert = "ACHIEVEMENT_ID_INFANTRY_EXPERT";
    static string achievement_infantry_bonus__artisan = "ACHIEVEMENT_ID_INFANTRY_ARTISAN";    
    static string achievement_infantry_bonus__master = "ACHIEVEMENT_ID_INFANTRY_MASTER";

    static string achievement_planes_destroy__fresher = "ACHIEVEMENT_ID_PLANES_FRESHER";
    static string achievement_planes_destroy__commonness = "ACHIEVEMENT_ID_PLANES_COMMONNESS";
    static string achievement_planes_destroy__practiced = "ACHIEVEMENT_ID_PLANES_PRACTICED";
    static string achievement_planes_destroy__expert = "ACHIEVEMENT_ID_PLANES_EXPERT";
    static string achievement_planes_destroy__artisan = "ACHIEVEMENT_ID_PLANES_ARTISAN";    
    static string achievement_planes_destroy__master = "ACHIEVEMENT_ID_PLANES_MASTER";

    static string achievement_tank_destroy__fresher = "ACHIEVEMENT_ID_TANK_FRESHER";
    static string achievement_tank_destroy__commonness = "ACHIEVEMENT_ID_TANK_COMMONNESS";
    static string achievement_tank_destroy__practiced = "ACHIEVEMENT_ID_TANK_PRACTICED";
    static string achievement_tank_destroy__expert = "ACHIEVEMENT_ID_TANK_EXPERT";
    static string achievement_tank_destroy__artisan = "ACHIEVEMENT_ID_TANK_ARTISAN";    
    static string achievement_tank_destroy__master = "ACHIEVEMENT_ID_TANK_MASTER";

    static string achievement_building_destroy__fresher = "ACHIEVEMENT_ID_BUILDING_FRESHER";
    static string achievement_building_destroy__commonness = "ACHIEVEMENT_ID_BUILDING_COMMONNESS";
    static string achievement_building_destroy__practiced = "ACHIEVEMENT_ID_BUILDING_PRACTICED";
    static string achievement_building_destroy__expert = "ACHIEVEMENT_ID_BUILDING_EXPERT";
    static string achievement_building_destroy__artisan = "ACHIEVEMENT_ID_BUILDING_ARTISAN";    
    static string achievement_building_destroy__master = "ACHIEVEMENT_ID_BUILDING_MASTER";
    #endregion

    // Leaderboard stuff
    #region Leaderboard
    static string leaderboard_world_ranking = "LEADERBOARD_ID_WORLD_RANKING";
    #endregion

    /// <summary>
    /// Starts false, so the first GooglePlayBtn press shows both buttons and the next press hides
    /// them again.
    /// </summary>
    bool isOnOff;
    public GameObject googleLeaderboardBtn;
    public GameObject googleAchievementBtn;

    public void GooglePlayBtn()
    {
        isOnOff = !isOnOff;

        googleLeaderboardBtn.SetActive(isOnOff);
        googleAchievementBtn.SetActive(isOnOff);
    }

    /// <summary>
    /// Shows a wait popup and sets its state, then removes both before returning. This cleanup runs
    /// in this method whether or not the player is signed in, not inside the report callback.
    /// </summary>
    public void GoogleLeaderboardBtn()
    {
        TagMgr.MainUIMgr.CreateWaitPopup();

        WaitPopup.state = WaitPopup.STATE.GoogleLeaderboard;

        if (Social.localUser.authenticated)        
        {
            // Uploads userBP as the world ranking score before the board opens. The callback opens
            // the leaderboard UI whatever success says, so the board also opens after a failed
            // upload. The cast throws if Social.Active is not a PlayGamesPlatform.
            Social.ReportScore(AssemblyCSharp.Constant.Instance.userBP, leaderboard_world_ranking, (bool success) =>
            {
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard_world_ranking);
            });
        }
        else
        { 
            Debug.Log("GoogleLeaderboardBtn Not!");
        }

        // Pops the top of MainUIMgr's wait popup stack. This is the popup made at the start of
        // this method unless something else was pushed in between.
        Destroy(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
        WaitPopup.state = WaitPopup.STATE.None;
    }

    /// <summary>
    /// Uses the same wait-popup bracket as GoogleLeaderboardBtn, but only opens the achievements
    /// screen and reports nothing.
    /// </summary>
    public void GoogleAchievementBtn()
    {
        TagMgr.MainUIMgr.CreateWaitPopup();

        WaitPopup.state = WaitPopup.STATE.GoogleAchievement;

        if (Social.localUser.authenticated)
        {            
            Social.ShowAchievementsUI();
        }
        else
        { 
            Debug.Log("GoogleAchievementBtn Not!");
        }

        Destroy(TagMgr.MainUIMgr.waitPopup.Pop() as GameObject);
        WaitPopup.state = WaitPopup.STATE.None;
    }

    /// <summary>
    /// Needs no instance. It resends every achievement the current data qualifies for, so repeated
    /// calls send the same reports again. Every callback is empty, so a failed report is neither
    /// noticed nor retried here.
    /// </summary>
    public static void CheckGoogleAchievement()
    {
        if (Social.localUser.authenticated)
        {
            // An episode counts as cleared when index 0, 1 or 2 holds 1 in either saveData1 or
            // saveData2. Each cleared episode reports progress 100000.
            if (Constant.Instance.saveData1[0] == 1 || Constant.Instance.saveData2[0] == 1)
                Social.ReportProgress(achievement_episode_1_clear, 100000d, (bool success) => {});
            if (Constant.Instance.saveData1[1] == 1 || Constant.Instance.saveData2[1] == 1)
                Social.ReportProgress(achievement_episode_2_clear, 100000d, (bool success) => {});
            if (Constant.Instance.saveData1[2] == 1 || Constant.Instance.saveData2[2] == 1)
                Social.ReportProgress(achievement_episode_3_clear, 100000d, (bool success) => {});

            // Only the highest tier reached is sent per call. For example, userBP 12000 fails the
            // 50000 test and passes 10000, so it reports the 10000 achievement with 10000 and
            // skips the 1000 one. Below 1000 nothing is sent.
            if (Constant.Instance.userBP >= 50000)
                Social.ReportProgress(achievement_starpoaint_50000, 50000d, (bool success) => {});
            else if (Constant.Instance.userBP >= 10000)
                Social.ReportProgress(achievement_starpoaint_10000, 10000d, (bool success) => {});
            else if (Constant.Instance.userBP >= 1000)
                Social.ReportProgress(achievement_starpoaint_1000, 1000d, (bool success) => {});

            // Follows the same highest-tier rule, with the tier threshold as the progress value.
            // For example, 7500 kills fails every test from 100000 down to 10000 and passes 5000,
            // so it reports commonness with 5000. Under 2000 nothing is reported.
            if (NPCMgr.InfantryKilled >= 100000L)
                Social.ReportProgress(achievement_infantry_bonus__master, 100000d, (bool success) => {});
            else if (NPCMgr.InfantryKilled >= 50000L)
                Social.ReportProgress(achievement_infantry_bonus__artisan, 50000d, (bool success) => {});
            else if (NPCMgr.InfantryKilled >= 20000L)
                Social.ReportProgress(achievement_infantry_bonus__expert, 20000d, (bool success) => {});
            else if (NPCMgr.InfantryKilled >= 10000L)
                Social.ReportProgress(achievement_infantry_bonus__practiced, 10000d, (bool success) => {});
            else if (NPCMgr.InfantryKilled >= 5000L)
                Social.ReportProgress(achievement_infantry_bonus__commonness, 5000d, (bool success) => {});
            else if (NPCMgr.InfantryKilled >= 2000L)
                Social.ReportProgress(achievement_infantry_bonus__fresher, 2000d, (bool success) => {});

            // Aircraft, vehicle and building counters use the identical six thresholds, each with
            // its own achievement set.
            if (NPCMgr.AircraftsDestroyed >= 100000L)
                Social.ReportProgress(achievement_planes_destroy__master, 100000d, (bool success) => {});
            else if (NPCMgr.AircraftsDestroyed >= 50000L)
                Social.ReportProgress(achievement_planes_destroy__artisan, 50000d, (bool success) => {});
            else if (NPCMgr.AircraftsDestroyed >= 20000L)
                Social.ReportProgress(achievement_planes_destroy__expert, 20000d, (bool success) => {});
            else if (NPCMgr.AircraftsDestroyed >= 10000L)
                Social.ReportProgress(achievement_planes_destroy__practiced, 10000d, (bool success) => {});
            else if (NPCMgr.AircraftsDestroyed >= 5000L)
                Social.ReportProgress(achievement_planes_destroy__commonness, 5000d, (bool success) => {});
            else if (NPCMgr.AircraftsDestroyed >= 2000L)
                Social.ReportProgress(achievement_planes_destroy__fresher, 2000d, (bool success) => {});

            if (NPCMgr.VehiclesDestroyed >= 100000L)
                Social.ReportProgress(achievement_tank_destroy__master, 100000d, (bool success) => {});
            else if (NPCMgr.VehiclesDestroyed >= 50000L)
                Social.ReportProgress(achievement_tank_destroy__artisan, 50000d, (bool success) => {});
            else if (NPCMgr.VehiclesDestroyed >= 20000L)
                Social.ReportProgress(achievement_tank_destroy__expert, 20000d, (bool success) => {});
            else if (NPCMgr.VehiclesDestroyed >= 10000L)
                Social.ReportProgress(achievement_tank_destroy__practiced, 10000d, (bool success) => {});
            else if (NPCMgr.VehiclesDestroyed >= 5000L)
                Social.ReportProgress(achievement_tank_destroy__commonness, 5000d, (bool success) => {});
            else if (NPCMgr.VehiclesDestroyed >= 2000L)
                Social.ReportProgress(achievement_tank_destroy__fresher, 2000d, (bool success) => {});

            if (NPCMgr.BuildingsDestroyed >= 100000L)
                Social.ReportProgress(achievement_building_destroy__master, 100000d, (bool success) => {});
            else if (NPCMgr.BuildingsDestroyed >= 50000L)
                Social.ReportProgress(achievement_building_destroy__artisan, 50000d, (bool success) => {});
            else if (NPCMgr.BuildingsDestroyed >= 20000L)
                Social.ReportProgress(achievement_building_destroy__expert, 20000d, (bool success) => {});
            else if (NPCMgr.BuildingsDestroyed >= 10000L)
                Social.ReportProgress(achievement_building_destroy__practiced, 10000d, (bool success) => {});
            else if (NPCMgr.BuildingsDestroyed >= 5000L)
                Social.ReportProgress(achievement_building_destroy__commonness, 5000d, (bool success) => {});
            else if (NPCMgr.BuildingsDestroyed >= 2000L)
                Social.ReportProgress(achievement_building_destroy__fresher, 2000d, (bool success) => {});
        }
    }
}
