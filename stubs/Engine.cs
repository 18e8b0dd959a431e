// Stand-in for the Unity engine's scene loading and player loop: the host registers a builder for
// each scene and runs frames; the scene's behaviours get Awake, OnEnable, Start, Update and Invoke.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static string pending;
		static int pendingFrames;
		static double time;

		public static string SceneName { get; private set; }

		/// <summary>The active objects of the loaded scene, in the order they were made.</summary>
		public static IEnumerable<GameObject> Live => objects.Where(o => o.activeInHierarchy);

		public static void Register(string scene, Action builder) => builders[scene] = builder;

		/// <summary>The scene switches at the end of the frame after the given number of frames.</summary>
		internal static void Load(string scene, int frames)
		{
			pending = scene;
			pendingFrames = frames;
		}

		internal static void Schedule(MonoBehaviour behaviour, string method, float delay) => invokes.Add((behaviour, method, time + delay));

		/// <summary>Runs one frame of the given seconds: Updates, then the due Invokes (to a tenth of a
		/// millisecond), then a pending scene load.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours().Where(IsLive))
			{
				Begin(behaviour);
				Call(behaviour, "Update");
			}
			foreach (var due in invokes.Where(i => i.due <= time + 1e-4).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(due);
				Call(due.behaviour, due.method);
			}
			if (pending != null && pendingFrames-- == 0)
			{
				Build();
			}
		}

		static void Build()
		{
			string scene = pending;
			pending = null;
			objects.Clear();
			invokes.Clear();
			awoken.Clear();
			started.Clear();
			SceneName = scene;
			builders[scene]();
			foreach (MonoBehaviour behaviour in Behaviours().Where(IsLive))
			{
				Awake(behaviour);
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(IsLive))
			{
				Begin(behaviour);
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

		static bool IsLive(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static void Awake(MonoBehaviour behaviour)
		{
			if (awoken.Add(behaviour))
			{
				Call(behaviour, "Awake");
				Call(behaviour, "OnEnable");
			}
		}

		static void Begin(MonoBehaviour behaviour)
		{
			Awake(behaviour);
			if (started.Add(behaviour))
			{
				Call(behaviour, "Start");
			}
		}

		static void Call(MonoBehaviour behaviour, string method)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			try
			{
				behaviour.GetType().GetMethod(method, flags, null, Type.EmptyTypes, null)?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
