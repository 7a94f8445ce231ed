// A stand-in for the Unity engine: its static services and the small engine side that runs the scripts
// (the loaded scene, the frame loop, coroutines, messages, triggers and level loading). Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

	public struct Touch
	{
		public Vector2 position;
	}

	// What the host set for the frame: the mouse from the bottom left of the screen, as in Unity.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseClicked;
		public static List<KeyCode> keys = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.step; } }
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	// Styles are blank placeholders, made on first use: the game's art is not here.
	public class GUISkin
	{
		public GUIStyle button = new GUIStyle { name = "button" };
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.ContainsKey(styleName))
			{
				styles[styleName] = new GUIStyle { name = styleName };
			}
			return styles[styleName];
		}
	}

	// One thing drawn in the frame, with its rect on the screen from the top left.
	public class Drawn
	{
		public string kind, text, style;
		public Rect rect;

		public override string ToString()
		{
			return kind + (style == null ? "" : " [" + style + "]") + (text == "" ? "" : " \"" + text + "\"");
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static List<Drawn> drawn = new List<Drawn>();

		static Drawn Draw(string kind, Rect position, string text, GUIStyle style)
		{
			Drawn d = new Drawn { kind = kind, text = text, style = style == null ? null : style.name, rect = matrix.Apply(position) };
			drawn.Add(d);
			return d;
		}

		public static void Label(Rect position, string text) { Draw("Label", position, text, null); }

		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text, style); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Drawn d = Draw("Button", position, text, style);
			return Input.mouseClicked && d.rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	// Ints in memory, saved to the file that the host names and read back from it.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			ints.Clear();
			if (path != null && File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] pair = line.Split('=');
					ints[pair[0]] = int.Parse(pair[1]);
				}
			}
		}

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
			if (file != null)
			{
				File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
			}
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";
		// The scenes that the host can build, by name.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pending;

		public static void LoadLevel(string name) { pending = name; }

		public static void LoadLevelAsync(string name) { pending = name; }

		internal static void LoadPending()
		{
			if (pending == null)
			{
				return;
			}
			Engine.objects.Clear();
			Engine.waiting.Clear();
			loadedLevelName = pending;
			pending = null;
			if (scenes.ContainsKey(loadedLevelName))
			{
				scenes[loadedLevelName]();
			}
		}
	}

	// The engine's side: the frame loop at Unity's default fixed step, which is also each frame's time.
	public static class Engine
	{
		public const float step = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<double, IEnumerator>> waiting = new List<KeyValuePair<double, IEnumerator>>();
		static HashSet<Component> started = new HashSet<Component>();
		static GUISkin defaultSkin = new GUISkin();
		static double time;

		internal static void Call(Component c, string name, params object[] args)
		{
			MethodInfo method = c is MonoBehaviour ? c.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) : null;
			if (method != null && method.GetParameters().Length == args.Length && method.Invoke(c, args) is IEnumerator routine)
			{
				Step(routine);
			}
		}

		// Runs a coroutine up to its next yield, and has it wait there.
		internal static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add(new KeyValuePair<double, IEnumerator>(time + (wait == null ? 0 : wait.seconds), routine));
			}
		}

		static void CallAll(string name)
		{
			foreach (Component c in objects.SelectMany(o => o.components).ToArray())
			{
				if (c.gameObject.activeInHierarchy)
				{
					if (name == "OnGUI" && c is MonoBehaviour)
					{
						GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
						GUI.skin = defaultSkin;
					}
					if (name != "Start" || started.Add(c))
					{
						Call(c, name);
					}
				}
			}
		}

		public static void Frame()
		{
			CallAll("Start");
			time += step;
			CallAll("FixedUpdate");
			CallAll("Update");
			foreach (var w in waiting.Where(w => w.Key <= time + 0.001).ToArray())
			{
				waiting.Remove(w);
				Step(w.Value);
			}
			GUI.drawn.Clear();
			CallAll("OnGUI");
			Application.LoadPending();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step); i++)
			{
				Frame();
			}
		}

		// The physics engine's part: other enters the trigger, and the trigger's scripts hear of it.
		public static void Trigger(GameObject trigger, Collider other)
		{
			foreach (Component c in trigger.components.ToArray())
			{
				Call(c, "OnTriggerEnter", other);
			}
		}
	}
}
