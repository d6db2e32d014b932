using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the host as a user does: its own process, commands on standard input, PLAYERPREFS in a
/// temporary folder that lasts for the test, so that one run can follow another.
/// </summary>
public class Game
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid() + ".txt");
	public bool adReady;

	public string Run(params string[] commands)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, adReady ? "AdReadyHost.dll" : "host.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		start.Environment["PLAYERPREFS"] = prefs;
		using Process process = Process.Start(start);
		System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
		process.StandardInput.Write(string.Join("\n", commands) + "\n");
		process.StandardInput.Close();
		process.WaitForExit();
		string text = output.Result;
		if (text.Contains("Exception"))
			throw new Exception(text);
		return text;
	}

	public Dictionary<string, string> Saved()
	{
		return File.ReadAllLines(prefs).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
	}

	public int SavedInt(string key)
	{
		string value;
		return Saved().TryGetValue(key, out value) ? int.Parse(value) : 0;
	}

	public void Save(params string[] lines)
	{
		File.AppendAllLines(prefs, lines);
	}

	public static string Day(int daysFromToday)
	{
		return DateTime.Today.AddDays(daysFromToday).ToString("yyyy-MM-dd");
	}
}
