using UnityEngine;

/// <summary>
/// Tells the native side that a capture is ready. The native side answers to window.
/// </summary>
public class AndroidAndIOSManager
{
	public GameObject window;

	#region 单件
	public AndroidAndIOSManager ()
	{
	}

	private static AndroidAndIOSManager instance = null;

	public static AndroidAndIOSManager sInstance {
		get {
			if (instance == null) {
				instance = new AndroidAndIOSManager ();
			}
			return instance;
		}
	}
	#endregion

	public void NoticeGenerationHead()
	{
		CallActivity("NoticeGenerationHead");
	}

	public void ChangeRoleShare()
	{
		CallActivity("ChangeRoleShare");
	}

	/// <summary>
	/// Calls the current Android activity's method with window's name. It does nothing on other
	/// platforms.
	/// </summary>
	private void CallActivity(string method)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call(method, window.name);
		}
	}
}
