/*
 * Defines plain data records marked Serializable, with SaveClass as the root that gathers lists of
 * object, light, text, switch and mission records plus single camera, player, colour and grid
 * values. The classes hold only public fields and no logic, so a serializer that walks public
 * fields can write or rebuild the whole tree from one SaveClass instance. switch_prop nests lists
 * of objects_trigger and camera_trigger records one level deeper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class objects_prop
{
    public int m;
    public int f;
    public int b;
    public int o;
    public int l;
    public int i;
    public int g;
    public int z;
    public float w;
    public int h;
    public int n;
    public int gr;
    /// <summary>
    /// Unlike the List fields in these classes, this array has no initializer, so a new record
    /// holds null here until assigned.
    /// </summary>
    public RageSplinePoint[] v;
    public Vector3 p;
    public float r;
    public Vector2 s;
    public Vector4 c;
    public string t;
}
[Serializable]
public class lights_prop
{
    public int w;
    public int h;
    public int t;
    public float i;
    public int z;
    public int n;
    public int gr;
    public Vector3 p;
    public float r;
    public Vector4 c;
}

[Serializable]
public class text_prop
{
    public int z;
    public int n;
    public int l;
    public int i;
    public int a;
    public int s;
    public int gr;
    public Vector3 p;
    public float r;
    public Vector4 c;
    public string t;
}

[Serializable]
public class objects_trigger
{
    public int m;
    public int r;
    public int d;
    public int h;
}

[Serializable]
public class camera_trigger
{
    public Vector3 v;
    public int f;
}

[Serializable]
public class switch_prop
{
    public int o1;
    public int o2;
    public int z;
    public int i;
    public int a;
    public int n;
    public int gr;
    /// <summary>
    /// Both lists start empty rather than null, so triggers can be added to a freshly built record
    /// without creating the list first.
    /// </summary>
    public List<objects_trigger> o = new List<objects_trigger>();
    public List<camera_trigger> m = new List<camera_trigger>();
    public Vector3 p;
    public float r;
    public Vector4 c;
}

[Serializable]
public class mission
{
    public float t;
}

[Serializable]
public class groupClass
{
    public List<int> g = new List<int>();
}

[Serializable]
public class SaveClass
{
    public List<objects_prop> obj = new List<objects_prop>();
    public List<lights_prop> lig = new List<lights_prop>();
    public List<text_prop> tex = new List<text_prop>();
    public List<switch_prop> sw = new List<switch_prop>();
    public List<mission> m = new List<mission>();
    public Vector3 cam_pos;
    public float cam_scal;
    public Vector2 player;
    public Vector2 fin;
    public Vector4 col;
    public Vector3 b_col;
    public bool b_col_on;
    public float grid;
    public string light;
}
