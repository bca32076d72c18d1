/*
 * Holds static game-wide switches and helpers: sound playback that does nothing while sounds is
 * false, and boolean settings stored in PlayerPrefs as the integers 1 and 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class Game  {

    public static bool sounds = true;
    public static bool music = true;
    public static int gamesCount;
    public static bool isGameStarted = false;
    
       
    public static void PlaySound(AudioSource source, AudioClip clip, float volume = 1, float pitch = 1) {
        if (!sounds) return;

        source.volume = volume;
        source.pitch = pitch;
        source.clip = clip;

        source.Play();
    }

    public static void SetBool(string name, bool booleanValue) {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    public static bool GetBool(string name) {

        // A missing key reads as 0, so it and any stored value other than 1 give false.
        return PlayerPrefs.GetInt(name) == 1;
    }

}
