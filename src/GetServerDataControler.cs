using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// The game server's client. Each request runs as a coroutine on CoroutineProvider; on an error the
/// object given, where one is given, gets FindErrorToMain.
/// </summary>
public class GetServerDataControler
{
	public string serverAddress = "http://203.0.113.10:3001";

	#region 单件
	private static GetServerDataControler instance = null;

	public static GetServerDataControler GDC {
		get {
			if (instance == null) {
				instance = new GetServerDataControler ();
			}
			return instance;
		}
	}
	#endregion

	/// <summary>
	/// The requests after this one go to the ip that the server answers.
	/// </summary>
	public void GetWorkIP(GameObject obj)
	{
		CoroutineProvider.sInstance.StartCoroutine(Send(obj, "getWorkIP", ""));
	}

	public void MessionComplete(GameObject obj, string questId)
	{
		CoroutineProvider.sInstance.StartCoroutine(Send(obj, "messionComplete", "&questId=" + Uri.EscapeDataString(questId)));
	}

	public void Login(string serial, string thirdPartyId, TTYPE type, GameObject obj)
	{
		CoroutineProvider.sInstance.StartCoroutine(Send(obj, "login", "&serial=" + Uri.EscapeDataString(serial)
			+ "&thirdPartyId=" + Uri.EscapeDataString(thirdPartyId) + "&thirdType=" + type));
	}

	private IEnumerator Send(GameObject obj, string type, string values)
	{
		WWW www = new WWW(serverAddress + "/app/appmanager?type=" + type + values);

		yield return www;
		if (www.error != null)
		{
			Debug.LogError(www.error);
			if (obj != null)
				obj.SendMessage("FindErrorToMain");
		}
		else
		{
			Debug.Log(www.text);
			if (type == "getWorkIP")
				serverAddress = "http://" + (string)JsonMapper.ToObject(www.text)["ip"];
		}
	}
}
