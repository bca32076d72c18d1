// Stand-in for the RageSpline plug-in (vector shapes drawn from spline points), with the fields the
// game added to it. It keeps the points and settings; with physics set, RefreshMeshInEditor makes
// or updates the shape's PolygonCollider2D from its points. It draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A spline point; the field names are the keys of saved levels.</summary>
[Serializable]
public class RageSplinePoint
{
    public Vector3 point;
    public Vector3 inCtrl;
    public Vector3 outCtrl;
    public bool natural;
}

[RequireComponent(typeof(MeshRenderer))]
public class RageSpline : MonoBehaviour
{
    public enum Fill { None, Solid }
    public enum Outline { None, Loop, Free }
    public enum Corner { Default, Beak }
    public enum Physics { None, Polygon, Line }

    public List<RageSplinePoint> points = new List<RageSplinePoint> { new RageSplinePoint(), new RageSplinePoint() };
    public Fill fill = Fill.Solid;
    public Outline outline;
    public Corner corners;
    public Physics physics;
    public Color fillColor1 = Color.white;
    public Color outlineColor1;
    public float OutlineWidth = 1;
    public int VertexDensity = 3;
    public float antiAliasingWidth = 1;
    public bool LockPhysicsToAppearence;

    // The game's own fields.
    public int id;
    public bool reload;
    public int mass;
    public int friction;
    public int bounce;
    public int coll;
    public float intensity;
    public int width;
    public int height;
    public int locked;
    public int tip;
    public int group;
    public int layer;
    public int shadow;
    public int text_alignment;
    public int text_size;
    public int o1;
    public int o2;
    public int tr_invert;
    public int tr_activate;
    public int tr_mass;
    public int tr_rot;
    public int tr_del;
    public int tr_hide;
    public Vector3 tr_cam_pos;
    public int tr_follow;
    public List<RageSpline> SwSpine = new List<RageSpline>();

    public bool Visible
    {
        get => GetComponent<Renderer>().enabled;
        set => GetComponent<Renderer>().enabled = value;
    }

    public void SetPoint(int index, Vector3 position) => points[index].point = position;
    public void AddPoint(int index, Vector3 position) => points.Insert(index, new RageSplinePoint { point = position });
    public void SetNatural(int index, bool natural) => points[index].natural = natural;
    public void SetInControlPositionPointSpace(int index, Vector3 position) => points[index].inCtrl = position;
    public void SetOutControlPositionPointSpace(int index, Vector3 position) => points[index].outCtrl = position;
    public void SetFill(Fill value) => fill = value;
    public void SetOutline(Outline value) => outline = value;
    public void SetPhysics(Physics value) => physics = value;
    public void SetFillColor1(Color color) => fillColor1 = color;
    public void SetOutlineColor1(Color color) => outlineColor1 = color;

    /// <summary>
    /// All three flags are ignored here. The collider gets the raw point positions only, with no
    /// curve between them and no control handles, whereas the RageSpline plug-in builds its mesh
    /// and physics shape from the curve itself.
    /// </summary>
    public void RefreshMeshInEditor(bool forceRefresh, bool triangulation, bool refreshPhysics)
    {
        if (physics == Physics.None) return;
        PolygonCollider2D collider = GetComponent<PolygonCollider2D>() ?? gameObject.AddComponent<PolygonCollider2D>();
        collider.points = points.ConvertAll(p => (Vector2)p.point).ToArray();
    }
}
