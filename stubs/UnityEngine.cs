// Stand-in for the Unity engine, which runs only inside Unity: just the members that the scripts call.
// A coroutine runs to its end when it is started, a frame (1/60 s) for each yield.
// AndroidJavaClass reaches the Java side's stand-ins in Android.cs by their class names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
	public class GameObject {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<MonoBehaviour> components = new List<MonoBehaviour>();
		public string name = "New Game Object";

		public GameObject() {
			all.Add(this);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			c.Call("Awake");
			return c;
		}
	}

	public class MonoBehaviour {
		public GameObject gameObject;

		internal object Call(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, args);
		}

		/// <summary>
		/// The yielded value is never read, so a yielded wait lasts one 16 ms step here, unlike
		/// Unity, which honours it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext())
				Thread.Sleep(16);
		}

		public void StartCoroutine(string methodName, object value) {
			StartCoroutine((IEnumerator)Call(methodName, value));
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which keeps the object across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(GameObject target) {
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Kept only in memory, unlike Unity, which saves the values between runs.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			return ints.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public static class Application {
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
	}

	public static class Time {
		static Stopwatch clock = Stopwatch.StartNew();

		public static float realtimeSinceStartup {
			get { return (float)clock.Elapsed.TotalSeconds; }
		}
	}

	public class WWW {
		public string text;

		public WWW(string url) {
			text = File.ReadAllText(url);
		}
	}

	public class AndroidJavaObject : IDisposable {
		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		Type type;

		public AndroidJavaClass(string className) {
			type = Type.GetType(className, true);
		}

		public void CallStatic(string methodName, params object[] args) {
			type.GetMethod(methodName).Invoke(null, args);
		}

		public T GetStatic<T>(string fieldName) {
			return (T)type.GetField(fieldName).GetValue(null);
		}
	}
}

namespace UnityEngine.UI {
	public class Text {
		public string text;
	}
}
