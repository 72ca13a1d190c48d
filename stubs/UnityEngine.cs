// Stand-in for the Unity engine API that src/ calls (UnityEngine, UnityEngine.SceneManagement and
// UnityEngine.UI). Not Unity: no rendering and no physics. The scene is a plain list of objects that
// the host (example/) builds, and whose Start and Update it calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Only a GameObject can be copied here, without its children, with components
        /// shallow-copied and the rotation ignored; Unity also copies components and whole
        /// hierarchies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.active = source.active;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy as T;
        }

        /// <summary>
        /// Takes effect at once and leaves children in the scene list; Unity destroys the object
        /// and its children after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            SceneManager.Objects.Remove(o as GameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            // Gives at most one component per object, the first; Unity returns every active one.
            return SceneManager.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
        }
    }

    public class GameObject : Object
    {
        public bool active = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return SceneManager.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component { }

    /// <summary>Position with a parent: a child keeps its offset and so moves with the parent.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// A plain field: setting it keeps localPosition, so the world position moves; Unity's
        /// parent setter keeps the world position.
        /// </summary>
        public Transform parent;

        /// <summary>
        /// Adds parent offsets only; Unity also applies the parents' rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length <= maxDistanceDelta || length == 0)
            {
                return target;
            }
            float f = maxDistanceDelta / length;
            return current + new Vector3(d.x * f, d.y * f, d.z * f);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Set by the host each frame: the frame's length times timeScale.</summary>
        public static float deltaTime;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>Looks straight down the z axis: a screen point is the same world x and y.</summary>
    public class Camera : Component
    {
        /// <summary>
        /// The first camera on an active object; Unity picks the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    /// <summary>The only thing a ray can hit is the plane z = 0, the background the pointer lands on.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, 0) };
            return ray.origin.z <= 0 && -ray.origin.z <= maxDistance;
        }
    }

    /// <summary>Saved values, kept in PlayerPrefs.txt in the working folder or in the file that
    /// PLAYERPREFS_FILE names, so that they survive a restart of the program.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Writes the file on every set; Unity writes saved values to disk on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : 0; }
        public static float GetFloat(string key) { return HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(Path);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
    }

    /// <summary>The phone itself: there is no device here, so a vibration is only said.</summary>
    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("(the phone vibrates)"); }
    }
}

namespace UnityEngine.SceneManagement
{
    using System.Collections.Generic;

    public static class SceneManager
    {
        /// <summary>The objects of the scene, in the order they were made.</summary>
        public static List<GameObject> Objects = new List<GameObject>();
        /// <summary>Set by LoadScene; the host builds the scene again after the frame.</summary>
        public static bool LoadRequested;

        public static void LoadScene(int sceneBuildIndex) { LoadRequested = true; }
    }
}

namespace UnityEngine.UI { }
