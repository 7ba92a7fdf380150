// Stand-ins for NGUI's UISprite, UILabel, UIAtlas, UIGrid and NGUITools. NGUI is a UI library that no
// registry serves; nothing is drawn here, the widgets only keep what is set on them.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public Color color = new Color(1f, 1f, 1f, 1f);

	private int spriteWidth;
	private int spriteHeight;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public int width
	{
		get { return spriteWidth; }
	}

	public int height
	{
		get { return spriteHeight; }
	}

	public void SetDimensions(int w, int h)
	{
		spriteWidth = w;
		spriteHeight = h;
	}

	/// <summary>
	/// No atlas holds sprite data here, so the size stays as it is.
	/// </summary>
	public void MakePixelPerfect()
	{
	}
}

public static class NGUITools
{
	/// <summary>
	/// A destroyed GameObject is no longer shown.
	/// </summary>
	public static void DestroyImmediate(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null)
			go.SetActive(false);
	}
}
