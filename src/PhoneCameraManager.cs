/*
 * Opens a native camera screen: each public entry calls both the Android and the iOS helper, and
 * each helper checks the runtime platform, so only the one matching the device does anything.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class PhoneCameraManager : MonoBehaviour {
	
	public static PhoneCameraManager sInstance = null;
	
	void Awake()
	{
		// Holds the last instance to run Awake; it stays null until then.
		sInstance = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ActivateCamera()
	{
		ActicvateAndroidCamera();
		ActicvateIOSCamera();
		Debug.Log("这里是安卓设备^_^");
	}
	
	public void ActivateExpressionCamera()
	{
		ActicvateAndroidExpCamera();
		ExpressionActivateCamera();
		Debug.Log("这里是安卓设备^_^");
	}
	
	private void ActicvateAndroidCamera()
	{
		if (Application.platform == RuntimePlatform.Android)
		{ 
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			// Invokes the Java method StartCameraActivity on Unity's current Android activity with
			// a mode string; the expression variant differs only in that string.
			jo.Call("StartCameraActivity", "androidCamera");
		}
	}
	
	private void ActicvateAndroidExpCamera()
	{
		if (Application.platform == RuntimePlatform.Android)
		{ 
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			jo.Call("StartCameraActivity", "ExpCamera");
		}
	}
	
	//这个是调用系统的摄像机
	[DllImport ("__Internal")]
	private static extern void _ExpressionActivateCamera();
	private void ExpressionActivateCamera()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_ExpressionActivateCamera();
			
		}
	}
	
	/// <summary>
	/// Bound to a native symbol linked into the iOS player, which is why its wrapper only calls it
	/// on IPhonePlayer.
	/// </summary>
	[DllImport ("__Internal")]  
	private static extern void _ActivateCamera();
	private void ActicvateIOSCamera()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_ActivateCamera();
			
		}
	}
	
}
