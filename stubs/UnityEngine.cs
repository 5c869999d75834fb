// Stand-in for the Unity engine and TMPro: the members this project calls. Engine.PlayFrame plays a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
public class Object
{
    public string name;
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    /// <summary>
    /// Destroys at once and takes only GameObjects; Unity waits until the end of the frame and can
    /// also destroy a single component.
    /// </summary>
    public static void Destroy(Object obj)
    {
        GameObject gameObject = (GameObject)obj;
        gameObject.transform.children.ForEach(c => Destroy(c.gameObject));
        GameObject.scene.Remove(gameObject);
        gameObject.SendMessage("OnDestroy");
    }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    internal bool kept;
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && scene.Contains(this) && (transform.parent?.gameObject.activeInHierarchy ?? true);
    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); scene.Add(this); }
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// A message that no behaviour handles is dropped silently; Unity's default logs an error.
    /// </summary>
    public void SendMessage(string methodName) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(methodName));

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Events.UnityEvent)))
            f.SetValue(component, f.GetValue(component) ?? new Events.UnityEvent());
        (component as MonoBehaviour)?.Send("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => includeInactive || gameObject.activeInHierarchy
        ? gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive))).ToArray()
        : new T[0];
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Transform parent { get; private set; }
    /// <summary>
    /// The previous parent keeps this transform in its child list; Unity removes it there.
    /// </summary>
    public void SetParent(Transform p) { parent = p; p?.children.Add(this); }
}

public class MonoBehaviour : Component
{
    internal bool started;
    List<IEnumerator> routines = new();
    internal void Send(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    public void StartCoroutine(IEnumerator routine) { routines.Add(routine); Step(routine); }
    public void StopAllCoroutines() => routines.Clear();
    internal void RunCoroutines() => routines.ToList().ForEach(r => { if (routines.Contains(r)) Step(r); });
    /// <summary>
    /// Only CustomYieldInstruction values make a coroutine wait; a yielded IEnumerator is not run,
    /// whereas Unity runs it as a nested coroutine.
    /// </summary>
    void Step(IEnumerator r) { if (!(r.Current is CustomYieldInstruction y && y.keepWaiting) && !r.MoveNext()) routines.Remove(r); }
}

public static class Engine
{
    public static void PlayFrame(float seconds)
    {
        Time.deltaTime = seconds;
        Time.time += seconds;
        Each(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
        Each(b => { if (b.started) b.Send("Update"); });
        Each(b => b.RunCoroutines());
    }

    static void Each(Action<MonoBehaviour> action) => Array.ForEach(Object.FindObjectsOfType<MonoBehaviour>(), action);
}

public static class Time { public static float time, deltaTime; }
public class CustomYieldInstruction { public virtual bool keepWaiting => false; }

public class WaitForSecondsRealtime : CustomYieldInstruction
{
    readonly float until;
    /// <summary>
    /// Measures played frame time through Time.time, not the real clock that Unity uses for this
    /// class.
    /// </summary>
    public WaitForSecondsRealtime(float time) => until = Time.time + time;
    public override bool keepWaiting => Time.time < until;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class HideInInspector : Attribute { }
public class ExecuteInEditMode : Attribute { }
public enum ShadowQuality { Disable, HardOnly, All }
public static class QualitySettings { public static ShadowQuality shadows = ShadowQuality.All; }

public class Camera : Component
{
    float[] distances = new float[32];
    public float[] layerCullDistances { get => (float[])distances.Clone(); set => distances = (float[])value.Clone(); }
}

public class Renderer : Component { public Material material; }
public class Texture : Object { }
public class Texture2D : Texture { }

public class Material : Object
{
    public Texture mainTexture;
    public Material(string name) => this.name = name;
    public Material(Material source) : this(source.name) => mainTexture = source.mainTexture;
}

public struct LayerMask
{
    public static int NameToLayer(string layerName) => Array.IndexOf(
        File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
            .SkipWhile(l => l != "  layers:").Skip(1).TakeWhile(l => l.StartsWith("  -")).Select(l => l.Substring(3).Trim()).ToArray(), layerName);
}
}

namespace UnityEngine.Events
{
public class UnityEvent
{
    Action calls;
    public void AddListener(Action call) => calls += call;
    public void Invoke() => calls?.Invoke();
}
}

namespace UnityEngine.EventSystems
{
public class PointerEventData { }
public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
public class Text : Component { public string text; }
public class Toggle : Component { public bool isOn; public void SetIsOnWithoutNotify(bool value) => isOn = value; }
}

namespace UnityEngine.SceneManagement
{
public struct Scene { public string name; }
public enum LoadSceneMode { Single }

public static class SceneManager
{
    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    /// <summary>
    /// Swaps scenes at once; Unity finishes LoadScene in the next frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        GameObject.scene.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Object.Destroy);
        sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
    }
}
}

namespace UnityEngine.Networking
{
public class UnityWebRequest : CustomYieldInstruction
{
    public enum Result { Success, ConnectionError }
    internal Uri uri;
    internal Task<byte[]> download;
    public Result result => download.IsCompletedSuccessfully ? Result.Success : Result.ConnectionError;
    public override bool keepWaiting => !download.IsCompleted;

    public UnityWebRequest SendWebRequest()
    {
        download = uri.IsFile ? new Task<byte[]>(() => File.ReadAllBytes(uri.LocalPath)) : new HttpClient().GetByteArrayAsync(uri);
        if (uri.IsFile) download.RunSynchronously();
        return this;
    }
}

public static class UnityWebRequestTexture { public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest { uri = new Uri(uri) }; }
/// <summary>
/// Returns an empty texture whatever arrived; Unity decodes the downloaded image.
/// </summary>
public static class DownloadHandlerTexture { public static Texture2D GetContent(UnityWebRequest www) => new Texture2D(); }
}

namespace TMPro
{
public class TextMeshProUGUI : UnityEngine.Component { public string text; }
public class TMP_InputField : UnityEngine.Component { public string text; public void SetTextWithoutNotify(string input) => text = input; }
}
