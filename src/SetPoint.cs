/*
 * Keeps a zero-based page index that wraps, shows it as "current / total" in numberLabel, and
 * passes each step to targetFunctionObj through SendMessage. InitPoint sets the total and resets
 * the index to the first page. MoveLeft and MoveRight wrap the index and then go through
 * ChangeAnimation. It also fills up to nine thumbnail sprites, either by sprite name or as tinted
 * squares, loading the atlas from Resources when a sprite uses a different one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SetPoint : MonoBehaviour 
{
	public UIGrid parentGrid;
	public GameObject pointPrefab;
	private List<PointInfo> pointSpriteArray = new List<PointInfo>();
	private List<GameObject> pointCloneArray = new List<GameObject>();

    public UILabel numberLabel;
    public GameObject targetFunctionObj;
	private int pointCount;
    public List<UISprite> littleImageList = new List<UISprite>();
    private int tempNowPointNum;
	
	public class PointInfo
	{
		public UISprite redImage;
		public UISprite blackImage;
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
    {
		
	}
	
	public void InitPoint(int num)
	{
		MyClean();
		// A zero or negative count returns after clearing, so pointCount and the label keep their
		// previous values.
		if(num <= 0) return;
		pointCount = num;
        tempNowPointNum = 0;
        SetOnePointDisplay(0);
        SetNumberLabel();
	}
	
	public void SetNowNumber(int num)
	{
		MyClean();
		tempNowPointNum = num;
		SetOnePointDisplay(num);
    	SetNumberLabel();
	}
	
	public void SetOnePointDisplay(int num)
	{
	}
	
	
	public void OverSelf()
	{
		for(int a = 0;a < pointCloneArray.Count;a ++)
		{
			NGUITools.DestroyImmediate(pointCloneArray[a]);
		}
		pointSpriteArray.Clear();
		pointCloneArray.Clear();
		this.gameObject.SetActive(false);
	}
	
	public void MoveRight()
	{
		
		tempNowPointNum ++;
		// Wraps to the first page: with pointCount 3 and index 2 the index becomes 0 and the label
		// reads "1 / 3".
		if(tempNowPointNum >= pointCount)
		{
			tempNowPointNum = 0;
		}
		ChangeAnimation();
	}
	
	public void MoveLeft()
	{
		
		tempNowPointNum --;
		// With index 0 and pointCount 3 the index wraps to 2, which is shown as "3 / 3".
		if(tempNowPointNum < 0)
		{
			tempNowPointNum = pointCount - 1;
		}
		ChangeAnimation();
	}

    public void SetLittleImage(string atlas, List<string> spriteNameArray)
    {
        int count = spriteNameArray.Count;
        // Exactly nine slots are visited, so littleImageList needs at least nine entries. Names
        // past the ninth are ignored and slots past the list length are hidden.
        for (int a = 0; a < 9; a++)
        {
            if(a >= count)
            {
                littleImageList[a].gameObject.SetActive(false);
            }
            else
            {
                LoadToolsSprite(littleImageList[a], atlas, spriteNameArray[a]);
                // The size is set after loading so that 75x75 replaces the size that
                // MakePixelPerfect gives inside LoadToolsSprite.
                littleImageList[a].SetDimensions(75, 75);
                littleImageList[a].gameObject.SetActive(true);
            }
        }
    }

    public void SetLittleImage(List<Color> colorArray)
    {
        int count = colorArray.Count;
        for (int a = 0; a < 9; a++)
        {
            if (a >= count)
            {
                littleImageList[a].gameObject.SetActive(false);
            }
            else
            {
               // Each colour slot reuses the one "4x4" sprite and tints it with its list colour.
               LoadToolsSprite(littleImageList[a], "ToolsBackground1Atlas", "4x4");
                littleImageList[a].color = colorArray[a];
                littleImageList[a].SetDimensions(75, 75);
                littleImageList[a].gameObject.SetActive(true);
            }
        }
    }
	
	
	
	
	
	void ChangeAnimation()
	{
		
		SetNumberLabel();
		SetOnePointDisplay(tempNowPointNum);
		// The zero-based index is sent to a SetPackageDisplay method on targetFunctionObj; Unity
		// logs an error if no component there receives it.
		targetFunctionObj.SendMessage("SetPackageDisplay", tempNowPointNum);
	}
	
	void SetAllNotDisplay()
	{
		for(int a = 0 ;a < pointSpriteArray.Count;a ++)
		{
			pointSpriteArray[a].redImage.alpha = 0;
		}
	}

	/// <summary>
	/// Destroys every clone and empties both lists. InitPoint and SetNowNumber call it first, and
	/// OverSelf repeats it before hiding the GameObject.
	/// </summary>
	void MyClean()
	{
		for(int a = 0; a < pointCloneArray.Count; a++)
		{
			NGUITools.DestroyImmediate(pointCloneArray[a]);
		}
		pointSpriteArray.Clear();
		pointCloneArray.Clear();
	}

    void SetNumberLabel()
    {
        numberLabel.text = (tempNowPointNum + 1).ToString() + " / " + pointCount.ToString();
    }

    void LoadToolsSprite(UISprite changeObject, string atlasName, string spriteName)
    {
        if (changeObject == null) return;
        // When the sprite already uses the named atlas, only the sprite name changes, and an empty
        // name is logged and ignored.
        if (changeObject.atlas != null && changeObject.atlas.name.Equals(atlasName))
        {
            if (String.IsNullOrEmpty(spriteName))
            {
                Debug.LogError("Change spriteName is null !" + changeObject.name);
                return;
            }
            changeObject.spriteName = spriteName;
            changeObject.MakePixelPerfect();
        }
        else
        {
            if (atlasName != String.Empty)
            {
                if (changeObject.atlas == null || changeObject.atlas.name != atlasName)
                {
                    // Otherwise the atlas prefab is loaded from Resources under
                    // GlobalSetting.ToolsAtlasResources plus the name. If the prefab or its
                    // UIAtlas is missing, the sprite is left unchanged.
                    GameObject tempGameObj = Resources.Load(GlobalSetting.ToolsAtlasResources + atlasName, typeof(GameObject)) as GameObject;
                    if (tempGameObj != null)
                    {
                        UIAtlas tempAtlas = tempGameObj.GetComponent<UIAtlas>();
                        if (tempAtlas != null)
                        {
                            changeObject.atlas = tempAtlas;
                            changeObject.spriteName = spriteName;
                            changeObject.MakePixelPerfect();
                        }
                    }
                }
            }
        }
    }
}
