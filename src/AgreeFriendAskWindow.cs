using UnityEngine;

/// <summary>
/// Friend request window with no behaviour of its own yet.
/// </summary>
public class AgreeFriendAskWindow : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
