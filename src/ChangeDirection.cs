using UnityEngine;

public class ChangeDirection : MonoBehaviour {
	public Transform targetTransform;
	private int count = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// The first tap gives 180 and the next 360, so the facing alternates.
		targetTransform.localEulerAngles = new Vector3(0,180*count,0);
		count++;
	}
}
