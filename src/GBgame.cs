/*
 * Holds static state shared by any code in the assembly: load, start and ads flags, a GameObject
 * list named add_blood, and integer counters starting at 1, 0, 1 and 0.
 */
#pragma warning disable 618
#pragma warning disable 414
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

internal static class GBgame{
	public static bool load_level;
    public static bool StartGame;
	public static bool StartAds;
	public static List<GameObject> add_blood = new List<GameObject>();
	public static int index_add = 1;
	public static int index_blood = 0;
	public static int ads_timer = 1;
	public static int ads_add;
}
