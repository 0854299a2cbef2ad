// Stand-in for the Unity engine, which can't be had here: only the members that src/, Scenes.cs
// and the example call, and a plain frame loop in place of the Unity player. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		// Every live GameObject, in the order it was made.
		internal static List<GameObject> all = new List<GameObject>();
		static List<GameObject> doomed = new List<GameObject>();

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject) original).Copy(original.name + "(Clone)");
			copy.transform.localPosition = position;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			doomed.Add((GameObject) obj);
		}

		// Objects of type T, and components on them, that are active in the scene.
		public static T[] FindObjectsOfType<T> () where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in all) {
				if (!go.activeInHierarchy)
					continue;
				if (go is T)
					found.Add((T) (Object) go);
				foreach (Component c in go.components)
					if (c is T)
						found.Add((T) (Object) c);
			}
			return found.ToArray();
		}

		internal static void DestroyDoomed () {
			foreach (GameObject go in doomed)
				go.Remove();
			doomed.Clear();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			transform.transform = transform;
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
		}

		// Awake runs at once.
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			Attach(c);
			UnityPlayer.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T)
					return (T) c;
			return null;
		}

		// Itself first, then its children, depth first.
		public T GetComponentInChildren<T> () where T : Component {
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}

		void Attach (Component c) {
			c.gameObject = this;
			c.transform = transform;
			components.Add(c);
		}

		internal GameObject Copy (string copyName) {
			GameObject copy = new GameObject(copyName);
			copy.tag = tag;
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
				copy.Attach(c.Copy());
			for (int i = 0; i < transform.childCount; i++) {
				GameObject child = transform.GetChild(i).gameObject;
				child.Copy(child.name).transform.parent = copy.transform;
			}
			return copy;
		}

		internal void Remove () {
			if (destroyed)
				return;
			transform.parent = null;
			Mark();
		}

		void Mark () {
			destroyed = true;
			all.Remove(this);
			foreach (Component c in components)
				c.destroyed = true;
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.Mark();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform;

		internal Component Copy () {
			Component c = (Component) MemberwiseClone();
			if (c is MonoBehaviour)
				((MonoBehaviour) c).started = false;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the routine at once up to its first yield; the frame loop resumes it.
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine();
			c.owner = this;
			c.routine = routine;
			if (c.Step())
				UnityPlayer.coroutines.Add(c);
			return c;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;

		// Runs up to the next yield; false once the routine has ended.
		internal bool Step () {
			if (!routine.MoveNext())
				return false;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = UnityPlayer.time + (wait != null ? wait.seconds : 0f);
			frame = UnityPlayer.frameCount;
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity = new Quaternion();
	}

	public enum TextAnchor { LowerCenter }

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static KeyCode down;

		public static bool GetKeyDown (KeyCode key) {
			return key == down;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		// min..max-1
		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}
	}

	public static class Resources {
		// A Texture2D named path when Resources/<path>.png lies beside the program, else null.
		public static Object Load (string path) {
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
				return null;
			Texture2D texture = new Texture2D();
			texture.name = path;
			return texture;
		}
	}

	public static class Application {
		public static string loadedLevelName;
		// The last address OpenURL was given: there is no browser here.
		public static string openedURL;
		static string pending;

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) {
			pending = name;
		}

		public static void LoadLevel (int index) {
			LoadLevel(Scenes.levels[index]);
		}

		public static void OpenURL (string url) {
			openedURL = url;
			Console.WriteLine("open " + url);
		}

		// Only tells the host to stop: the process goes on.
		public static void Quit () {
			UnityPlayer.quit = true;
			Console.WriteLine("quit");
		}

		internal static void LoadPending () {
			if (pending == null)
				return;
			foreach (GameObject go in Object.all.ToArray())
				go.Remove();
			UnityPlayer.coroutines.Clear();
			loadedLevelName = pending;
			pending = null;
			Scenes.Build(loadedLevelName);
		}
	}

	// For the host only: what the Unity player does between frames.
	public static class UnityPlayer {
		internal static float time;
		internal static int frameCount;
		internal static bool quit;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static KeyCode pressed;

		// Input.GetKeyDown sees the key during the next frame.
		public static void PressKey (KeyCode key) {
			pressed = key;
		}

		// Runs one frame of that much game time; false when the game quit in it.
		public static bool Frame (float seconds) {
			time += seconds;
			frameCount++;
			quit = false;
			Input.down = pressed;
			pressed = KeyCode.None;
			foreach (GameObject go in Object.all.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.enabled || !go.activeInHierarchy)
						continue;
					if (!b.started) {
						b.started = true;
						Call(b, "Start");
					}
					Call(b, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner.destroyed || (frameCount > c.frame && time >= c.resumeAt && !c.Step()))
					coroutines.Remove(c);
			}
			Object.DestroyDoomed();
			Application.LoadPending();
			Input.down = KeyCode.None;
			return !quit;
		}

		internal static void Call (Component c, string method) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(c, null);
		}
	}
}
