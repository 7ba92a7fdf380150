/*
 * Plain data holder for one catalogue item: each field is read and written through a matching
 * property, except the component dictionary, which is created with the item and can only be filled
 * in place.
 */
using System.Collections.Generic;

/// <summary>
/// One catalogue item. Gold and Sex start at 0; ItemComDic holds its components by Pos.
/// </summary>
public class IItem
{
	uint itemId;
	EmItemType itemType;
	string itemIcon;
	string itemIconAtlas;
	uint gold;
	byte sex;
	Dictionary<byte, IItemComponent> itemComDic = new Dictionary<byte, IItemComponent>();

	public uint ItemId
	{
		get { return itemId; }
		set { itemId = value; }
	}
	public EmItemType ItemType
	{
		get { return itemType; }
		set { itemType = value; }
	}
	public string ItemIcon
	{
		get { return itemIcon; }
		set { itemIcon = value; }
	}
	public string ItemIconAtlas
	{
		get { return itemIconAtlas; }
		set { itemIconAtlas = value; }
	}
	public uint Gold
	{
		get { return gold; }
		set { gold = value; }
	}
	public byte Sex
	{
		get { return sex; }
		set { sex = value; }
	}
	/// <summary>
	/// No setter, so every caller adds to and reads the same dictionary the item was built with.
	/// </summary>
	public Dictionary<byte, IItemComponent> ItemComDic
	{
		get { return itemComDic; }
	}
}
