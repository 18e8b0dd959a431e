using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads MainMenu, then reads one command a line from standard input and
/// hands it to the live scene as a click, slider, trigger, touch or tilt would, until the input ends
/// or the game quits.
/// </summary>
public static class Program
{
	public const float FrameSeconds = 0.05f;

	public static void Main()
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		Scenes.Register();
		SceneManager.LoadScene("MainMenu");
		Engine.Frame(0);
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Run(line);
		}
	}

	/// <summary>
	/// Runs one command; one that acts (the cases that break) then ends its frame, so that a scene
	/// load it caused takes place; wait runs its own frames, and show and get only read.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case null:
					return;
				case "click":
					Click(words[1], words.Skip(2).ToArray());
					break;
				case "slide":
					((Slider)Get(words[1])).value = Number(words[2]);
					break;
				case "enter":
					Send(words[1], "OnTriggerEnter", PlayerCollider());
					break;
				case "exit":
					Send(words[1], "OnTriggerExit", PlayerCollider());
					break;
				case "hit":
					Send(words[1], "OnCollisionEnter", new Collision(Engine.Live.FirstOrDefault(o => o.tag == words[2]) ?? throw new ArgumentException("no live object tagged " + words[2])));
					break;
				case "drag":
					Wheel().OnDrag(new PointerEventData { delta = new Vector2(Number(words[1]), 0) });
					break;
				case "release":
					Wheel().OnPointerUp(new PointerEventData());
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(words[1]), 0, 0);
					break;
				case "wait":
					for (int frame = (int)Math.Round(Number(words[1]) / FrameSeconds); frame > 0; frame--)
					{
						Engine.Frame(FrameSeconds);
					}
					return;
				case "show":
					Show();
					return;
				case "get":
					Console.WriteLine(words[1] + " = " + (Get(words[1]) ?? "null"));
					return;
				default:
					throw new ArgumentException("unknown command " + words[0]);
			}
			Engine.Frame(0);
		}
		catch (Exception e)
		{
			Exception cause = e is TargetInvocationException ? e.InnerException : e;
			Console.WriteLine((cause is ArgumentException ? "" : "error: ") + cause.Message);
		}
	}

	static Component Component(string type)
	{
		return Engine.Live.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == type)
			?? throw new ArgumentException("no live " + type);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static Collider PlayerCollider()
	{
		return Engine.Live.Where(o => o.tag == "Player").Select(o => o.GetComponent<Collider>()).FirstOrDefault(c => c != null)
			?? throw new ArgumentException("no live player car");
	}

	static SteeringWheel Wheel()
	{
		return (SteeringWheel)Component("SteeringWheel");
	}

	/// <summary>
	/// "Type.Method": calls that public method of the live component, the arguments read as its
	/// parameters' types.
	/// </summary>
	static void Click(string target, string[] args)
	{
		string[] parts = target.Split('.');
		Component component = Component(parts[0]);
		MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == parts.Last() && m.GetParameters().Length == args.Length)
			?? throw new ArgumentException("no method " + target + " taking " + args.Length + " arguments");
		method.Invoke(component, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
	}

	/// <summary>
	/// Calls the engine message (OnTriggerEnter and the like) of the live component of that type.
	/// </summary>
	static void Send(string type, string message, object argument)
	{
		Component component = Component(type);
		MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?? throw new ArgumentException(type + " has no " + message);
		method.Invoke(component, new[] { argument });
	}

	/// <summary>
	/// "Type.member.member": the value of that member chain, starting at the live component.
	/// </summary>
	static object Get(string path)
	{
		string[] parts = path.Split('.');
		object value = Component(parts[0]);
		foreach (string name in parts.Skip(1))
		{
			Type type = value.GetType();
			FieldInfo field = type.GetField(name);
			PropertyInfo property = type.GetProperty(name);
			if (field == null && property == null)
			{
				throw new ArgumentException("no member " + name + " on " + type.Name);
			}
			value = field != null ? field.GetValue(value) : property.GetValue(value);
		}
		return value;
	}

	static void Show()
	{
		Console.WriteLine("scene " + Engine.SceneName + ", time scale " + Time.timeScale);
		foreach (GameObject o in Engine.Live)
		{
			Text text = o.GetComponent<Text>();
			Console.WriteLine("  " + o.name + (text != null ? ": " + text.text : ""));
		}
		Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
	}
}
