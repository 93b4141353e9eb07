// Stand-in for the Unity engine, with no renderer: objects and components, the frames, time, input, the log and Resources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // A copy of the prefab's components; fields that pointed at the prefab's own components point at the copy's.
        public static GameObject Instantiate(GameObject original, Transform parent = null) {
            // Unlike Unity, children are not copied, list fields stay shared with the original
            // through MemberwiseClone, and Awake waits for the next RunFrame instead of running at
            // once.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.parent = parent;
            foreach (Component c in original.components) {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Component c in copy.components) {
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    if (f.GetValue(c) is Component r && r.gameObject == original) {
                        f.SetValue(c, copy.components[original.components.IndexOf(r)]);
                    }
                }
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) {
            // Removes a GameObject at once and without OnDestroy; Unity destroys after the current
            // frame, calls OnDestroy, and also accepts a component, which here is ignored.
            GameObject.scene.Remove(obj as GameObject);
        }

        public static T[] FindObjectsOfType<T>() {
            return GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        // The objects of the scene; prefabs are assets and stay out of it.
        public static List<GameObject> scene = new List<GameObject>();

        public string name;
        public Transform transform;
        public List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
            foreach (Type type in components) {
                AddComponent(type);
            }
        }

        // As the editor's serializer does, public List fields and fields of [Serializable] classes start empty, never null.
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            foreach (FieldInfo f in type.GetFields()) {
                Type t = f.FieldType;
                if (f.GetValue(c) == null && t != typeof(string) && (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false))) {
                    f.SetValue(c, Activator.CreateInstance(t));
                }
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            // The Transform is not in components, so GetComponent<Transform>() gives null here,
            // unlike Unity.
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value) {
            active = value;
        }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name) {
            return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation;
    }

    public class RectTransform : Transform { }

    public struct Vector3 { }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b) {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public static class Application
    {
        // A frame: Awake, then Start, once each, then Update and LateUpdate, over active objects.
        public static void RunFrame() {
            Time.frameCount++;
            // Time moves a fixed 0.02 per frame, unlike Unity's measured time: frame 50 gives 1.0.
            Time.time = Time.fixedTime = Time.frameCount * 0.02f;
            foreach (Component c in Active().Where(c => !c.awoken)) {
                c.awoken = true;
                Call(c, "Awake");
            }
            foreach (Component c in Active().Where(c => !c.started)) {
                c.started = true;
                Call(c, "Start");
            }
            foreach (Component c in Active()) {
                Call(c, "Update");
            }
            foreach (Component c in Active()) {
                Call(c, "LateUpdate");
            }
        }

        public static void Quit() {
            foreach (Component c in Active()) {
                Call(c, "OnApplicationQuit");
            }
        }

        static Component[] Active() {
            return Object.FindObjectsOfType<Component>();
        }

        // As in Unity, an exception in a callback is logged and the frame goes on.
        static void Call(Component c, string method) {
            try {
                c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            } catch (TargetInvocationException e) {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time, fixedTime;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) {
            return random.Next(min, max);
        }

        public static float Range(float min, float max) {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public enum KeyCode { None, Return }

    public static class Input
    {
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) {
            // True for as long as keyDown is set, not only during the frame of the press as in
            // Unity.
            return key == keyDown;
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) {
            return assets.GetValueOrDefault(path);
        }

        // Makes the object a prefab: an asset under its name, out of the scene.
        public static GameObject Add(GameObject prefab) {
            GameObject.scene.Remove(prefab);
            assets[prefab.name] = prefab;
            return prefab;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
