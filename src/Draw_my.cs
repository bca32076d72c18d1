using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level editor script on the editor camera: every shape of the level by id, the selected shapes,
/// and the mission time that SS sends.
/// </summary>
public class Draw_my : MonoBehaviour {
    public static List<RageSpline> object_sel = new List<RageSpline>();
    public static Dictionary<int, RageSpline> all_object = new Dictionary<int, RageSpline>();
    /// <summary>
    /// The object with the inspector panels (SliderTrigger, SliderWidth).
    /// </summary>
    public GameObject Panels;

    void set_mission_time(float time) {
        GB.mission_time = time;
    }

    /// <summary>
    /// A click on the shape with this id adds it to the selection and opens its panels; a click on
    /// no shape clears the selection.
    /// </summary>
    void select(int id) {
        if (!all_object.ContainsKey(id)) {
            deselect();
            return;
        }
        RageSpline a = all_object[id];
        if (!object_sel.Contains(a)) {
            object_sel.Add(a);
        }
        if (a.name == "w") {
            Panels.SendMessage("show_trigger");
            if (a.tr_cam_pos != Vector3.zero) {
                Panels.SendMessage("show_trigger_cam");
            }
        }
        if (object_sel.Count > 1 && object_sel.Exists(s => s.name == "w")) {
            Panels.SendMessage("show_trigger_joint");
        }
        if (a.name == "l") {
            Panels.SendMessage("show_width");
        }
    }

    void deselect() {
        object_sel.Clear();
        Panels.SendMessage("hide_trigger");
        Panels.SendMessage("hide_width");
    }
}
