/*
 * Holds process-wide mutable state as static fields of one static class, read and written directly
 * by any code that names them. Nothing here resets values, so each field keeps its last
 * assignment. Fields without initializers start at type defaults: null for strings and arrays, 0
 * for numbers, false for bools.
 */
using System.Collections.Generic;
using UnityEngine;

internal static class GB
{
    public static RageSpline Rage;
    public static int Order = 0;
    public static int OrderSpecial = 0;
    public static int TriggerNumber = 0;
    public static string LevelName;
    public static string Perehod;
    public static float Grid;
    public static bool Grid_on = false;
    public static float Depth;
    public static bool Restart = false;
    public static int PLAYER = 0;
    public static string keyboard_tip;
    public static string LevelMenu;
    public static string Login;
    public static string LevUser;
    public static string password;
    public static string LevelData;
    public static byte[] LoadLevel;
    public static int ads = 0;
    public static bool dead = false;
    public static bool b_col_on = false;
    /// <summary>
    /// Each list is created once at class initialization and shared by every caller, so adding or
    /// clearing items is visible everywhere.
    /// </summary>
    public static List<GameObject> pointMarker = new List<GameObject>();
    public static List<Vector2> vert = new List<Vector2>();
    public static float Light = 1f;
    public static int sound_off = 0;
    public static int music_off = 0;
    public static int blood_off = 0;
    public static int res = 0;
    public static int res_w;
    public static int res_h;
    public static float mission_time = 0.0f;
    public static float best_time = 0.0f;
    public static bool pause_start = false;
    public static List<int> selectedControlPoints = new List<int>();
    public static string tool = "select";
    public static float CameraZoom = -20f;
}
