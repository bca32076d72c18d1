/*
 * Builds the playable level from compressed save data and keeps a best-time record for it. Awake
 * calls Load, which reads LZMA-compressed JSON from one of several sources: a bundled resource,
 * bytes already held in GB.LoadLevel, or a file under persistentDataPath. The first time a level
 * is played, Load creates the spline shapes, lights, texts and switches under the Objects and
 * Special roots, and those roots are then kept across scene loads. On later restarts,
 * GBgame.load_level is true, so the kept objects are reset in place instead of rebuilt.
 * Scene-unload hooks destroy the kept roots or blood objects once the current scene goes away.
 */
using UnityEngine;


using System.Collections.Generic;

using System.IO;

using System;

using System.Text.RegularExpressions;

using System.Text;

/// <summary>
/// Messages such as loadMission and TimeMissionTextLoad are sent with SendMessage, so only
/// components on this same GameObject receive them.
/// </summary>
public class Game_start : MonoBehaviour {

/// <summary>
/// Root for the shapes and texts, which load_obj_physic later looks up by the name "Objects".
/// </summary>
public GameObject Objects;

/// <summary>
/// Root for lights and switches, which load_obj_physic looks up by the name "Special".
/// </summary>
public GameObject Special;

/// <summary>
/// Working reference to whichever object the current loader step is configuring; each loop
/// iteration overwrites it.
/// </summary>
public GameObject boxColliderObj;

public PolygonCollider2D Collider2D;

public string json;

public GameObject Finish;

public LevelName TestLev;

public GameObject Pogoda;

public bool MainMenu;

public UnityEngine.UI.Text LevelNameText;

public UnityEngine.UI.Text LevelNameStart;

public UnityEngine.UI.Text BestText;

/// <summary>
/// Filled in place by FromJsonOverwrite in Load, so fields missing from the JSON keep their current
/// values.
/// </summary>
public SaveClass SaveJSON = new SaveClass();

/// <summary>
/// Both LoadBest and Load decode into this field, and Load calls LoadBest first.
/// </summary>
string jsonload;

/// <summary>
/// Stays 0 when no best-time file was read, and SaveBest treats 0 as having no record yet.
/// </summary>
private float timbest;

JointMotor2D jm;

/// <summary>
/// Running id counter shared by every loader. It advances once for each object created on a fresh
/// load, whether or not a saved id is used.
/// </summary>
int nn_load;

/// <summary>
/// Clearing load_level here makes the next Awake rebuild everything from the save data, because the
/// kept roots are destroyed.
/// </summary>
public void DeleteObj() {

GBgame.load_level = false;

Destroy(GameObject.Find("Objects"));

Destroy(GameObject.Find("Special"));

if (GB.LevelMenu == "community") {

Destroy(GameObject.Find("Objects"));

Destroy(GameObject.Find("Special"));

}

UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= SceneUnloaded;

}

/// <summary>
/// Load must run before the roots are marked DontDestroyOnLoad, and load_level is raised only
/// afterwards, so the first Awake builds the objects and later ones take the reset path.
/// </summary>
void Awake(){

if (GameObject.Find("Loading")) {

GameObject.Find("Loading").SendMessage("FadeOut");

}

if (MainMenu) {

GB.LevelName = "menu";

}

GBgame.add_blood.Clear();

GBgame.index_add = 1;

GBgame.index_blood = 0;

Load();

// The roots are moved out of the scene only on the first load of a playable level, never for the
// menu.
if (!GBgame.load_level & !MainMenu) {

DontDestroyOnLoad(Objects);

DontDestroyOnLoad(Special);

}

GBgame.load_level = true;

}

/// <summary>
/// Gameplay scenes start frozen with the music muted. Something outside this class has to restore
/// timeScale and the volume.
/// </summary>
void Start () {

if (MainMenu) {

GBgame.load_level = false;

} else {

Time.timeScale = 0;

GB.pause_start = false;

if (GameObject.Find("GameMusic")) {

GameObject.Find("GameMusic").GetComponent <AudioSource> ().volume = 0;

}

}

}

/// <summary>
/// Cleanup is deferred: DeleteObj runs when the current scene unloads, and DeleteObj removes this
/// handler again.
/// </summary>
public void DeleteStatic() {

UnityEngine.SceneManagement.SceneManager.sceneUnloaded += SceneUnloaded;

}

void SceneUnloaded(UnityEngine.SceneManagement.Scene scene) {

DeleteObj();

}

public void DeleteBlood() {

UnityEngine.SceneManagement.SceneManager.sceneUnloaded += BloodUnloaded;

}

/// <summary>
/// Removes itself after one call, so each DeleteBlood request destroys blood only once.
/// </summary>
void BloodUnloaded(UnityEngine.SceneManagement.Scene scene) {

DestroyBlood();

UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= BloodUnloaded;

}

void Update () {

}

/// <summary>
/// Raising load_level before switching to the editor scene means this class's next Awake takes the
/// reset path.
/// </summary>
void go_editor(){

GBgame.load_level = true;

UnityEngine.SceneManagement.SceneManager.LoadScene ("editor");

}

public void DestroyBlood() {

GameObject[] gos = GameObject.FindGameObjectsWithTag("blood");

for (int i = 0; i < gos.Length; i++) {

Destroy(gos[i]);

}

}

/// <summary>
/// Shows the level name with underscores turned into spaces, then reads the compressed best-time
/// record if one exists.
/// </summary>
public void LoadBest() {

if (LevelNameText) {

string LevelName = Regex.Replace(GB.LevelName, "_", " ");

LevelNameText.text = LevelName;

LevelNameStart.text = LevelName;

}

if (File.Exists(Application.persistentDataPath + "/best/" + GB.LevelName) ) {

byte[] data = File.ReadAllBytes (Application.persistentDataPath + "/best/" + GB.LevelName);

byte[] decompress = LZMAtools.DecompressLZMAByteArrayToByteArray(data);

jsonload = Encoding.UTF8.GetString(decompress);

SaveBestClass Best = new SaveBestClass();

JsonUtility.FromJsonOverwrite (jsonload, Best);

// Example: b = 75.4321 gives minutes 1, seconds 15 and milliseconds floor(75432.1 % 1000) = 432,
// shown as "01:15:432".
int minutes = Mathf.FloorToInt (Best.b / 60);

int seconds = Mathf.FloorToInt (Best.b % 60);

timbest = Best.b;

GB.best_time = (timbest);

float miliseconds = (Best.b * 1000f);

miliseconds = Mathf.FloorToInt(miliseconds % 1000f);

BestText.text = string.Format ("{0:00}:{1:00}:{2:000}",

minutes, seconds, miliseconds);

}

}

public void SaveBest(float time) {

print("save best");

// Writes only when the new time beats the value LoadBest read, or when no record was read (timbest
// 0).
if (time < timbest | timbest == 0 ) {

SaveBestClass Best = new SaveBestClass();

Best.b = time;

Best.l = 0;

string json = JsonUtility.ToJson (Best);

byte[] enc = Encoding.UTF8.GetBytes(json);

byte[] compress = LZMAtools.CompressByteArrayToLZMAByteArray(enc);

File.WriteAllBytes(Application.persistentDataPath + "/best/" + GB.LevelName, compress);

}

}

