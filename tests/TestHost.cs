using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the game's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests do in the engine's place: read the log, reset the catalogue, run the game server.
/// </summary>
public static class TestHost
{
	private static GameServer server;

	/// <summary>
	/// The game server stand-in on this machine, started on first use.
	/// </summary>
	public static GameServer Server
	{
		get
		{
			if (server == null)
			{
				server = new GameServer(GameServer.FreePort());
				server.Start();
			}
			return server;
		}
	}

	/// <summary>
	/// Runs the action and returns what it logged, to standard output and error alike.
	/// </summary>
	public static string Capture(Action action)
	{
		TextWriter output = Console.Out, error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Console.SetError(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(output);
			Console.SetError(error);
		}
		return log.ToString();
	}

	/// <summary>
	/// Empties every dictionary of the catalogue, the store's too, which ItemConfig.Clear keeps.
	/// </summary>
	public static void ResetCatalogue()
	{
		foreach (FieldInfo field in typeof(ItemConfig).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			Dictionary<uint, IItem> dic = field.GetValue(null) as Dictionary<uint, IItem>;
			if (dic != null)
				dic.Clear();
		}
	}

	public static int Count(string log, string text)
	{
		return log.Split(text).Length - 1;
	}
}

/// <summary>
/// A component that records the messages the game sends to its object.
/// </summary>
public class Receiver : MonoBehaviour
{
	public List<string> messages = new List<string>();

	void GetScreenShotSuccess() { messages.Add("GetScreenShotSuccess"); }
	void GoShow() { messages.Add("GoShow"); }
	void SetAllButtonEnable() { messages.Add("SetAllButtonEnable"); }
	void SetPackageDisplay(int page) { messages.Add("SetPackageDisplay " + page); }
}
