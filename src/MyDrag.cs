/*
 * Moves myParent by the first touch's per-frame drag distance, but only while OnPress has last
 * reported true; Update runs TouchFunction every frame. The last touch position is kept between
 * frames, so each frame adds only the movement since the previous frame.
 */
using UnityEngine;

public class MyDrag : MonoBehaviour {
	public Transform myParent;

	private bool isPress;
	/// <summary>
	/// Set on the mouse button-down frame and cleared on button-up.
	/// </summary>
	private bool isDown;

	private Vector2 tempOldPosition,tempNewPosition;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		TouchFunction();
	}
	
	private void TouchFunction()
	{
		if(isPress)
		{
			if(Input.touchCount > 0)
			{
				// Setting both positions here makes the first Moved delta start from where the
				// touch began.
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					tempOldPosition = new Vector2(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y);
					tempNewPosition = new Vector2(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y);
				}
				
				else if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					tempNewPosition = new Vector2(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y);
					
					// Pixel delta is scaled by screen width, e.g. on a 1280-pixel-wide screen a
					// 10-pixel move adds 10*(640/1280)=5 units.
					float _x = (tempNewPosition.x - tempOldPosition.x)*(640f/Screen.width);
					float _y = (tempNewPosition.y - tempOldPosition.y)*(1136f/Screen.height);
					
					myParent.localPosition = new Vector3(myParent.localPosition.x+_x,myParent.localPosition.y+_y,myParent.localPosition.z);
					
					// Resetting the old position stops the same movement from being added again
					// next frame.
					tempOldPosition = new Vector2(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y);
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					tempOldPosition = new Vector2(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y);
					tempNewPosition = new Vector2(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y);
				}
			}
		}
	}
	
	private void MouseFunction()
	{
		if(isPress)
		{
			if(Input.GetMouseButtonDown(0))
			{
				tempOldPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				tempNewPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				isDown = true;
			}
			if(Input.GetMouseButtonUp(0))
			{
				tempOldPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				tempNewPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				isDown = false;
			}
			if(isDown)
			{
				// On the button-down frame old and new match, so that frame adds nothing.
				tempNewPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				
				float _x = (tempNewPosition.x - tempOldPosition.x)*(1080f/Screen.width);
				float _y = (tempNewPosition.y - tempOldPosition.y)*(1920f/Screen.height);
				
				myParent.localPosition = new Vector3(myParent.localPosition.x+_x,myParent.localPosition.y+_y,myParent.localPosition.z);
				tempOldPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			}
		}
	}
	
	/// <summary>
	/// Stores the press state that gates both handlers.
	/// </summary>
	private void OnPress(bool isPressed)
	{
		isPress = isPressed;
	}
}
