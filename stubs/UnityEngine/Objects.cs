// A stand-in for the Unity engine: the scene's objects and components that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
			{
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c) && go.activeInHierarchy)
					{
						return c;
					}
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)c;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }

		public void SendMessage(string methodName)
		{
			foreach (Component c in gameObject.components.ToArray())
			{
				// A message that no script receives passes in silence in this stub, unlike Unity,
				// which by default logs an error.
				Engine.Call(c, methodName);
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		// Rotations are kept as they are set, not composed with the parent's.
		public Quaternion rotation, localRotation;

		public Vector3 position
		{
			// This stub adds only the parent's position and ignores the parent's rotation and
			// scale, both of which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		// Moves in world space: the scripts translate only up and down.
		public void Translate(Vector3 translation) { position = position + translation; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string name in path.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == name);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) { Console.WriteLine(message); }

		public void StartCoroutine(IEnumerator routine) { Engine.Step(routine); }
	}

	public class Collider : Component
	{
	}

	public class GUITexture : Component
	{
		public bool enabled = true;
		// The texture's rect in screen pixels, from the bottom left as in Input.mousePosition.
		public Rect pixelInset;

		/// <summary>
		/// This stub returns pixelInset as it stands, whereas Unity also places the rect by the
		/// object's position and scale on the screen.
		/// </summary>
		public Rect GetScreenRect() { return pixelInset; }
	}

	public class AnimationState
	{
		public float weight, time, normalizedTime;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				// Any name gets a new state in this stub, unlike Unity, which gives null for a
				// clip that the Animation does not hold.
				if (!states.ContainsKey(name))
				{
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}

		public void Blend(string animation, float targetWeight) { this[animation].weight = targetWeight; }

		public void Play(string animation)
		{
			foreach (AnimationState s in states.Values)
			{
				s.weight = 0;
			}
			this[animation].weight = 1;
			this[animation].time = 0;
		}
	}

	// Plays nothing: it says on the console which sound starts or pauses.
	public class AudioSource : Component
	{
		bool playing;

		public void Play()
		{
			playing = true;
			Console.WriteLine("Sound: " + gameObject.name + " plays");
		}

		public void Pause()
		{
			if (playing)
			{
				playing = false;
				Console.WriteLine("Sound: " + gameObject.name + " pauses");
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
