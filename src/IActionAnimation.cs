/// <summary>
/// One action a role can play: the Animator state that plays it, and PauseFrames, the normalized time
/// of the pose that the expression capture freezes.
/// </summary>
public class IActionAnimation
{
	uint actionId;
	string stateName;
	float pauseFrames;

	public uint ActionId
	{
		get { return actionId; }
		set { actionId = value; }
	}
	public string StateName
	{
		get { return stateName; }
		set { stateName = value; }
	}
	public float PauseFrames
	{
		get { return pauseFrames; }
		set { pauseFrames = value; }
	}
}
