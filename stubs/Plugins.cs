// Stand-ins for the asset-store plug-ins the scripts use, with the members they call and no more:
// SFLight (2D light), Lean Touch (finger events), Appodeal (ads: shows nothing, logs the call),
// RapidBlurEffect (a component with enabled only), ProCamera2D (the camera follower: while enabled
// it puts its camera's x and y on its target each LateUpdate, z, the zoom, staying), Anima2D's
// SpriteMeshAnimation, AnyPortrait (one empty type so its using compiles) and the Standard Assets'
// CrossPlatformInputManager (on-screen buttons).
using System;
using System.Collections.Generic;
using UnityEngine;

public class SFLight : MonoBehaviour
{
    public Color color = Color.white;
    public float intensity = 1;
    public Texture2D cookieTexture;
}

public class RapidBlurEffect : MonoBehaviour { }

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        /// <summary>What the camera follows, set by the scene.</summary>
        public Transform target;
        void LateUpdate()
        {
            if (target != null) transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
        }
    }
}

namespace Anima2D
{
    public class SpriteMeshAnimation : MonoBehaviour { public int frame; }
}

namespace AnyPortrait
{
    public class apPortrait : MonoBehaviour { }
}

namespace Lean
{
    public class LeanFinger
    {
        public Touch touch;
        /// <summary>The stand-in has no UI raycast, so no finger is over the GUI.</summary>
        public bool IsOverGui => false;
    }

    /// <summary>A scene component: each frame it raises OnFingerDown for every touch that begins.</summary>
    public class LeanTouch : MonoBehaviour
    {
        public static event Action<LeanFinger> OnFingerDown;
        void Update()
        {
            foreach (Touch t in Input.touches)
                if (t.phase == TouchPhase.Began) OnFingerDown?.Invoke(new LeanFinger { touch = t });
        }
    }
}

namespace AppodealAds.Unity.Api
{
    /// <summary>An ad service stand-in: it shows nothing and logs each call.</summary>
    public static class Appodeal
    {
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        public static void initialize(string appKey, int adTypes) => Debug.Log("Appodeal.initialize " + adTypes);
        public static bool show(int adTypes) { Debug.Log("Appodeal.show " + adTypes + ": no ad"); return false; }
        public static void hide(int adTypes) => Debug.Log("Appodeal.hide " + adTypes);
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();
        public static void SetButtonDown(string name) => held.Add(name);
        public static void SetButtonUp(string name) => held.Remove(name);
        public static bool GetButton(string name) => name != null && held.Contains(name);
    }
}
