// Stand-in for the Unity engine: not the engine, only the members the scripts, the example and the tests call,
// with Unity's order of calls, a fixed frame time and a record of what changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine;

/// <summary>Stand-in only: runs the frames, starts a new scene and records each visible change in order.</summary>
public static class Engine {
	public static readonly List<(string key, string value)> Changes = new List<(string, string)>();
	internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Routines = new List<(MonoBehaviour, IEnumerator)>();

	internal static void Note(string who, string what, object value){
		Changes.Add((what == null ? who : who + " " + what, value is float f ? f.ToString("0.##") : $"{value}"));
	}

	internal static void Set<T>(ref T field, T value, Component c, string what){
		if (!Equals(field, value)) Note(c.gameObject.name, what, value);
		field = value;
	}

	/// <summary>Destroys every object of the last scene, as loading a scene does.</summary>
	public static void NewScene(){
		foreach (GameObject g in GameObject.All.ToArray()) Object.Destroy(g);
		Routines.Clear();
		Time.time = 0;
		HutongGames.PlayMaker.FsmVariables.GlobalVariables = new HutongGames.PlayMaker.FsmVariables("Globals");
		Changes.Clear();
	}

	/// <summary>One frame: Start where not yet called, Update on active objects, then the coroutines that were waiting.</summary>
	public static void RunFrame(){
		var waiting = Routines.ToArray();
		Time.time += Time.deltaTime;
		foreach (string message in new[] { "Start", "Update" })
			foreach (GameObject g in GameObject.All.ToArray())
				foreach (MonoBehaviour m in g.Components.OfType<MonoBehaviour>().ToArray())
					if (g.activeSelf && m.started == (message == "Update")) {
						m.started = true;
						m.Call(message);
					}
		foreach (var r in waiting) {
			if (!Routines.Contains(r) || r.routine.Current is CustomYieldInstruction y && y.keepWaiting) continue;
			if (!r.routine.MoveNext()) Routines.Remove(r);
		}
		Input.keyUp = null;
	}
}

public class Object {
	string n;
	public string name {
		get => n;
		set {
			if (this is GameObject g && GameObject.All.Contains(g) && n != value) Engine.Note(n, null, "renamed " + value);
			n = value;
		}
	}

	/// <summary>
	/// Creates an empty object named after the original plus "(Clone)", copying no components or
	/// position, whereas Unity's Instantiate copies the original with its components.
	/// </summary>
	public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");

	/// <summary>
	/// Takes effect at once and accepts only a GameObject; Unity destroys at the end of the frame
	/// and can also destroy single components.
	/// </summary>
	public static void Destroy(Object o){
		var g = (GameObject)o;
		g.SetActive(false);
		GameObject.All.Remove(g);
		Engine.Note(g.name, null, "gone");
	}
}

public class GameObject : Object {
	internal static readonly List<GameObject> All = new List<GameObject>();
	internal readonly List<Component> Components = new List<Component>();
	public bool activeSelf { get; private set; } = true;
	public int layer;
	public Transform transform { get; }

	public GameObject(string name) : this(name, true){ }

	internal GameObject(string name, bool inScene){
		this.name = name;
		transform = new Transform { gameObject = this };
		if (!inScene) return;
		All.Add(this);
		Engine.Note(name, null, "added");
	}

	public T AddComponent<T>() where T : Component, new(){
		var c = new T { gameObject = this };
		Components.Add(c);
		if (activeSelf && c is MonoBehaviour m) m.Enable(true);
		return c;
	}

	public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

	/// <summary>Awake on the first activation, then OnEnable; OnDisable and the coroutines stop on deactivation.</summary>
	public void SetActive(bool value){
		if (value == activeSelf) return;
		activeSelf = value;
		Engine.Note(name, null, value ? "shown" : "hidden");
		Engine.Routines.RemoveAll(r => r.owner.gameObject == this);
		foreach (MonoBehaviour m in Components.OfType<MonoBehaviour>().ToArray()) m.Enable(value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component {
	Vector3 p;
	public Vector3 position { get => p; set => Engine.Set(ref p, value, this, "position"); }
}

public class MonoBehaviour : Component {
	internal bool awake, started;

	internal object Call(string method, params object[] args){
		MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
	}

	internal void Enable(bool value){
		if (value && !awake) {
			awake = true;
			Call("Awake");
		}
		Call(value ? "OnEnable" : "OnDisable");
	}

	public void StartCoroutine(IEnumerator routine){
		if (routine.MoveNext()) Engine.Routines.Add((this, routine));
	}

	public void StartCoroutine(string methodName, object value = null){
		StartCoroutine((IEnumerator)Call(methodName, value));
	}
}

public abstract class StateMachineBehaviour : Object {
	public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ }
	public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){ }
}

public struct AnimatorStateInfo {
	readonly string tag;
	public AnimatorStateInfo(string tag) => this.tag = tag;
	public bool IsTag(string tag) => this.tag == tag;
}

public class Animator : Component {
	readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
	/// <summary>Stand-in only: the behaviours on the controller's states.</summary>
	public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
	AnimatorStateInfo state = new AnimatorStateInfo("");

	public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
	public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
	public void SetBool(string name, bool value) => Set(name, value);
	public void SetInteger(string name, int value) => Set(name, value);
	public void SetTrigger(string name) => Set(name, true);
	public void ResetTrigger(string name) => Set(name, false);

	void Set(string name, object value){
		if (!Equals(parameters.GetValueOrDefault(name), value)) Engine.Note(gameObject.name, name, value);
		parameters[name] = value;
	}

