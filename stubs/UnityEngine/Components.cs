// Stand-in for the Unity engine's components the scripts use: 2D physics, rendering, audio and
// UI. Stored state only: nothing is simulated or drawn; UI controls raise their events on change.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics, rendering, audio and UI components as plain stored fields:
    /// nothing moves bodies, draws or plays sound, and only Slider and Toggle raise their change
    /// events, from their property setters.
    /// </summary>
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float angularDrag = 0.05f;
        public RigidbodyInterpolation2D interpolation;
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float angularVelocity;
        public Vector2 centerOfMass;
        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }
        /// <summary>A force acts for one physics step: the velocity changes by force / mass * fixedDeltaTime.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position) => velocity += force * (Time.fixedDeltaTime / mass);
        /// <summary>
        /// Divides by mass, whereas Unity divides by the body's rotational inertia, so the angular
        /// velocity differs from the engine's.
        /// </summary>
        public void AddTorque(float torque) => angularVelocity += torque * Time.fixedDeltaTime / mass;
        /// <summary>
        /// Sets the transform's rotation at once, while Unity's MoveRotation moves the body during
        /// the next physics step.
        /// </summary>
        public void MoveRotation(float angle) => transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }
    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    [RequireComponent(typeof(Rigidbody2D))]
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }
    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 connectedAnchor;
    }
    public class HingeJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
        public JointAngleLimits2D limits;
    }
    public class SpringJoint2D : AnchoredJoint2D { public float distance = 1; }
    public class FixedJoint2D : AnchoredJoint2D { }
    public class FrictionJoint2D : AnchoredJoint2D { }
    public class DistanceJoint2D : AnchoredJoint2D { public float distance = 1; }

    [RequireComponent(typeof(Rigidbody2D))]
    public class ConstantForce2D : Behaviour { public float torque; }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;
    }
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
    }
    public class PolygonCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }

    public struct ContactPoint2D { }
    /// <summary>What the host reports for a contact between two objects.</summary>
    public class Collision2D
    {
        public GameObject gameObject { get; set; }
        /// <summary>
        /// Always an empty array here, and ContactPoint2D holds no data, whereas Unity reports the
        /// actual contact points.
        /// </summary>
        public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
    }

    public class Material : Object
    {
        internal Renderer owner;
        internal readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public Texture mainTexture;
        public Material() { name = "Default-Material"; }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            values = new Dictionary<string, float>(source.values);
        }
        public void SetInt(string property, int value) => values[property] = value;
        public void SetFloat(string property, float value) => values[property] = value;
    }

    public class Renderer : Component
    {
        Material shared;
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        /// <summary>Like Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (shared == null || shared.owner != this) shared = new Material(shared ?? new Material()) { owner = this };
                return shared;
            }
            set => shared = value;
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public Color startColor = Color.white, endColor = Color.white;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public enum TextAlignment { Left, Center, Right }
    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public TextAlignment alignment;
        public int fontSize;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Both draw methods have empty bodies, while Unity draws these shapes in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        float level = 1;
        public float volume { get => level; set => level = Mathf.Clamp(value, 0, 1); }
        public float pitch = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, unlike Unity, where it turns false when the clip
        /// finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        /// <summary>
        /// Only logs the clip's name and ignores volumeScale, where Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("sound " + clip?.name);
    }

    public class CanvasGroup : Component
    {
        float value = 1;
        public float alpha { get => value; set => this.value = Mathf.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToList()) call(); }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToList()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
    }
    public class Selectable : Behaviour { public ColorBlock colors; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float current;
        /// <summary>Clamped to minValue..maxValue; a change raises onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public string text = "";
    }

    public class ScrollRect : Behaviour
    {
        public bool inertia = true;
        public Vector2 velocity;
    }
}
