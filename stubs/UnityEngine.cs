// Stand-in for the parts of Unity's engine that src/ calls, not Unity; PlayerLoop is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public static implicit operator Vector3(N.Vector3 v) => new Vector3 { x = v.X, y = v.Y, z = v.Z };
    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static Vector3 forward => new Vector3 { z = 1 };
}

public struct Quaternion
{
    N.Quaternion q;
    public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { q = q };
    public static Quaternion Euler(float x, float y, float z) =>
        N.Quaternion.CreateFromYawPitchRoll(y / Mathf.Rad2Deg, x / Mathf.Rad2Deg, z / Mathf.Rad2Deg);
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1));
    public static float Angle(Quaternion a, Quaternion b) => MathF.Acos(Math.Min(MathF.Abs(N.Quaternion.Dot(a.q, b.q)), 1)) * 2 * Mathf.Rad2Deg;
    public static Quaternion operator *(Quaternion a, Quaternion b) => a.q * b.q;
    public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v, a.q);
    internal Quaternion inverse => N.Quaternion.Inverse(q);
    public Vector3 eulerAngles => new N.Vector3(
        Degrees(MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
        Degrees(MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
        Degrees(MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
    static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;
}

public class Transform
{
    /// <summary>
    /// Setting parent here keeps the local position and rotation, so the world pose changes.
    /// Unity's parent setter keeps the world pose and adjusts the local values instead.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
    public Vector3 localEulerAngles => localRotation.eulerAngles;
    public Vector3 eulerAngles => rotation.eulerAngles;
    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : parent.rotation.inverse * value;
    }
    public Vector3 position
    {
        get => parent == null ? localPosition : (N.Vector3)parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : parent.rotation.inverse * ((N.Vector3)value - parent.position);
    }
}

public class Object
{
    bool destroyed;
    // A destroyed object equals null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    /// <summary>
    /// Does nothing here, whereas Unity moves the object into a scene kept across scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) { }
    public static void DestroyImmediate(Object obj) { obj.destroyed = true; }
}

public class GameObject : Object
{
    public readonly Transform transform = new Transform();
    public T AddComponent<T>() where T : MonoBehaviour => (T)AddComponent(typeof(T));
    public MonoBehaviour AddComponent(Type type)
    {
        var component = (MonoBehaviour)Activator.CreateInstance(type);
        component.gameObject = this;
        PlayerLoop.components.Add(component);
        // Only Awake runs here. Unity also calls OnEnable at once and Start before the first
        // Update, neither of which this stub calls.
        PlayerLoop.Call(component, "Awake");
        return component;
    }
}

public class MonoBehaviour : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    // src's routines end at their first yield.
    public void StartCoroutine(IEnumerator routine) { routine.MoveNext(); }
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Abs(float f) => MathF.Abs(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float DeltaAngle(float current, float target)
    {
        float delta = ((target - current) % 360 + 360) % 360;
        return delta > 180 ? delta - 360 : delta;
    }
}

public static class Time
{
    static readonly DateTime start = DateTime.Now;
    public static float deltaTime { get; internal set; }
    public static float realtimeSinceStartup => (float)(DateTime.Now - start).TotalSeconds;
}

public static class Input
{
    internal static string[] held = { }, before = { };
    /// <summary>
    /// Any button name works here, whereas Unity throws for a button its Input Manager does not
    /// define.
    /// </summary>
    public static bool GetButtonDown(string name) => held.Contains(name) && !before.Contains(name);
    public static bool GetButtonUp(string name) => !held.Contains(name) && before.Contains(name);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerLoop
{
    internal static readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

    // One frame with these buttons held.
    public static void Frame(float deltaTime, params string[] held)
    {
        Time.deltaTime = deltaTime;
        Input.held = held;
        foreach (var component in components.ToArray())
            if (component.gameObject != null) Call(component, "Update");
        Input.before = held;
    }

    internal static void Call(MonoBehaviour component, string method) =>
        component.GetType().GetMethod(method, Instance | Public | NonPublic)?.Invoke(component, null);
}
