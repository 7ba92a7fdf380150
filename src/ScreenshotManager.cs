/*
 * Lazily created singleton that captures the screen or a rectangle of it into image files under
 * GlobalSetting.GetSaveShotPath(), using coroutines, some of them started through
 * CoroutineProvider. Each capture waits for end of frame before ReadPixels so the frame is fully
 * rendered, and several flows first clear the whole save folder. Animation capture needs SetRole
 * and SetAnimationId (or an explicit action) first; the starters reset progress and run
 * AnimationShotNew, which poses the role at even steps through its clip, writes one numbered PNG
 * per pose and then starts a share with the count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScreenshotManager
{
	private int textureWidth;
	private int textureHeight;
	public int CameraSceneImageNumber = 0;
	public string CameraSceneImageTitle = string.Empty;
	
	public string share_role_id = string.Empty;
	
	public string share_source = string.Empty;
	
	public string share_animation_id = string.Empty;
	
	/// <summary>
	/// Capture rectangle for head, single-frame and animation shots, in screen pixels with Unity's
	/// bottom-left origin; width and height are truncated to int for the texture size.
	/// </summary>
	public Vector2 ExpressionShareScreenBeginPoint ;
	public float ExpressionShareScreenW;
	public float ExpressionShareScreenH;
	

	/// <summary>
	/// Default frame count; AnimationShotNew overwrites it with the clip length times 10, and the
	/// new value carries into later runs.
	/// </summary>
	private int aniShotCount = 9;

	private int curShotCount = 0;
	
	/// <summary>
	/// Pose position passed to role.Play; it starts at 0 and grows by singleStep after each
	/// captured frame.
	/// </summary>
	private float curPlayIndex = 0f;
	
	private float singleStep = 0.1f;
	
	private string aniName = string.Empty;
	
	private uint aniId;
	private IActionAnimation action;
	
	private GameObject backbutton;
	
	private IRole role;
	
	private int mainRoleWidth = 236;
	
	private int mainRoleHeight = 512;
	
	private int gifSize = 300;
	
	#region 单件
	public ScreenshotManager ()
	{
	}

	private static  ScreenshotManager instance = null;
	
	public static ScreenshotManager sInstance {
		get {
			if (instance == null) {
				instance = new ScreenshotManager ();
			}
			return instance;
		}
	}
	#endregion
	
	public int AniShotCount {
		get {
			return aniShotCount;
		}
		set {
			aniShotCount = value;
		}
	}
	
	public int CurShotCount {
		get {
			return curShotCount;
		}
		set {
			curShotCount = value;
		}
	}

	public void SetRole(IRole rl)
	{
		role = rl ;
	}
	
	public void SetAnimationId(uint id)
	{
		aniId = id ;
	}
	
	public void SetRoleName(string name)
	{
		aniName = name;
	}
	
	/// <summary>
	/// Captures the full screen as PNG to mainscreenshot.png, destroys the texture to free it, then
	/// sends GetScreenShotSuccess to obj, which needs a receiver for that message.
	/// </summary>
	public IEnumerator MainScreenShot(GameObject obj)
	{
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.ARGB32, true, true);  			
		yield return new WaitForEndOfFrame();
		tex.ReadPixels (new Rect (0,0, Screen.width, Screen.height), 0, 0, true);
		tex.Apply ();			
		
		byte[] bytes = tex.EncodeToPNG ();		
		UnityEngine.Object.Destroy(tex);
		string name = GlobalSetting.GetSaveShotPath () + "/mainscreenshot.png";
		Debug.Log(name);
		System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
		// The encoding only affects strings; Write(byte[]) writes the bytes unchanged, and closing
		// the writer also closes the stream.
		System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
		sw.Write (bytes);		
		sw.Close ();
		flstr.Close ();
		obj.SendMessage("GetScreenShotSuccess");
	}
	
	//截取摄像机照片
	public IEnumerator CutMainImage(GameObject obj,float BLYValue, float TRYValue)
	{
		//这里要等一会
		yield return new WaitForEndOfFrame();
		
		// Captures the strip between two screen y values, minus one pixel row at each end. For
		// example, BLY 100.4 and TRY 900.9 give tempHeight 800 (truncated), a 798-row texture and
		// a read starting at y 101.4. TRY - BLY must exceed 2 for the height to be positive.
		int tempHeight = (int)(TRYValue-BLYValue);
		
		//这里是截图区域
		Texture2D cutImage = new Texture2D(Screen.width,tempHeight-2,TextureFormat.ARGB32,false);
		
		Rect rect = new Rect(0, BLYValue+1, Screen.width,tempHeight-2);
		
		yield return new WaitForEndOfFrame();
		
		
		cutImage.ReadPixels(rect,0,0,false);
		cutImage.Apply();
		
		// Yielding a plain object makes Unity resume the coroutine on the next frame.
		yield return cutImage;
		
		// TheEncode produces JPEG data, which is written here under a .png name.
		byte[] byt = TheEncode(cutImage);
		
		string name = GlobalSetting.GetSaveShotPath () + "/mianCameraShotImage"+CameraSceneImageNumber.ToString()+".png";
		System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
		System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
		sw.Write (byt);		
		sw.Close ();
		flstr.Close ();
		
		yield return new WaitForEndOfFrame();
		
		obj.SendMessage("GoShow");
	}
	
	public IEnumerator HeadScreenShot()
	{
		DeleteAllFileName();
		
		Texture2D tex = new Texture2D ((int)ExpressionShareScreenW, (int)ExpressionShareScreenH, TextureFormat.ARGB32, false);  			
		yield return new WaitForEndOfFrame();
			
		tex.ReadPixels (new Rect (ExpressionShareScreenBeginPoint.x, ExpressionShareScreenBeginPoint.y, ExpressionShareScreenW, ExpressionShareScreenH), 0, 0, false);
		tex.Apply ();		
		byte[] bytes = tex.EncodeToPNG ();		
		string name = GlobalSetting.GetSaveShotPath () + "/headscreenshot.png";
		System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
		System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
		sw.Write (bytes);
		sw.Close ();
		flstr.Close ();
		
		AndroidAndIOSManager.sInstance.NoticeGenerationHead();

	}
	
	public IEnumerator ChangeRoleScreenShot(GameObject obj)
	{
		DeleteAllFileName();
		
		yield return new WaitForEndOfFrame();
		
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.ARGB32, false);  			
		yield return new WaitForEndOfFrame();
			
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false);
		tex.Apply ();		
		byte[] bytes = TheEncode(tex);		
		UnityEngine.Object.Destroy(tex);
		string name = GlobalSetting.GetSaveShotPath () + "/changerolescreenshot.png";
		System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
		System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
		sw.Write (bytes);
		sw.Close ();
		flstr.Close ();
		
		obj.SendMessage("GetScreenShotSuccess");
		
		AndroidAndIOSManager.sInstance.ChangeRoleShare();
	}
	
	public IEnumerator ExpressionScreenShot()
	{
		// Looks up the action for aniId, then poses and stops the role at its PauseFrames; role
		// must already be set through SetRole.
		action = ActionAnimationConfig.GetActionAnimation(aniId);
		role.Play(aniId,action.PauseFrames);
		
		//设置暂停状态
		role.Stop();
		
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.ARGB32, false);  			
		yield return new WaitForEndOfFrame();
			
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false);
		tex.Apply ();		
		byte[] bytes = TheEncode(tex);		
		UnityEngine.Object.Destroy(tex);
		string name = GlobalSetting.GetSaveShotPath () + "/expressionscreenshot.png";
		System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
		System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
		sw.Write (bytes);		
		sw.Close ();
		flstr.Close ();
	}
	
	public IEnumerator AnimationShotOneImage()
	{
		DeleteAllFileName();
		
		role.Play(action, action.PauseFrames);
		//设置暂停状态
		role.Stop();
		
		Texture2D tex = new Texture2D ((int)ExpressionShareScreenW, (int)ExpressionShareScreenH, TextureFormat.ARGB32, false);  			
		yield return new WaitForEndOfFrame();
			
		tex.ReadPixels (new Rect (ExpressionShareScreenBeginPoint.x, ExpressionShareScreenBeginPoint.y, ExpressionShareScreenW, ExpressionShareScreenH), 0, 0,false);
		tex.Apply ();		
		byte[] bytes = tex.EncodeToPNG ();		
		string name = GlobalSetting.GetSaveShotPath () + "/expressionscreenshot.png";
		System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
		System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
		sw.Write (bytes);
		sw.Close ();
		flstr.Close();
		Resources.UnloadUnusedAssets();
		
		// backbutton comes from the starter method; once the file is written, the role plays again
		// and the buttons are re-enabled before sharing with a count of 1.
		backbutton.SetActive(true);
		role.Play(action);
		backbutton.SendMessage("SetAllButtonEnable");
		
		ShareSDKManager.sInstance.Share((int)ShareSDKManager.ShareOpenType.SOT_EXP,1);
	}
	
	public IEnumerator AnimationShotNew()
	{
		DeleteAllFileName();
		
		AnimationInfo[] aniInfo = role.GetAnimator().GetCurrentAnimationClipState(0);
		// Frame count is the clip length in seconds times 10, through Convert.ToInt32, which
		// rounds half to even: a 1.25 s clip gives 12.5, so 12 frames and singleStep 1/12. With no
		// clip on layer 0, the previous aniShotCount and singleStep are used (9 and 0.1 at first).
		// A clip of about 0.05 s or less gives 0, so the loop does not run and singleStep becomes
		// infinity.
		int tempAniShotCount = aniInfo.Length > 0 ? Convert.ToInt32(aniInfo[0].clip.length * 10f) : aniShotCount;
		if(aniInfo.Length > 0)
		{
			aniShotCount = Convert.ToInt32(aniInfo[0].clip.length * 10f);
			singleStep = 1f/aniShotCount;
		}
		
		Texture2D tex = new Texture2D ((int)ExpressionShareScreenW, (int)ExpressionShareScreenH, TextureFormat.ARGB32, false);
		Texture2D tempTex = new Texture2D ((int)ExpressionShareScreenW, (int)ExpressionShareScreenH, TextureFormat.ARGB32, false);  					
		Texture2D resizeTex = new Texture2D ((int)ExpressionShareScreenW, (int)ExpressionShareScreenH, TextureFormat.ARGB32, false);  		
		byte[] bytes=null;
		// Each pass poses and stops the role at curPlayIndex, waits for that pose to render, reads
		// the rectangle, writes animation{i}.png, then waits another frame before advancing.
		for (int i=0; i<tempAniShotCount; i++) 
		{
			role.Play(action, curPlayIndex);
			//设置暂停状态
			role.Stop();
			
			yield return new WaitForEndOfFrame();
			
			tex.ReadPixels (new Rect (ExpressionShareScreenBeginPoint.x, ExpressionShareScreenBeginPoint.y, ExpressionShareScreenW, ExpressionShareScreenH), 0, 0,false);
			tex.Apply ();	


			MyCutTheOne (i, tex, bytes, tempTex,resizeTex);
			
			yield return new WaitForEndOfFrame();

			//播放设定好帧数下一张截图
			curPlayIndex += singleStep;
			
		}
		Resources.UnloadUnusedAssets();
		
		backbutton.SetActive(true);
		role.Play(action);
				
		// AniShotCount matches the number of files written whenever a clip was found.
		ShareSDKManager.sInstance.Share((int)ShareSDKManager.ShareOpenType.SOT_EXP,sInstance.AniShotCount);
	}


	/// <summary>
	/// Writes tex as PNG to animation{num}.png, so num 3 gives animation3.png and one run produces
	/// files 0 to count-1.
	/// </summary>
	public void MyCutTheOne(int num,Texture2D tex, byte[] bytes,Texture2D tempTex,Texture2D resizeTex)
	{
				bytes = tex.EncodeToPNG ();		
				string name = GlobalSetting.GetSaveShotPath () + "/animation";
				name = name + num.ToString()+".png";
				System.IO.Stream flstr = new System.IO.FileStream (name, System.IO.FileMode.Create);
				System.IO.BinaryWriter sw = new System.IO.BinaryWriter (flstr, System.Text.Encoding.Unicode);
				sw.Write (bytes);
				sw.Close ();
				flstr.Close ();
	}
	
	/// <summary>
	/// Sets alpha to 0 on every pure-white pixel (r, g and b all 255) and leaves the others as they
	/// are. SetPixels32 is called with the whole array after each match and no Apply follows, so
	/// the caller must call Apply to upload the change.
	/// </summary>
	public void GetAPortForTexTure(ref Texture2D td)
	{		
		Color32[] color32s = td.GetPixels32();		
		for (int i=0;i<color32s.Length;i++) 
		{
			Color32 key = color32s[i];
			if (key.r == 0xFF && key.g == 0xFF && key.b == 0xFF)
			{
				key.a = 0;
				color32s[i] = key;
				td.SetPixels32(color32s);
			}
		}
	}
	
	public void RestWindow()
	{
			
	}
	
	/// <summary>
	/// Starts the multi-frame capture: resets progress, stores the object to reactivate, resolves
	/// the action from aniId and runs AnimationShotNew. These fields are shared, so starting again
	/// during a run changes the running capture's position and action.
	/// </summary>
	public void AnimationScreenShot(GameObject go)
	{
		curPlayIndex = 0f;
		curShotCount = 0;
		this.backbutton = go;
		action = ActionAnimationConfig.GetActionAnimation(aniId);
		CoroutineProvider.sInstance.StartCoroutine (AnimationShotNew ());
	}
	
	public void AnimationScreenShotOneImage(GameObject go)
	{
		curPlayIndex = 0f;
		curShotCount = 0;
		this.backbutton = go;
		action = ActionAnimationConfig.GetActionAnimation(aniId);
		CoroutineProvider.sInstance.StartCoroutine (AnimationShotOneImage ());
	}
	
	public void AnimationScreenShot(GameObject go,IActionAnimation temp)
	{
		curPlayIndex = 0f;
		curShotCount = 0;
		this.backbutton = go;
		action = temp;
		CoroutineProvider.sInstance.StartCoroutine (AnimationShotNew ());
	}
	
	public void AnimationScreenShotOneImage(GameObject go,IActionAnimation temp)
	{
		curPlayIndex = 0f;
		curShotCount = 0;
		this.backbutton = go;
		action = temp;
		CoroutineProvider.sInstance.StartCoroutine (AnimationShotOneImage ());
	}
	
	//改变texture的大小
	public static Texture2D ResizeTexture(Texture2D pSource, Texture2D oNewTex,ImageFilterMode pFilterMode, float pScale)
	{
       //*** Variables
       int i;
 
       //*** Get All the source pixels
       Color[] aSourceColor = pSource.GetPixels(0);
		Vector2 vSourceSize = new Vector2(pSource.width, pSource.height);

		//*** Calculate New Size
		float xWidth = Mathf.RoundToInt(pSource.width * pScale);
		// New size is the source size times pScale, rounded; a 300×200 source at 0.5 gives
		// 150×100.
		float xHeight = Mathf.RoundToInt(pSource.height * pScale);

		//*** Make New
       oNewTex.Resize((int)xWidth, (int)xHeight);
 
		//*** Make destination array
		int xLength = (int)xWidth * (int)xHeight;
		Color[] aColor = new Color[xLength];

		// Source pixels covered by one destination pixel in each direction: 2 and 2 in that
		// example.
		Vector2 vPixelSize = new Vector2(vSourceSize.x / xWidth, vSourceSize.y / xHeight);
       //*** Loop through destination pixels and process
		Vector2 vCenter = new Vector2();
       for (i = 0; i < xLength; ++i)
       {
 
           //*** Figure out x&y
			float xX = i % xWidth;
			// xWidth is a float, so this is float division floored to the row; with width 150, i =
			// 155 gives column 5, row 1, which maps to source x 10 of 300.
			float xY = Mathf.Floor(i / xWidth);
 
           //*** Calculate Center
           vCenter.x = (xX / xWidth) * vSourceSize.x;
           vCenter.y = (xY / xHeight) * vSourceSize.y;

 
           //*** Do Based on mode
           //*** Nearest neighbour (testing)
           if(pFilterMode == ImageFilterMode.Nearest)
           {
 
               //*** Nearest neighbour (testing)
               vCenter.x = Mathf.Min(Mathf.Round(vCenter.x), vSourceSize.x - 1);
               // Rounds to the nearest source pixel and clamps it to the last column and row.
               vCenter.y = Mathf.Min(Mathf.Round(vCenter.y), vSourceSize.y - 1);
 
               //*** Calculate source index
				int xSourceIndex = (int)((vCenter.y * vSourceSize.x) + vCenter.x);

 
               //*** Copy Pixel
               aColor[i] = aSourceColor[xSourceIndex];
           }
 
           //*** Bilinear
           else if(pFilterMode == ImageFilterMode.Biliner)
           {
 
               //*** Get Ratios
				float xRatioX = vCenter.x - Mathf.Floor(vCenter.x);
				float xRatioY = vCenter.y - Mathf.Floor(vCenter.y);
 
               //*** Get Pixel index's
				// When enlarging, the last row and column round up past the source, so they stay on its edge.
				float xCeilX = Mathf.Min(Mathf.Ceil(vCenter.x), vSourceSize.x - 1);
				float xCeilY = Mathf.Min(Mathf.Ceil(vCenter.y), vSourceSize.y - 1);
				// Source arrays are row-major, so an index is row * width + column; these four
				// take every floor and ceiling combination around the point.
				int xIndexTL = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + Mathf.Floor(vCenter.x));
                int xIndexTR = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + xCeilX);
				int xIndexBL = (int)((xCeilY * vSourceSize.x) + Mathf.Floor(vCenter.x));
				int xIndexBR = (int)((xCeilY * vSourceSize.x) + xCeilX);
 
               //*** Calculate Color
               aColor[i] = Color.Lerp(Color.Lerp(aSourceColor[xIndexTL], aSourceColor[xIndexTR], xRatioX),
                                      Color.Lerp(aSourceColor[xIndexBL], aSourceColor[xIndexBR], xRatioX),
                                      xRatioY);
           }
 
           //*** Average
           else if(pFilterMode == ImageFilterMode.Average)
           {
 
               //*** Calculate grid around point
               int xXFrom = (int)Mathf.Max(Mathf.Floor(vCenter.x - (vPixelSize.x * 0.5f)), 0);
               // The box extends half a destination pixel each way and is clamped to the source;
               // centre x 10 with pixel size 2 spans columns 9 and 10 (To is exclusive), and with
               // rows found the same way a 2×2 block is averaged.
               int xXTo = (int)Mathf.Min(Mathf.Ceil(vCenter.x + (vPixelSize.x * 0.5f)), vSourceSize.x);
               int xYFrom = (int)Mathf.Max(Mathf.Floor(vCenter.y - (vPixelSize.y * 0.5f)), 0);
               int xYTo = (int)Mathf.Min(Mathf.Ceil(vCenter.y + (vPixelSize.y * 0.5f)), vSourceSize.y);
			
               //*** Loop and accumilate
               Color oColorTemp = new Color();
                float xGridCount = 0;
               for(int iy = xYFrom; iy < xYTo; iy++)
               {
                   for(int ix = xXFrom; ix < xXTo; ix++)
                   {        

						//*** Get Color
						oColorTemp += aSourceColor[(int)((iy * vSourceSize.x) + ix)];
 
                       //*** Sum
                       xGridCount++;
                   }
               }
 
               //*** Average Color
               aColor[i] = oColorTemp / xGridCount;
           }
       }
 
       //*** Set Pixels
       oNewTex.SetPixels(aColor);
       // Uploads the pixels and returns the same oNewTex that was passed in, now resized.
       oNewTex.Apply();
 
       //*** Return
       return oNewTex;
	}
	
	/// <summary>
	/// Encodes with EncodeToJPG at its default quality, so the bytes carry no alpha channel.
	/// </summary>
	public byte[] TheEncode(Texture2D tex)
	{
		return tex.EncodeToJPG();
	}
	
	/// <summary>
	/// Deletes every file and, recursively, every subdirectory in the save folder while keeping the
	/// folder itself; does nothing if the folder is missing.
	/// </summary>
	private void DeleteAllFileName()
	{
		if (System.IO.Directory.Exists (GlobalSetting.GetSaveShotPath ())) {			
			foreach (string text in System.IO.Directory.GetFileSystemEntries(GlobalSetting.GetSaveShotPath())) {								
		    // Indicates whether the entry is a sub-directory.
		    if (System.IO.Directory.Exists(text)){
		        // Recursive call for directories.
		        System.IO.Directory.Delete(text,true);
		    }					
		    // Check whether text is a path or file.						
		    else if (System.IO.File.Exists(text)){
		        // Delete file.
		       	System.IO.File.Delete(text);
		    }					
			}		
		}
	}
	
	public void BeforeCameraSceneClean(){
		CameraSceneImageNumber = 0;
		CameraSceneImageTitle = string.Empty;
		DeleteAllFileName();
	}

	
	/// <summary>
	/// Selects the branch in ResizeTexture; any other value leaves the destination pixels at the
	/// default Color with every channel 0.
	/// </summary>
	public enum ImageFilterMode : int{
		Nearest = 0,
		Biliner,
		Average
	}
}
