// Stand-in for the Unity engine: only what the scripts and the start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool(Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		List<Component> components = new();
		public bool activeSelf { get; private set; } = true;

		public GameObject()
		{
			AddComponent<Transform>();
		}

		/// <summary>
		/// Awake runs here even on an inactive object, and Start runs at once, unlike Unity, which
		/// delays Awake until activation and Start until just before the next frame update.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			c.Call("Awake");
			if (activeSelf)
			{
				c.Call("OnEnable");
				c.Call("Start");
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Deactivating calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			if (value)
				components.ForEach(c => c.Call("OnEnable"));
			else
				Time.waiting.RemoveAll(w => w.owner.gameObject == this);
		}

		/// <summary>
		/// Components without the method are skipped silently, unlike Unity, whose default
		/// SendMessage logs an error when no receiver is found.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			components.ForEach(c => c.Call(methodName, value));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return GetComponent<Transform>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal void Call(string methodName, params object[] args)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component { }
	public class Collider : Component { }

	public class Camera : Component
	{
		public static Camera main;

		void Awake()
		{
			if (gameObject.tag == "MainCamera")
				main = this;
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Time.waiting.Add((this, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Time.waiting.RemoveAll(w => w.routine == routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new();
		public static float time { get; private set; }

		// Moves the clock on, resuming each coroutine whose wait ends.
		public static void Advance(float seconds)
		{
			float end = time + seconds;
			while (waiting.Any(w => w.at <= end))
			{
				var next = waiting.MinBy(w => w.at);
				waiting.Remove(next);
				time = next.at;
				next.owner.StartCoroutine(next.routine);
			}
			time = end;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}
	}

	public static class Random
	{
		static System.Random random = new();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new();

		public static int GetInt(string key)
		{
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public struct Color
	{
		public Color(float r, float g, float b) { }
	}

	public class AudioClip : Object
	{
		public string name;
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("sound: " + clip.name);
		}
	}

	public class TooltipAttribute : System.Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class HideInInspectorAttribute : System.Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
		public int fontSize;
	}
}
