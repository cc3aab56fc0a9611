// Stand-in for the Unity engine, not the engine: only what the level's scripts call, with a scene of
// GameObjects and frames run on a simulated clock (Engine), so that the scripts build and run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>The host's side: the scene, the frames and the scripts' pending coroutines.</summary>
public static class Engine
{
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Coroutine> routines = new List<Coroutine>();
	static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	internal static int frame;

	public static void Reset()
	{
		objects.Clear();
		routines.Clear();
		started.Clear();
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
	}

	public static void Run(float seconds, float step = 0.02f)
	{
		for (int i = (int)Math.Round(seconds / step); i > 0; i--)
			Step(step);
	}

	/// <summary>One frame: Start once, then Update, on the enabled behaviours of active objects; then the coroutines that are due.</summary>
	public static void Step(float step)
	{
		frame++;
		Time.deltaTime = step * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach (var b in Behaviours())
			if (Runs(b) && started.Add(b))
				Call(b, "Start");
		foreach (var b in Behaviours())
			if (Runs(b) && started.Contains(b))
				Call(b, "Update");
		// Coroutines end here only when their host leaves the scene, unlike Unity, which also
		// stops a behaviour's coroutines when its object is deactivated.
		routines.RemoveAll(r => r.host != null && !objects.Contains(r.host));
		foreach (var r in routines.ToArray())
			if (routines.Contains(r) && r.Due)
				r.Resume();
	}

	static MonoBehaviour[] Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

	static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

	internal static Coroutine Start(GameObject host, MonoBehaviour owner, IEnumerator routine)
	{
		var c = new Coroutine { host = host, owner = owner, routine = routine };
		routines.Add(c);
		return c.Resume();
	}

	internal static void Later(GameObject host, float seconds, Action action) => Start(host, null, After(seconds, action));

	static IEnumerator After(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	/// <summary>Calls a script's method by name; what it throws is printed and ends that call only.</summary>
	internal static void Call(object target, string method, params object[] args)
	{
		var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try { m?.Invoke(target, args); }
		catch (TargetInvocationException e) { Print(e.InnerException); }
	}

	internal static void Print(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);
}

public sealed class Coroutine
{
	internal GameObject host;
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	int frame;
	float due;

	internal bool Due => Engine.frame > frame && Time.time >= due;

	internal Coroutine Resume()
	{
		try
		{
			if (routine.MoveNext())
			{
				frame = Engine.frame;
				due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
				return this;
			}
		}
		catch (Exception e) { Engine.Print(e); }
		Engine.routines.Remove(this);
		return this;
	}
}

public class Object
{
	public string name;

	/// <summary>An active copy of a GameObject, with its tag, scale and copies of its components.</summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		var source = (GameObject)original;
		var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.transform.localScale = source.transform.localScale;
		// Only the object's own components are copied, field by field; unlike Unity, children are
		// not cloned, so references to them still point at the original's children.
		foreach (var c in source.components.Where(c => !(c is Transform)))
			copy.components.Add(c.CopyTo(copy));
		return copy;
	}

	/// <summary>
	/// A component passed here is left in place, unlike Unity, which removes it.
	/// </summary>
	public static void Destroy(Object obj, float t = 0)
	{
		if (t > 0)
			Engine.Later(null, t, () => Destroy(obj));
		else if (obj is GameObject go)
			Engine.objects.RemoveAll(g => g.transform.IsChildOf(go.transform));
	}

	public static void DontDestroyOnLoad(Object target) { }

	public static T[] FindObjectsOfType<T>() where T : Component =>
		Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
	public string tag = "Untagged";
	public readonly Transform transform;
	internal readonly List<Component> components = new List<Component>();

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public GameObject gameObject => this;
	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy =>
		activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	/// <summary>
	/// Only the flag changes; Unity would also call OnEnable or OnDisable.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	/// <summary>
	/// No Awake is called here, unlike Unity's AddComponent.
	/// </summary>
	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public void SendMessage(string methodName, object value)
	{
		foreach (var b in components.OfType<MonoBehaviour>().ToArray())
			Engine.Call(b, methodName, value);
	}

	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

	public static GameObject[] FindGameObjectsWithTag(string tag) =>
		Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;

