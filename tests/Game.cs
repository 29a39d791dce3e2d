/*
 * Plays the game the way a player would, through helpers: loading scenes, finding objects, sending
 * contacts, tapping buttons and capturing console output. Every path to a level goes through Menu,
 * which clears PlayerPrefs first, so a test always starts from a first launch.
 */
using System;
using Xunit;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>Loads the example's scenes and plays them as a player does.</summary>
public static class Game
{
	/// <summary>
	/// Runs once before the first use of Game, so scene builders are registered before any
	/// LoadScene.
	/// </summary>
	static Game()
	{
		Scenes.Register();
	}

	public static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		// LoadScene only records a pending scene; this frame carries out the load. The following
		// second lets start-up work run.
		Engine.Frame();
		Engine.Run(1f);
	}

	/// <summary>A first start: nothing saved.</summary>
	public static MainMenu Menu()
	{
		PlayerPrefs.DeleteAll();
		// timeScale is reset because a test that paused the game leaves it at 0.
		Time.timeScale = 1;
		Load("MainMenu");
		return Find<MainMenu>();
	}

	public static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static GameObject Named(string name)
	{
		// Objects created from prefabs carry a "(Clone)" suffix, so that name is tried second.
		return GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
	}

	public static string Text(string name)
	{
		return Named(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	public static void Contact(string message, string a, string b)
	{
		Engine.Contact(message, Named(a), Named(b));
	}

	public static BaseEventData Tap(string button)
	{
		// levelLoad reads the button's first child as the tapped object.
		return new BaseEventData { selectedObject = Named(button).transform.GetChild(0).gameObject };
	}

	/// <summary>From the main menu to the level of that index, in that difficulty, with the first vehicle.</summary>
	public static GameAssets Level(int level, int mode = 2)
	{
		MainMenu menu = Menu();
		PlayerPrefs.SetInt("GameMode", mode);
		PlayerPrefs.SetInt("LevelUnlocked0", level);
		menu.StartGame();
		Engine.Run(1.5f);
		menu.VehiclePanelToLevelSelection();
		// With five buttons to a page, level 7 needs 7 / 5 = 1 page move and level 19 needs 3.
		// Buttons are numbered from 1, so level 1 is "2_Bttn".
		for (int page = 0; page < level / 5; page++)
			menu.MoveLevelPanel(1);
		menu.levelLoad(Tap(level + 1 + "_Bttn"));
		Engine.Run(1f);
		Assert.Equal("Level_" + level, SceneManager.GetActiveScene().name);
		return Find<GameAssets>();
	}

	public static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// The console writer is restored in finally, so a throwing action can't leave output
		// redirected.
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
