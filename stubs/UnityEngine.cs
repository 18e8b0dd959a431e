// Stand-in for the Unity engine's core types: a plain object and component model that lets the game's
// scripts run without the engine. There is no renderer and no physics; Quaternion keeps Euler angles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Live.SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
		}

		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only sets the flag. Unity also calls OnEnable or OnDisable on the object's behaviours.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>A RectTransform replaces the object's Transform, as in Unity.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			// Nothing is called on the new component. Unity runs a MonoBehaviour's Awake and
			// OnEnable at once when its object is active.
			T component = new T { gameObject = this };
			if (component is Transform added)
			{
				components.Remove(transform);
				transform = added;
			}
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field. Setting it runs no OnEnable or OnDisable, as Unity's enabled property
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method, private ones too, after that many seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time);
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 position;
		public Quaternion rotation;
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}

		/// <summary>
		/// Adds to the stored Euler angles. Unity composes the rotation in local space, so turns
		/// about more than one axis can differ.
		/// </summary>
		public void Rotate(Vector3 eulers) => rotation.eulerAngles = rotation.eulerAngles + eulers;

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Math.Atan2(d.x, d.z);
			rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMin, offsetMax;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x}, {y})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public override string ToString() => eulerAngles.ToString();
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.Live.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// Plays nothing, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot) { }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public static class Input
	{
		/// <summary>The device tilt, set by the host.</summary>
		public static Vector3 acceleration;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		/// <summary>Raised by Quit; the host ends on it.</summary>
		public static event Action quitting;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void Quit() => quitting?.Invoke();
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class AsyncOperation { }
}
