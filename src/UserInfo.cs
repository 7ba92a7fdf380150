/*
 * Keeps one lazily created instance per process, which reads the device's unique identifier once
 * at construction and hands it out read-only as the serial number.
 */
using UnityEngine;

/// <summary>
/// The player on this device.
/// </summary>
public class UserInfo
{
	private string serial_number = SystemInfo.deviceUniqueIdentifier;

	#region 单件
	private static UserInfo instance = null;

	public static UserInfo GetUserInfo {
		get {
			if (instance == null) {
				instance = new UserInfo ();
			}
			return instance;
		}
	}
	#endregion

	public string Serial_number {
		get {
			return serial_number;
		}
	}
}
