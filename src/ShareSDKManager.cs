/*
 * Wraps the ShareSDK plugin for sharing and third-party login through one lazily created instance.
 * Initialization runs first: it names the GameObject that receives plugin callbacks, opens the SDK
 * and registers credentials for each platform. Share fills a content table, picks a screenshot
 * path from the open type and shows the share menu; results are only logged. ThirdPartyLogins asks
 * a platform for the user profile, and its handler either turns the returned id into a game login
 * or hides LoadingWindow.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public class ShareSDKManager
{
    private static ShareSDKManager instance = null;

    public static ShareSDKManager sInstance
    {
        get
        {
            // The instance is created on first access and is then reused for every later call.
            if (instance == null)
            {
                instance = new ShareSDKManager();
            }
            return instance;
        }
    }

    public enum ShareOpenType
    {
        /// <summary>
        /// Numbering starts at 1, so SOT_ROLE is 2 and SOT_Main is 3; Share compares against these
        /// values cast to int.
        /// </summary>
        SOT_EXP = 1,
        SOT_ROLE,
        SOT_Main
    }

    public void Initialization(string objectName)
    {
        // This is set first so responses to every later plugin call reach the named GameObject.
        ShareSDK.setCallbackObjectName(objectName);
		ShareSDK.open("YOUR_SHARESDK_APP_KEY");
        //新浪微博
        Hashtable sinaWeiboConf = new Hashtable();
        sinaWeiboConf.Add("app_key", "YOUR_SINA_WEIBO_APP_KEY");
        sinaWeiboConf.Add("app_secret", "YOUR_SINA_WEIBO_APP_SECRET");
        sinaWeiboConf.Add("redirect_uri", "https://api.weibo.com/oauth2/default.html");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaWeiboConf);
        //腾讯微博
        Hashtable tencentWeiboConf = new Hashtable();
        tencentWeiboConf.Add("app_key", "YOUR_TENCENT_WEIBO_APP_KEY");
        tencentWeiboConf.Add("app_secret", "YOUR_TENCENT_WEIBO_APP_SECRET");
        tencentWeiboConf.Add("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.TencentWeibo, tencentWeiboConf);
		//QQ空间
		Hashtable qqZoneConAdvConf = new Hashtable();
        qqZoneConAdvConf.Add("app_id", "YOUR_QQ_APP_ID");
        qqZoneConAdvConf.Add("app_key", "YOUR_QQ_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QZone, qqZoneConAdvConf);
        //QQ
        Hashtable qqConAdvConf = new Hashtable();
        qqConAdvConf.Add("app_id", "YOUR_QQ_APP_ID");
        qqConAdvConf.Add("app_key", "YOUR_QQ_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QQ, qqConAdvConf);
        //微信
        Hashtable wxConfig = new Hashtable();
        wxConfig.Add("app_id", "YOUR_WECHAT_APP_ID");
        wxConfig.Add("app_secret", "YOUR_WECHAT_APP_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.WeChat, wxConfig);
        // One WeChat table is shared by chat, moments and favorites because they use the same app
        // id and secret.
        ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, wxConfig);
        ShareSDK.setPlatformConfig(PlatformType.WeChatFavorites, wxConfig);
        //人人网
        Hashtable renRenConf = new Hashtable();
        renRenConf.Add("app_id", "YOUR_RENREN_APP_ID");
        renRenConf.Add("app_key", "YOUR_RENREN_APP_KEY");
        renRenConf.Add("secret_key", "YOUR_RENREN_SECRET_KEY");
        ShareSDK.setPlatformConfig(PlatformType.RenRen, renRenConf);
    }
	
	/// <summary>
	/// openType is a ShareOpenType cast to int. ROLE, EXP and Main each use their own screenshot
	/// file. Any other value adds no image. The file must already exist in
	/// persistentDataPath.
	/// </summary>
	public void Share(int openType, int shotcount)
	{
        // The delegate sends the share outcome to ShareResultHandler, which only logs the result
        // or the error code and message.
        ShareResultEvent evt = new ShareResultEvent(ShareResultHandler);
        Hashtable content = new Hashtable();
        content["content"] = "我正在玩独角兽,大家一起来玩吧";

        if (openType == (int)ShareOpenType.SOT_ROLE)
        {
            content["image"] = Application.persistentDataPath + "/changerolescreenshot.png";
        }
        else if (openType == (int)ShareOpenType.SOT_EXP)
        {
            content["image"] = Application.persistentDataPath + "/expressionscreenshot.png";
        }
        else if (openType == (int)ShareOpenType.SOT_Main)
        {
            content["image"] = Application.persistentDataPath + "/mianCameraShotImage.png";
        }
        content["title"] = "分享";
        content["description"] = "最好玩的捏人游戏";
        content["url"] = "http://www.game.example";
        content["type"] = "2";
        content["siteUrl"] = "http://www.game.example";
        content["site"] = "独角兽";
        content["musicUrl"] = "http://music.example/track.mp3";
		
		// The open type and shot count are also sent as strings next to the standard share fields.
		content["opentype"] = openType.ToString();
		content["shotcount"] = shotcount.ToString();

        // The menu is anchored at screen point (100, 100) with its arrow pointing up, and no view
        // is passed.
        ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, evt);
    }
	
	public void ThirdPartyLogins(PlatformType type)
	{
		GetUserInfoResultEvent evt1 = new GetUserInfoResultEvent(GetUserInfoResultHandler);
        // The reply is delivered to GetUserInfoResultHandler, which drives the login.
        ShareSDK.getUserInfo(type, evt1);
	}
	
	
	private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            Debug.Log("share result :");
            Debug.Log(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
 		    Debug.Log ("fail! error code = " + error["error_code"] + 
                       "; error msg = " + error["error_msg"]);
		}
    }
	
	private void AuthResultHandler(ResponseState state,PlatformType type,Hashtable error)
	{
		// Success only logs; failure and cancel hide LoadingWindow so a waiting screen does not
		// stay open.
		if (state == ResponseState.Success)
		{
		      Debug.Log("AuthResultHandler  success !");
		}
		else if (state == ResponseState.Fail)
		{
		      Debug.Log ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
            WindowManager.sInstance.Hide("LoadingWindow");
		}
		else if(state == ResponseState.Cancel)
		{
		      Debug.Log("Cancel");
            WindowManager.sInstance.Hide("LoadingWindow");
		}
	}
	
	
	/// <summary>
	/// Logs in only when the platform returns an "id". That id becomes the third-party account id.
	/// Without one, LoadingWindow is hidden so the login wait ends.
	/// </summary>
	private void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error)
	{
    	if (state == ResponseState.Success)
		{
		 	Debug.Log("get user result :");
			Debug.Log(MiniJSON.jsonEncode(user));
			
			if (user.ContainsKey("id"))
			{
				Debug.Log ("user id = " + user["id"].ToString());
				// Starts as TTYPE.qc. QZone maps to QQ, SinaWeibo to WB and WeChat to WX, and any
				// other platform keeps qc.
				TTYPE Third_type = TTYPE.qc;
				Debug.Log(Third_type.ToString());

				switch (type)
				{
				case PlatformType.QZone:
					Third_type = TTYPE.QQ;
					break;
				case PlatformType.SinaWeibo:
					Third_type = TTYPE.WB;
					break;
				case PlatformType.WeChat:
					Third_type = TTYPE.WX;
					break;
				}
                // Cleared before Login is requested with UserInfo's Serial_number and the
                // platform's user id.
                WindowManager.sInstance.haveInfoWindow = false;

                Debug.Log("qqqqqqqqqq" + Third_type.ToString());
                GetServerDataControler.GDC.Login(UserInfo.GetUserInfo.Serial_number, user["id"].ToString(), Third_type, null);
			}
			else
				WindowManager.sInstance.Hide("LoadingWindow");
		 }    
		 else if (state == ResponseState.Fail)
		 {
		     // Failure logs the error code and message before hiding LoadingWindow; cancel only
		     // logs and hides it.
		     Debug.Log ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
             WindowManager.sInstance.Hide("LoadingWindow");
		 }
		 else if (state == ResponseState.Cancel)
		 {
		     Debug.Log("Cancel");
             WindowManager.sInstance.Hide("LoadingWindow");
		 }
	}
}
