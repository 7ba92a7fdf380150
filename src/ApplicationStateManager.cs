using UnityEngine;

/// <summary>
/// Loads the catalogues at start and moves the game between its states, each shown by its window.
/// </summary>
public class ApplicationStateManager
{
	private ApplicationState currentState;

	#region 单件
	public ApplicationStateManager ()
	{
	}

	private static ApplicationStateManager instance = null;

	public static ApplicationStateManager sInstance {
		get {
			if (instance == null) {
				instance = new ApplicationStateManager ();
			}
			return instance;
		}
	}
	#endregion

	public ApplicationState CurrentState {
		get {
			return currentState;
		}
	}

	public void Initialization()
	{
		ItemConfig.LoadConfig(ItemConfig.FILE_NAME);
		ActionAnimationConfig.LoadConfig(ActionAnimationConfig.FILE_NAME);
		NetworkManager.sInstance.SendGetVersionMessage();
		ChangeState(ApplicationState.AS_Login);
	}

	/// <summary>
	/// Hides the windows that are open, then shows the new state's window.
	/// </summary>
	public void ChangeState(ApplicationState state)
	{
		currentState = state;
		Debug.Log("ChangeState " + state);
		WindowManager.sInstance.HideAll();
		if (state == ApplicationState.AS_Login)
			WindowManager.sInstance.Show("LoginWindow");
	}
}
