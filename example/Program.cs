// The host's part: registers the scenes, loads "MainMenu", runs a second of frames, then turns each typed
// line into a tap, a key, a swipe, a slide, a move or a contact, runs a frame and prints what the scripts logged.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene builders are registered before the first load, since a scene name with no builder only
// logs an error.
Scenes.Register();
SceneManager.LoadScene("MainMenu");
Engine.Frame();
Engine.Run(1f);
Show();
// Reads until input ends. Blank lines are skipped and are not echoed.
for (string line; (line = Console.ReadLine()) != null;)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	Console.WriteLine("> " + line);
	try
	{
		Command(words);
	}
	catch (Exception e)
	{
		// Tap calls the game's method through reflection, which wraps whatever it throws. The
		// inner exception is printed in the frame loop's one-line form, and other errors from a
		// bad command are printed after a question mark.
		if (e is TargetInvocationException)
			Engine.Report(e.InnerException);
		else
			Console.WriteLine("? " + e.Message);
	}
}

static GameObject Named(string name)
{
	// Also matches copies whose names end in "(Clone)".
	return GameObject.Find(name) ?? GameObject.Find(name + "(Clone)") ?? throw new ArgumentException("no active object named " + name);
}

static void Command(string[] words)
{
	string[] contacts = { "enter", "stay", "exit", "hit" };
	string[] messages = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", "OnCollisionEnter" };
	// Every command except wait and show ends with one frame, so the scripts see the new input in
	// that frame's Update. The input is cleared when the frame ends.
	switch (words[0])
	{
		case "wait":
			Engine.Run(float.Parse(words[1]));
			return;
		case "key":
			Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
			break;
		case "swipe":
			// A swipe spans two frames: the touch goes down at x 500 and lifts at 500 plus the
			// given distance, so "swipe -200" lifts at x 300.
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(500, 300) } };
			Engine.Frame();
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(500 + float.Parse(words[1]), 300) } };
			break;
		case "move":
			GameObject moved = Named(words[1]);
			moved.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
			if (moved.GetComponent<Rigidbody>() != null)
				moved.GetComponent<Rigidbody>().velocity = moved.transform.forward * (words.Length > 5 ? float.Parse(words[5]) : 0);
			break;
		case "slide":
			(Named(words[1]).GetComponent<Slider>() ?? throw new ArgumentException(words[1] + " has no Slider")).value = float.Parse(words[2]);
			Tap(words.Skip(3).ToArray());
			break;
		case "show":
			Show();
			return;
		default:
			// Contact words and messages match by index, so "hit" sends OnCollisionEnter. Any
			// other word is read as a tap.
			int contact = Array.IndexOf(contacts, words[0]);
			if (contact >= 0)
				Engine.Contact(messages[contact], Named(words[1]), Named(words[2]));
			else
				Tap(words);
			break;
	}
	Engine.Frame();
}

/// <summary>A tap on a control wired to that public method of the active component of that type.</summary>
static void Tap(string[] words)
{
	// The first word is Type.Method. Each later word fills the next parameter in order.
	string[] parts = words[0].Split('.');
	// Component types are looked up by short name, and only in the game's own assembly.
	Type type = typeof(MainMenu).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t))
		?? throw new ArgumentException("no component type " + parts[0]);
	Component target = (Component)UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + parts[0]);
	MethodInfo method = type.GetMethod(parts[1]) ?? throw new ArgumentException("no public method " + words[0]);
	// A parameter with no word takes its default value, or the command fails. A BaseEventData
	// parameter takes the name of an object whose first child is the button, which is how the
	// level buttons are built.
	object[] args = method.GetParameters().Select((p, i) =>
		i + 1 >= words.Length ? (p.HasDefaultValue ? p.DefaultValue : throw new ArgumentException(p.Name + " is missing"))
		: p.ParameterType == typeof(BaseEventData) ? new BaseEventData { selectedObject = Pressed(Named(words[i + 1]).transform.GetChild(0).gameObject) }
		: Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray();
	method.Invoke(target, args);
}

/// <summary>A button that is not interactable takes no tap.</summary>
static GameObject Pressed(GameObject button)
{
	return button.GetComponent<Button>().interactable ? button : throw new ArgumentException(button.transform.parent.name + " is locked");
}

/// <summary>What the screen holds: the active texts, images and sounds, the active panels and the fades asked of the animated panels.</summary>
static void Show()
{
	// The list is taken once, so the vehicle list, the panels and the fades below all describe the
	// same objects.
	var shown = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
	foreach (GameObject g in shown)
	{
		if (g.GetComponent<Text>() != null)
			Console.WriteLine(g.name + ": " + g.GetComponent<Text>().text.Replace("\n", " | "));
		if (g.GetComponent<Image>() != null)
			Console.WriteLine(g.name + ": image " + g.GetComponent<Image>().sprite?.name + " " + g.GetComponent<Image>().color);
		if (g.GetComponent<Renderer>() != null)
			Console.WriteLine(g.name + ": texture offset " + g.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x.ToString("F3"));
		if (g.name == "MainCamera")
			Console.WriteLine(g.name + ": facing " + g.transform.forward);
		if (g.GetComponent<AudioSource>() != null)
			Console.WriteLine(g.name + ": sound volume " + g.GetComponent<AudioSource>().volume + (g.GetComponent<AudioSource>().isPlaying ? " playing" : ""));
	}
	if (GameObject.Find("CameraTarget") != null)
		Console.WriteLine("vehicles shown: " + string.Join(", ", shown.Where(g => g.transform.parent?.name == "Vehicles").Select(g => g.name)) + "; camera target at " + GameObject.Find("CameraTarget").transform.position);
	Console.WriteLine("panels: " + string.Join(", ", shown.Select(g => g.name).Where(n => n.EndsWith("Panel") || n.EndsWith("UI"))));
	foreach (Animator animator in shown.Select(g => g.GetComponent<Animator>()).Where(a => a != null && a.triggers.Count > 0))
	{
		Console.WriteLine(animator.name + " asked to fade: " + string.Join(", ", animator.triggers));
		// Cleared after printing, so each fade request is reported once.
		animator.triggers.Clear();
	}
}
