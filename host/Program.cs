// The host: does Unity's part for the game's scripts. It holds the build list, builds each scene
// in code (Scenes.cs, Levels.cs), runs the frames and takes typed commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		/// <summary>
		/// Registration must come before LoadScene(0), since scene 0 is the first entry Register
		/// adds, Splash. Prefs come from the file named by PLAYERPREFS, or playerprefs.txt. Lines
		/// are read until quit is set or input ends.
		/// </summary>
		public static void Main()
		{
			PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
			Scenes.Register();
			Engine.LoadScene(0);
			string line;
			while (!Engine.quit && (line = Console.ReadLine()) != null)
				Run(line.Trim());
		}

		static void Run(string line)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			// Everything after the command word, trimmed; tree uses it as the object name and the
			// error messages echo it.
			string rest = line.Substring(words[0].Length).Trim();
			// Unity starts a scene's scripts before it delivers any input.
			if (words[0] == "key" || words[0] == "send" || words[0] == "slider")
				Engine.RunStarts();
			switch (words[0])
			{
			case "frames":
				// Runs up to the given count of frames and stops early once a frame sets quit; a
				// missing or non-numeric count throws.
				for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
					Engine.Frame();
				break;
			case "key":
				Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				break;
			case "send":
				// The word after the object path is the message name and the next word, if any, is
				// its argument; later words are ignored. For "send Loader Go 3", at is 1, so
				// Loader gets Go with the int 3.
				int at = PathEnd(words);
				if (at < 0)
					Engine.Log("no such object: " + rest);
				else if (at + 2 < words.Length)
					GameObject.Find(Join(words, at)).SendMessage(words[at + 1], Argument(words[at + 2]));
				else
					GameObject.Find(Join(words, at)).SendMessage(words[at + 1]);
				break;
			case "slider":
				at = PathEnd(words);
				if (at < 0)
					Engine.Log("no such object: " + rest);
				else
					GameObject.Find(Join(words, at)).GetComponent<UISlider>().value = Number(words[at + 1]);
				break;
			case "tree":
				// With no name every root is printed; with a name only that object's subtree is
				// printed.
				GameObject top = rest.Length > 0 ? GameObject.Find(rest) : null;
				if (rest.Length > 0 && top == null)
					Engine.Log("no such object: " + rest);
				else foreach (GameObject root in top != null ? new[] { top } : Engine.Roots().ToArray())
					Print(root, 0);
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Engine.Log("unknown command: " + line);
				break;
			}
		}

		/// <summary>The last word of the longest run of words that names an active object (names may hold spaces).</summary>
		static int PathEnd(string[] words)
		{
			// Starting at the second-to-last word keeps at least one word after the path, and
			// counting down makes the longest matching name win.
			for (int at = words.Length - 2; at >= 1; at--)
				if (GameObject.Find(Join(words, at)) != null)
					return at;
			return -1;
		}

		/// <summary>
		/// Joins words 1 through last: Skip drops the command and Take keeps last words.
		/// </summary>
		static string Join(string[] words, int last) { return string.Join(" ", words.Skip(1).Take(last)); }

		static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Tries int, then invariant float, then falls back to the word itself: "3" gives int 3,
		/// "0.5" a float, "Home" a string.
		/// </summary>
		static object Argument(string word)
		{
			int i;
			float f;
			if (int.TryParse(word, out i))
				return i;
			return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? (object)f : word;
		}

		static void Print(GameObject go, int depth)
		{
			// An inactive object hides its whole subtree, children included.
			if (!go.activeInHierarchy)
				return;
			string line = new string(' ', depth * 2) + go.name + " [" + go.tag + "] " + go.transform.position;
			if (go.GetComponent<UILabel>() != null)
				line += " text=\"" + go.GetComponent<UILabel>().text + "\"";
			if (go.GetComponent<UISlider>() != null)
				line += " value=" + go.GetComponent<UISlider>().value.ToString("F2", CultureInfo.InvariantCulture);
			if (go.GetComponent<UITexture>() != null)
				line += " texture=" + go.GetComponent<UITexture>().enabled;
			if (go.GetComponent<UIButton>() != null)
				line += " isEnabled=" + go.GetComponent<UIButton>().isEnabled;
			Engine.Log(line);
			for (int i = 0; i < go.transform.childCount; i++)
				Print(go.transform.GetChild(i).gameObject, depth + 1);
		}
	}
}
