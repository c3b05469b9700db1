// Stand-in simple de UnityEngine, pas le moteur Unity : seuls les types et membres qu'appellent les
// scripts de src/Assets, écrits d'après leurs appels. Les membres de l'hôte sont dans Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    //OBJETS ET COMPOSANTS**************************************************************

    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        // caché s'il est désactivé ou si l'un de ses parents l'est
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { active = value; }

        // un RectTransform remplace le Transform de l'objet, comme dans Unity
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform replacement)
            {
                components.Remove(transform);
                transform = replacement;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components<T>().FirstOrDefault();

        internal IEnumerable<T> Components<T>() => components.OfType<T>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Setting parent here only stores the field: the object keeps its position and no child
        /// list is updated, unlike Unity, where setting parent re-parents the object in the
        /// hierarchy.
        /// </summary>
        public Transform parent;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Rect rect;
    }

    public class MonoBehaviour : Component
    {
        internal bool started, enabledBefore;

        public static void print(object message) => Debug.Log(message);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(routine);
    }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // image vide : l'art du jeu n'est pas ici
    public class Sprite : Object { }

    public class Collider2D : Component { }

    //VALEURS***************************************************************************

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// Any length above zero is divided out here, while Unity sets a vector to zero once its
        /// length is below a small epsilon.
        /// </summary>
        public void Normalize()
        {
            float length = magnitude;
            if (length > 0)
            {
                x /= length; y /= length; z /= length;
            }
        }
    }

    public struct Rect
    {
        public Vector2 position, size;

        public Rect(Vector2 position, Vector2 size) { this.position = position; this.size = size; }

        public float height => size.y;
    }

    public readonly record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => $"({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
    }

    //MOTEUR****************************************************************************

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public enum KeyCode { Escape, Q, D, Space, Return }

    // touches et boutons (Cancel, Run, Return, Jump) appuyés ou relâchés avant la frame en cours
    public static class Input
    {
        internal static readonly HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; }

        /// <summary>
        /// The new size reads back at once here, starting from a fixed 1920 by 1080; in Unity the
        /// switch takes effect only at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only raises the host's flag and returns, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    //ATTRIBUTS*************************************************************************

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
