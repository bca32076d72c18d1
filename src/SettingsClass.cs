/*
 * Settings record that JsonUtility writes to and reads from the settings file. A new file starts
 * with these defaults, and the size of lev_progress decides which level panels are unlocked.
 */
using System.Collections.Generic;

[System.Serializable] 
public class lev_p
    {
        public  int   s;
    }


[System.Serializable]public class SettingsClass
    {
  public int help_editor = 0;
  public int r = 0;
  public string  login;
  public string  password;
  public float   camera = -20f;
  public int     res =100;
  public int     sound_off = 0;
  public int      music_off = 0;
  public int      blood_off = 0;
  public List<lev_p> lev_progress = new List<lev_p>();
    }
