/*
 * Opens the menu scene and checks several things: the first-start install of the data folder, how
 * saved settings flow into GB statics, the level built behind the menu, the settings toggles, the
 * campaign carousel and the CanvasLoading overlay. The overlay picks the next scene from
 * GB.Perehod. Progress edits the saved settings between steps, so the carousel sees a chosen
 * number of finished levels.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene: first start, the level behind the menu, the settings toggles, the carousel and the loading overlay.</summary>
public class MenuTests : GameTest
{
    string Settings => Path.Combine(Data, "settings");

    /// <summary>
    /// Must run after a menu start has written the settings file. It replaces lev_progress with
    /// `finished` entries, each with s = 1, and keeps every other field.
    /// </summary>
    void Progress(int finished)
    {
        SettingsClass s = JsonUtility.FromJson<SettingsClass>(File.ReadAllText(Settings));
        s.lev_progress = Enumerable.Range(0, finished).Select(_ => new lev_p { s = 1 }).ToList();
        File.WriteAllText(Settings, JsonUtility.ToJson(s));
    }

    [Fact]
    public void FirstStartInstallsTheDataFolderAndASecondStartLeavesIt()
    {
        Open("menu");
        Assert.True(Directory.Exists(Path.Combine(Data, "best")));
        byte[] track = File.ReadAllBytes(Path.Combine(Data, "levels", "track17"));
        Assert.Contains("cam_pos", Encoding.UTF8.GetString(LZMAtools.DecompressLZMAByteArrayToByteArray(track)));
        // A JPEG file starts with the bytes FF D8, so this confirms the preview image was copied
        // as an image.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(Path.Combine(Data, "levels", "track17.jpg")).Take(2));
        Assert.Equal(1, JsonUtility.FromJson<SettingsClass>(File.ReadAllText(Settings)).r);

        SettingsClass s = JsonUtility.FromJson<SettingsClass>(File.ReadAllText(Settings));
        s.camera = -35;
        s.music_off = 1;
        File.WriteAllText(Settings, JsonUtility.ToJson(s));
        // A second start reads the edited settings into GB (zoom -35, music off) and leaves the
        // installed track unchanged.
        Open("menu");
        Assert.Equal(-35f, GB.CameraZoom);
        Assert.Equal(1, GB.music_off);
        Assert.Equal(track, File.ReadAllBytes(Path.Combine(Data, "levels", "track17")));
    }

    [Fact]
    public void MenuBackgroundIsBuiltFromTheMenuLevelEachTime()
    {
        Open("menu");
        Assert.Equal("menu", GB.LevelName);
        RageSpline[] shapes = GameObject.Find("Objects").GetComponentsInChildren<RageSpline>();
        Assert.Equal(new[] { "p", "b" }, shapes.Select(r => r.name));
        Assert.Equal(5f, shapes[1].GetComponent<Rigidbody2D>().mass);
        Assert.Single(GameObject.Find("Special").GetComponentsInChildren<SFLight>());
        // The menu build leaves GBgame.load_level false, and reopening the menu builds two shapes
        // again rather than adding to them.
        Assert.False(GBgame.load_level);
        Open("menu");
        Assert.Equal(2, GameObject.Find("Objects").GetComponentsInChildren<RageSpline>().Length);
    }

    [Fact]
    public void SettingsTogglesShowTheSavedValuesAndSaveAChange()
    {
        // CreateDirectory does nothing when the folder already exists. Here it only guarantees the
        // folder for the settings file written before the first start.
        Directory.CreateDirectory(Data);
        File.WriteAllText(Settings, JsonUtility.ToJson(new SettingsClass { r = 2, blood_off = 1 }));
        Open("menu");
        Assert.True(Find<Toggle>("Sounds").isOn);
        // The toggles show the inverse of the *_off values: sound_off 0 shows Sounds on, and
        // blood_off 1 shows Blood off.
        Assert.False(Find<Toggle>("Blood").isOn);

        // Setting isOn fires the toggle's handler, which sets GB.sound_off and saves while keeping
        // blood_off at 1.
        Find<Toggle>("Sounds").isOn = false;
        Assert.Equal(1, GB.sound_off);
        SettingsClass saved = JsonUtility.FromJson<SettingsClass>(File.ReadAllText(Settings));
        Assert.Equal((1, 1, 0), (saved.sound_off, saved.blood_off, saved.music_off));
    }

    [Fact]
    public void CarouselShowsTheCampaignLocksWhatIsNotReachedAndStartsAnUnlockedLevel()
    {
        Open("menu");
        // Written after the first Open so the settings file exists. The single frame after Play
        // lets the carousel build.
        Progress(2);
        Find<Button>("Play").onClick.Invoke();
        PlayerLoop.Frame();
        Assert.Equal("playgame", GB.LevelMenu);
        GameObject[] panels = Enumerable.Range(0, 6).Select(i => GameObject.Find("L" + i)).ToArray();
        Assert.Equal("Seclab 3", panels[3].GetComponentInChildren<Text>().text);
        // Image 2 of each panel is its lock. Worked example: Progress(2) leaves L0 to L2 open and
        // locks L3 to L5.
        Assert.Equal(new[] { false, false, false, true, true, true },
            panels.Select(p => p.GetComponentsInChildren<Image>(true)[2].gameObject.activeSelf));
        Assert.NotNull(panels[0].GetComponentsInChildren<Image>()[1].sprite);

        SnapScrolling snap = Find<SnapScrolling>("Content");
        RectTransform content = snap.GetComponent<RectTransform>();
        snap.Scrolling(true);
        // A drag to -100 is not far enough and settles back on page 0. A drag to -200 settles on
        // page 1, at about -450.
        content.anchoredPosition = new Vector2(-100, 0);
        snap.SelectPage();
        snap.Scrolling(false);
        PlayerLoop.Frames(60);
        Assert.InRange(content.anchoredPosition.x, -1, 0);
        snap.Scrolling(true);
        content.anchoredPosition = new Vector2(-200, 0);
        snap.SelectPage();
        snap.Scrolling(false);
        PlayerLoop.Frames(60);
        Assert.InRange(content.anchoredPosition.x, -451, -449);

        panels[3].GetComponent<Button>().onClick.Invoke();
        // Clicking a locked panel creates no loading overlay.
        Assert.Null(GameObject.Find("Loading"));
        panels[2].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(("Seclab_2", "PlayGame"), (GB.LevelName, GB.Perehod));
        PlayerLoop.Frames(20);
        // Panel 2 starts Seclab_2 in play mode, and 20 frames later the overlay has opened the
        // game scene.
        Assert.Equal("game", PlayerLoop.SceneName);
    }

    [Fact]
    public void LoadingOverlayLoadsTheSceneOfTheModeAndFadesOutAfterIt()
    {
        Open("menu");
        GameObject prefab = Resources.Load<GameObject>("Sprites/CanvasLoading");
        foreach (var (mode, scene) in new[] { ("BackPlayGame", "menu"), ("PlayGame", "game"), ("GameEditor", "editor") })
        {
            GB.Perehod = mode;
            GB.LevelMenu = "playgame";
            GB.LevelName = "The_begin";
            Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            string loaded = null;
            // Records whether the overlay still exists while the old scene unloads, which checks
            // that it survives the switch.
            SceneManager.sceneUnloaded += _ => loaded = GameObject.Find("Loading") ? "kept" : "lost";
            PlayerLoop.Frames(20);
            Assert.Equal(scene, PlayerLoop.SceneName);
            Assert.Equal("kept", loaded);
            PlayerLoop.Frames(20);
            // The game and the menu send FadeOut; the editor scene has no Game_start to send it.
            Assert.Equal(scene == "editor", (bool)GameObject.Find("Loading"));
        }
    }
}
