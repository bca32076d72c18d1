/*
 * Drives the game scene through its HUD, pause buttons and finish contact, after Play has set up a
 * campaign level. It then checks the GB statics, Time.timeScale, and the settings and best-time
 * files written into the per-test data folder. Buttons are pressed by invoking onClick directly,
 * so no frame runs between a click and its asserts unless PlayerLoop.Frames is called. Contacts
 * come from Touch rather than from a physics step.
 */
using System.IO;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>GameUI: the HUD timer, pause menus, the finish, and the menu buttons that leave or replay a level.</summary>
public class GameUITests : GameTest
{
    /// <summary>
    /// Looked up on each use because every Play reopens the game scene and builds a new object
    /// named "Game".
    /// </summary>
    static GameUI UI => Find<GameUI>("Game");
    static void Click(string button) => Find<Button>(button).onClick.Invoke();
    /// <summary>
    /// Reads the JSON the game wrote to disk, so the asserts check what was saved rather than what
    /// is in memory.
    /// </summary>
    static SettingsClass Settings(string data) => JsonUtility.FromJson<SettingsClass>(File.ReadAllText(Path.Combine(data, "settings")));

    [Fact]
    public void TimerRunsOnlyOnceTheLevelIsStarted()
    {
        Play("The_begin");
        // Before any key is pressed the level stays frozen, so the timer reads zero and the start
        // menu is still shown.
        PlayerLoop.Frames(30);
        Assert.Equal("00:00:000", UI.Times.text);
        Assert.True(UI.MenuStart.activeSelf);
        Input.SetKey("up", true);
        // Worked number: 89 frames × 1/60 s ≈ 1.4833 s, shown as minutes:seconds:milliseconds,
        // which is 00:01:483.
        PlayerLoop.Frames(90);
        // The frame that unfreezes time began frozen, so 89 frames of 1/60 s count.
        Assert.Equal("00:01:483", UI.Times.text);
        Assert.False(UI.MenuStart.activeSelf);
    }

    /// <summary>
    /// The menu depends on GB.Perehod and on whether GB.LevUser equals GB.Login. For example,
    /// "community" with author "other" gives the plain community menu, while author "me" gives the
    /// login variant.
    /// </summary>
    [Theory]
    [InlineData("PlayGame", "me", "PauseCommunityMenu")]
    [InlineData("GameEditor", "me", "PauseMenu")]
    [InlineData("community", "other", "PauseCommunityMenu")]
    [InlineData("community", "me", "PauseCommunityMenuLogin")]
    public void PauseOpensTheMenuOfTheMode(string mode, string author, string menu)
    {
        Play("The_begin");
        // Pressing up for one frame starts the level before the pause button is pressed.
        Hold("up", 1);
        GB.Perehod = mode;
        GB.Login = "me";
        GB.LevUser = author;
        Click("Pause");
        Assert.True(GameObject.Find(menu));
        Assert.Equal(0f, Time.timeScale);
        // Pausing freezes time and turns on the blur on the main camera.
        Assert.True(Camera.main.GetComponent<RapidBlurEffect>().enabled);
    }

