using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The actions a role can play, keyed by their id.
/// </summary>
public static class ActionAnimationConfig
{
	/// <summary>
	/// Resource name, without extension, for passing to LoadConfig through Resources.Load.
	/// </summary>
	public static string FILE_NAME = "ActionAnimationConfig";
	private static Dictionary<uint, IActionAnimation> actionDic = new Dictionary<uint, IActionAnimation>();

	/// <summary>
	/// Reads the Action elements under the root Actions; loading again replaces actions of the same id.
	/// </summary>
	public static void LoadConfig(string configPath)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(configPath);
		XmlDocument XmlDoc = new XmlDocument();
		XmlDoc.LoadXml(textAsset.text);
		foreach (XmlElement xe in XmlDoc.SelectNodes("Actions/Action"))
		{
			IActionAnimation action = new IActionAnimation();
			action.ActionId = UInt32.Parse(xe.GetAttribute("id"));
			action.StateName = xe.GetAttribute("stateName");
			action.PauseFrames = float.Parse(xe.GetAttribute("pauseFrames"), CultureInfo.InvariantCulture);
			actionDic[action.ActionId] = action;
		}
	}

	/// <summary>
	/// Returns null for an id that was not loaded.
	/// </summary>
	public static IActionAnimation GetActionAnimation(uint id)
	{
		if (actionDic.ContainsKey(id))
			return actionDic[id];
		return null;
	}
}
