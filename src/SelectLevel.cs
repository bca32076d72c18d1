using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu script, beside StartGame: the campaign in order, the Play button that builds the level
/// carousel, the start of a campaign level, and the sound, music and blood toggles.
/// </summary>
public class SelectLevel : MonoBehaviour {
    /// <summary>
    /// The campaign in order; the names of the resources under Levels/.
    /// </summary>
    public static List<string> LevelName = new List<string> { "The_begin", "Seclab_1", "Seclab_2", "Seclab_3", "Seclab_4", "Seclab_5" };

    public Button Play;
    public GameObject Carousel;
    public Toggle SoundsB;
    public Toggle MusicB;
    public Toggle BloodB;

    void Start() {
        Play.onClick.AddListener(PlayGame);
        SoundsB.onValueChanged.AddListener(delegate {
            GB.sound_off = SoundsB.isOn ? 0 : 1;
            SendMessage("SaveSetting");
        });
        MusicB.onValueChanged.AddListener(delegate {
            GB.music_off = MusicB.isOn ? 0 : 1;
            SendMessage("SaveSetting");
        });
        BloodB.onValueChanged.AddListener(delegate {
            GB.blood_off = BloodB.isOn ? 0 : 1;
            SendMessage("SaveSetting");
        });
    }

    void PlayGame() {
        GB.LevelMenu = "playgame";
        Carousel.SendMessage("StartLoad", LevelName.Count);
    }

    /// <summary>
    /// Sent by a carousel panel. The loading overlay's fade loads the game scene for PlayGame.
    /// </summary>
    void SelStoryLevel(string levName) {
        GB.LevelName = levName;
        GB.LevelMenu = "playgame";
        GB.Perehod = "PlayGame";
        GameObject loading = (GameObject)Resources.Load("Sprites/CanvasLoading", typeof(GameObject));
        Instantiate(loading, loading.transform.position, loading.transform.rotation);
    }

    // StartGame sends these once the settings are read; a toggle is on while its value is not off.
    void LoadSoundsB() {
        SoundsB.isOn = GB.sound_off == 0;
    }
    void LoadMusicB() {
        MusicB.isOn = GB.music_off == 0;
    }
    void LoadBloodB() {
        BloodB.isOn = GB.blood_off == 0;
    }
}
