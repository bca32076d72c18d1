/*
 * Edits the outline width of the selection with one slider that shows OutlineWidth times 20, so a
 * width of 0.25 shows as 5. Loading copies the last selected item's width into the slider under
 * the load flag. Moving the slider writes WIDTH.value * 0.05 back to the last selected item only
 * and rebuilds its mesh.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SliderWidth : MonoBehaviour {
	public GameObject SelectLayer;
	public Slider WIDTH;
	bool load;
	Text[] text_WIDTH;
	float size_z = 1;
	void Start () {
		SelectLayer.SetActive(false);
		WIDTH.onValueChanged.AddListener(delegate {
			ValueChangeWIDTH();});
		text_WIDTH = WIDTH.transform.GetComponentsInChildren<Text> (true);
		text_WIDTH [0].text = WIDTH.value.ToString ("#0");

	}

	void show_width(){
		SelectLayer.SetActive (true);
		LoadChangeWidth ();
	}
	void hide_width(){
		SelectLayer.SetActive (false);
	}

	public void LoadChangeWidth(){
		load = true;
		foreach (RageSpline a in Draw_my.object_sel) {
			WIDTH.value = a.OutlineWidth*20;
		}
		load = false;
	
	}
	public void ValueChangeWIDTH(){
		if (Draw_my.object_sel.Count > 0 && !load) {
			Draw_my.object_sel [Draw_my.object_sel.Count - 1].OutlineWidth  = WIDTH.value*0.05f;
			Draw_my.object_sel [Draw_my.object_sel.Count - 1].RefreshMeshInEditor (true, true, false);
		}
		text_WIDTH = WIDTH.transform.GetComponentsInChildren<Text> (true);
		text_WIDTH [0].text = WIDTH.value.ToString ("#0");
	
	}
	void Update () {	
	}
}
