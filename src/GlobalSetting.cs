using UnityEngine;

/// <summary>
/// Paths the game shares between its parts.
/// </summary>
public static class GlobalSetting
{
	/// <summary>
	/// The Resources folder that holds the atlas prefabs of the tool panels.
	/// </summary>
	public static string ToolsAtlasResources = "ToolsAtlas/";

	/// <summary>
	/// Where the captures are written and read back for sharing.
	/// </summary>
	public static string GetSaveShotPath()
	{
		return Application.persistentDataPath;
	}
}
