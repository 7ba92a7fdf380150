// Stand-in for the Unity engine's Resources and TextAsset, which are not on this machine and are not
// rebuilt. Text files under the program's Resources folder load; prefabs and art are not rebuilt.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string content;

		public TextAsset(string content)
		{
			this.content = content;
		}

		public string text
		{
			get { return content; }
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// A TextAsset for the text file whose path without its extension is path; null for anything
		/// else.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Resources", path));
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
