using UnityEngine;

/// <summary>
/// Runs the coroutines of the classes that are not MonoBehaviours, on a GameObject of its own.
/// </summary>
public class CoroutineProvider : MonoBehaviour
{
	#region 单件
	private static CoroutineProvider instance = null;

	public static CoroutineProvider sInstance {
		get {
			if (instance == null) {
				instance = new GameObject("CoroutineProvider").AddComponent<CoroutineProvider>();
			}
			return instance;
		}
	}
	#endregion
}
