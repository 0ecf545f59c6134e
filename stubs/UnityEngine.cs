// A plain stand-in for the Unity engine, which can't run here: only the members that the game's
// scripts and its start call. The engine's part (Awake, Start, Update, OnTriggerExit) is sent by
// the start and the tests through GameObject.SendMessage; the editor's drawing is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }

        /// <summary>
        /// Only null gives false here; in Unity a destroyed object also converts to false.
        /// </summary>
        public static implicit operator bool(Object obj) {
            return obj is not null;
        }
    }

    public class GameObject : Object {
        private readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            // As the engine's serializer does, each null public field of a serializable class gets an instance.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                if (field.FieldType.IsClass && field.FieldType.IsDefined(typeof(SerializableAttribute), false) && field.GetValue(component) == null) {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on each component of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            // A method that no component has is skipped silently, unlike Unity, whose SendMessage
            // by default logs an error when nothing receives it.
            foreach (Component component in components) {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Collider : Component {
    }

    public class Transform : Component, IEnumerable {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 position { get; set; }

        public void SetParent(Transform parent) {
            parent.children.Add(this);
        }

        public IEnumerator GetEnumerator() {
            return children.GetEnumerator();
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b) {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Color {
        public float r, g, b;

        public static Color red => new Color { r = 1 };
        public static Color yellow => new Color { r = 1, g = 0.92f, b = 0.016f };
        public static Color green => new Color { g = 1 };
    }

    public class Sprite : Object {
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Gizmos {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius) {
            Console.WriteLine("Wire sphere, radius " + radius);
        }
    }

    public static class Random {
        public static float Range(float minInclusive, float maxInclusive) {
            // NextSingle never returns 1, so maxInclusive is never reached here, unlike Unity's
            // float Range, which can return the maximum.
            return minInclusive + System.Random.Shared.NextSingle() * (maxInclusive - minInclusive);
        }
    }

    public class WaitForSeconds {
        /// <summary>
        /// The seconds are ignored and nothing waits, unlike Unity, where a coroutine that yields
        /// this resumes only after that much scaled time.
        /// </summary>
        public WaitForSeconds(float seconds) {
        }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent {
        private UnityAction calls;

        public void AddListener(UnityAction call) {
            calls += call;
        }

        public void RemoveAllListeners() {
            calls = null;
        }

        public void Invoke() {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI {
    public class Image : MonoBehaviour {
        public Sprite sprite;
    }
}
