// Stand-in for the Unity engine: only what the scripts and the start call, in the screen's plane.
// It draws, plays and reads nothing; Engine.Frame runs a frame, Input.Tap stands for a finger or the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static List<Component> components = new();
    internal static List<Coroutine> coroutines = new();

    // An empty scene, as when the program starts.
    public static void Clear()
    {
        components.Clear();
        coroutines.Clear();
        PlayerPrefs.values = null;
    }

    // Start once, Update on every MonoBehaviour, then a step of each coroutine begun before.
    public static void Frame()
    {
        Coroutine[] running = coroutines.ToArray();
        MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
        foreach (MonoBehaviour m in behaviours.Where(m => !m.started)) { m.started = true; m.Call("Start"); }
        foreach (MonoBehaviour m in behaviours) m.Call("Update");
        foreach (Coroutine c in running) c.Step();
        Input.tapped = false;
    }
}

public class Object
{
    public static T FindObjectOfType<T>() where T : Object => Engine.components.OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    private List<Component> components = new();
    public Transform transform;

    public GameObject() { transform = AddComponent<Transform>(); }

    public T AddComponent<T>() where T : Component, new()
    {
        // Awake is never called in this stub; Unity calls it on the new component before
        // AddComponent returns.
        T component = new T { gameObject = this };
        components.Add(component);
        Engine.components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(routine);

    internal void Call(string name) =>
        GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Coroutine
{
    private IEnumerator routine;
    private bool done;

    internal Coroutine(IEnumerator routine)
    {
        this.routine = routine;
        Engine.coroutines.Add(this);
        Step();
    }

    // Held by a yielded Coroutine till it ends, a WaitForSeconds till its time is up, else a frame.
    internal void Step()
    {
        object wait = routine.Current;
        if (wait is Coroutine c && !c.done || wait is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) return;
        done = !routine.MoveNext();
        if (done) Engine.coroutines.Remove(this);
    }
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public static class Time
{
    /// <summary>
    /// Fixed at one sixtieth of a second, so each Engine.Frame counts the same and about 60 frames
    /// use up a WaitForSeconds(1f), unlike Unity, where deltaTime is the measured length of the
    /// last frame.
    /// </summary>
    public static readonly float deltaTime = 1f / 60;
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion rotation = new(0, 0, 0, 1);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.eulerAngles.z);
        set => localPosition = value;    // set on roots alone: the camera
    }

    // Only z, 0 to 360 degrees, is kept.
    public Vector3 eulerAngles
    {
        get => new Vector3(0, 0, (float)((Math.Atan2(rotation.z, rotation.w) * 360 / Math.PI + 360) % 360));
        set => rotation = new Quaternion(0, 0, (float)Math.Sin(value.z * Math.PI / 360), (float)Math.Cos(value.z * Math.PI / 360));
    }

    private static Vector3 Turn(Vector3 v, float degrees)
    {
        double a = degrees * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
        return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
    }
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt(Math.Pow(a.x - b.x, 2) + Math.Pow(a.y - b.y, 2) + Math.Pow(a.z - b.z, 2));
}

public record struct Quaternion(float x, float y, float z, float w);

public record struct Color(float r, float g, float b, float a = 1);

public static class Random
{
    private static System.Random random = new();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

    public static Vector3 insideUnitSphere
    {
        get
        {
            Vector3 v;
            do v = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1));
            while (Vector3.Distance(v, default) > 1);
            return v;
        }
    }
}

public static class Mathf
{
    public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
}

// key=value lines in the file at path, read when first asked after Engine.Clear.
public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";
    internal static Dictionary<string, int> values;

    private static Dictionary<string, int> Values => values ??= File.Exists(path)
        ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

    public static int GetInt(string key, int defaultValue) => Values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => Values[key] = value;
    public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
}

public class Camera : Component
{
    public Color backgroundColor;
    /// <summary>
    /// Takes the first Camera added, unlike Unity, which returns the first enabled camera tagged
    /// MainCamera.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();
}

public class CircleCollider2D : Component
{
    public float radius = 0.5f;
}

public struct Touch
{
    public int fingerId;
}

public static class Input
{
    internal static bool tapped, overButton, finger;

    // Down for the next frame, on a button or on the play field, by a finger or the mouse.
    public static void Tap(bool onButton, bool byFinger = true) => (tapped, overButton, finger) = (true, onButton, byFinger);

    public static bool GetMouseButtonDown(int button) => tapped && button == 0;
    public static int touchCount => tapped && finger ? 1 : 0;
    public static Touch GetTouch(int index) => index < touchCount ? new Touch() : throw new ArgumentException();
}

public class AudioClip
{
    public string name;
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
