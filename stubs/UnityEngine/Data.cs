// Stand-in for the Unity engine's data and platform services: Debug, Application, PlayerPrefs,
// JsonUtility (on Newtonsoft.Json), Resources (the Resources/ folder beside the built game),
// textures (on StbImageSharp and StbImageWriteSharp), LayerMask, Input set by the host, Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Debug.LogError only writes to the console with an "Error: " prefix in this stub, whereas
    /// Unity records the message as an error in its log and console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>The variable that moves the player's data folder.</summary>
        public const string DataPathVariable = "GAME_DATA_PATH";
        public static int targetFrameRate;
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "bike-ragdoll");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Kept in a JSON file in the data folder, so values outlast a run.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Dictionary<string, int> Read() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath))
            : new Dictionary<string, int>();
        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;
        /// <summary>
        /// Each SetInt rewrites the whole file at once in this stub, whereas Unity keeps changes in
        /// memory until PlayerPrefs.Save or quitting writes them to disk.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs));
        }
    }

    /// <summary>Unity's rules: public and [SerializeField] fields only; lists are replaced, not appended.</summary>
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type) =>
                type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized)
                    .Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Culture = CultureInfo.InvariantCulture,
        };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, Settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        internal byte[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }
        public byte[] EncodeToJPG()
        {
            using MemoryStream stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is dropped in this stub, whereas Unity stores it as the sprite's
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    /// <summary>
    /// Loads from the Resources folder beside the built game. A .png is a Texture2D, a .prefab a
    /// GameObject, any other file a TextAsset; a missing path gives null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*")
                .Concat(Directory.GetFiles(dir, Path.GetFileName(path))).ToArray();
            string Pick(params string[] ext) => files.FirstOrDefault(f => ext.Contains(Path.GetExtension(f)));
            string file = type == typeof(GameObject) ? Pick(".prefab")
                : typeof(Texture).IsAssignableFrom(type) ? Pick(".png")
                : type == typeof(TextAsset) ? files.FirstOrDefault(f => Path.GetExtension(f) != ".png" && Path.GetExtension(f) != ".prefab")
                : type == typeof(Object) ? Pick(".png") ?? Pick(".prefab") ?? files.FirstOrDefault()
                : null;
            if (file == null) return null;
            if (!loaded.TryGetValue(file, out Object asset))
                loaded[file] = asset = Path.GetExtension(file) == ".png" ? ReadPng(file)
                    : Path.GetExtension(file) == ".prefab" ? Prefab.Read(file)
                    : new TextAsset { bytes = File.ReadAllBytes(file) };
            asset.name = Path.GetFileName(path);
            return asset;
        }

        static Texture2D ReadPng(string file)
        {
            StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(file), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            return new Texture2D(image.Width, image.Height) { pixels = image.Data };
        }
    }

    /// <summary>
    /// Reads a prefab's plain text form. One statement a line; blank lines and lines starting with
    /// # are skipped:
    ///   object PATH              a GameObject; PATH is its name under its parents, "Root/Child"
    ///   + TYPE                   adds the component TYPE (a class name) to the last object
    ///   FIELD = VALUE            sets a field of the last component: numbers, true/false, text,
    ///                            vectors and colours as numbers separated by spaces, a reference
    ///                            as the PATH of an object (the object, or its component of the
    ///                            field's type), lists and arrays as values separated by " | ".
    /// </summary>
    static class Prefab
    {
        internal static GameObject Read(string file)
        {
            Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
            List<(Component component, FieldInfo field, string value)> fields = new List<(Component, FieldInfo, string)>();
            GameObject current = null, root = null;
            Component component = null;
            PlayerLoop.loadingAsset = true;
            try
            {
                foreach (string raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (line.StartsWith("object "))
                    {
                        string path = line.Substring(7).Trim();
                        current = new GameObject(path.Split('/').Last());
                        int slash = path.LastIndexOf('/');
                        if (slash > 0) current.transform.SetParent(byPath[path.Substring(0, slash)].transform, false);
                        byPath[path] = current;
                        root ??= current;
                        component = null;
                    }
                    else if (line.StartsWith("+ "))
                        component = current.AddComponent(typeof(GameObject).Assembly.GetTypes().First(t => t.Name == line.Substring(2).Trim()));
                    else
                    {
                        string name = line.Substring(0, line.IndexOf('=')).Trim(), value = line.Substring(line.IndexOf('=') + 1).Trim();
                        fields.Add((component, component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), value));
                    }
                }
                foreach (var (c, field, value) in fields) field.SetValue(c, Parse(field.FieldType, value, byPath));
            }
            finally { PlayerLoop.loadingAsset = false; }
            return root;
        }

        static object Parse(Type type, string value, Dictionary<string, GameObject> byPath)
        {
            if (type.IsArray || type.IsGenericType)
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                object[] items = value.Split(" | ").Select(v => Parse(item, v, byPath)).ToArray();
                Array array = Array.CreateInstance(item, items.Length);
                items.CopyTo(array, 0);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            if (typeof(Object).IsAssignableFrom(type))
                return type == typeof(GameObject) ? byPath[value] : byPath[value].GetComponent(type);
            if (type == typeof(string)) return value;
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value);
            float[] n = value.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n[3]);
            return Convert.ChangeType(n[0], type, CultureInfo.InvariantCulture);
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        /// <summary>A fixed number per name, given out on first use from 8 up.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }
    }

    public enum KeyCode { S }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The host sets which keys are held (SetKey) and which touches exist (touches).</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static void SetKey(string name, bool down)
        {
            if (down && held.Add(name)) pressed.Add(name);
            if (!down) held.Remove(name);
        }
        public static bool GetKey(string name) => name != null && held.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString().ToLowerInvariant());
        internal static void EndFrame() => pressed.Clear();
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen
    {
        public static int sleepTimeout;
        /// <summary>
        /// This stub always reports 1920 by 1080, whereas Unity reports the resolution the display
        /// actually uses.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
    }
    public static class RenderSettings
    {
        public static Color ambientLight;
    }
}

namespace UnityEngine.Networking { }
namespace UnityEngine.EventSystems { }
