/*
 * Lets the user view and edit a mission time that is split over three input fields for minutes,
 * seconds and milliseconds. Start fills the fields from GB.mission_time and then hooks each
 * field's end-of-edit event. Each handler zero-pads its own field and calls Send_time, which
 * rebuilds the total in seconds and sends it to set_mission_time on the main camera. Update clamps
 * the seconds field to 59 on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SS : MonoBehaviour {

    public InputField text_obj_mm;
    public InputField text_obj_ss;
    public InputField text_obj_ms;


    /// <summary>
    /// Nothing happens when the stored time is zero or less, so the fields keep what they hold.
    /// Example: 125.25 seconds gives minutes 2, seconds 5, and 125250 % 1000 = 250 milliseconds,
    /// shown as "250". The "000" format pads 5 to "005".
    /// </summary>
    void LoadMissionTime()
    {
        if (GB.mission_time > 0)
        {
            print("load timST " + GB.mission_time);


            // convert seconds to minutes, seconds and milliseconds
            int minutes = Mathf.FloorToInt(GB.mission_time / 60);
            int seconds = Mathf.FloorToInt(GB.mission_time % 60);
            float milliSec = (GB.mission_time * 1000);
            milliSec %= 1000;
            text_obj_mm.text = minutes.ToString();
            text_obj_ss.text = seconds.ToString();
            text_obj_ms.text = Mathf.FloorToInt(milliSec).ToString("000");
        }
    }

    void Send_time()
    {

        // Runs only when all three fields hold text. Milliseconds are read as a fraction after
        // "0.", so they must be three digits: "250" gives 0.25, but an unpadded "5" would give
        // 0.5. Example: 2, 5 and "250" give 120 + 5 + 0.25 = 125.25 seconds.
        if (text_obj_mm.text.Length>0& text_obj_ss.text.Length>0& text_obj_ms.text.Length>0)
        { 

        int mm = int.Parse(text_obj_mm.text) * 60;
        int ss= int.Parse(text_obj_ss.text) ;
        float ms = float.Parse("0." + text_obj_ms.text, System.Globalization.CultureInfo.InvariantCulture);
        float time = mm+ss+ms;
        print("SAVE TIME " + time);

        Camera.main.SendMessage("set_mission_time", time);
        }


    }

#region input mm
        void LockInput_mm(InputField input)
    {
        if (input.text.Length > 0)
        {
            // The two checks run in turn and pad the value to three digits: "5" becomes "05",
            // which still parses below 10 and becomes "005", while "42" becomes "042".
            if (int.Parse(text_obj_mm.text) < 100)
            {
                var number = int.Parse(text_obj_mm.text);
                text_obj_mm.text = "0" + number;

            }
            if (int.Parse(text_obj_mm.text) < 10)
            {
                var number = int.Parse(text_obj_mm.text);
                text_obj_mm.text = "00" + number;

            }


            Send_time();

            Debug.Log("Text has been entered");
        }

        else if (input.text.Length == 0)
        {
            Debug.Log("Main Input Empty");
        }
    }
#endregion

#region input ss
        void LockInput_ss(InputField input)
    {
        if (input.text.Length > 0)
        {
            if (int.Parse(text_obj_ss.text) < 10)
            {
                var number = int.Parse(text_obj_ss.text);
                text_obj_ss.text = "0" + number;
                
            }


            Send_time();

            Debug.Log("Text has been entered");
        }

        else if (input.text.Length == 0)
        {
            Debug.Log("Main Input Empty");
        }
    }
#endregion

#region input ms
        void LockInput_ms(InputField input)
    {
        if (input.text.Length > 0)
        {
            if (int.Parse(text_obj_ms.text) < 100)
            {
                var number = int.Parse(text_obj_ms.text);
                text_obj_ms.text = "0" + number;

            }
            if (int.Parse(text_obj_ms.text) < 10)
            {
                var number = int.Parse(text_obj_ms.text);
                text_obj_ms.text = "00" + number;

            }
            Send_time();

            Debug.Log("Text has been entered");
        }

        else if (input.text.Length == 0)
        {
            Debug.Log("Main Input Empty");
        }
    }
#endregion




void Start () {

LoadMissionTime();

        text_obj_mm.onEndEdit.AddListener(delegate { LockInput_mm(text_obj_mm); });
        text_obj_ss.onEndEdit.AddListener(delegate { LockInput_ss(text_obj_ss); });
        text_obj_ms.onEndEdit.AddListener(delegate { LockInput_ms(text_obj_ms); });

}

    // Update is called once per frame
    void Update()
    {
        if (string.IsNullOrEmpty(text_obj_ss.text))
        {
            return;
        }

        if (int.Parse(text_obj_ss.text) > 59)
        {
            text_obj_ss.text = "59";

        }



    }
}
