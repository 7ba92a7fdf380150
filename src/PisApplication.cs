/*
 * Root application component: Awake initializes the Umeng and ShareSDK wrappers, and Start
 * initializes application state, registers this object as the window for AndroidAndIOSManager and
 * requests the work IP. Its public methods show or hide prompt windows or switch application
 * state.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using cn.sharesdk.unity3d;

public class PisApplication : MonoBehaviour
{
	private int touchCountNumber = 0;
	
	private bool allowQuitting = false;
	
	public int everydayTimes = 0;//每天分享获奖次数
	
	public int everyTimesMoney = 0;//每天分享获奖的钱数
	
	void Awake()
	{
		UmengSDKManager.sInstance.Initialization();
		// Receives this GameObject's name, not a reference to it.
		ShareSDKManager.sInstance.Initialization(gameObject.name);
	}
	
	void Start()
	{
		ApplicationStateManager.sInstance.Initialization();
		
		AndroidAndIOSManager.sInstance.window = this.gameObject;
		
		GetServerDataControler.GDC.GetWorkIP(this.gameObject);
	}
	
	
	void Update()
	{
		// On Android the back button arrives as KeyCode.Escape, so this routes it to
		// WindowManager's back handling.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			WindowManager.sInstance.BackButtonOnClick();
			touchCountNumber = touchCountNumber + 1;

		}
		
		if(Input.GetKeyDown(KeyCode.Home))
		{
			Application.runInBackground = true;
		}
	}
	
	
	public void Quit()
	{
		ShareSDK.close();
		allowQuitting = true;
	}
	/// <summary>
	/// Quit sets allowQuitting, so ShareSDK.close runs here only when Quit was not already called.
	/// </summary>
	void OnApplicationQuit()
	{
		if (!allowQuitting)
		{
			Quit();
		}
	}

	IEnumerator DelayedQuit()
	{
		yield return new WaitForSeconds(0.5f);
		allowQuitting = true;
		Quit();
	}
	
	public void DownRole()
	{
		// Arguments give the window, the object and method name ("OnClicDown") for the click, and
		// two info_ identifiers; the empty strings fill the remaining slots.
		WindowManager.sInstance.Show("PromptBoxWindow",gameObject,"OnClicDown","info_0082","info_0068","","","","");
	}
	
	public void DownNoRole()
	{
		WindowManager.sInstance.Show("PromptBoxWindow",gameObject,"OnClicDown","info_0083","info_0068","","","","");
	}

	public void OnBueFail()
	{
		WindowManager.sInstance.Hide("LoadingWindow");
		WindowManager.sInstance.haveInfoWindow=true;
		WindowManager.sInstance.Show("PromptBoxWindow",gameObject,"","info_0031","info_0068","","","","");
	}
	
	void OnClicDown()
	{
		WindowManager.sInstance.Hide("PromptBoxWindow");
	}
	

	public void FindErrorToMain()
	{
		
		WindowManager.sInstance.Hide("PromptBoxWindow");
		
		RoleManager.sInstance.ClearRoleList();
		// Clears the cached roles before switching to the login state.
		ApplicationStateManager.sInstance.ChangeState(ApplicationState.AS_Login);
	}
	

	public void ShowIKnowGetMoney(){
		WindowManager.sInstance.Show("ShareMoneyWindow");
	}
	
	public void RenWuShareResult(){
		WindowManager.sInstance.Show("RenWuRewardWindow");
	}


	//换脸失败
	public void ChangeRoleFail()
	{
		WindowManager.sInstance.Hide("LoadingWindow");
		WindowManager.sInstance.haveInfoWindow=true;
			
		WindowManager.sInstance.Show("PromptBoxWindow",gameObject,"OnClicDown","info_0023","info_0068","","","","");
			
	}
	#region 截图
	IEnumerator ScreenShot()
	{
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.ARGB32, false);  			
		// The texture is allocated first, but pixels are read only after the frame finishes
		// rendering, since ReadPixels copies what is currently rendered.
		yield return new WaitForEndOfFrame();
			
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false);
		tex.Apply ();		
		byte[] bytes = tex.EncodeToPNG ();		
		tex.Compress (false);		
		string name = GlobalSetting.GetSaveShotPath () + "/mainscreenshot.png";
		System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
		// The writer's encoding only affects strings; Write(byte[]) writes the PNG bytes
		// unchanged, and each call overwrites mainscreenshot.png.
		System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
		sw.Write (bytes);
		sw.Close ();
		flstr.Close ();
	}
	#endregion
}