    [Fact]
    public void ResumeUnfreezesOnlyAfterTheStart()
    {
        Play("The_begin");
        Click("Pause");
        // No key has started the level yet, so Resume closes the menu but leaves timeScale at 0.
        Click("ResumeComm");
        Assert.Null(GameObject.Find("PauseCommunityMenu"));
        Assert.Equal(0f, Time.timeScale);
        // Marking the level as started lets the same Resume restore timeScale to 1.
        GB.pause_start = true;
        Click("Pause");
        Click("ResumeComm");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FinishCountsOnceSavesTheBestAndProgressAndHidesNextOnTheLastLevel()
    {
        // Seclab_5 is the last level in the shipped list, so the finish screen should offer no
        // NextPG button.
        Play("Seclab_5");
        GB.dead = true;
        // While GB.dead is set, a frame contact does not count as a finish.
        Touch("Finish", "rama");
        Assert.False(FinishCollision.fin);
        GB.dead = false;
        join.upal = true;
        // After the collapse (join.upal), a frame contact is still ignored, but the head contact
        // below counts.
        Touch("Finish", "rama");
        Assert.False(FinishCollision.fin);
        Touch("Finish", "head");
        Assert.True(FinishCollision.fin);

        Assert.True(File.Exists(Path.Combine(Data, "best", "Seclab_5")));
        // The finish writes a best-time file named after the level and adds exactly one progress
        // entry to the settings.
        Assert.Single(Settings(Data).lev_progress);
        Assert.True(UI.FinishMenuPlayGame.activeSelf);
        Assert.Null(GameObject.Find("NextPG"));
        Assert.Equal(UI.Times.text, UI.TimesEnd.text);
        // A second head contact logs no FINISH, so the finish runs only once.
        Assert.DoesNotContain("FINISH", Log(() => Touch("Finish", "head")));
    }

    [Fact]
    public void NextLevelBuildsTheFollowingCampaignLevel()
    {
        Play("The_begin");
        Touch("Finish", "rama");
        // The_begin is followed by Seclab_1. The two frames let the new level build before its
        // name, light and the reset finish flag are read.
        Click("NextPG");
        PlayerLoop.Frames(2);
        Assert.Equal("Seclab_1", GB.LevelName);
        Assert.Equal("Seclab 1", Find<Text>("LevelName").text);
        Assert.Single(GameObject.Find("Special").GetComponentsInChildren<SFLight>(true));
        Assert.False(FinishCollision.fin);
    }

    [Fact]
    public void RestartPutsDynamicShapesBackWithoutRebuilding()
    {
        Play("Seclab_1");
        // Index 2 of Draw_my.all_object is Seclab_1's dynamic shape; LevelTests shows its mass is
        // 5.
        RageSpline box = Draw_my.all_object[2];
        box.transform.position = new Vector3(50, 50, 0);
        box.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 3);
        Click("Pause");
        Click("RestartComm");
        PlayerLoop.Frames(2);
        // The same object survives Restart, so it is moved back to its loaded place (12, 2, 0)
        // with zero velocity, not rebuilt, and time is frozen again.
        Assert.True(box);
        Assert.Equal(new Vector3(12, 2, 0), box.transform.position);
        Assert.Equal(Vector2.zero, box.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0f, Time.timeScale);

        // A switch's target is marked for reload: its body is made anew.
        box.reload = true;
        UI.Restart();
        PlayerLoop.Frames(2);
        // Rebuilding the body restores the level's mass of 5.
        Assert.Equal(5f, box.GetComponent<Rigidbody2D>().mass);
    }

    [Fact]
    public void EditKeepsTheLevelForTheEditor()
    {
        Play("The_begin");
        GB.Perehod = "GameEditor";
        Click("Pause");
        Click("Edit");
        PlayerLoop.Frames(2);
        Assert.Equal("editor", PlayerLoop.SceneName);
        // Edit carries The_begin's three shapes into the editor scene.
        Assert.Equal(3, GameObject.Find("Objects").GetComponentsInChildren<RageSpline>().Length);
    }

    [Fact]
    public void ExitSavesTheZoomAndReturnsToTheMenuThroughTheOverlay()
    {
        Play("The_begin");
        Camera.main.transform.localPosition = new Vector3(0, 0, -32);
        Click("Pause");
        Click("ExitComm");
        // The camera's local z of -32 is stored as the zoom in settings.
        Assert.Equal(-32f, Settings(Data).camera);
        Assert.Equal(("BackPlayGame", 1f), (GB.Perehod, Time.timeScale));
        // Twenty frames give the loading overlay time to switch to the menu, which builds its own
        // two-shape background level.
        PlayerLoop.Frames(20);
        Assert.Equal("menu", PlayerLoop.SceneName);
        Assert.Equal(2, GameObject.Find("Objects").GetComponentsInChildren<RageSpline>().Length);
    }

    [Fact]
    public void DeleteUnfreezesThenAsksItsQuestion()
    {
        Play("The_begin");
        GB.Perehod = "community";
        GB.Login = GB.LevUser = "me";
        Click("Pause");
        // The delete question is sent with SendMessage show_popup. The test scene has no receiver,
        // so the call shows up only as this log line. Time is unfrozen before it.
        string log = Log(() => Click("DeleteCommLog"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("SendMessage show_popup has no receiver!", log);
    }

    [Fact]
    public void MissionTimeIsShownAndTickedWhenTheBestIsWithinIt()
    {
        Play("The_begin");
        // The_begin's mission time is 45.5 s. No best exists yet, so the tick is off.
        Assert.Equal("00:45:500", UI.TimeMissionText.text);
        Assert.False(UI.TimeMissionOk.isOn);
        Find<Game_start>("Game").SaveBest(40f);
        Play("The_begin");
        // A best of 40 s is within 45.5 s, so on the next load the mission tick is set.
        Assert.True(UI.TimeMissionOk.isOn);
    }
}
