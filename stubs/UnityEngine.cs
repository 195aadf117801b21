// A stand-in for the Unity engine, not the engine: only what the scripts in src/ and the host in
// example/ use, each member doing its plain work (objects, a box raycast, falling boxes, frames).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Serialization
{
	// Empty: here so that the scripts' using of this namespace resolves.
	internal static class Empty
	{
	}
}

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;
		public static Vector2 zero => default(Vector2);
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public class Object
	{
		// A shown copy of a GameObject, with its tag and a copy of each component, in the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject) original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component part in source.components)
			{
				Component made = (Component) part.MemberwiseClone();
				made.gameObject = copy;
				copy.components.Add(made);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene, in the order they were made.
		public static List<GameObject> all = new List<GameObject>();
		public string name;
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();
		bool active = true;
		public GameObject(string name)
		{
			this.name = name;
			this.transform.gameObject = this;
			all.Add(this);
		}
		public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			this.active = value;
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			this.components.Add(part);
			return part;
		}
		internal static IEnumerable<T> Shown<T>()
		{
			return all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => this.gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation;
		// In the world: a child moves with its parent.
		public Vector3 position
		{
			get => this.parent == null ? this.localPosition : this.parent.position + this.localPosition;
			set => this.localPosition = this.parent == null ? value : value - this.parent.position;
		}
		public void Rotate(Vector3 eulers)
		{
			this.rotation.eulerAngles = this.rotation.eulerAngles + eulers;
		}
	}

	// A box of a size, centred on its object.
	public class BoxCollider2D : Component
	{
		public Vector2 size;
	}

	public struct RaycastHit2D
	{
		public BoxCollider2D collider;
		public Transform transform;
	}

	public static class Physics2D
	{
		// With direction zero: the first shown box that holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = default(RaycastHit2D);
			foreach (BoxCollider2D box in GameObject.Shown<BoxCollider2D>())
			{
				Vector3 at = box.transform.position;
				if (Math.Abs(origin.x - at.x) <= box.size.x / 2 && Math.Abs(origin.y - at.y) <= box.size.y / 2)
				{
					hit.collider = box;
					hit.transform = box.transform;
					return hit;
				}
			}
			return hit;
		}
	}

	// Falls under gravity, 60 frames a second, until its box rests on top of another shown box that
	// it overlaps sideways.
	public class Rigidbody2D : Component
	{
		float speed;
		internal void Step()
		{
			BoxCollider2D box = this.gameObject.components.OfType<BoxCollider2D>().First();
			Vector3 at = this.transform.position;
			float bottom = at.y - box.size.y / 2;
			this.speed = this.speed + 9.81f / 60;
			float next = bottom - this.speed / 60;
			foreach (BoxCollider2D other in GameObject.Shown<BoxCollider2D>())
			{
				Vector3 under = other.transform.position;
				float top = under.y + other.size.y / 2;
				if (other != box && Math.Abs(under.x - at.x) < (box.size.x + other.size.x) / 2 && top <= bottom + 0.001f && top > next)
				{
					next = top;
					this.speed = 0;
				}
			}
			this.transform.position = new Vector3(at.x, next + box.size.y / 2, at.z);
		}
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.Shown<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
		// Pixels from the bottom left of the screen to world units, for an orthographic camera of
		// half-height 5.
		public Vector3 ScreenToWorldPoint(Vector3 pixel)
		{
			Vector3 at = this.transform.position;
			float unit = 10f / Screen.height;
			return new Vector3(at.x + (pixel.x - Screen.width / 2f) * unit, at.y + (pixel.y - Screen.height / 2f) * unit, 0);
		}
	}

	public static class Screen
	{
		public const int width = 480;
		public const int height = 800;
	}

	// What the host says of the mouse for this frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown;
		public static bool buttonUp;
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && buttonDown;
		}
		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && buttonUp;
		}
	}

	// Kept across runs as key=value lines in a file in the working folder.
	public static class PlayerPrefs
	{
		public const string file = "playerprefs.txt";
		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> saved = File.Exists(file) ? File.ReadLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
			saved[key] = value.ToString();
			File.WriteAllLines(file, saved.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		// The host's part: builds the objects of the scene of an index.
		public static Action<int> build;
		public static int loadedLevel;
		static int next = -1;
		// The load happens at the end of the frame.
		public static void LoadLevel(int index)
		{
			next = index;
		}
		// One frame: Start for each shown behaviour not yet started, Update for each, the newest
		// first, a step of the falling bodies, then the load asked for. What is made in the frame
		// starts in the next.
		public static void Frame()
		{
			List<Component> parts = GameObject.Shown<Component>().ToList();
			foreach (MonoBehaviour behaviour in parts.OfType<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in parts.OfType<MonoBehaviour>().Reverse())
			{
				Call(behaviour, "Update");
			}
			foreach (Rigidbody2D body in parts.OfType<Rigidbody2D>())
			{
				body.Step();
			}
			if (next >= 0)
			{
				GameObject.all.Clear();
				loadedLevel = next;
				next = -1;
				build(loadedLevel);
			}
		}
		// Found by name, as the engine finds them.
		static void Call(MonoBehaviour behaviour, string name)
		{
			behaviour.GetType().GetMethod(name)?.Invoke(behaviour, null);
		}
	}
}
