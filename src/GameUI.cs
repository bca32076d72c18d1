/*
 * Drives the in-game overlay: it shows the start, pause, finish and mission menus, runs the level
 * timer, and turns a single-finger swipe into join.upal. Start maps every assigned button by its
 * GameObject name and wires the listeners. Pause and Resume both go through togglePause, which
 * freezes and restores Time.timeScale. Each way out of a level (NextLev, Restart, Edit, Exit,
 * Delete) calls ExitReset first, which restores time, saves the camera depth into the settings
 * file and may show an interstitial ad. Which menu appears depends on GB.Perehod and, in community
 * mode, on whether GB.Login equals GB.LevUser.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

public class GameUI : MonoBehaviour {

    /// <summary>
    /// Name of the menu last opened by Pause or Finish_level; being static, it keeps its value
    /// across scene loads.
    /// </summary>
    public static string showMenu = "pause";


    /// <summary>
    /// ExitReset and Finish_level refill this object from the settings file before changing it and
    /// writing it back, so edits made to it elsewhere without saving are replaced by the file's
    /// values there.
    /// </summary>
    public static SettingsClass SettingsJSON = new SettingsClass();

    /// <summary>
    /// Filled in Start; button names must be unique across all seven arrays, because Dictionary.Add
    /// throws on a duplicate key.
    /// </summary>
    Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    public GameObject PauseCommunityMenu;
    public GameObject PauseCommunityMenuLogin;
    public GameObject PauseMenu;
    public GameObject MenuStart;
    public GameObject MenuStartPlayGame;
    public GameObject FinishMenu;
    public GameObject FinishMenuPlayGame;
    public GameObject FinishMenuCommunity;
    public GameObject ControlButtons;
    public GameObject ButtonMenu;
    public GameObject LineTop;
    public GameObject Dead;
    public Text Times;
    public Text TimesEnd;
    public Text TextDead;

    /// <summary>
    /// Set when the level finishes; from then on Update no longer advances the timer or its text.
    /// </summary>
    private bool FinishLevel = false;

    public GameObject HelpButton;
    public GameObject GameMenu;

    public Button[] MainButtons;
    public Button[] PauseButtons;
    public Button[] PauseCommunityButtons;
    public Button[] PauseCommunityButtonsLog;
    public Button[] FinishButtons;
    public Button[] FinishButtonsPlayGame;
    public Button[] FinishButtonsCommunity;
    /// <summary>
    /// Index of the button that trask_button, scale_button and norm_button act on; Finish_level
    /// resets it to 0.
    /// </summary>
    int select_button_menu;

    public GameObject MissionMenu;
    public Text TimeMissionText;
    public Toggle TimeMissionOk;

    Touch t = new Touch();

    /// <summary>
    /// Set by Resume just before togglePause so that the call unpauses instead of doing nothing;
    /// togglePause clears it again.
    /// </summary>
    bool resumeB;


    /// <summary>
    /// Elapsed play time in seconds, advanced in Update and passed to SaveBest when the level
    /// finishes.
    /// </summary>
    float timer;


    /// <summary>
    /// Thresholds in screen pixels: a touch that ends farther than either of them from where it
    /// began counts as a swipe.
    /// </summary>
    [SerializeField]
    private float minimumSwipeDistanceY;
    [SerializeField]
    private float minimumSwipeDistanceX;

    Vector3 startPosition = Vector3.zero;

    public void TimeMissionTextLoad(float tim) {


        // Splits tim into minutes, seconds and milliseconds; for example 75.25 gives 1, 15 and
        // 75250 % 1000 = 250, shown as 01:15:250.
        int minu = Mathf.FloorToInt(tim / 60F);
        int seco = Mathf.FloorToInt(tim % 60F);
        float fraction = tim * 1000f;
        fraction = Mathf.FloorToInt(fraction % 1000);
        TimeMissionText.text = string.Format("{0:00}:{1:00}:{2:000}", minu, seco, fraction);
        MissionMenu.SetActive(true);
        print("grgr " + tim + "lll " + GB.best_time);
        // The toggle is ticked only when GB.best_time is nonzero and at most tim; nothing here
        // ever unticks it.
        if (GB.best_time <= tim && GB.best_time != 0) {
            TimeMissionOk.isOn = true;
            print("okkkk");
        }
   
     
    }
    /// <summary>
    /// Putting GBgame.ads_timer back to 0 keeps RequestInterstitial from showing an ad until the
    /// value is 1 again.
    /// </summary>
    void sbros_ads() {
        GBgame.ads_timer = 0;
        print("sbros ads");
    }
    void RequestBanner() {
        AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
        print("Banner");
    }

    /// <summary>
    /// Shows an ad only when GBgame.ads_timer is exactly 1 and then resets it to 0, so each time it
    /// is set to 1 allows at most one ad.
    /// </summary>
    void RequestInterstitial() {
            if(GBgame.ads_timer == 1) { 
            AppodealAds.Unity.Api.Appodeal.show(131);
            print("Interstitial");
            GBgame.ads_timer = 0;    
        }

    }

    /// <summary>
    /// Blurs the camera, shows the top line, picks the pause menu from GB.Perehod and then calls
    /// togglePause to freeze time. PlayGame and a community level whose GB.LevUser differs from
    /// GB.Login share the community pause menu; only a community level whose GB.LevUser equals
    /// GB.Login opens the login variant.
    /// </summary>
    void Pause() {
        Camera.main.GetComponent<RapidBlurEffect>().enabled = true;

        colission.isColl = 0;
        LineTop.SetActive(true);
        if (GB.Perehod == "PlayGame" ) {
            showMenu = "pauseCommunity";
            PauseCommunityMenu.SetActive(true);
            togglePause();
        }
        if (GB.Perehod == "GameEditor") {
            showMenu = "pause";
            PauseMenu.SetActive(true);
            togglePause();
        }
        if (GB.Perehod == "community" && (GB.Login != GB.LevUser)) {
            showMenu = "pauseCommunity";
            PauseCommunityMenu.SetActive(true);
            togglePause();
        }
        if (GB.Perehod == "community" && GB.Login == GB.LevUser) {
            showMenu = "pauseCommunityLog";
            PauseCommunityMenuLogin.SetActive(true);
            togglePause();
            print("OPEN");
        }

    }
    /// <summary>
    /// When time is running it sets timeScale to 0 and returns true. When time is already stopped
    /// it unpauses only if Resume has set resumeB: it removes the blur, hides every pause menu and
    /// the top line, and sets timeScale back to 1 only if GB.pause_start is true, so otherwise the
    /// game stays frozen with the menus hidden. Without resumeB, a call made while paused changes
    /// nothing and returns false.
    /// </summary>
    bool togglePause() {

        if (Time.timeScale == 0) {

            print("RB00 " + resumeB);
            if (resumeB) {
                Camera.main.GetComponent<RapidBlurEffect>().enabled = false;
                PauseMenu.SetActive(false);
                PauseCommunityMenu.SetActive(false);
                PauseCommunityMenuLogin.SetActive(false);
                LineTop.SetActive(false);
                if (GB.pause_start) {
                    Time.timeScale = 1;
                }

                resumeB = false;
                print("RB " + resumeB);
                return false;
            }
            else {
                resumeB = false;
                return false;


            }

        }
        else{
            Time.timeScale = 0;
            return true;
        }

    }
    /// <summary>
    /// ExitReset sets GB.dead back to false when the level is left.
    /// </summary>
    public void DeadShow() {
        GB.dead = true;
        Dead.SetActive(true);
    }

    void Resume() {
        resumeB = true;
        togglePause();
    }
    /// <summary>
    /// Shared teardown before leaving the level. It undoes any pause by setting timeScale to 1,
    /// stores the camera's local z as the zoom in the settings file and may then show an
    /// interstitial. The settings file must already exist under persistentDataPath, because
    /// File.ReadAllText throws if it is missing.
    /// </summary>
    void ExitReset() {
		AppodealAds.Unity.Api.Appodeal.hide (AppodealAds.Unity.Api.Appodeal.BANNER);
        Time.timeScale = 1;
        GB.dead = false;

        // Reading the file first means only the camera value changes when it is written back;
        // every other field makes the round trip with the value it had in the file.
        string json = File.ReadAllText(Application.persistentDataPath + "/settings");
        JsonUtility.FromJsonOverwrite(json, SettingsJSON);

        GB.CameraZoom = Camera.main.transform.localPosition.z;


        SettingsJSON.camera = GB.CameraZoom;

     

        string json1 = JsonUtility.ToJson(SettingsJSON);
        File.WriteAllText(Application.persistentDataPath + "/settings", json1);

        RequestInterstitial();

    }

    /// <summary>
    /// Loads the entry after the current one in SelectLevel.LevelName and reloads the game scene.
    /// On the last level nextIndex would equal Count and the lookup would throw, which is why
    /// Finish_level hides NextPG there. If GB.LevelName is not in the list, IndexOf returns -1 and
    /// the first level loads.
    /// </summary>
    public void NextLev(){
        ExitReset();
        FinishCollision.fin = false;
        SendMessage("DeleteBlood");
        SendMessage("DeleteStatic");


        int nextIndex = SelectLevel.LevelName.IndexOf(GB.LevelName) + 1;


        GB.LevelName = SelectLevel.LevelName[nextIndex];

        GBgame.load_level = false;


        SceneManager.LoadScene("game");

    }


    /// <summary>
    /// GB.Restart is set before ExitReset, and the same level is reloaded. Unlike NextLev and Exit,
    /// only DeleteBlood is sent.
    /// </summary>
    public void Restart(){
        GB.Restart = true;
        ExitReset();
        FinishCollision.fin = false;
        SendMessage("DeleteBlood");
        SceneManager.LoadScene("game");
    }
    void Edit(){
          ExitReset();
        SendMessage("DeleteBlood");
        FinishCollision.fin = false;
        SceneManager.LoadScene("editor");
    }

    /// <summary>
    /// Renames GB.Perehod to its Back variant and creates a loading canvas; no scene is loaded
    /// here. The checks run one after another, but no new value matches a later check, so at most
    /// one rename happens and any other value is left unchanged.
    /// </summary>
    void Exit(){
      
        ExitReset();
        GBgame.load_level = false;
        SendMessage("DeleteStatic");
        FinishCollision.fin = false;
        GB.LevelName = null;


        if (GB.Perehod == "PlayGame") {
            GB.Perehod = "BackPlayGame" ;
        }
        if (GB.Perehod == "GameEditor") {
            GB.Perehod = "BackGameEditor";
        }
        if (GB.Perehod == "community") {
            GB.Perehod = "Backcommunity";
        }


            // Resources.Load returns null when no prefab exists at this path, and Instantiate
            // would then throw.
            GameObject loading = (GameObject)Resources.Load("Sprites/CanvasLoading", typeof(GameObject));

            Instantiate(loading, loading.transform.position, loading.transform.rotation);
    }
    /// <summary>
    /// SendMessage passes the four-item array as a single object argument to a show_popup method on
    /// this GameObject.
    /// </summary>
    void Delete(){
        ExitReset();
        SendMessage("show_popup", new object[] { "Are you sure want to remove level from community?", "no", string.Empty, "yes" });

    }

    /// <summary>
    /// Stops the timer through FinishLevel, sends the time to SaveBest, records progress in
    /// PlayGame mode, and replaces the control buttons with the finish menu that matches
    /// GB.Perehod; the PlayGame and community modes also show a bottom banner.
    /// </summary>
    public void Finish_level(){
        showMenu = "finish";
        SendMessage("SaveBest", timer);
        if (GB.Perehod == "PlayGame") {
            string json = File.ReadAllText(Application.persistentDataPath + "/settings");
            JsonUtility.FromJsonOverwrite(json, SettingsJSON);
            // lev_progress is indexed by the level's position in SelectLevel.LevelName. If the
            // list is shorter than that index + 1, one entry is appended; otherwise the existing
            // entry is marked. For example, index 2 with Count 2 appends the entry that becomes
            // index 2, while index 2 with Count 5 sets lev_progress[2].s to 1.
            if (SettingsJSON.lev_progress.Count < (SelectLevel.LevelName.IndexOf(GB.LevelName) + 1)) {
                SettingsJSON.lev_progress.Add(new lev_p { s = 1 });
            }
            else {
                SettingsJSON.lev_progress[(SelectLevel.LevelName.IndexOf(GB.LevelName))].s = 1;
            }
            string json1 = JsonUtility.ToJson(SettingsJSON);
            File.WriteAllText(Application.persistentDataPath + "/settings", json1);
        }
            



        ButtonMenu.SetActive(false);
        if (GB.Perehod == "PlayGame") {
            RequestBanner();
            showMenu = "finishplaygame";

           // On the last level nextIndex equals Count, so NextPG is hidden and NextLev cannot be
           // called past the end of the list.
           int nextIndex = SelectLevel.LevelName.IndexOf(GB.LevelName) + 1;
         if(SelectLevel.LevelName.Count == nextIndex) {
                buttons["NextPG"].gameObject.SetActive(false);
           }

            FinishMenuPlayGame.SetActive(true);
        }
        if (GB.Perehod == "community") {
            RequestBanner();
            showMenu = "finishCommunity";
            FinishMenuCommunity.SetActive(true);
        }
        if (GB.Perehod == "GameEditor"){
            FinishMenu.SetActive(true);

        }
        FinishLevel = true;
        // Copies the in-game time text, which has stopped changing, to the finish screen.
        TimesEnd.text = Times.text;
        ControlButtons.SetActive(false);
        select_button_menu = 0;

    }


    void loadMission() {
        print("TimeMissionText.text.Length " + GB.Restart);
    }
    /// <summary>
    /// Every button array must be assigned, and every name looked up below must be in one of them;
    /// otherwise the indexer throws KeyNotFoundException and the remaining listeners are never
    /// added.
    /// </summary>
    void Start() {
        foreach (var butt in MainButtons) {
            buttons.Add(butt.name, butt);
        }
        foreach (var butt in PauseButtons) {
            buttons.Add(butt.name, butt);
        }
        foreach (var butt in PauseCommunityButtons) {
            buttons.Add(butt.name, butt);
        }
        foreach (var butt in PauseCommunityButtonsLog) {
            buttons.Add(butt.name, butt);
        }
        foreach (var butt in FinishButtons) {
            buttons.Add(butt.name, butt);
        }
        foreach (var butt in FinishButtonsPlayGame) {
            buttons.Add(butt.name, butt);
        }
        foreach (var butt in FinishButtonsCommunity) {
            buttons.Add(butt.name, butt);
        }
        buttons["Pause"].onClick.AddListener(() => Pause());
        buttons["Resume"].onClick.AddListener(() => Resume());
        buttons["Restart"].onClick.AddListener(() => Restart());
        buttons["Edit"].onClick.AddListener(() => Edit());
        buttons["Exit"].onClick.AddListener(() => Exit());
        buttons["RestartF"].onClick.AddListener(() => Restart());
        buttons["EditF"].onClick.AddListener(() => Edit());
        buttons["ExitF"].onClick.AddListener(() => Exit());

        buttons["RestartPG"].onClick.AddListener(() => Restart());
        buttons["NextPG"].onClick.AddListener(() => NextLev());
        buttons["ExitPG"].onClick.AddListener(() => Exit());

        buttons["RestartFComm"].onClick.AddListener(() => Restart());
        buttons["ExitFComm"].onClick.AddListener(() => Exit());


        buttons["ResumeComm"].onClick.AddListener(() => Resume());
        buttons["RestartComm"].onClick.AddListener(() => Restart());
        buttons["ExitComm"].onClick.AddListener(() => Exit());
        buttons["ResumeCommLog"].onClick.AddListener(() => Resume());

        buttons["RestartCommLog"].onClick.AddListener(() => Restart());
        buttons["DeleteCommLog"].onClick.AddListener(() => Delete());
        buttons["ExitCommLog"].onClick.AddListener(() => Exit());

        MenuStart.SetActive(true);

    }
    /// <summary>
    /// select_button_menu must be a valid index into the array that is passed in.
    /// </summary>
    void trask_button(Button[] PauseButtonsSC) {
        PauseButtonsSC[select_button_menu].SendMessage("Shake");
    }
    /// <summary>
    /// Enlarges the selected button to 1.7 and gives it its highlighted color as its normal color;
    /// norm_button undoes this with 1.5 and white. Button.colors is a struct, so it is copied,
    /// edited and assigned back.
    /// </summary>
    void scale_button(Button[] PauseButtonsSC) {
        PauseButtonsSC[select_button_menu].transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        var colors = PauseButtonsSC[select_button_menu].colors;

        colors.normalColor = colors.highlightedColor;

        PauseButtonsSC[select_button_menu].colors = colors;
    }

    void norm_button(Button[] PauseButtonsSC) {
        PauseButtonsSC[select_button_menu].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        var colors = PauseButtonsSC[select_button_menu].colors;

        colors.normalColor = Color.white;

        PauseButtonsSC[select_button_menu].colors = colors;
    }
    /// <summary>
    /// Static flag set on each single-finger press: it is true when that finger started away from
    /// the GUI. Update treats a touch as a possible swipe only while it is true.
    /// </summary>
    public static bool ZoomOn = false;
    /// <summary>
    /// The handler is added on enable and removed on disable, so a disabled or destroyed GameUI
    /// stops receiving LeanTouch presses.
    /// </summary>
    protected virtual void OnEnable()
    {
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
    }

    public void OnFingerDown(Lean.LeanFinger finger)
    {
        // Presses that arrive while two or more fingers are down leave ZoomOn unchanged.
        if (Input.touchCount == 1)
        {
            if (!finger.IsOverGui)
            {
                ZoomOn = true;
            }
            else
            {
                ZoomOn = false;
            }
        }
    }

    /// <summary>
    /// Becomes true as soon as more than one finger touches and stays true until every finger
    /// lifts, so a multi-finger gesture that ends with one finger left is not read as a swipe.
    /// </summary>
    bool stop = false;
    // Update is called once per frame
    void Update () {
        if (Input.touches.Length > 1) {
            stop = true;
        }
        if (Input.touches.Length == 0) {
            stop = false;
        }
        // While one tracked finger is down, each frame returns from inside this block before the
        // timer code runs, so the timer and its text do not advance on those frames.
        if (Input.touches.Length == 1 && !stop && ZoomOn) {
            t = Input.touches[0];
            switch (t.phase) {
                case TouchPhase.Began:
                    startPosition = t.position;
                    return;
                case TouchPhase.Ended:
                    // For example, with both minimum distances at 100, a touch that ends 30 pixels
                    // right of and 150 pixels above its start passes on y and sets join.upal.
                    Vector3 distance = (Vector3)t.position - startPosition;
                    if (Mathf.Abs(distance.y) > minimumSwipeDistanceY || Mathf.Abs(distance.x) > minimumSwipeDistanceX) {
                        Debug.Log("SWIPE");
                        join.upal = true;

                    }
                    return;
                default:
                    return;
            }
        }


        if (!FinishLevel) {
            if (GB.pause_start) {
                // Time.deltaTime is scaled, so nothing is added while togglePause holds timeScale
                // at 0.
                timer += Time.deltaTime;
                MenuStart.SetActive(false);
                MenuStartPlayGame.SetActive(false);
            }
            int minu = Mathf.FloorToInt(timer / 60);
            int seco = Mathf.FloorToInt(timer % 60);
            float fraction = timer * 1000f;
            fraction = Mathf.FloorToInt(fraction % 1000);
            Times.text = string.Format("{0:00}:{1:00}:{2:000}", minu, seco, fraction);

        }

    }


}
