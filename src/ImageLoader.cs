using UnityEngine;

/// <summary>
/// Holds the NGUI sprite and atlas that a loaded image would be shown with.
/// </summary>
public class ImageLoader : MonoBehaviour {
	public UISprite m_img;
	
	UIAtlas m_uiAtlas;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	}
	
	public void ImageLoad(Texture2D tex)
	{
	}
}
