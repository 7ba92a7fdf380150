// Stand-ins for the Unity engine's Application, RuntimePlatform, Screen, SystemInfo and Debug, which
// are not on this machine and are not rebuilt.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		/// <summary>
		/// Host control: the platform the player runs on, a desktop player unless the host sets it.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool runInBackground;

		/// <summary>
		/// A folder beside the program, made on first use.
		/// </summary>
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
		}
	}

	public static class Screen
	{
		private static int screenWidth = 640;
		private static int screenHeight = 1136;

		public static int width
		{
			get { return screenWidth; }
		}

		public static int height
		{
			get { return screenHeight; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			screenWidth = width;
			screenHeight = height;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Environment.MachineName; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
