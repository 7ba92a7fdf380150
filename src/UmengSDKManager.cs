/*
 * Starts Umeng analytics with an app key and a fixed channel id, turns on SDK logging and reports
 * a "Start" level. SendStart later begins a level with any given name.
 */
using UnityEngine;

public class UmengSDKManager
{
    private static UmengSDKManager instance;
    public static string tempPlatformName = "Brirofen";
    public static UmengSDKManager sInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new UmengSDKManager();
            }
            return instance;
        }
    }

    public void Initialization()
    {
        Debug.Log("打包 百度 安卓");
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "BaiduAD");
        Umeng.Analytics.SetLogEnabled(true);

        Umeng.GA.StartLevel("Start");
    }

    public void SendStart(string info)
    {
        Umeng.GA.StartLevel(info);
    }
}
