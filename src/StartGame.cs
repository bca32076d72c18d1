/*
 * Prepares the game on launch. It sets the frame rate and sleep mode, starts ads once per run, and
 * makes sure the save folders and the settings file exist, writing default settings and seeding
 * the track17 level with its JPEG preview on first launch. It then loads the settings into GB's
 * static fields, asks components on this object to apply the blood, sound and music options and to
 * log in, and runs the upgrade steps counted by the r field. SaveSetting copies GB's values back
 * to the file.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class StartGame : MonoBehaviour {
        public static SettingsClass SettingsJSON = new SettingsClass();

    private void Awake()
    {
       Application.targetFrameRate = 60;

       Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// GBgame.StartAds stays set after this call, so Start skips ad setup when the scene loads
    /// again.
    /// </summary>
    private void InitBanner()
    {
        string appKey = "YOUR_APPODEAL_APP_KEY";
        AppodealAds.Unity.Api.Appodeal.initialize(appKey, 135);

        GBgame.StartAds=true;

        print("init ads");
    }






    void Start () {
        if(!GBgame.StartAds)
        InitBanner();
        if (!Directory.Exists(Application.persistentDataPath + "/levels"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/levels");
        }

       if (!Directory.Exists(Application.persistentDataPath + "/best"))
       { 
           Directory.CreateDirectory(Application.persistentDataPath + "/best"); 
       }

        if (!File.Exists(Application.persistentDataPath + "/settings"))
        {
            string json = JsonUtility.ToJson(SettingsJSON);
            File.WriteAllText(Application.persistentDataPath + "/settings", json);

            // Level files are stored without an extension, with their preview beside them under
            // the same name plus .jpg.
            byte[] textBytes = Resources.Load<TextAsset>("track17").bytes;
            File.WriteAllBytes(Application.persistentDataPath + "/levels/" + "track17", textBytes);

            Texture2D tex2= Resources.Load<Texture2D>("track17");

            File.WriteAllBytes(Application.persistentDataPath + "/levels/" + "track17.jpg", tex2.EncodeToJPG());
        }
        

        if (File.Exists(Application.persistentDataPath + "/settings"))
        {

            string settings = File.ReadAllText(Application.persistentDataPath + "/settings");
             
            JsonUtility.FromJsonOverwrite(settings, SettingsJSON);
            GB.Login = SettingsJSON.login;
            GB.password = SettingsJSON.password;
            GB.CameraZoom = SettingsJSON.camera;
            GB.sound_off = SettingsJSON.sound_off;
            GB.music_off = SettingsJSON.music_off;
            GB.blood_off = SettingsJSON.blood_off;
            GB.res = SettingsJSON.res;
            // The screen size comes from the current display, not from the file.
            GB.res_w = Screen.currentResolution.width;
            GB.res_h = Screen.currentResolution.height;

            // These messages go to components on this same object. With SendMessage's default
            // options, a missing receiver is logged as an error.
            SendMessage("LoadBloodB");
            SendMessage("LoadSoundsB");
            SendMessage("LoadMusicB");
            if (!string.IsNullOrEmpty(GB.Login))
            {
                SendMessage("LoginStart");
            }


            // r counts upgrade steps. At 0 it is raised to 1 and saved, and track17 is written
            // again, so a settings file that still has r at 0 also gets the level seeded.
            if (SettingsJSON.r == 0)
            {
                SettingsJSON.r = 1;
                string json = JsonUtility.ToJson(SettingsJSON);
                File.WriteAllText(Application.persistentDataPath + "/settings", json);

                byte[] textBytes = Resources.Load<TextAsset>("track17").bytes;
                File.WriteAllBytes(Application.persistentDataPath + "/levels/" + "track17", textBytes);

                Texture2D tex2 = Resources.Load<Texture2D>("track17");

                File.WriteAllBytes(Application.persistentDataPath + "/levels/" + "track17.jpg", tex2.EncodeToJPG());
            }


            // This step rewrites each extensionless level file in place as LZMA-compressed bytes,
            // but only when its text contains cam_pos. The dot check skips the JPEG previews.
            if (SettingsJSON.r == 1)
            {
                SettingsJSON.r = 2;

                string[] files = Directory.GetFiles(Application.persistentDataPath + "/levels");
                foreach (string file in files)
                {
                    string fileName = Path.GetFileName(file);
                    if (!fileName.Contains("."))
                    {
                        string level = File.ReadAllText(Application.persistentDataPath + "/levels/" + Path.GetFileName(file));
                        if (level.Contains("cam_pos"))
                        {
                            byte[] enc = Encoding.UTF8.GetBytes(level);
                            byte[] compress = LZMAtools.CompressByteArrayToLZMAByteArray(enc);

                            File.WriteAllBytes(Application.persistentDataPath + "/levels/" + Path.GetFileName(file), compress);
                        }

                    }
                }
            }

        }


    }


    /// <summary>
    /// Writes only when the file already exists. Fields not copied here keep the values that were
    /// loaded in Start.
    /// </summary>
    void SaveSetting()
    {

        if (File.Exists(Application.persistentDataPath + "/settings"))
        {
            SettingsJSON.login = GB.Login;
            SettingsJSON.password = GB.password;
            SettingsJSON.sound_off = GB.sound_off;
            SettingsJSON.music_off = GB.music_off;
            SettingsJSON.blood_off = GB.blood_off;
            SettingsJSON.res = GB.res;

            string json = JsonUtility.ToJson(SettingsJSON);
            File.WriteAllText(Application.persistentDataPath + "/settings", json);
        }
    }

  
	
	// Update is called once per frame
	void Update () {


       

		
	}
}
