// Stand-in for the Unity engine, not Unity's code: vectors, the components the scripts use, 2D
// physics queries, the UI, the audio mixer and PlayerPrefs, with Unity's names and only the members
// that the scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float d = Distance(current, target);
            return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
        }

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public Vector3 normalized
        {
            get
            {
                float m = MathF.Sqrt(x * x + y * y + z * z);
                return m > 0 ? new Vector3(x / m, y / m, z / m) : this;
            }
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color yellow => new Color { r = 1f, g = 0.92f, b = 0.016f, a = 1f };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Log10(float f) => MathF.Log10(f);
    }

    // A child's position is its parent's plus its own offset scaled by the parent's localScale.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + new Vector3(localPosition.x * parent.localScale.x,
                localPosition.y * parent.localScale.y, localPosition.z * parent.localScale.z);
            // Setting position writes localPosition unchanged, even under a parent, whereas Unity
            // converts the world position into the parent's space.
            set => localPosition = value;
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    // Forces wait for the frame's physics step, which adds them to the velocity as 0.02 s on a mass of 1.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool freezeRotation;
        internal Vector2 force;
        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
        public ContactPoint2D GetContact(int index) => contacts[index];
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // Layer names get their numbers in the order they are first asked for.
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new number here, whereas Unity gives -1 for a layer that is
            // not defined.
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    // The first enabled box collider of an active object on the mask's layers that meets the shape.
    public static class Physics2D
    {
        static Collider2D Overlap(int layerMask, Func<Vector2, Vector2, bool> meets) =>
            SceneManager.GetActiveScene().objects.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0)
                .Select(g => g.GetComponent<BoxCollider2D>())
                .FirstOrDefault(c => c != null && c.enabled && meets(c.transform.position, c.size * 0.5f));

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Overlap(layerMask, (c, h) => Vector2.Distance(point, new Vector2(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x),
                Mathf.Clamp(point.y, c.y - h.y, c.y + h.y))) <= radius);

        /// <summary>
        /// The angle is ignored, whereas Unity rotates the box by it.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Overlap(layerMask, (c, h) => Math.Abs(point.x - c.x) <= h.x + size.x / 2 && Math.Abs(point.y - c.y) <= h.y + size.y / 2);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// The trigger stays true until set otherwise, whereas Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing here, whereas Unity draws the cube in the Scene view.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }

    // Saved to a file in the working folder, read back by a later run.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs";
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Image image;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            // Always true here, whereas Unity gives false for a parameter that is not exposed.
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
