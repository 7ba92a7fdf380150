using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part, and no more: the screen, the game server on this machine, the root object
/// with PisApplication, and the messages Unity and the native side would send it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Console.WriteLine("== screen 640x1136");
		Screen.SetResolution(640, 1136, false);

		GameServer server = new GameServer(GameServer.FreePort());
		server.Start();
		Console.WriteLine("== game server stand-in at " + server.Address);
		NetworkManager.sInstance.versionMessage = server.Address + "/app/appmanager?type=getClientUpdate";
		GetServerDataControler.GDC.serverAddress = server.Address;

		Console.WriteLine("== Awake");
		GameObject root = new GameObject("PisApplication");
		root.AddComponent<PisApplication>();

		Console.WriteLine("== Start");
		root.SendMessage("Start");
		Console.WriteLine("catalogue: " + ItemConfig.itemDic.Count + " items owned, " + ItemConfig.SDitemDic.Count + " in the store");

		Console.WriteLine("== DownRole, from the native side");
		root.GetComponent<PisApplication>().DownRole();

		Console.WriteLine("== Update with Escape pressed");
		Input.keysDown.Add(KeyCode.Escape);
		root.SendMessage("Update");
		Input.keysDown.Clear();

		Console.WriteLine("== OnApplicationQuit");
		root.SendMessage("OnApplicationQuit");
		server.Stop();
	}
}
