/*
 * Builds level objects from stored parameters. CreateLight, CreateText and editor-mode
 * CreateSwitch load a prefab from Resources, instantiate it at (xx, yy), parent it under par and
 * configure its RageSpline through the static GB.Rage, which afterwards still points at the newest
 * object. Lights and editor switches take their sorting order from GB.OrderSpecial and count it
 * up; texts count GB.Order. In play mode CreateSwitch builds nothing and instead attaches trigger
 * actions to objects already stored in Draw_my.all_object, so those must be created first. LightZ
 * sets two shader floats from a z value, and FadeCanvas is a coroutine for alpha fades.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using System.Security.Cryptography;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
public class editorF{
    /// <summary>
    /// Index of the single linked object when a switch has exactly one link; being static, it keeps
    /// the last such index between calls.
    /// </summary>
    private static int linked_id;
    public static void testObject(GameObject newGameObject){Debug.Log("TEST " + newGameObject.name);}
    /// <summary>
    /// Creates a light from the s prefab rotated r degrees about Z: the SFLight gets colour and
    /// intensity, the RectTransform a w by h size, and the spline stores the same values plus lock,
    /// type tip and group, with mass, friction and bounce zeroed.
    /// </summary>
    public static void CreateLight(float xx, float yy, float r, Color col, int w, int h, int tip, float intensity, int zamok, Transform par, bool editor, int gr){
        GameObject load = (GameObject)Resources.Load("Sprites/s", typeof(GameObject));
        GameObject newGameObject = UnityEngine.Object.Instantiate(load, new Vector3(xx, yy, 0), Quaternion.AngleAxis(r, Vector3.forward));
        SFLight light = newGameObject.GetComponent<SFLight>();
        light.color = col;
        light.intensity = intensity;
        newGameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        newGameObject.transform.SetParent(par);
        newGameObject.name = "s";
        GB.Rage = newGameObject.GetComponent<RageSpline>();
        // Position is set again after parenting because SetParent keeps the world position, so
        // this makes (xx, yy) relative to par.
        GB.Rage.transform.localPosition = new Vector3(xx, yy, 0f);
        GB.Rage.mass = 0;
        GB.Rage.friction = 0;
        GB.Rage.bounce = 0;
        GB.Rage.intensity = intensity;
        GB.Rage.width = w;
        GB.Rage.height = h;
        GB.Rage.SetFillColor1(col);
        GB.Rage.locked = zamok;
        Renderer rend = GB.Rage.GetComponent<Renderer>();
        // Each light gets the current GB.OrderSpecial, which goes up by one at the end, so two
        // lights in a row get n and n + 1.
        rend.sortingOrder = GB.OrderSpecial;
        // Outside the editor the spline's Visible flag is cleared and its PolygonCollider2D
        // disabled, so the light takes no collider contacts in play.
        if(editor == false){
            GB.Rage.Visible = false;
            GB.Rage.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }
        GB.Rage.tip = tip;
        GB.Rage.group = gr;
        // tip 0 gives a point light with the Point cookie and a centre pivot; any other tip gives
        // the Spot cookie with the pivot at the left edge, so it rotates and extends from there.
        if(tip == 0){
            GB.Rage.gameObject.GetComponent<SFLight>().cookieTexture = (Texture2D)Resources.Load("Sprites/Point");
            GB.Rage.gameObject.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            GB.Rage.gameObject.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("Sprites/editor/Button_light", typeof(Texture)) as Texture;
        }
        else{
            GB.Rage.gameObject.GetComponent<SFLight>().cookieTexture = (Texture2D)Resources.Load("Sprites/Spot");
            GB.Rage.gameObject.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
            GB.Rage.gameObject.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("Sprites/editor/Button_spot", typeof(Texture)) as Texture;
        }
        GB.Rage.RefreshMeshInEditor(true, true, false);
        GB.OrderSpecial = GB.OrderSpecial + 1;
    }
    /// <summary>
    /// Creates a text from the t prefab rotated r degrees, with its TextMesh in a child. a picks
    /// the alignment (0 left, 1 centre, 2 right; any other value keeps the prefab's) and s the font
    /// size, both also stored on the spline.
    /// </summary>
    public static void CreateText(float xx, float yy, float r, Color col, string loadtext, int i, int l, int zamok, Transform par, int a, int s, int gr){
        GameObject load = (GameObject)Resources.Load("Sprites/t", typeof(GameObject));
        GameObject newGameObject = UnityEngine.Object.Instantiate(load, new Vector3(xx, yy, 0), Quaternion.AngleAxis(r, Vector3.forward));
        TextMesh tex = newGameObject.GetComponentInChildren<TextMesh>();
        tex.color = col;
        tex.text = loadtext;
        if(a == 0)tex.alignment = TextAlignment.Left;
        if(a == 1)tex.alignment = TextAlignment.Center;
        if(a == 2)tex.alignment = TextAlignment.Right;
        tex.fontSize = s;
        newGameObject.transform.SetParent(par);
        newGameObject.name = "t";
        GB.Rage = newGameObject.GetComponent<RageSpline>();
        GB.Rage.text_alignment = a;
        GB.Rage.text_size = s;
        GB.Rage.transform.localPosition = new Vector3(xx, yy, 0f);
        GB.Rage.mass = 0;
        GB.Rage.friction = 0;
        GB.Rage.bounce = 0;
        GB.Rage.SetFillColor1(col);
        GB.Rage.locked = zamok;
        GB.Rage.group = gr;
        Renderer rend = GB.Rage.GetComponent<Renderer>();
        // i names the sorting layer "z " plus i, so i = 3 gives "z 3", and l is the order inside
        // it; the spline renderer and the child text renderer get the same pair so they sort
        // together.
        rend.sortingLayerName = "z " + i;
        rend.sortingOrder = l;
        GB.Rage.layer = i;
        if(GB.Rage.name == "t"){
            Renderer rend_tex = tex.GetComponent<Renderer>();
            rend_tex.sortingLayerName = "z " + i;
            rend_tex.sortingOrder = l;
        }
        GB.Rage.RefreshMeshInEditor(true, true, false);
        Debug.Log("ord text " + GB.Order);
        GB.Order = GB.Order + 1;
    }
    /// <summary>
    /// Builds a switch linking up to two objects by their indices o1 and o2 in Draw_my.all_object,
    /// where 0 means no link. o holds object actions and m camera actions, and only their first
    /// entries are read. With editor true it instantiates the w prefab and draws the links; with
    /// editor false it creates no object and attaches the actions to the linked object.
    /// </summary>
    public static void CreateSwitch(float xx, float yy, float r, Color col, int zamok, int o1, int o2, int i, int a, List<objects_trigger>o, List<camera_trigger>m, Transform par, bool editor, int gr){
        if(editor == true){
            GameObject load = (GameObject)Resources.Load("Sprites/w", typeof(GameObject));
            GameObject newGameObject = UnityEngine.Object.Instantiate(load, new Vector3(xx, yy, 0), Quaternion.identity);
            newGameObject.name = "w";
            newGameObject.transform.SetParent(par);
            GB.Rage = newGameObject.GetComponent<RageSpline>();
            GB.Rage.SetFillColor1(col);
            GB.Rage.o1 = o1;
            GB.Rage.o2 = o2;
            GB.Rage.group = gr;
            // With both links the line runs from o1 through the switch to o2, and both objects
            // record the switch in their SwSpine lists.
            if(o1 != 0 && o2 != 0){
                LineRenderer line = GB.Rage.GetComponentInChildren<LineRenderer>();
                line.SetPosition(0, Draw_my.all_object[o1].transform.position);
                line.SetPosition(1, GB.Rage.transform.position);
                line.SetPosition(2, Draw_my.all_object[o2].transform.position);
                line.startColor = col;
                line.endColor = col;
                Draw_my.all_object[o1].SwSpine.Add(GB.Rage);
                Draw_my.all_object[o2].SwSpine.Add(GB.Rage);
            }
            // With one link, linked_id takes whichever index is non-zero. The line's last two
            // points are the same, so a three-point line still draws a single segment.
            if((o1 == 0 & o2 != 0) | (o2 == 0 & o1 != 0)){
                if(o1 != 0)linked_id = o1;
                if(o2 != 0)linked_id = o2;
                LineRenderer line = GB.Rage.GetComponentInChildren<LineRenderer>();
                line.SetPosition(0, GB.Rage.transform.position);
                line.SetPosition(1, Draw_my.all_object[linked_id].transform.position);
                line.SetPosition(2, Draw_my.all_object[linked_id].transform.position);
                line.startColor = col;
                line.endColor = col;
                Draw_my.all_object[linked_id].SwSpine.Add(GB.Rage);
            }
            GB.Rage.tr_invert = i;
            GB.Rage.tr_activate = a;
            // Only the first object action is copied; an empty o leaves the spline's action fields
            // at the prefab's values.
            if(o.Count > 0){
                GB.Rage.tr_mass = o[0].m;
                GB.Rage.tr_rot = o[0].r;
                GB.Rage.tr_del = o[0].d;
                GB.Rage.tr_hide = o[0].h;
            }
            Renderer rend = GB.Rage.GetComponent<Renderer>();
            rend.sortingOrder = GB.OrderSpecial;
            // A switch with a camera action gets its own material copy before the texture changes,
            // so the shared material and other switches keep their icon.
            if(m.Count > 0){
                rend.material = new Material(rend.material);
                rend.material.name = "Mat cam";
                rend.material.mainTexture = Resources.Load("Sprites/editor/switch_cam", typeof(Texture)) as Texture;
                GB.Rage.tr_cam_pos = m[0].v;
                GB.Rage.tr_follow = m[0].f;
            }
            GB.Rage.mass = 0;
            GB.Rage.friction = 0;
            GB.Rage.bounce = 0;
            GB.Rage.RefreshMeshInEditor(true, true, false);
            GB.OrderSpecial = GB.OrderSpecial + 1;
        }
        if (editor == false){
            // A switch without an object action (camera only) takes a zero one.
            if(o.Count == 0) o = new List<objects_trigger>{ new objects_trigger() };
            // With both links o1 becomes the trigger and o2 is added as its target.
            if(o1 != 0 && o2 != 0){
                RageSpline t = Draw_my.all_object[o1];
                // A disabled collider is switched on as a trigger so it can report contacts; an
                // already enabled collider keeps its isTrigger setting.
                if(Draw_my.all_object[o1].GetComponent<PolygonCollider2D>().enabled == false){
                    Draw_my.all_object[o1].GetComponent<PolygonCollider2D>().enabled = true;
                    Draw_my.all_object[o1].GetComponent<PolygonCollider2D>().isTrigger = true;
                }
                // The first switch on an object adds the TriggerAct. Later switches append one
                // more action to its parallel lists, so each index across tr_mass, tr_rot, tr_del,
                // tr_hide, the camera lists and target_obj is one action; a switch without a camera
                // point adds a zero point and follow 0.
                if(t.gameObject.GetComponent<TriggerAct>() == null){
                    TriggerAct trigger_act = t.gameObject.AddComponent<TriggerAct>();
                    trigger_act.tr_mass.Add(o[0].m);
                    trigger_act.tr_rot.Add(o[0].r);
                    trigger_act.tr_del.Add(o[0].d);
                    trigger_act.tr_hide.Add(o[0].h);
                    trigger_act.tr_cam_pos.Add(m.Count > 0 ? m[0].v : Vector3.zero);
                    trigger_act.tr_follow.Add(m.Count > 0 ? m[0].f : 0);
                    // tr_act is a single value, so each switch on the same object overwrites it
                    // and the last one's a wins.
                    trigger_act.tr_act = a;
                    trigger_act.target_obj.Add(Draw_my.all_object[o2]);
                    if(a == 3)t.gameObject.SendMessage("Activate");
                }
                else{
                    // With GB.Restart set, no action is appended, so the lists keep the entries
                    // they already have; only tr_on and Ncontacts go back to 0.
                    if(GB.Restart == false){
                        TriggerAct trigger_act = t.gameObject.GetComponent<TriggerAct>();
                        trigger_act.tr_mass.Add(o[0].m);
                        trigger_act.tr_rot.Add(o[0].r);
                        trigger_act.tr_del.Add(o[0].d);
                        trigger_act.tr_hide.Add(o[0].h);
                        trigger_act.tr_cam_pos.Add(m.Count > 0 ? m[0].v : Vector3.zero);
                        trigger_act.tr_follow.Add(m.Count > 0 ? m[0].f : 0);
                        trigger_act.tr_act = a;
                        trigger_act.target_obj.Add(Draw_my.all_object[o2]);
                        trigger_act.tr_on = 0;
                        trigger_act.Ncontacts = 0;
                        if(a == 3)t.gameObject.SendMessage("Activate");
                        Debug.Log("REST FFFF");
                    }
                    else{
                        TriggerAct tr_triger = t.gameObject.GetComponent<TriggerAct>();
                        tr_triger.tr_on = 0;
                        tr_triger.Ncontacts = 0;
                        if(a == 3)t.gameObject.SendMessage("Activate");
                        Debug.Log("REST FFFF noo");
                    }
                }
            }
            // With a single link the linked object gets the TriggerAct and is also added as its
            // own target.
            if((o1 == 0 & o2 != 0) | (o2 == 0 & o1 != 0)){
                if(o1 != 0)linked_id = o1;
                if(o2 != 0)linked_id = o2;
                RageSpline t = Draw_my.all_object[linked_id];
                if(Draw_my.all_object[linked_id].GetComponent<PolygonCollider2D>().enabled == false){
                    Draw_my.all_object[linked_id].GetComponent<PolygonCollider2D>().enabled = true;
                    Draw_my.all_object[linked_id].GetComponent<PolygonCollider2D>().isTrigger = true;
                }
                if(t.gameObject.GetComponent<TriggerAct>() == null){
                    TriggerAct trigger_act = t.gameObject.AddComponent<TriggerAct>();
                    trigger_act.tr_mass.Add(o[0].m);
                    trigger_act.tr_rot.Add(o[0].r);
                    trigger_act.tr_del.Add(o[0].d);
                    trigger_act.tr_hide.Add(o[0].h);
                    trigger_act.tr_cam_pos.Add(m.Count > 0 ? m[0].v : Vector3.zero);
                    trigger_act.tr_follow.Add(m.Count > 0 ? m[0].f : 0);
                    trigger_act.tr_act = a;
                    trigger_act.target_obj.Add(Draw_my.all_object[linked_id]);
                    if(a == 3)t.gameObject.SendMessage("Activate");
                    Debug.Log(o[0].d);
                }
                else{
                    if(GB.Restart == false){
                        TriggerAct trigger_act = t.gameObject.GetComponent<TriggerAct>();
                        trigger_act.tr_mass.Add(o[0].m);
                        trigger_act.tr_rot.Add(o[0].r);
                        trigger_act.tr_del.Add(o[0].d);
                        trigger_act.tr_hide.Add(o[0].h);
                        trigger_act.tr_cam_pos.Add(m.Count > 0 ? m[0].v : Vector3.zero);
                        trigger_act.tr_follow.Add(m.Count > 0 ? m[0].f : 0);
                        trigger_act.tr_act = a;
                        trigger_act.target_obj.Add(Draw_my.all_object[linked_id]);
                        trigger_act.tr_on = 0;
                        trigger_act.Ncontacts = 0;
                        if(a == 3)t.gameObject.SendMessage("Activate");
                        Debug.Log("REST FFFF");
                    }
                    else{
                        t.gameObject.GetComponent<TriggerAct>().tr_on = 0;
                        t.gameObject.GetComponent<TriggerAct>().Ncontacts = 0;
                        if(a == 3)t.gameObject.SendMessage("Activate");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets two shader floats on the renderer's own material instance from z_val read as a
    /// percentage: 25 gives _SoftHardMix 0.75 and _AmbientOnlyMix 0.25, and 100 gives 0 and 1. Zero
    /// gives 1 and 0, and any negative value gives 0 and 1, the same as 100. Values above 100 are
    /// not clamped and push both floats past that range.
    /// </summary>
    public static void LightZ(int z_val, Renderer renderCom){
        if(z_val >= 1){
            float hard = 1- (float)z_val/100;
            renderCom.material.SetFloat("_SoftHardMix", hard);
            float amb = (float)z_val/100;
            renderCom.material.SetFloat("_AmbientOnlyMix", amb);
        }
        if(z_val == 0){
            renderCom.material.SetFloat("_SoftHardMix", 1);
            renderCom.material.SetFloat("_AmbientOnlyMix", 0);}
        if(z_val < 0){
            renderCom.material.SetFloat("_SoftHardMix", 0);
            renderCom.material.SetFloat("_AmbientOnlyMix", 1);
        }
    }
    /// <summary>
    /// Moves a canvas group's alpha toward endAlpha over duration seconds of scaled time. At the
    /// end it snaps to endAlpha, because the last frame can stop short of it. The step is the
    /// elapsed fraction (0 to 1) of the distance between the two alphas.
    /// </summary>
    public static IEnumerator FadeCanvas(CanvasGroup canvas, float startAlpha, float endAlpha, float duration){
        float startTime = Time.time;
        float endTime = Time.time + duration;
        float elapsedTime = 0;
        canvas.alpha = startAlpha;
        while (Time.time <= endTime){
            elapsedTime = Time.time - startTime;
            // The step is elapsed over duration times the alpha gap: start 1, end 0, duration 2
            // and 0.5 s elapsed give 0.25, so alpha is 0.75. On the first frame elapsedTime is 0,
            // so duration / 0 is infinity, 1 / infinity is 0, and alpha stays at startAlpha.
            float percentage = 1.0f / (duration / elapsedTime) * Mathf.Abs(startAlpha - endAlpha);
            if (startAlpha > endAlpha){
                canvas.alpha = startAlpha - percentage;
            }
            else{
                canvas.alpha = startAlpha + percentage;
            }
            // Waiting for the end of the frame updates the alpha once per rendered frame.
            yield return new WaitForEndOfFrame();
        }
        canvas.alpha = endAlpha;
    }
}