	public T GetComponent<T>() => gameObject.GetComponent<T>();

	internal Component CopyTo(GameObject owner)
	{
		var c = (Component)MemberwiseClone();
		c.gameObject = owner;
		return c;
	}
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(gameObject, this, routine);

	public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

	public void Invoke(string methodName, float time) => Engine.Later(gameObject, time, () => Engine.Call(this, methodName));
}

/// <summary>Position and rotation are kept relative to the parent, as in the engine.</summary>
public class Transform : Component
{
	Transform parentTransform;
	Vector3 localPosition;
	Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);

	/// <summary>Setting it keeps the world position and rotation.</summary>
	public Transform parent
	{
		get => parentTransform;
		set => (parentTransform, position, rotation) = (value, position, rotation);
	}

	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
	}

	public Quaternion rotation
	{
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
	}

	public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

	public Transform root => parent == null ? this : parent.root;

	public bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));

	public void Translate(Vector3 translation) => position += rotation * translation;

	public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
}

public static class Time
{
	public static float deltaTime, time, timeScale = 1;
}

public class WaitForSeconds
{
	internal readonly float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class PlayerPrefs
{
	/// <summary>
	/// Kept in memory only, unlike Unity's PlayerPrefs, which are saved between runs.
	/// </summary>
	static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
	public static bool HasKey(string key) => ints.ContainsKey(key);
	public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
	public static void SetInt(string key, int value) => ints[key] = value;
	public static void DeleteAll() => ints.Clear();
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
	static readonly System.Random random = new System.Random();
	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Caching
{
	public static bool ready => true;
}

/// <summary>Reads a local path or file:// URL (no network); done as soon as it is made.</summary>
public class WWW : IDisposable
{
	public string error { get; private set; }
	public AssetBundle assetBundle { get; private set; }

	/// <summary>
	/// version is ignored and the read is done at once, unlike Unity's cached, asynchronous
	/// download.
	/// </summary>
	public static WWW LoadFromCacheOrDownload(string url, int version)
	{
		var www = new WWW();
		var path = url.StartsWith("file://") ? url.Substring(7) : url;
		if (File.Exists(path))
			www.assetBundle = new AssetBundle(File.ReadAllLines(path));
		else
			www.error = "Cannot read " + url;
		return www;
	}

	public void Dispose() { }
}

/// <summary>A text file naming its GameObject assets, one a line.</summary>
public class AssetBundle : Object
{
	readonly List<string> assets;

	internal AssetBundle(IEnumerable<string> names) => assets = names.ToList();

	/// <summary>
	/// type is ignored, and each call makes a new GameObject outside the scene.
	/// </summary>
	public Object LoadAsset(string name, Type type)
	{
		if (!assets.Contains(name))
			return null;
		var asset = new GameObject(name);
		Engine.objects.Remove(asset);
		return asset;
	}

	/// <summary>
	/// The argument is ignored: only the names are forgotten and objects already loaded remain,
	/// whereas in Unity true also destroys them.
	/// </summary>
	public void Unload(bool unloadAllLoadedObjects) => assets.Clear();
}

public class AudioSource : Behaviour
{
	/// <summary>Plays from the start, as music set to play on awake does.</summary>
	public bool isPlaying { get; private set; } = true;
	public void Stop() => isPlaying = false;
	/// <summary>
	/// Plays nothing and leaves isPlaying unchanged.
	/// </summary>
	public void PlayOneShot(AudioClip clip) { }
}

public class AudioClip : Object { }
/// <summary>Made as the engine loads an asset: Awake, then OnEnable, never Start.</summary>
public class ScriptableObject : Object
{
	public static T CreateInstance<T>() where T : ScriptableObject, new()
	{
		var made = new T();
		Engine.Call(made, "Awake");
		Engine.Call(made, "OnEnable");
		return made;
	}
}
public class Texture2D : Object { }
public class BoxCollider : Component { }
public class SerializeField : Attribute { }

public class Rigidbody : Component
{
	public float mass = 1, drag;
}

public class MeshRenderer : Component
{
	public bool enabled = true;
}

public class Collision
{
	public readonly GameObject gameObject;
	public Collision(GameObject other) => gameObject = other;
}
