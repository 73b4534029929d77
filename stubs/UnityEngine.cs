// Stand-in for the Unity engine: the members that src/ calls, the frame loop that the start runs,
// and asset bundles read as zip archives whose entries are the assets by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine;

public class GameObject
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public string name;
    public string tag = "Untagged";
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => all.Find(go => go.name == name);

    public static GameObject[] FindGameObjectsWithTag(string tag) => all.FindAll(go => go.tag == tag).ToArray();
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localEulerAngles;

    public Transform Find(string name) => GameObject.all.Find(go => go.transform.parent == this && go.name == name)?.transform;
}

public class MonoBehaviour : Component
{
    bool awake;
    List<IEnumerator> routines = new List<IEnumerator>();

    public void StartCoroutine(IEnumerator routine)
    {
        if (Resume(routine, 0))
        {
            routines.Add(routine);
        }
    }

    // Runs the routine on to its next yield once its wait is over; false when it has ended.
    static bool Resume(IEnumerator routine, float deltaTime)
    {
        if (routine.Current is WaitForSeconds wait && (wait.seconds -= deltaTime) > 0 || routine.Current is AsyncOperation operation && !operation.isDone)
        {
            return true;
        }
        try
        {
            return routine.MoveNext();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return false;
        }
    }

    void Call(string method)
    {
        try
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(this, null);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }

    // One frame as Unity runs it: Awake, then Start on new scripts, Update on all, then the coroutines.
    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<MonoBehaviour> scripts = GameObject.all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        List<MonoBehaviour> fresh = scripts.FindAll(script => !script.awake);
        fresh.ForEach(script => { script.awake = true; script.Call("Awake"); });
        fresh.ForEach(script => script.Call("Start"));
        scripts.ForEach(script => script.Call("Update"));
        foreach (MonoBehaviour script in scripts)
        {
            foreach (IEnumerator routine in script.routines.ToArray())
            {
                if (!Resume(routine, deltaTime))
                {
                    script.routines.Remove(routine);
                }
            }
        }
        Input.leftButtonLastFrame = Input.leftButton;
    }

    public static void LoadEmptyScene()
    {
        GameObject.all.Clear();
    }
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public bool GetBool(string name) => bools.GetValueOrDefault(name);

    public void SetBool(string name, bool value)
    {
        bools[name] = value;
    }
}

public class Camera : Component
{
    public float fieldOfView = 60;
}

public class Material
{
    public string name;
    Dictionary<string, Color> colors = new Dictionary<string, Color>();
    Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

    public void SetColor(string name, Color value)
    {
        colors[name] = value;
    }

    public Color GetColor(string name) => colors.GetValueOrDefault(name);

    public void SetTexture(string name, Texture value)
    {
        textures[name] = value;
    }

    public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
}

public class Texture
{
    public string name;
}

public class Cubemap : Texture
{
    public byte[] bytes;
}

public struct Color
{
    public float r, g, b, a;

    public static Color clear => new Color();

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color Lerp(Color from, Color to, float t)
    {
        t = Mathf.Clamp(t, 0, 1);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Color32
{
    public byte r, g, b, a;

    public Color32(byte r, byte g, byte b, byte a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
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

    public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class RenderSettings
{
    public static Material skybox;
}

// Set by the start for each frame.
public static class Input
{
    public static Vector3 mousePosition;
    public static float scrollWheel;
    public static bool leftButton;
    internal static bool leftButtonLastFrame;

    public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0;

    public static bool GetMouseButton(int button) => button == 0 && leftButton;

    public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !leftButtonLastFrame;
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public static class Application
{
    public static event Action quitting;

    public static void Quit()
    {
        quitting?.Invoke();
    }
}

public class AsyncOperation
{
    internal Task task;
    public bool isDone => task.IsCompleted;
}

public class AssetBundle
{
    internal ZipArchive archive;

    public object LoadAsset(string name, Type type)
    {
        ZipArchiveEntry entry = archive.GetEntry(name);
        if (entry == null)
        {
            return null;
        }
        MemoryStream bytes = new MemoryStream();
        entry.Open().CopyTo(bytes);
        return new Cubemap { name = name, bytes = bytes.ToArray() };
    }
}
