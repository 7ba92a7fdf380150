/*
 * Lazily created singleton that requests a fixed version-check URL with Unity's WWW inside a
 * coroutine run by CoroutineProvider, and only logs the response body or the error.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class NetworkManager
{
	
	public string versionMessage = "http://203.0.113.10:3001/app/appmanager?type=getClientUpdate";
	
	#region 单件
	public NetworkManager ()
	{
	}

	private static  NetworkManager instance = null;
	
	public static NetworkManager sInstance {
		get {
			if (instance == null) {
				instance = new NetworkManager ();
			}
			return instance;
		}
	}
	#endregion
	
	public void SendGetVersionMessage()
	{
		CoroutineProvider.sInstance.StartCoroutine(GetVersionMessage());
	}
	
	public IEnumerator GetVersionMessage()
	{
		WWW www = new WWW(versionMessage);
		
		yield return www;
		// check for errors
		if (www.error != null)
		{
			Debug.LogError(www.error);
		}
		else
		{
			Debug.Log(www.text);
			
		}
	}

}
