// Stand-in for the Unity engine, UnityEngine.UI and TextMeshPro: only the members the game calls, in one process with no rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _Header) { }
    }
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero;
    }
    public record struct Color32(byte r, byte g, byte b, byte a);
    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// The copy keeps the original's name, where Unity adds "(Clone)", no Awake is sent to the
        /// copied components, and the rotation is ignored.
        /// </summary>
        public static T Instantiate<T>(T _Original, Vector2 _Position, Quaternion _Rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(_Original as GameObject, copies);
            foreach (var pair in copies)
            {
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    var value = field.GetValue(pair.Key);
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        field.SetValue(pair.Value, value is Object original && copies.ContainsKey(original) ? copies[original] : value);
                    }
                }
            }
            copy.transform.position = _Position;
            return copy as T;
        }

        static GameObject Copy(GameObject _Original, Dictionary<Object, Object> _Copies)
        {
            var copy = new GameObject(_Original.name);
            _Copies[_Original] = copy;
            foreach (var component in _Original.components)
            {
                _Copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in _Original.transform.children)
            {
                Copy(child.gameObject, _Copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> All = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string _Name)
        {
            name = _Name;
            transform = new Transform { gameObject = this };
            All.Add(this);
        }

        public static GameObject Find(string _Name)
        {
            return All.FirstOrDefault(g => g.name == _Name && g.activeSelf);
        }

        public void SetActive(bool _Active)
        {
            // Only this flag changes: no OnEnable or OnDisable is sent, and Find checks just this
            // flag, where Unity also hides children of inactive parents.
            activeSelf = _Active;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// No Awake runs here, while Unity calls Awake as a component is added to an active object.
        /// </summary>
        public Component AddComponent(Type _Type)
        {
            var component = (Component)Activator.CreateInstance(_Type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A name that no component defines is skipped silently, where Unity's default logs an
        /// error for a message with no receiver.
        /// </summary>
        public void SendMessage(string _Method, object _Value = null)
        {
            foreach (var component in components.ToList())
            {
                component.GetType().GetMethod(_Method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(component, _Value == null ? null : new[] { _Value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector2 position;
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int _Index)
        {
            return children[_Index];
        }

        /// <summary>
        /// The world-position flag is ignored.
        /// </summary>
        public void SetParent(Transform _Parent, bool _WorldPositionStays)
        {
            parent?.children.Remove(this);
            parent = _Parent;
            parent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component { }
    public class ScriptableObject : Object { }
    public class Sprite : Object { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Input
    {
        public static Vector2 mousePosition;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int _Min, int _Max)
        {
            return random.Next(_Min, _Max);
        }
    }

    public static class Debug
    {
        public static void Log(object _Message)
        {
            Console.WriteLine(_Message);
        }
    }

    public static class Resources
    {
        static string Root = Path.Combine(AppContext.BaseDirectory, "Assets");

        public static Object[] LoadAll(string _Path)
        {
            var folder = Path.Combine(Root, "Resources", _Path);
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.asset").OrderBy(f => f).Select(Read).ToArray() : new Object[0];
        }

        /// <summary>
        /// Gives an empty object named after the file when the .png exists, instead of loading the
        /// image; a missing file gives null.
        /// </summary>
        public static T Load<T>(string _Path) where T : Object, new()
        {
            return File.Exists(Path.Combine(Root, "Resources", _Path + ".png")) ? new T { name = Path.GetFileName(_Path) } : null;
        }

        static Object Read(string _File)
        {
            var lines = File.ReadAllLines(_File);
            var guid = "guid: " + Regex.Match(string.Join("\n", lines), @"guid: (\w+)").Groups[1].Value;
            var script = Directory.GetFiles(Root, "*.cs.meta", SearchOption.AllDirectories).First(m => File.ReadAllText(m).Contains(guid));
            var type = Type.GetType(Path.GetFileName(script).Replace(".cs.meta", ""));
            var asset = (Object)Activator.CreateInstance(type);
            FieldInfo field = null;
            foreach (var line in lines)
            {
                var key = line.Split(':')[0].Trim();
                var value = line.Substring(line.IndexOf(':') + 1).Trim();
                if (key == "m_Name")
                {
                    asset.name = value;
                }
                else if (key == "rgba")
                {
                    var rgba = uint.Parse(value);
                    field.SetValue(asset, new Color32((byte)rgba, (byte)(rgba >> 8), (byte)(rgba >> 16), (byte)(rgba >> 24)));
                }
                else if (type.GetField(key) != null)
                {
                    field = type.GetField(key);
                    if (value != "")
                    {
                        field.SetValue(asset, field.FieldType == typeof(bool) ? value == "1" : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                    }
                }
            }
            return asset;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> _Listener)
        {
            listeners.Add(_Listener);
        }

        public void Invoke(T _Value)
        {
            listeners.ForEach(l => l(_Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color32 color;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