    /// <summary>
    /// Fills SaveJSON, then either builds objects or resets them, and afterwards applies the
    /// mission, camera colour, light level and player and finish positions.
    /// </summary>
    public void Load() {

LoadBest();

// A level counts as loadable if it is the menu, comes from the community or playgame lists, or has
// a file saved under persistentDataPath/levels.
if (File.Exists(Application.persistentDataPath + "/levels/" + GB.LevelName) || GB.LevelMenu == "community" ||GB.LevelMenu == "playgame" || MainMenu) {

if (MainMenu) {

byte[] data = Resources.Load<TextAsset>("menu").bytes;

byte[] decompress = LZMAtools.DecompressLZMAByteArrayToByteArray(data);

jsonload = Encoding.UTF8.GetString(decompress);

} else {

if (GB.LevelMenu == "community") {

// Community levels arrive as compressed bytes already held in GB.LoadLevel, so no file is read.
byte[] decompress = LZMAtools.DecompressLZMAByteArrayToByteArray(GB.LoadLevel);

jsonload = Encoding.UTF8.GetString(decompress);

}

if (GB.LevelMenu == "playgame") {

byte[] data = Resources.Load<TextAsset>("Levels/" + GB.LevelName).bytes;

byte[] decompress = LZMAtools.DecompressLZMAByteArrayToByteArray(data);

jsonload = Encoding.UTF8.GetString(decompress);

}

// Any other menu source reads the locally saved level file.
if (GB.LevelMenu != "community" && GB.LevelMenu != "playgame") {

byte[] data = File.ReadAllBytes (Application.persistentDataPath + "/levels/" + GB.LevelName);

byte[] decompress = LZMAtools.DecompressLZMAByteArrayToByteArray(data);

jsonload = Encoding.UTF8.GetString(decompress);

}

}

JsonUtility.FromJsonOverwrite (jsonload, SaveJSON);

// Fresh load: clears the id registry and creates every object. Restart: reuses the kept objects
// and re-creates only switches.
if (!GBgame.load_level) {

Draw_my.all_object.Clear();

load_obj(SaveJSON.obj);

load_lights (SaveJSON.lig);

load_text (SaveJSON.tex);

load_switch (SaveJSON.sw);

print("start load ");

} else {

// An empty object list skips the reset entirely, including switches.
if (SaveJSON.obj.Count > 0) {

load_obj_physic(SaveJSON.obj);

load_switch (SaveJSON.sw);

}

}

if (!MainMenu) {

SendMessage("loadMission");

}

GB.Restart = false;

// The saved background colour is applied with full alpha.
Camera.main.backgroundColor = new Color(SaveJSON.b_col.x,SaveJSON.b_col.y,SaveJSON.b_col.z,1);

GB.b_col_on = SaveJSON.b_col_on;

SelectPogoda();

GB.Light = 0.54f;

// Falls back to 0.54 when no light value was saved. The invariant culture makes "0.7" parse the
// same way under any device locale.
if (string.IsNullOrEmpty(SaveJSON.light)) {

} else {

GB.Light = (float.Parse(SaveJSON.light, System.Globalization.CultureInfo.InvariantCulture));

}

Camera.main.SendMessage ("SetLight",GB.Light);

// Only the first mission entry is checked, and a positive t sends its value on as a time limit.
if(SaveJSON.m.Count > 0){

if(SaveJSON.m[0].t > 0){

SendMessage("TimeMissionTextLoad",SaveJSON.m[0].t);

}

}

// Moves both the selected player and this object to the saved start point.
Camera.main.GetComponent<SelectPlayer>().Players[GB.PLAYER].transform.position = SaveJSON.player;

transform.position = SaveJSON.player;

if(Finish){

Finish.transform.position = SaveJSON.fin;

}

}

}

/// <summary>
/// The weather object is hidden whenever a plain background colour is in use.
/// </summary>
public void SelectPogoda(){

if (GB.b_col_on) {

Pogoda.SetActive (false);

} else {

Pogoda.SetActive (true);

}

}

/// <summary>
/// Walks the kept spline children and restores them to the state stored in obj_load.
/// </summary>
public void load_obj_physic(List<objects_prop> obj_load){

RageSpline[] LevelObjs = GameObject.Find("Objects").GetComponentsInChildren<RageSpline>(true);

int n = 0;

foreach (RageSpline Obj in LevelObjs) {

boxColliderObj = Obj.gameObject;

boxColliderObj.GetComponent<PolygonCollider2D>().isTrigger = false;

// Objects named "t" are made invisible and non-colliding.
if (Obj.gameObject.name == "t") {

Obj.Visible = false;

if (Obj.gameObject.GetComponent<PolygonCollider2D>()) {

Obj.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

}

}

// n advances only for objects named p, b, l or c, so the saved list must hold these same objects
// in the same child order.
if (Obj.gameObject.name == "p" | Obj.gameObject.name == "b" | Obj.gameObject.name == "l" | Obj.gameObject.name == "c") {

// Objects flagged reload are deactivated and stripped of their joint, body and first child, then
// moved back to the saved position with zero rotation.
if (Obj.reload) {

boxColliderObj.SetActive(false);

Rigidbody2D corRigidbody2D = boxColliderObj.GetComponent<Rigidbody2D>();

if (corRigidbody2D) {

// GetComponentsInChildren includes the object's own Transform at index 0, so index 1 is its first
// descendant.
Transform[] components = boxColliderObj.GetComponentsInChildren<Transform>(true);

if (components.Length >1){

Destroy(components[1].gameObject);

}

print("DEL H");

HingeJoint2D corHingeJoint = boxColliderObj.GetComponent<HingeJoint2D>();

DestroyImmediate(corHingeJoint);

corRigidbody2D.isKinematic = true;

Destroy(corRigidbody2D);

print("DEL R");

corRigidbody2D.isKinematic = true;

DestroyImmediate(corRigidbody2D);

}

boxColliderObj.transform.position = obj_load[n].p;

boxColliderObj.transform.eulerAngles = Vector3.zero;

boxColliderObj.transform.localScale = new Vector3(obj_load[n].s.x,obj_load[n].s.y,1);

boxColliderObj.SetActive(true);

Obj.reload = false;

print("mmm "+ obj_load[n].p.x);

}

// A non-zero i (used as a layer value in load_obj) turns the _Reff shader value off.
if(obj_load[n].i!= 0){

Renderer sR = Obj.GetComponent<Renderer>();

sR.material = new Material (sR.material);

sR.material.SetInt("_Reff", 0);

}

// For o: 1 disables the collider, 2 restricts collisions to the "player only" layer and 3 to
// "objects only".
if (obj_load[n].m == 0) {

if (obj_load[n].o == 1) {

if (Obj.gameObject.GetComponent<PolygonCollider2D>()) {

Obj.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

}

}

if (obj_load[n].o == 2) {

boxColliderObj.layer = LayerMask.NameToLayer("player only");

}

if (obj_load[n].o == 3) {

boxColliderObj.layer = LayerMask.NameToLayer("objects only");

}

}

// Objects with positive mass are repositioned with their saved rotation and get a Rigidbody2D,
// either a new one or the existing one switched to Static and back to Dynamic.
if (obj_load[n].m >0) {

boxColliderObj = Obj.gameObject;

boxColliderObj.transform.position = obj_load[n].p;

boxColliderObj.transform.rotation = Quaternion.AngleAxis(obj_load[n].r, Vector3.forward);

boxColliderObj.transform.localScale = new Vector3(obj_load[n].s.x,obj_load[n].s.y,1);

GB.Rage = Obj;

Renderer sR = GB.Rage.GetComponent<Renderer>();

if (obj_load[n].o == 1) {

if (Obj.gameObject.GetComponent<PolygonCollider2D>()) {

Obj.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

}

}

if (obj_load[n].o == 2) {

boxColliderObj.layer = LayerMask.NameToLayer("player only");

}

if (obj_load[n].o == 3) {

boxColliderObj.layer = LayerMask.NameToLayer("objects only");

}

if (obj_load[n].m > 0) {

sR.material.SetInt("_Reff", 0);

GB.Rage.tag = "dynamic";

if(!boxColliderObj.GetComponent<Rigidbody2D>()){

Rigidbody2D bRigidbody2D = boxColliderObj.AddComponent<Rigidbody2D>();

bRigidbody2D.mass = obj_load[n].m;

bRigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;

} else {

Rigidbody2D bRigidbody2D = boxColliderObj.GetComponent<Rigidbody2D>();

bRigidbody2D.bodyType = RigidbodyType2D.Static;

bRigidbody2D.bodyType = RigidbodyType2D.Dynamic;

}

}

// Velocities are cleared so bodies do not keep motion from before the restart.
Rigidbody2D fRigidbody2D = boxColliderObj.GetComponent<Rigidbody2D>();

fRigidbody2D.velocity = Vector2.zero;

fRigidbody2D.angularVelocity = 0f;

}

n++;

}

}

//SPECIAL

RageSpline[] LevelObjs2 = GameObject.Find("Special").GetComponentsInChildren<RageSpline>(true);

// Special children named "s" are hidden and their colliders disabled, while objects named "w" are
// deactivated.
foreach (RageSpline Obj in LevelObjs2) {

boxColliderObj = Obj.gameObject;

boxColliderObj.GetComponent<PolygonCollider2D>().isTrigger = false;

if (Obj.gameObject.name == "s") {

Obj.Visible = false;

if (Obj.gameObject.GetComponent<PolygonCollider2D>()) {

Obj.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

}

}

if (Obj.gameObject.name == "w") {

Obj.gameObject.SetActive(false);

}

}

}

/// <summary>
/// Each light is created under Special, and ids are registered only on a fresh load. GB.Rage is
/// read right after CreateLight, so the id goes to whatever object it references then.
/// </summary>
public void load_lights(List<lights_prop> obj_load){

for (int n = 0;n < obj_load.Count; n++) {

editorF.CreateLight ( obj_load [n].p.x, obj_load [n].p.y, obj_load [n].r,

new Color (obj_load [n].c.x, obj_load [n].c.y, obj_load [n].c.z,obj_load [n].c.w),

obj_load [n].w, obj_load [n].h, obj_load [n].t, obj_load [n].i, obj_load [n].z, Special.transform, false, obj_load[n].gr

);

if (!GBgame.load_level) {

// A saved id of 0 means none was stored, so the running counter supplies one.
if(obj_load[n].n == 0){

nn_load ++;

GB.Rage.id = nn_load;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

} else {

nn_load ++;

GB.Rage.id = obj_load[n].n;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

}

}

}

}

/// <summary>
/// Texts go under Objects, unlike lights and switches, and take ids the same way.
/// </summary>
public void load_text(List<text_prop> obj_load){

for (int n = 0;n < obj_load.Count; n++) {

editorF.CreateText ( obj_load [n].p.x, obj_load [n].p.y, obj_load [n].r,

new Color (obj_load [n].c.x, obj_load [n].c.y, obj_load [n].c.z,obj_load [n].c.w),

obj_load [n].t, obj_load [n].i, obj_load [n].l, obj_load [n].z, Objects.transform, obj_load[n].a, obj_load[n].s, obj_load[n].gr

);

if (!GBgame.load_level) {

if(obj_load[n].n == 0){

nn_load ++;

GB.Rage.id = nn_load;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

} else {

nn_load ++;

GB.Rage.id = obj_load[n].n;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

}

}

}

}

/// <summary>
/// Switches are rebuilt on both fresh loads and restarts, but ids are registered only on fresh
/// loads.
/// </summary>
public void load_switch(List<switch_prop> obj_load){

for (int n = 0;n < obj_load.Count; n++) {

editorF.CreateSwitch( obj_load [n].p.x, obj_load [n].p.y, obj_load [n].r,

new Color (obj_load [n].c.x, obj_load [n].c.y, obj_load [n].c.z,obj_load [n].c.w),

obj_load [n].z, obj_load[n].o1, obj_load[n].o2, obj_load[n].i, obj_load[n].a, obj_load[n].o, obj_load[n].m, Special.transform, false, obj_load[n].gr

);

if (!GBgame.load_level) {

if(obj_load[n].n == 0){

nn_load ++;

GB.Rage.id = nn_load;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

} else {

nn_load ++;

print(obj_load[n].n);

GB.Rage.id = obj_load[n].n;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

}

}

}

}

public void load_obj2(List<objects_prop> obj_load){

}

/// <summary>
/// Creates one spline GameObject per saved entry, taking its name, colour, points, physics, sorting
/// and optional rigidbody from that entry.
/// </summary>
public void load_obj(List<objects_prop> obj_load){

for (int n = 0;n < obj_load.Count; n++) {

boxColliderObj = new GameObject();

boxColliderObj.name = obj_load[n].t;

boxColliderObj.tag = "drag";

boxColliderObj.transform.position = obj_load[n].p;

boxColliderObj.transform.rotation = Quaternion.AngleAxis(obj_load[n].r, Vector3.forward);

boxColliderObj.transform.localScale = new Vector3(obj_load[n].s.x,obj_load[n].s.y,1);

GB.Rage = boxColliderObj.AddComponent<RageSpline>();

GB.Rage.SetFill (RageSpline.Fill.Solid);

GB.Rage.SetFillColor1(new Color (obj_load[n].c.x, obj_load[n].c.y, obj_load[n].c.z, obj_load[n].c.w));

// The first two points are set in place and the rest are added from index 2, so each entry's v
// needs at least two points.
GB.Rage.SetNatural(0,obj_load[n].v[0].natural);

GB.Rage.SetPoint(0, obj_load[n].v[0].point);

GB.Rage.SetInControlPositionPointSpace(0,obj_load[n].v[0].inCtrl);

GB.Rage.SetOutControlPositionPointSpace(0,obj_load[n].v[0].outCtrl);

GB.Rage.SetNatural(1,obj_load[n].v[1].natural);

GB.Rage.SetPoint(1, obj_load[n].v[1].point);

GB.Rage.SetInControlPositionPointSpace(1,obj_load[n].v[1].inCtrl);

GB.Rage.SetOutControlPositionPointSpace(1,obj_load[n].v[1].outCtrl);

for (int c = 2; c < obj_load[n].v.Length; c++) {

GB.Rage.AddPoint(c, obj_load[n].v[c].point);

GB.Rage.SetNatural(c,obj_load[n].v[c].natural);

GB.Rage.SetInControlPositionPointSpace(c,obj_load[n].v[c].inCtrl);

GB.Rage.SetOutControlPositionPointSpace(c,obj_load[n].v[c].outCtrl);

}

GB.Rage.VertexDensity = obj_load [n].g;

GB.Rage.antiAliasingWidth = 0f;

GB.Rage.LockPhysicsToAppearence = true;

// Shapes named "l" become unfilled outlines with line physics and the saved outline width. All
// other shapes use polygon physics.
if (GB.Rage.name == "l") {

GB.Rage.SetOutline (RageSpline.Outline.Free);

GB.Rage.fill = (RageSpline.Fill.None);

GB.Rage.SetPhysics(RageSpline.Physics.Line);

GB.Rage.corners = RageSpline.Corner.Beak;

GB.Rage.SetOutlineColor1 (new Color (obj_load [n].c.x, obj_load [n].c.y, obj_load [n].c.z, obj_load [n].c.w));

GB.Rage.OutlineWidth = obj_load[n].w;

} else {

GB.Rage.SetPhysics(RageSpline.Physics.Polygon);

}

GB.Rage.layer = (obj_load[n].i);

GB.Rage.shadow = (obj_load [n].h);

// The mesh is refreshed before the collider is read, because SetPhysics has to have produced the
// PolygonCollider2D first.
GB.Rage.RefreshMeshInEditor(true,true,true);

GB.Rage.gameObject.GetComponent<PolygonCollider2D>().isTrigger = false;

if (obj_load[n].o == 1) {

GB.Rage.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

}

Renderer sR = GB.Rage.GetComponent<Renderer>();

// Example: i = 3 gives sorting layer "z 3", with l as the order inside that layer.
sR.sortingLayerName = ("z "+(obj_load[n].i));

sR.sortingOrder = (obj_load[n].l);

if(obj_load[n].n == 0){

nn_load ++;

GB.Rage.id = nn_load;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

} else {

nn_load ++;

GB.Rage.id = obj_load[n].n;

Draw_my.all_object.Add(GB.Rage.id,GB.Rage);

}

// The renderer gets its own material copy before editorF.LightZ adjusts it.
sR.material = new Material (sR.material);

sR.material.name = "newMat";

editorF.LightZ(obj_load[n].i,sR);

if(obj_load[n].i!= 0){

sR.material = new Material (sR.material);

sR.material.SetInt("_Reff", 0);

}

// Colliders that stay enabled get their own physics material.
if (obj_load[n].o != 1) {

PhysicsMaterial2D fizmat = new PhysicsMaterial2D ();

fizmat.name = "m";

// Friction grows with the square of f: f = 10 gives 1.0 and f = 5 gives 0.25.
fizmat.friction = obj_load [n].f * obj_load [n].f *0.01f;

// Bounciness is linear: b = 50 gives 1.0.
fizmat.bounciness =  (obj_load[n].b * 0.02f);

PolygonCollider2D bColl = boxColliderObj.GetComponent<PolygonCollider2D>();

bColl.sharedMaterial = fizmat;

}

if (obj_load[n].o == 2) {

boxColliderObj.layer = LayerMask.NameToLayer("player only");

}

if (obj_load[n].o == 3) {

boxColliderObj.layer = LayerMask.NameToLayer("objects only");

}

// Parenting under Objects lets the shape survive scene loads with the root and be found again by
// load_obj_physic.
boxColliderObj.transform.parent = Objects.transform;

if (obj_load[n].m == 0) {

}

// A positive mass makes the shape a dynamic interpolated body tagged "dynamic". A mass of 0 leaves
// it with no Rigidbody2D.
if (obj_load[n].m > 0) {

sR.material.SetInt("_Reff", 0);

Rigidbody2D bRigidbody2D = boxColliderObj.AddComponent<Rigidbody2D>();

bRigidbody2D.mass = obj_load[n].m;

bRigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;

GB.Rage.tag = "dynamic";

}

}

}

}
