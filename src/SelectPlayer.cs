using UnityEngine;

/// <summary>
/// On the main camera: the riders of the scene, and the level's light, which Game_start.Load sends
/// here.
/// </summary>
public class SelectPlayer : MonoBehaviour {
    public GameObject[] Players;

    void SetLight(float light) {
        RenderSettings.ambientLight = new Color(light, light, light, 1);
    }
}
