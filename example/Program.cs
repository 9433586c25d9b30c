using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the scripts in src/: it loads the scenes that they ask for, passes
/// the player's input lines to them, runs frames after each line and prints what the screen shows.
/// </summary>
public static class Program
{
	// The input word for each button, and the method that the button calls on the scripts holding it.
	static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
	{
		{ "play", "OnClickedPlay" }, { "home", "OnClickedBackToHome" }, { "maps", "OnClickedBackToMap" },
		{ "map", "OpenMap" }, { "next", "NextPage" }, { "back", "BackPage" }, { "pause", "OnClickedPauseGame" },
	};

	public static void Main()
	{
		Console.WriteLine(Do("menu"));
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Console.WriteLine(Do(line.Trim()));
		}
	}

	/// <summary>
	/// Carries out one input line, runs the frames that follow it and returns what the screen shows.
	/// </summary>
	public static string Do(string line)
	{
		string[] words = line.Split(' ');
		string arg = words.Length > 1 ? words[1] : "";
		if (Buttons.TryGetValue(words[0], out string method))
		{
			foreach (MonoBehaviour script in Engine.All<MonoBehaviour>())
			{
				script.GetType().GetMethod(method + arg)?.Invoke(script, null);
			}
		}
		else if (words[0] == "level")
		{
			Engine.All<LevelItem>().FirstOrDefault(item => item.Level.LevelIndex.ToString() == arg)?.OnClickedButton();
		}
		else if (words[0] == "escape")
		{
			Engine.Press(KeyCode.Escape);
		}
		else if (words[0] == "set")
		{
			Set(arg, words[2]);
		}
		else if (words[0] == "combo")
		{
			JMFRelay.OnEndComboListener?.Invoke(int.Parse(arg));
		}
		else if (words[0] == "menu")
		{
			Application.LoadLevel("Menu");
		}
		Engine.Run(words[0] == "wait" ? float.Parse(arg, CultureInfo.InvariantCulture) : 0);

		string asked = Engine.Requested;
		Engine.Requested = null;
		if (asked == "LoadingScreen")
		{
			// The game scene's first frame runs with the next line, so its goals can be set before.
			Scenes.Game();
			return "LoadingScreen\n";
		}
		if (asked != null)
		{
			Scenes.Menu();
			Engine.Run(0);
		}
		return string.Concat(Engine.Roots.Select(root => Show(root, "")));
	}

	// The board's part: sets a field of GameManager or WinningConditions; a list is comma separated.
	static void Set(string field, string value)
	{
		foreach (Component board in Engine.All<Component>().Where(c => c is GameManager || c is WinningConditions))
		{
			FieldInfo f = board.GetType().GetField(field);
			if (f == null) continue;
			Type type = f.FieldType;
			f.SetValue(board, type == typeof(int[]) ? value.Split(',').Select(int.Parse).ToArray()
				: type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
		}
	}

	// An active object on a line of its own, or with its children when none of them has children.
	static string Show(GameObject obj, string indent)
	{
		if (!obj.activeSelf) return "";
		List<GameObject> children = obj.transform.Cast<Transform>().Select(t => t.gameObject).Where(c => c.activeSelf).ToList();
		bool leaves = children.All(c => !c.transform.Cast<Transform>().Any());
		string line = indent + Describe(obj) + (leaves ? string.Concat(children.Select(c => "  " + Describe(c))) : "") + "\n";
		return leaves ? line : line + string.Concat(children.Select(c => Show(c, indent + "  ")));
	}

	static string Describe(GameObject obj)
	{
		Text text = obj.GetComponent<Text>();
		Image image = obj.GetComponent<Image>();
		Slider slider = obj.GetComponent<Slider>();
		Toggle toggle = obj.GetComponent<Toggle>();
		float x = obj.transform.localPosition.x;
		return obj.name
			+ (text != null ? " \"" + text.text + "\"" : "")
			+ (image?.sprite != null ? " [" + image.sprite.name + "]" : "")
			+ (image != null && image.color.r != 255 ? " grey" : "")
			+ (slider != null ? " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) : "")
			+ (toggle != null ? (toggle.isOn ? " (o)" : " ( )") : "")
			+ (x != 0 ? " x=" + x : "");
	}
}
