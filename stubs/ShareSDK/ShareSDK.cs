// Stand-in for ShareSDK, a share and sign-in service that is not rebuilt. It shows no menu and reaches
// no platform: it answers through the callback it is given, from the files and the platform settings
// it has.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType
	{
		SinaWeibo,
		TencentWeibo,
		QZone,
		QQ,
		WeChat,
		WeChatMoments,
		WeChatFavorites,
		RenRen
	}

	public enum ResponseState
	{
		Success,
		Fail,
		Cancel
	}

	public enum MenuArrowDirection
	{
		Up,
		Down
	}

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public delegate void GetUserInfoResultEvent(ResponseState state, PlatformType type, Hashtable user, Hashtable error);

	public static class ShareSDK
	{
		private static readonly Dictionary<PlatformType, Hashtable> platformConfigs = new Dictionary<PlatformType, Hashtable>();
		private static string callbackObjectName;

		/// <summary>
		/// Host control: the user that a sign-in returns has an id unless the host clears this.
		/// </summary>
		public static bool userInfoHasId = true;

		public static void setCallbackObjectName(string objectName)
		{
			callbackObjectName = objectName;
		}

		public static void open(string appKey)
		{
			platformConfigs.Clear();
			Debug.Log("ShareSDK: open " + appKey + " for " + callbackObjectName);
		}

		public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
		{
			platformConfigs[type] = configInfo;
		}

		public static void close()
		{
			platformConfigs.Clear();
			Debug.Log("ShareSDK: close");
		}

		/// <summary>
		/// Fails where content["image"] names a file that does not exist; else succeeds with the
		/// content as the share's information. No menu is shown, so no platform is picked.
		/// </summary>
		public static void showShareMenu(ArrayList platforms, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
		{
			string image = content["image"] as string;
			if (image != null && !File.Exists(image))
			{
				Hashtable error = new Hashtable();
				error["error_code"] = 404;
				error["error_msg"] = "image not found: " + image;
				resultHandler(ResponseState.Fail, default(PlatformType), null, error, true);
				return;
			}
			resultHandler(ResponseState.Success, default(PlatformType), content, null, true);
		}

		/// <summary>
		/// Fails for a platform that has no settings since open; else succeeds with a user whose id,
		/// where it has one, is made from the platform.
		/// </summary>
		public static void getUserInfo(PlatformType type, GetUserInfoResultEvent resultHandler)
		{
			if (!platformConfigs.ContainsKey(type))
			{
				Hashtable error = new Hashtable();
				error["error_code"] = 400;
				error["error_msg"] = type + " is not configured";
				resultHandler(ResponseState.Fail, type, null, error);
				return;
			}
			Hashtable user = new Hashtable();
			if (userInfoHasId)
				user["id"] = type.ToString().ToLowerInvariant() + "-user";
			resultHandler(ResponseState.Success, type, user, null);
		}
	}
}
