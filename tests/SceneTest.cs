using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens a scene through the example's builders, from empty PlayerPrefs, and drives it with the
/// example's commands.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Input.acceleration = new Vector3();
	}

	protected static void Open(string scene, int level = 0)
	{
		LevelSelection.levelSelected = level;
		SceneManager.LoadScene(scene);
		Engine.Frame(0);
	}

	/// <summary>
	/// Runs the commands, fails on any that the scene could not take or that threw, and returns what
	/// they printed.
	/// </summary>
	protected static string Run(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			foreach (string command in commands)
			{
				Program.Run(command);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.DoesNotMatch("(?m)^(error:|no |unknown)", printed.ToString());
		return printed.ToString();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static int ActivePanel(GameObject[] panels)
	{
		return Array.FindIndex(panels, panel => panel.activeSelf);
	}
}
