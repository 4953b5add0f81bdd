// A plain stand-in for the Unity engine, the host that loads these scripts: only the members that
// they call, and a player loop (SceneManager.Frame) that the host's part runs.
using System.Collections;
using System.Net;
using System.Reflection;
using System.Text.Json;
using StbImageSharp;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Removes the object at once, and only when given a GameObject. Unity delays destruction
		/// until the end of the frame, and it also destroys a component passed to it.
		/// </summary>
		public static void Destroy(Object o) => SceneManager.objects.Remove(o as GameObject);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component {
			// The copy keeps the original's name and is always active. Unity adds "(Clone)" to the
			// name, and the copy of an inactive original stays inactive.
			var go = new GameObject(original.gameObject.name);
			go.transform.position = position;
			foreach (var c in original.gameObject.components) go.Add(c.Copy());
			return (T)go.components[original.gameObject.components.IndexOf(original)];
		}
	}

	public class GameObject : Object {
		public readonly List<Component> components = new();
		public readonly Transform transform = new();
		public bool activeSelf = true;

		public GameObject(string name) { this.name = name; SceneManager.objects.Add(this); }
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			// Awake is sent even when the object is inactive, unlike Unity, which waits until the
			// object becomes active.
			if (c is MonoBehaviour b) { b.started = false; b.routines = new(); b.Send("Awake"); }
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<IEnumerator> routines;

		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) routines.Add(routine); }

		internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Transform {
		public Vector3 position;
		public Vector3 localScale = new(1f, 1f, 1f);
		public Transform parent;
		public void Translate(float x, float y, float z) => position = new(position.x + x, position.y + y, position.z + z);
	}

	public record struct Vector3(float x, float y, float z);

	public struct Quaternion { public static Quaternion identity; }

	public record struct Color(float r, float g, float b, float a = 1f);
	public record struct Rect(float x, float y, float width, float height);

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Texture2D(int width, int height) : Object { public int width = width, height = height; }

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play() => Console.WriteLine("Audio: " + clip.name);
	}

	public static class Time { public static float deltaTime, time; }

	public static class Random {
		static readonly System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application {
		public static string persistentDataPath = ".";
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		public static void ExternalCall(string function, params object[] args) => Console.WriteLine("ExternalCall: " + function);
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new() { IncludeFields = true };
		public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), options);
		public static T FromJson<T>(string json) {
			try { return JsonSerializer.Deserialize<T>(json, options); }
			catch (JsonException e) { throw new ArgumentException(e.Message, e); }
		}
	}

	public abstract class CustomYieldInstruction { public abstract bool keepWaiting { get; } }

	public class WaitForSeconds : CustomYieldInstruction {
		readonly float end;
		public WaitForSeconds(float seconds) => end = Time.time + seconds;
		public override bool keepWaiting => Time.time < end;
	}

	// A real HTTP request (GET, or a form POST); a coroutine that yields it goes on once it is done.
	public class WWW : CustomYieldInstruction {
		static readonly HttpClient http = new();
		readonly Task<byte[]> task;

		public WWW(string url, WWWForm form = null) => task = (form == null ? http.GetAsync(url) : http.PostAsync(url, new FormUrlEncodedContent(form.fields)))
			.ContinueWith(t => t.Result.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync().Result);

		public override bool keepWaiting => !task.IsCompleted;
		public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;
		public Texture2D texture { get { var image = ImageResult.FromMemory(task.Result); return new(image.Width, image.Height); } }
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new();
		public void AddField(string name, string value) => fields.Add(new(name, value));
	}

	public static class GUI {
		// The label of the button that the host's part presses in the next frame.
		public static string pressed;
		public static bool Button(Rect position, string text) => text == pressed;
	}

	public static class Screen { public static int width = 800, height = 600; }

	public class GUITexture : Component { public Texture2D texture; public Rect pixelInset; }

	public class GUIText : Component { public string text; }
}

namespace UnityEngine.UI {
	public class Graphic : Component {
		public Color color = new(1f, 1f, 1f);
		/// <summary>
		/// Sets the alpha at once and ignores duration and ignoreTimeScale. Unity fades over the
		/// duration and leaves color unchanged.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
	}

	public class Image : Graphic { public Sprite sprite; }
	public class Text : Graphic { public string text; }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static readonly List<GameObject> objects = new();
		// The host's part: builds the scene of an index.
		public static Action<int> build;

		public static void LoadScene(int index) { objects.Clear(); build(index); }

		// One frame: Start once, Update, coroutines, LateUpdate, OnGUI, for each behaviour of an active object.
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			var running = behaviours.SelectMany(b => b.routines.ToList(), (b, r) => (b, r)).ToList();
			foreach (var b in behaviours) if (Live(b) && !b.started) { b.started = true; b.Send("Start"); }
			Send(behaviours, "Update");
			foreach (var (b, r) in running)
				if (Live(b) && b.routines.Contains(r) && !(r.Current is CustomYieldInstruction y && y.keepWaiting) && !r.MoveNext()) b.routines.Remove(r);
			Send(behaviours, "LateUpdate");
			Send(behaviours, "OnGUI");
			GUI.pressed = null;
		}

		static bool Live(MonoBehaviour b) => b.gameObject.activeSelf && objects.Contains(b.gameObject);
		static void Send(List<MonoBehaviour> behaviours, string message) { foreach (var b in behaviours) if (Live(b)) b.Send(message); }
	}
}