	/// <summary>Stand-in only: leaves the current state and enters one with this tag.</summary>
	public void EnterState(string tag){
		foreach (StateMachineBehaviour b in behaviours) b.OnStateExit(this, state, 0);
		state = new AnimatorStateInfo(tag);
		foreach (StateMachineBehaviour b in behaviours) b.OnStateEnter(this, state, 0);
	}
}

public class SpriteRenderer : Component {
	Color c = Color.white;
	public Color color { get => c; set => Engine.Set(ref c, value, this, "color"); }
}

public class AudioClip : Object { }

public class AudioSource : Component {
	float v = 1f;
	public AudioClip clip;
	public bool isPlaying { get; private set; }
	public float volume { get => v; set => Engine.Set(ref v, value, this, "volume"); }

	public void Play(){
		isPlaying = true;
		Engine.Note(gameObject.name, null, "plays " + clip.name);
	}

	public void Stop(){
		isPlaying = false;
		Engine.Note(gameObject.name, null, "stopped");
	}
}

public class Collider2D : Component { }

public class BoxCollider2D : Collider2D {
	public Vector2 size = new Vector2(1f, 1f);
}

public struct RaycastHit2D {
	public Collider2D collider;
	public Vector2 point;
}

public static class Physics2D {
	/// <summary>The nearest box collider on an active object of the masked layers that the ray meets.</summary>
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask){
		var hit = new RaycastHit2D();
		// Only BoxCollider2D is tested, unrotated and unscaled, while Unity's raycast meets every
		// 2D collider type.
		foreach (GameObject g in GameObject.All)
			foreach (BoxCollider2D box in g.Components.OfType<BoxCollider2D>()) {
				Vector2 c = g.transform.position;
				float near = 0f, far = distance;
				if (g.activeSelf && (layerMask & 1 << g.layer) != 0
					&& Slab(origin.x, direction.x, c.x - box.size.x / 2, c.x + box.size.x / 2, ref near, ref far)
					&& Slab(origin.y, direction.y, c.y - box.size.y / 2, c.y + box.size.y / 2, ref near, ref far)) {
					hit.collider = box;
					hit.point = new Vector2(origin.x + direction.x * near, origin.y + direction.y * near);
					distance = near;
				}
			}
		return hit;
	}

	static bool Slab(float o, float d, float min, float max, ref float near, ref float far){
		if (d == 0) return o >= min && o <= max;
		float a = (min - o) / d, b = (max - o) / d;
		near = Math.Max(near, Math.Min(a, b));
		far = Math.Min(far, Math.Max(a, b));
		return near <= far;
	}
}

public static class LayerMask {
	/// <summary>
	/// Ground is layer 1 and Platforms layer 2 here, whereas Unity keeps the low layer numbers for
	/// its built-in layers.
	/// </summary>
	static readonly string[] layers = { "Default", "Ground", "Platforms" };
	public static int NameToLayer(string name) => Array.IndexOf(layers, name);
	public static int GetMask(params string[] names) => names.Where(layers.Contains).Sum(n => 1 << NameToLayer(n));
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y){ this.x = x; this.y = y; }
	public static Vector2 up => new Vector2(0f, 1f);
	public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b){ this.r = r; this.g = g; this.b = b; a = 1f; }
	public static Color red => new Color(1f, 0f, 0f);
	public static Color white => new Color(1f, 1f, 1f);
	public static Color green => new Color(0f, 1f, 0f);
	public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public static class Time {
	/// <summary>
	/// Fixed at 0.02 seconds, while Unity's deltaTime is the measured length of each frame.
	/// </summary>
	public static readonly float deltaTime = 0.02f;
	public static float time { get; internal set; }
}

public static class Mathf {
	public static float Abs(float f) => Math.Abs(f);
}

public static class Debug {
	/// <summary>
	/// Draws nothing; in Unity the line appears in the Scene view.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest){ }
}

public enum KeyCode { Escape }

public static class Input {
	public static KeyCode? keyUp;
	public static bool GetKeyUp(KeyCode key) => keyUp == key;
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Application {
	/// <summary>
	/// Always LinuxPlayer, whereas Unity reports the platform actually running.
	/// </summary>
	public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
	public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Game");

	public static void Quit(){
		Console.WriteLine("Application quit");
		Environment.Exit(0);
	}
}

public static class Resources {
	/// <summary>
	/// Makes a new object named after the file whether or not such an asset exists; Unity returns
	/// null for a path with no asset.
	/// </summary>
	public static Object Load(string path) => new GameObject(Path.GetFileName(path), false);
	public static T Load<T>(string path) where T : Object, new() => new T { name = Path.GetFileName(path) };
}

public abstract class CustomYieldInstruction {
	public abstract bool keepWaiting { get; }
}

public class WaitForSeconds : CustomYieldInstruction {
	readonly float until;
	public WaitForSeconds(float seconds) => until = Time.time + seconds;
	public override bool keepWaiting => Time.time < until;
}

/// <summary>A real HTTP POST of a form; each frame waits up to a tenth of a second of real time for it.</summary>
public class WWW : CustomYieldInstruction, IDisposable {
	static readonly HttpClient http = new HttpClient();
	readonly Task request;
	HttpResponseMessage response;
	public string text, error;

	public WWW(string url, WWWForm form) => request = Post(url, new FormUrlEncodedContent(form.fields));

	async Task Post(string url, HttpContent form){
		try {
			response = await http.PostAsync(url, form);
			text = await response.Content.ReadAsStringAsync();
			if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
		} catch (Exception e) {
			error = e.Message;
		}
	}

	/// <summary>
	/// Blocks the frame for up to 100 milliseconds of real time, whereas Unity's WWW does not block
	/// the main thread while it waits.
	/// </summary>
	public override bool keepWaiting => !request.Wait(100);
	public void Dispose() => response?.Dispose();
}

/// <summary>Form fields for a POST.</summary>
public class WWWForm {
	internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
	public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
}
