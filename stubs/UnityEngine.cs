// Stand-in for the Unity engine and, through WWW, the game's server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject;
		public RectTransform transform = new RectTransform ();

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the routine to its end at once, unlike Unity, which resumes a coroutine across
		/// frames.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			while (routine.MoveNext ()) { }
		}
	}

	public class GameObject
	{
		private static List<GameObject> all = new List<GameObject> ();
		private List<Component> components = new List<Component> ();
		private bool started;
		public string name;
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			all.Add (this);
		}

		public static GameObject Find (string name) => all.FindLast (o => o.activeSelf && o.name == name);

		/// <summary>
		/// Sends no Awake or OnEnable, unlike Unity, which calls them at once on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) {
			if (value == activeSelf)
				return;
			activeSelf = value;
			SendMessage (value ? "OnEnable" : "OnDisable");
			if (value && !started)
				SendMessage ("Start");
		}

		public void SendMessage (string methodName) {
			started |= methodName == "Start";
			foreach (Component component in components.ToArray ())
				component.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (component, null);
		}
	}

	public class Transform { public Quaternion rotation; public Vector3 localPosition; }

	public class RectTransform : Transform { public Vector2 sizeDelta; }

	public struct Quaternion { }
	public struct Vector2 { public Vector2 (float x, float y) { } }
	public struct Vector3 { public Vector3 (float x, float y, float z) { } }
	public struct Color32 { public byte r, g, b, a; }

	public class Sprite { }
	public class Texture { }
	public class GUITexture { }

	public static class Debug { public static void Log (object message) => Console.WriteLine (message); }

	public static class Time
	{
		private static Stopwatch watch = Stopwatch.StartNew ();
		public static float time => (float) watch.Elapsed.TotalSeconds;
	}

	public static class Input
	{
		public static string keyDown;
		/// <summary>
		/// Stays true for as long as keyDown matches, unlike Unity's GetKeyDown, which is true only
		/// in the frame of the press.
		/// </summary>
		public static bool GetKeyDown (string name) => name == keyDown;
	}

	public class WWW
	{
		public static string failure;
		public string text, error = failure;

		public WWW (string url) {
			Debug.Log ("WWW " + url);
			text = url.Substring (url.IndexOf ('?'));
		}
	}

	public struct WebCamDevice { public string name; public bool isFrontFacing; }

	public class WebCamTexture : Texture
	{
		public static Color32[] pixels;
		public static int pixelsWidth, pixelsHeight;
		public static WebCamDevice[] devices = { new WebCamDevice { name = "back" } };
		public string deviceName;
		private bool playing;

		public WebCamTexture (int width, int height) { }

		public void Play () => playing = true;

		public void Stop () => playing = false;

		public bool didUpdateThisFrame => playing && pixels != null;

		public int width => pixels == null ? 16 : pixelsWidth;

		public int height => pixels == null ? 16 : pixelsHeight;

		public Color32[] GetPixels32 () => pixels;
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text; }

	public class Image : MonoBehaviour { public Sprite sprite; }

	public class Button : MonoBehaviour { public bool interactable = true; }

	public class RawImage : MonoBehaviour
	{
		public Texture texture;

		public RectTransform rectTransform => transform;
	}
}
