/*
 * Edits the trigger, joint and camera settings of the items in Draw_my.object_sel through UI
 * sliders, toggles and buttons. Start wires each control to a handler. The show_ methods open a
 * panel and copy the selection's values into the controls, and the ValueChange handlers copy
 * control values back to every selected item. The shared load flag is raised while values are
 * copied into the controls, because setting a slider value or a toggle fires its listener; the
 * handlers skip writing while it is set. Joint handling treats the selected item named "w" as the
 * switch and links its o1 and o2 ends to up to two other selected items.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
 
public class SliderTrigger : MonoBehaviour
{
	[Header("Trigger")]
	public GameObject SelectTrigger;
	public Slider MASS;
	public Slider ACTIVATE;
			public Button INVERT;
	public Slider  BOUNCE;
	public Toggle DELETE;
	public Slider SMOOTH;
	public Slider ROTATE;
	public Slider COLLISION;
	public Slider OBJECT;
	public Toggle HIDETRIGGER;
	[Header("Joint")]
	public GameObject SelectTriggerJoint;
	public Toggle Joint;
	[Header("Camera")]
	public GameObject SelectTriggerCamera;
	public Button INVERT_camera;
	public Button SET_camera;
			public Slider ACTIVATE_camera;
	public Toggle FOLLOW;
	/// <summary>
	/// Raised while the Load and show methods push item values into the controls, so the listeners
	/// fired by those assignments do not write back into the selection.
	/// </summary>
	bool load;
	/// <summary>
	/// Each array holds the Text components under its slider, inactive ones included; element 0 is
	/// used as the slider's value label.
	/// </summary>
	Text[] text_MASS;
	Text[] text_ACTIVATE;
	Text[] text_BOUNCE;
	Text[] text_SMOOTH;
	Text[] text_ROTATE;
	Text[] text_COLLISION;
			Text[] text_ACTIVATE_camera;
	Text[] text_OBJECT;
	bool new_tr;
	/// <summary>
	/// The selected item named "w" from the latest selection scan; it keeps its earlier value when
	/// a scan finds none.
	/// </summary>
	RageSpline switchObj;

	void Start()
	{
		SelectTrigger.SetActive(false);
		INVERT.onClick.AddListener(invertF);
		// These sliders all route into ValueChangeCheck, which writes every slider value to the
		// selection at once, not only the one that changed.
		MASS.onValueChanged.AddListener(delegate {
			ValueChangeCheck( );});
		ACTIVATE.onValueChanged.AddListener(delegate {
			ValueChangeCheck( );});
		BOUNCE.onValueChanged.AddListener(delegate {
			ValueChangeCheck( );});
		COLLISION.onValueChanged.AddListener(delegate {
			ValueChangeCheck( );});
		SMOOTH.onValueChanged.AddListener(delegate {
			ValueChangeCheck( );});
		ROTATE.onValueChanged.AddListener(delegate {
			ValueChangeCheck( );});
		DELETE.onValueChanged.AddListener(delegate {
			ValueChangeDelete();});
		HIDETRIGGER.onValueChanged.AddListener(delegate {
			ValueChangeHide();});
		OBJECT.onValueChanged.AddListener(delegate {
			ValueChangeCheck( );});
		FOLLOW.onValueChanged.AddListener(delegate {
			ValueChangeFollow();});
		Joint.onValueChanged.AddListener(delegate {
			ValueChangeJoint();});
		INVERT_camera.onClick.AddListener(invertF);
		SET_camera.onClick.AddListener(SetCamF);
		// The camera panel's activate slider has no item field of its own: it copies its value
		// into ACTIVATE, so tr_activate is written from ACTIVATE in ValueChangeCheck.
		ACTIVATE_camera.onValueChanged.AddListener(delegate {
			ACTIVATE.value = ACTIVATE_camera.value; ValueChangeCheck( );});
		// The "#0" format rounds to a whole number, so 2.6 shows as 3; word labels for mass,
		// activate and object are applied later by ValueChangeCheck and LoadChangePhysic.
		text_MASS = MASS.transform.GetComponentsInChildren<Text> (true);
		text_MASS [0].text = MASS.value.ToString ("#0");
		text_ACTIVATE = ACTIVATE.transform.GetComponentsInChildren<Text> (true);
		text_ACTIVATE [0].text = ACTIVATE.value.ToString ("#0");
		text_OBJECT = OBJECT.transform.GetComponentsInChildren<Text> (true);
		text_OBJECT [0].text = OBJECT.value.ToString ("#0");
		text_BOUNCE = BOUNCE.transform.GetComponentsInChildren<Text> (true);
		text_BOUNCE [0].text = BOUNCE.value.ToString ("#0");
		text_SMOOTH = SMOOTH.transform.GetComponentsInChildren<Text> (true);
		text_SMOOTH [0].text = SMOOTH.value.ToString ("#0");
		text_ROTATE = ROTATE.transform.GetComponentsInChildren<Text> (true);
		text_ROTATE [0].text = ROTATE.value.ToString ("#0");
		text_COLLISION = COLLISION.transform.GetComponentsInChildren<Text> (true);
		text_COLLISION [0].text = COLLISION.value.ToString ("#0");
				text_ACTIVATE_camera = ACTIVATE_camera.transform.GetComponentsInChildren<Text> (true);
				text_ACTIVATE_camera [0].text = ACTIVATE_camera.value.ToString ("#0");

	}

	/// <summary>
	/// SendMessage calls a method named set_CamMenu on the components of this same GameObject;
	/// nothing is sent when the selection is empty or values are loading.
	/// </summary>
	public void SetCamF(){
		if (Draw_my.object_sel.Count > 0 && !load) {
			SendMessage ("set_CamMenu");
		}
	}

	public void invertF(){
		if (Draw_my.object_sel.Count > 0 && !load) {

			// Swaps each item's two ends and redraws its second LineRenderer as end o1, the item,
			// then end o2, so the line's direction flips. tr_invert counts presses modulo 2: 0
			// becomes 1, and 1 becomes 2, which resets to 0.
			foreach (RageSpline a in Draw_my.object_sel) {
				a.tr_invert = a.tr_invert + 1;
				int t1 = a.o1;
				int t2 = a.o2;
				a.o1 = t2;
				a.o2 = t1;
				LineRenderer[] line = a.GetComponentsInChildren<LineRenderer> ();
				line [1].SetPosition (0, Draw_my.all_object [a.o1].transform.position);
				line [1].SetPosition (1, a.transform.position);
				line [1].SetPosition (2, Draw_my.all_object [a.o2].transform.position);

				if (a.tr_invert == 2) {
					a.tr_invert = 0;
				}
			}
		}
	}

	/// <summary>
	/// Opens the joint panel and sets the Joint toggle to show whether the switch is already linked
	/// to either selected shape; raising load keeps ValueChangeJoint from acting on that
	/// assignment.
	/// </summary>
	void show_trigger_joint(){
		SelectTriggerJoint.SetActive (true);
		load = true;
		new_tr = false;
		int t1 = -1;
		int t2 = -1;
		// Same scan as in ValueChangeJoint and CancelJointSwitch: the "w" item becomes the switch,
		// t1 takes the first other id and t2 the first id differing from t1, so repeated ids and
		// any third shape are ignored; -1 means none found.
		foreach (RageSpline a in Draw_my.object_sel) {
			if (a.name == "w") {
				new_tr = true;
				switchObj = a;
			} else {
				if (t1 == -1) {
					t1 = a.id;
					print ("ob1 " + t1+" "+t2);
				}
				if (t2 == -1 && t1 != a.id) {
					t2 = a.id;
				
				}
			}
		}
		Joint.isOn = false;
		print ("sw " + switchObj.o1 + " " + t1 + " " + t2);
		// Example: with o1 = 4, o2 = 0 and shapes 4 and 7 selected, o1 matches t1 and the toggle
		// turns on.
		if(switchObj.o1 == t1 || switchObj.o1 == t2 || switchObj.o2 == t1 || switchObj.o2 == t2){
			Joint.isOn = true;
		}
		load = false;
	}

	void show_trigger(){
		SelectTrigger.SetActive (true);
		LoadChangePhysic();
	}
	void show_trigger_cam(){
		SelectTriggerCamera.SetActive (true);
		LoadChangeCamera();
	}

	void hide_trigger(){
		SelectTrigger.SetActive (false);
		SelectTriggerJoint.SetActive (false);
		SelectTriggerCamera.SetActive (false);
	}



	/// <summary>
	/// Each selected item overwrites the controls in turn, so with several selected the panel shows
	/// the last one's values. Any nonzero tr_follow counts as on.
	/// </summary>
	public void LoadChangeCamera(){
		load = true;
		foreach (RageSpline a in Draw_my.object_sel) {
			ACTIVATE_camera.value = a.tr_activate;
			if (a.tr_follow == 0) {
				FOLLOW.isOn = false;
			} else {
				FOLLOW.isOn = true;
			}

		}
		load = false;
	}

	/// <summary>
	/// As in LoadChangeCamera, the last selected item wins. OBJECT and DELETE both read tr_del, so
	/// a tr_del of 1 shows as Add Object with the delete toggle on.
	/// </summary>
	public void LoadChangePhysic(){
		load = true;
		foreach (RageSpline a in Draw_my.object_sel) {
			ACTIVATE.value = a.tr_activate;
			MASS.value = a.tr_mass;
			ROTATE.value = a.tr_rot;
			OBJECT.value = a.tr_del;
			if (a.tr_del == 0) {
				DELETE.isOn = false;
			} else {
				DELETE.isOn = true;
			}
			if (a.tr_hide == 0) {
				HIDETRIGGER.isOn = false;
			} else {
				HIDETRIGGER.isOn = true;
			}
			BOUNCE.value = a.bounce;
			COLLISION.value = a.coll;
			SMOOTH.value = a.VertexDensity;
		}
		// The slider assignments above still fire ValueChangeCheck, whose label refresh runs
		// despite load; these lines reapply the word labels for mass and object once all items are
		// loaded.
		if ((int)MASS.value == 0) {
			text_MASS [0].text = "Static";
		}
		if ((int)OBJECT.value == 0) {
			text_OBJECT [0].text = "Nothing";
		} else if ((int)OBJECT.value == 1) {
			text_OBJECT [0].text = "Add Object";
		} else if ((int)OBJECT.value == 2) {
			text_OBJECT [0].text = "Delete Object";
		}
		load = false;
	}

	/// <summary>
	/// Writes tr_del as 1 or 0, the same field OBJECT's slider writes as 0 to 2 in
	/// ValueChangeCheck; whichever handler runs last decides the value.
	/// </summary>
	public void ValueChangeDelete(){
		if (load) return;
		foreach (RageSpline a in Draw_my.object_sel) {
			if (DELETE.isOn) {
				a.tr_del = 1;
			} else {
				a.tr_del = 0;
			}
			print ("ddd t " + a.tr_del);
		}
	}

	public void ValueChangeHide(){
		if (load) return;
		foreach (RageSpline a in Draw_my.object_sel) {
			if (HIDETRIGGER.isOn) {
				a.tr_hide = 1;
			} else {
				a.tr_hide = 0;
			}
			print ("hhhh t " + a.tr_hide);
		}
	}

	public void ValueChangeFollow(){
		if (load) return;
		foreach (RageSpline a in Draw_my.object_sel) {
			if (FOLLOW.isOn) {
				a.tr_follow = 1; 
			} else {
				a.tr_follow = 0;
			}
		}
	}

	/// <summary>
	/// Turning the toggle on links the switch to the selected shapes; turning it off outside
	/// loading unlinks them through CancelJointSwitch.
	/// </summary>
	public void ValueChangeJoint(){
		if (Joint.isOn && !load) {
			print ("joint");
			new_tr = false;
			int t1 = -1;
			int t2 = -1;
			foreach (RageSpline a in Draw_my.object_sel) {
				if (a.name == "w") {
					new_tr = true;
					switchObj = a;
				} else {
					if (t1 == -1) {
						t1 = a.id;
					}
					if (t2 == -1 && t1 != a.id) {
						t2 = a.id;
					}
				}
			}
			// One-shape case: t1 fills o1 if it is free, otherwise o2. With no shape but switches
			// selected, nothing is joined.
			if (t1 != -1 && t2 == -1 && new_tr) {
				// Both line ends start at the switch's own position, so an end left unset is drawn
				// back onto the switch.
				Vector3 b1 = switchObj.transform.position;
				Vector3 b2 = switchObj.transform.position;
				// An end value of 0 counts as free. Example: o1 = 0, o2 = 0, t1 = 5 sets o1 to 5
				// and leaves o2 at 0 because o1 now equals t1; with o1 = 3, o2 = 0 it sets o2 to 5
				// instead.
				if (switchObj.o1 == 0) {
					switchObj.o1 = t1;
					b1 = Draw_my.all_object [t1].transform.position;
				}
				if (switchObj.o2 == 0 && switchObj.o1 != t1) {
					switchObj.o2 = t1;
					b2 = Draw_my.all_object [t1].transform.position;
				}
				// Once both ends are set, both points are redrawn from the stored ids, so an end
				// linked earlier is drawn even though only t1 is selected now.
				if (switchObj.o1 != 0 && switchObj.o2 != 0) {
					b1 = Draw_my.all_object [switchObj.o1].transform.position;
					b2 = Draw_my.all_object [switchObj.o2].transform.position;
				}
				Draw_my.all_object [t1].SwSpine.Add (switchObj);
				LineRenderer[] line = switchObj.GetComponentsInChildren<LineRenderer> ();
				line [1].SetPosition (0, b1);
				line [1].SetPosition (1, switchObj.transform.position);
				line [1].SetPosition (2, b2);
				// With only o1 set, the line runs from the switch to that shape with its last
				// point doubled: switch, shape 5, shape 5.
				if (switchObj.o1 != 0 && switchObj.o2 == 0) {
					line [1].SetPosition (0, switchObj.transform.position);
					line [1].SetPosition (1, b1);
					line [1].SetPosition (2, b1);
				}
				line [1].startColor = switchObj.fillColor1;
				line [1].endColor = switchObj.fillColor1;
			}
			print ("sss " + t1 + " fsdf " + t2);
			// Two-shape case: replaces both ends and registers the switch on both shapes, after
			// removing it from the earlier ends' SwSpine lists.
			if (new_tr && t1 != -1 && t2 != -1) {
				print ("new tr joint");
				if (switchObj.o1 != 0) Draw_my.all_object [switchObj.o1].SwSpine.Remove (switchObj);
				if (switchObj.o2 != 0) Draw_my.all_object [switchObj.o2].SwSpine.Remove (switchObj);
				switchObj.o1 = t1;
				switchObj.o2 = t2;
				Draw_my.all_object [t1].SwSpine.Add (switchObj);
				Draw_my.all_object [t2].SwSpine.Add (switchObj);
				LineRenderer[] line = switchObj.GetComponentsInChildren<LineRenderer> ();
				line [1].SetPosition (0, Draw_my.all_object [t1].transform.position);
				line [1].SetPosition (1, switchObj.transform.position);
				line [1].SetPosition (2, Draw_my.all_object [t2].transform.position);
				line [1].startColor = switchObj.fillColor1;
				line [1].endColor = switchObj.fillColor1;
			}
		}
		if (!Joint.isOn && !load) {
			print ("not joint");
			CancelJointSwitch ();
		}
	}

	/// <summary>
	/// Detaches the switch from the selected shapes: one shape clears whichever end matches it; with
	/// a second shape, the ends that match either shape are cleared and the line collapses to the switch.
	/// </summary>
	public void CancelJointSwitch(){
		new_tr = false;
		int t1 = -1;
		int t2 = -1;
		foreach (RageSpline a in Draw_my.object_sel) {
			if (a.name == "w") {
				new_tr = true;
				switchObj = a;
			} else {
				if (t1 == -1) {
					t1 = a.id;
					print ("id " + t1);
				}
				if (t2 == -1 && t1 != a.id) {
					t2 = a.id;
					print ("id " + t1);
				}
			}
		}
		// One shape selected: the end holding t1 is cleared and its line point moved onto the
		// switch, and once both ends are 0 the whole line collapses onto the switch. If both ends
		// hold t1, both blocks run.
		if (t1 != -1 && t2 == -1) {
			if (switchObj.o1 == t1) {
				switchObj.o1 = 0;
				LineRenderer[] line = switchObj.GetComponentsInChildren<LineRenderer> ();
				line [1].SetPosition (0, switchObj.transform.position);
				print ("ooooooo1 " + Draw_my.all_object [t1].SwSpine.Count);
				Draw_my.all_object [t1].SwSpine.Remove (switchObj);
				if (switchObj.o2 == 0) {
					line [1].SetPosition (0, switchObj.transform.position);
					line [1].SetPosition (1, switchObj.transform.position);
					line [1].SetPosition (2, switchObj.transform.position);
				}
			}
			if (switchObj.o2 == t1) {
				switchObj.o2 = 0;
				LineRenderer[] line = switchObj.GetComponentsInChildren<LineRenderer> ();
				line [1].SetPosition (2, switchObj.transform.position);
				print ("ooooooo2 " + Draw_my.all_object [t1].SwSpine.Count);
				Draw_my.all_object [t1].SwSpine.Remove (switchObj);
				if (switchObj.o1 == 0) {
					line [1].SetPosition (0, switchObj.transform.position);
					line [1].SetPosition (1, switchObj.transform.position);
					line [1].SetPosition (2, switchObj.transform.position);
				}
			}

		} 
		// Two shapes: nothing changes unless t2 holds one of the ends. Example: with ends 4 and 9,
		// selecting 4 and 9 clears both, while selecting 4 and 6 clears neither because 6 holds no
		// end.
		if (t2 != -1 && (switchObj.o2 == t2 || switchObj.o1 == t2)) {
			if (switchObj.o1 == t1 || switchObj.o1 == t2) switchObj.o1 = 0;
			if (switchObj.o2 == t1 || switchObj.o2 == t2) switchObj.o2 = 0;
			Draw_my.all_object [t1].SwSpine.Remove (switchObj);
			Draw_my.all_object [t2].SwSpine.Remove (switchObj);
			LineRenderer[] line = switchObj.GetComponentsInChildren<LineRenderer> ();
			line [1].SetPosition (0, switchObj.transform.position);
			line [1].SetPosition (1, switchObj.transform.position);
			line [1].SetPosition (2, switchObj.transform.position);
		}
		print ("HHHH " + switchObj.o1 + "ewe" + switchObj.o2);
	}

	/// <summary>
	/// The label refresh below runs even while load is set or nothing is selected, which is how
	/// slider assignments during loading update the labels.
	/// </summary>
	public void ValueChangeCheck(){
		if (Draw_my.object_sel.Count > 0 && !load) {
			foreach (RageSpline a in Draw_my.object_sel) {
				// The casts drop the fraction, so a slider at 2.7 is stored as 2, while its "#0"
				// label shows 3.
				a.tr_activate = (int)ACTIVATE.value;
				a.tr_mass = (int)MASS.value;
				a.tr_rot = (int)ROTATE.value;
				a.tr_del = (int)OBJECT.value;
				a.bounce = (int)BOUNCE.value;
				a.coll = (int)COLLISION.value;
				a.VertexDensity = (int)SMOOTH.value;
			}
		}

		text_MASS = MASS.transform.GetComponentsInChildren<Text> (true);
		text_MASS [0].text = MASS.value.ToString ("#0");
		if ((int)MASS.value == 0) {
			text_MASS [0].text = "Static";
		}
		text_ACTIVATE = ACTIVATE.transform.GetComponentsInChildren<Text> (true);
		text_ACTIVATE [0].text = ACTIVATE.value.ToString ("#0");
		// Activate codes 0 to 3 show as words and any other value keeps its numeric label; the
		// camera copy below uses the same mapping.
		if ((int)ACTIVATE.value == 0) {
			text_ACTIVATE [0].text = "Player";
		} else if ((int)ACTIVATE.value == 1) {
			text_ACTIVATE [0].text = "Objects";
		} else if ((int)ACTIVATE.value == 2) {
			text_ACTIVATE [0].text = "All";
		} else if ((int)ACTIVATE.value == 3) {
			text_ACTIVATE [0].text = "Always";
		}
		text_ACTIVATE_camera = ACTIVATE_camera.transform.GetComponentsInChildren<Text> (true);
		text_ACTIVATE_camera [0].text = ACTIVATE_camera.value.ToString ("#0");
		if ((int)ACTIVATE_camera.value == 0) {
			text_ACTIVATE_camera [0].text = "Player";
		} else if ((int)ACTIVATE_camera.value == 1) {
			text_ACTIVATE_camera [0].text = "Objects";
		} else if ((int)ACTIVATE_camera.value == 2) {
			text_ACTIVATE_camera [0].text = "All";
		} else if ((int)ACTIVATE_camera.value == 3) {
			text_ACTIVATE_camera [0].text = "Always";
		}
		text_OBJECT = OBJECT.transform.GetComponentsInChildren<Text> (true);
		text_OBJECT [0].text = OBJECT.value.ToString ("#0");
		if ((int)OBJECT.value == 0) {
			text_OBJECT [0].text = "Nothing";
		} else if ((int)OBJECT.value == 1) {
			text_OBJECT [0].text = "Add Object";
		} else if ((int)OBJECT.value == 2) {
			text_OBJECT [0].text = "Delete Object";
		}
		text_BOUNCE = BOUNCE.transform.GetComponentsInChildren<Text> (true);
		text_BOUNCE [0].text = BOUNCE.value.ToString ("#0");
		text_SMOOTH = SMOOTH.transform.GetComponentsInChildren<Text> (true);
		text_SMOOTH [0].text = SMOOTH.value.ToString ("#0");
		text_ROTATE = ROTATE.transform.GetComponentsInChildren<Text> (true);
		text_ROTATE [0].text = ROTATE.value.ToString ("#0");
		text_COLLISION = COLLISION.transform.GetComponentsInChildren<Text> (true);
		text_COLLISION [0].text = COLLISION.value.ToString ("#0");

	}
	void Update(){

	}
}
