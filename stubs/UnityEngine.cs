// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts,
// the console host and the tests call, each doing its work in the plainest real way. Effects a
// player would see or hear print one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene or an asset.
    /// </summary>
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, Quaternion.identity);
        }

        /// <summary>
        /// Spawns a new object named after the original at that position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Console.WriteLine("spawned " + original.name);
            GameObject copy = new GameObject(original.name);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Removes the object from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: Start, Update and invoked methods are found by name, private ones too.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Calls the named method once the delay has passed in game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }
    }

    /// <summary>
    /// An object of the current scene; it joins the scene when it is made.
    /// </summary>
    public sealed class GameObject : Object
    {
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// The first active object of the scene with that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeSelf);
        }

        /// <summary>
        /// Calls the named method on each script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }
    }

    /// <summary>
    /// Where an object stands.
    /// </summary>
    public class Transform
    {
        public Vector3 position;
    }

    /// <summary>
    /// A point or direction in space.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        /// <summary>
        /// This direction with length 1, or zero for a vector too short to have a direction.
        /// </summary>
        public Vector3 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this * (1 / length) : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        /// <summary>
        /// Eases towards the target as a critically damped spring that reaches it in about
        /// smoothTime; the velocity is carried from call to call, and the target is never passed.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float omega = 2 / smoothTime;
            float step = omega * Time.deltaTime;
            float decay = 1 / (1 + step + 0.48f * step * step + 0.235f * step * step * step);
            Vector3 change = current - target;
            Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * decay;
            Vector3 output = target + (change + temp) * decay;
            Vector3 before = target - current;
            Vector3 after = output - target;
            if (before.x * after.x + before.y * after.y + before.z * after.z > 0)
            {
                output = target;
                currentVelocity = zero;
            }
            return output;
        }
    }

    /// <summary>
    /// A rotation; only the identity is used.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    /// <summary>
    /// A colour with channels in 0..1.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color grey
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1); }
        }
    }

    /// <summary>
    /// A colour with channels in 0..255; turns into a Color by itself.
    /// </summary>
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    /// <summary>
    /// An image asset; only its name is kept.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Draws a sprite while enabled.
    /// </summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Plays animations; each trigger and bool prints a line, and the last trigger is kept.
    /// </summary>
    public class Animator : Behaviour
    {
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            Console.WriteLine(gameObject.name + ": " + name);
        }

        public void SetBool(string name, bool value)
        {
            Console.WriteLine(gameObject.name + ": " + name + " " + value);
        }
    }

    /// <summary>
    /// Plays sound; its volume is held in 0..1.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float level = 1;

        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0, 1); }
        }
    }

    /// <summary>
    /// The keys used by the game.
    /// </summary>
    public enum KeyCode
    {
        A, S, D, Return, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha6, Alpha7, Alpha8
    }

    /// <summary>
    /// The keys pressed this frame.
    /// </summary>
    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    /// <summary>
    /// Game time; deltaTime is the frame's length scaled by timeScale.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// Saved ints, kept as key=value lines in the file that PLAYERPREFS_FILE names (else
    /// playerprefs.txt), read and written on every call so the next start reads what this one
    /// saved.
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
        }

        static Dictionary<string, int> Load()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, int>();
            return File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static bool HasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        /// <summary>
        /// The saved value, or 0 for a missing key.
        /// </summary>
        public static int GetInt(string key)
        {
            Load().TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// A screen size.
    /// </summary>
    public struct Resolution
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// The display; a desktop of 1920x1080.
    /// </summary>
    public static class Screen
    {
        public static Resolution currentResolution
        {
            get { return new Resolution { width = 1920, height = 1080 }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Console.WriteLine("resolution " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }

    /// <summary>
    /// The running game.
    /// </summary>
    public static class Application
    {
        public static bool hasQuit;

        public static void Quit()
        {
            hasQuit = true;
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    /// <summary>
    /// What a 2D collision tells the scripts it touches; nothing here reads it.
    /// </summary>
    public class Collision2D
    {
    }

    /// <summary>
    /// A heading over inspector fields.
    /// </summary>
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// The frame loop the host drives.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// Runs one frame of 1/60 s with these keys down: a pending scene load, Start once before
        /// each script's first Update, Update on the scripts of active objects, the due Invokes,
        /// and last the removal of the frame's destroyed objects. A game that has quit runs no more.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            if (Application.hasQuit)
                return;
            if (SceneManager.pending != null)
            {
                string scene = SceneManager.pending;
                SceneManager.pending = null;
                objects.Clear();
                invokes.Clear();
                started.Clear();
                Console.WriteLine("scene " + scene);
                SceneManager.scenes[scene]();
            }
            Input.down = new HashSet<KeyCode>(keys);
            Time.deltaTime = Time.timeScale / 60;
            time += Time.deltaTime;

            // Objects made during this frame wait for the next one.
            List<MonoBehaviour> running = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in running)
            {
                if (started.Add(script))
                    Call(script, "Start");
            }
            foreach (MonoBehaviour script in running)
                Call(script, "Update");
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                if (objects.Contains(due.target.gameObject))
                    Call(due.target, due.method);
            }

            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.down.Clear();
        }

        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(script, m.GetParameters().Length == 0 ? null : args);
        }
    }
}
