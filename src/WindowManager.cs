using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows and hides the game's windows by name. Each window is made once and reused; the order in
/// which they were shown is kept for the back button.
/// </summary>
public class WindowManager
{
	public bool haveInfoWindow = false;

	private Dictionary<string, GameObject> windowDic = new Dictionary<string, GameObject>();
	private List<string> shownOrder = new List<string>();

	#region 单件
	public WindowManager ()
	{
	}

	private static WindowManager instance = null;

	public static WindowManager sInstance {
		get {
			if (instance == null) {
				instance = new WindowManager ();
			}
			return instance;
		}
	}
	#endregion

	/// <summary>
	/// Returns null for a window that was never shown.
	/// </summary>
	public GameObject GetWindow(string name)
	{
		if (windowDic.ContainsKey(name))
			return windowDic[name];
		return null;
	}

	/// <summary>
	/// Made from its prefab in Resources where there is one, else as a blank GameObject of that name.
	/// </summary>
	public GameObject Show(string name)
	{
		GameObject window = GetWindow(name);
		if (window == null) {
			GameObject prefab = Resources.Load(name, typeof(GameObject)) as GameObject;
			window = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject(name);
			window.name = name;
			windowDic.Add(name, window);
		}
		window.SetActive(true);
		shownOrder.Remove(name);
		shownOrder.Add(name);
		Debug.Log("Show " + name);
		return window;
	}

	/// <summary>
	/// Shows the window with text1, a text key, on its label. A click on the window sends function
	/// to target, unless function is empty.
	/// </summary>
	public void Show(string name, GameObject target, string function, string text1, string text2, string text3, string text4, string text5, string text6)
	{
		GameObject window = Show(name);
		UILabel label = window.GetComponent<UILabel>();
		if (label == null)
			label = window.AddComponent<UILabel>();
		label.text = text1;
		UIEventListener.Get(window).onClick = delegate(GameObject go) {
			if (!string.IsNullOrEmpty(function))
				target.SendMessage(function);
		};
	}

	public void Hide(string name)
	{
		GameObject window = GetWindow(name);
		if (window != null && window.activeSelf) {
			window.SetActive(false);
			Debug.Log("Hide " + name);
		}
	}

	public void HideAll()
	{
		foreach (string name in windowDic.Keys)
			Hide(name);
	}

	/// <summary>
	/// Hides the window shown last that is still open.
	/// </summary>
	public void BackButtonOnClick()
	{
		for (int i = shownOrder.Count - 1; i >= 0; i--) {
			if (windowDic[shownOrder[i]].activeSelf) {
				Hide(shownOrder[i]);
				return;
			}
		}
	}
}
