/*
 * Runs a loading overlay. Awake keeps Can alive across scene loads and makes this CanvasGroup
 * transparent. Start fades it in, then Ok maps GB.Perehod to a scene name and loads that scene.
 * FadeOut lowers the alpha again and destroys Can.
 */
#pragma warning disable 618
#pragma warning disable 169
using System.Collections;
using System.Collections.Generic;
using System.Runtime;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class fade : MonoBehaviour{
	public GameObject Can;
	CanvasGroup canvasGroup;
	public Text load_text;
	public float time = 1;
	private string scene_name;
	void FadeOutF()
	{
		canvasGroup.alpha = 0;
		SceneManager.UnloadSceneAsync ("load");
	}
	public IEnumerator FadeOut()
	{
		// Ten steps of 0.1 with real-time waits of 0.001 s times the step take about 0.055 s plus
		// frame time, and the fade still runs when timeScale is 0.
		for (int s = 1; s < 11; s++){  
			yield return new WaitForSecondsRealtime(0.001f*s);
			canvasGroup.alpha-=0.1f;
		}
		Destroy(Can);
	}
	IEnumerator FadeIn()
	{
		for (int s = 1; s < 11; s++){  
			yield return new WaitForSecondsRealtime(0.001f*s);
			canvasGroup.alpha+=0.1f;
		}

		yield return null;
		Ok();
	}
	void Ok()
	{
        // An unmatched GB.Perehod leaves scene_name at its previous value.
        if(GB.Perehod == "GameEditor")scene_name = "editor";
        if(GB.Perehod == "community")scene_name = "game";
        if(GB.Perehod == "PlayGame")scene_name = "game";
        if(GB.Perehod == "BackPlayGame" | GB.Perehod == "BackGameEditor" | GB.Perehod == "Backcommunity")scene_name = "menu";
        SceneManager.LoadScene(scene_name);
	}
	void Awake()
	{
		DontDestroyOnLoad(Can);
		canvasGroup=GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0;
	}
	void Start()
	{
		StartCoroutine("FadeIn");
	}
}
