/*
 * Loads avatar items from an XML text resource into shared static dictionaries and answers lookups
 * from them. LoadConfig turns each child of the Items root into an IItem with its components. It
 * files the item in SDitemDic and, through AddItemListForType, in the SD dictionary for its type.
 * When the item's ispackage attribute is "1", it calls MoveItemToUserDic, which shifts the item
 * into itemDic and the unprefixed dictionary for its type. The getters read one set or the other,
 * and the sex-filtered getters and SetAllRandomDic copy matching entries into fresh or
 * caller-owned dictionaries. All state is static, so LoadConfig must run before any getter can
 * return an item.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A static holder with no instances. It keeps one pair of dictionaries for all items and thirteen
/// pairs for single types, all keyed by ItemId. In each pair the SD dictionary holds the items not
/// yet moved and the unprefixed one holds the items MoveItemToUserDic has moved.
/// </summary>
public static class ItemConfig  {
    /// <summary>
    /// LoadConfig takes its resource path as a parameter rather than reading this field, so
    /// changing this value does not change what LoadConfig loads.
    /// </summary>
    public static string FILE_NAME = "ItemConfig";
    /// <summary>
    /// Holds moved items of every type, keyed by ItemId. GetItem reads it, and MoveItemToUserDic is
    /// the only method here that adds to it.
    /// </summary>
    public static Dictionary<uint, IItem> itemDic = new Dictionary<uint, IItem>(); 
    /// <summary>
    /// Every parsed item is added here first. An id leaves only through MoveItemToUserDic, which
    /// takes it out before adding it to itemDic. For ids that appear once in the XML, each id
    /// therefore sits in exactly one of the two dictionaries.
    /// </summary>
    public static Dictionary<uint, IItem> SDitemDic = new Dictionary<uint, IItem>(); 

    /// <summary>
    /// Each per-type pair follows the same pattern. The unprefixed dictionary feeds Get...Item,
    /// Get...Items and the first pass of SetAllRandomDic. The SD one feeds GetSD...Items and the
    /// second pass.
    /// </summary>
    public static Dictionary<uint, IItem> hairItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDhairItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> faceItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDfaceItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> eyeItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDeyeItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> eyebrowItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDeyebrowItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> noseItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDnoseItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> featuresItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDfeaturesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> mouthItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDmouthItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> glassesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDglassesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> upperClothesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDupperClothesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> lowerClothesItemDic = new Dictionary<uint, IItem>();  
    public static Dictionary<uint, IItem> SDlowerClothesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> shoesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDshoesItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> skinColorItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDskinColorItemDic = new Dictionary<uint, IItem>(); 
    /// <summary>
    /// The background pair is filled and moved like the others. Clear and SetAllRandomDic leave it
    /// out, and none of the getters here read it.
    /// </summary>
    public static Dictionary<uint, IItem> BackGroudItemDic = new Dictionary<uint, IItem>(); 
    public static Dictionary<uint, IItem> SDBackGroudItemDic = new Dictionary<uint, IItem>(); 

    /// <summary>
    /// Empties itemDic and the twelve unprefixed per-type dictionaries from hair to skin color. The
    /// SD dictionaries and BackGroudItemDic keep their entries. An item that was never moved is
    /// still in its SD dictionaries, so a LoadConfig run after Clear makes Dictionary.Add throw
    /// ArgumentException when it reaches that item again. Callers holding a dictionary from a
    /// no-argument getter see it emptied, because it is the same object.
    /// </summary>
    public static void Clear()
	{
		itemDic.Clear();

		hairItemDic.Clear();
		faceItemDic.Clear();
		eyeItemDic.Clear();
		eyebrowItemDic.Clear();
		noseItemDic.Clear();
		featuresItemDic.Clear();
		mouthItemDic.Clear();
		glassesItemDic.Clear();
		upperClothesItemDic.Clear();
		lowerClothesItemDic.Clear();
		shoesItemDic.Clear();
		skinColorItemDic.Clear();
	}

    /// <summary>
    /// Moves the item out of the SD dictionary chosen by type into its unprefixed partner, then out
    /// of SDitemDic into itemDic. The type argument picks the dictionaries; item.ItemType is not
    /// consulted. Each transfer happens only while the SD side still has the id, so a second call
    /// with the same item changes nothing. Example: an IT_EYE item with id 1001 in SDeyeItemDic and
    /// SDitemDic ends in eyeItemDic and itemDic, and both SD entries are gone.
    /// </summary>
    public static void MoveItemToUserDic(EmItemType type, IItem item)
    {
        // The branches are exclusive. A type with no branch skips the per-type transfer but still
        // reaches the itemDic transfer at the end.
        if(type == EmItemType.IT_FACE)
        {
            // Remove runs before Add. If faceItemDic already holds this id, Add throws
            // ArgumentException after the SD entry is already gone, and the item is left in
            // neither face dictionary. The other branches behave the same way.
            if (SDfaceItemDic.ContainsKey(item.ItemId))
            {
                SDfaceItemDic.Remove(item.ItemId);
                faceItemDic.Add(item.ItemId, item);
            }       
        }  
        else if(type == EmItemType.IT_EYE)
        {
            if (SDeyeItemDic.ContainsKey(item.ItemId))
            {
                SDeyeItemDic.Remove(item.ItemId);
                eyeItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_HAIR)
        {
            if (SDhairItemDic.ContainsKey(item.ItemId))
            {
                SDhairItemDic.Remove(item.ItemId);
                hairItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_EYEBROW)
        {
            if (SDeyebrowItemDic.ContainsKey(item.ItemId))
            {
                SDeyebrowItemDic.Remove(item.ItemId);
                eyebrowItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_NOSE)
        {
            if (SDnoseItemDic.ContainsKey(item.ItemId))
            {
                SDnoseItemDic.Remove(item.ItemId);
                noseItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_FEATURES)
        {
            if (SDfeaturesItemDic.ContainsKey(item.ItemId))
            {
                SDfeaturesItemDic.Remove(item.ItemId);
                featuresItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_MOUTH)
        {
            if (SDmouthItemDic.ContainsKey(item.ItemId))
            {
                SDmouthItemDic.Remove(item.ItemId);
                mouthItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_GLASSES)
        {
            if (SDglassesItemDic.ContainsKey(item.ItemId))
            {
                SDglassesItemDic.Remove(item.ItemId);
                glassesItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_UPPERCLOTHES)
        {
            if (SDupperClothesItemDic.ContainsKey(item.ItemId))
            {
                SDupperClothesItemDic.Remove(item.ItemId);
                upperClothesItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_LOWERCLOTHES)
        {
            if (SDlowerClothesItemDic.ContainsKey(item.ItemId))
            {
                SDlowerClothesItemDic.Remove(item.ItemId);
                lowerClothesItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_SHOES)
        {
            if (SDshoesItemDic.ContainsKey(item.ItemId))
            {
                SDshoesItemDic.Remove(item.ItemId);
                shoesItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_SKINCOLOR)
        {
            if (SDskinColorItemDic.ContainsKey(item.ItemId))
            {
                SDskinColorItemDic.Remove(item.ItemId);
                skinColorItemDic.Add(item.ItemId, item);
            }  
        }
        else if (type == EmItemType.IT_BackGroud)
        {
            if (SDBackGroudItemDic.ContainsKey(item.ItemId))
            {
                SDBackGroudItemDic.Remove(item.ItemId);
                BackGroudItemDic.Add(item.ItemId, item);
            }  
        }

        // Runs for every type, whatever the per-type branch did. This keeps itemDic and SDitemDic
        // in step even for a type with no dictionary of its own.
        if (SDitemDic.ContainsKey(item.ItemId))
        {
            SDitemDic.Remove(item.ItemId);
            itemDic.Add(item.ItemId, item);
        }
    }

    /// <summary>
    /// Adds the item to the SD dictionary for type only. LoadConfig adds it to SDitemDic itself.
    /// Dictionary.Add throws ArgumentException if that id is already in the type's SD dictionary. A
    /// type with no branch is not filed per type at all, so such an item can be reached only
    /// through SDitemDic or, once moved, itemDic.
    /// </summary>
    public static void AddItemListForType(EmItemType type, IItem item)
    {
        if(type == EmItemType.IT_FACE)
        {
            SDfaceItemDic.Add(item.ItemId, item);       
        }  
        else if(type == EmItemType.IT_EYE)
        {
            SDeyeItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_HAIR)
        {
            SDhairItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_EYEBROW)
        {
            SDeyebrowItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_NOSE)
        {
            SDnoseItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_FEATURES)
        {
            SDfeaturesItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_MOUTH)
        {
            SDmouthItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_GLASSES)
        {
            SDglassesItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_UPPERCLOTHES)
        {
            SDupperClothesItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_LOWERCLOTHES)
        {
            SDlowerClothesItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_SHOES)
        {
            SDshoesItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_SKINCOLOR)
        {
            SDskinColorItemDic.Add(item.ItemId, item);
        }
        else if (type == EmItemType.IT_BackGroud)
        {
            // Background is the last type handled here. Any other EmItemType value falls through
            // without an error.
            SDBackGroudItemDic.Add(item.ItemId, item);
        }
        
    }

    /// <summary>
    /// Reads the TextAsset at configPath from a Resources folder and parses its text with
    /// XmlDocument. If no asset exists at the path, Resources.Load returns null and reading
    /// textAsset.text throws NullReferenceException. An asset of another type fails the cast, and
    /// malformed XML makes LoadXml throw XmlException. Any exception stops the loop partway,
    /// leaving the items parsed before it already filed in the dictionaries.
    /// </summary>
    public static void LoadConfig(string configPath)
    {
		TextAsset textAsset = (TextAsset)Resources.Load(configPath);

        
        XmlDocument XmlDoc = new XmlDocument();  
        XmlDoc.LoadXml(textAsset.text);  
  
        // A bare name in XPath selects a child of the document node, so this finds the root
        // element only when it is named Items. For any other root, xn is null and the next line
        // throws NullReferenceException.
        XmlNode xn = XmlDoc.SelectSingleNode("Items");  
  
        if (xn.NodeType == XmlNodeType.Comment)
            return;
        XmlElement xe = (XmlElement)xn;  
        XmlNodeList xnl = xe.ChildNodes;

        for (int i = 0; i < xnl.Count; i++)  
        {  
            // Each direct child of Items describes one item. Comments are skipped, and any other
            // non-element child, such as text or CDATA, fails the XmlElement cast below with
            // InvalidCastException.
            if (xnl[i].NodeType == XmlNodeType.Comment)
                continue;
            XmlElement xe2 = (XmlElement)xnl[i];
            IItem iItem = new IItem();
            // itemId is required. GetAttribute returns an empty string for a missing attribute,
            // and UInt32.Parse throws FormatException on that, or OverflowException for a value
            // above 4294967295.
            iItem.ItemId = UInt32.Parse(xe2.GetAttribute("itemId"));
            // The parsed number is cast to EmItemType with no range check. A value outside the
            // handled types still yields an item, but AddItemListForType files it nowhere per
            // type.
            iItem.ItemType = (EmItemType)UInt32.Parse(xe2.GetAttribute("itemType"));
            // itemIcon and itemIconAtlas are optional in practice: a missing one is stored as an
            // empty string rather than raising an error.
            iItem.ItemIcon = xe2.GetAttribute("itemIcon");
            iItem.ItemIconAtlas = xe2.GetAttribute("itemIconAtlas");
            // gold and sex are parsed only when present and non-empty. Otherwise Gold and Sex keep
            // whatever value a new IItem starts with. Sex must fit a byte (0 to 255), and the
            // sex-filtered getters treat 2 as matching any requested sex.
            if (!String.IsNullOrEmpty(xe2.GetAttribute("gold")))
                iItem.Gold = UInt32.Parse(xe2.GetAttribute("gold"));
            if (!String.IsNullOrEmpty(xe2.GetAttribute("sex")))
                iItem.Sex = byte.Parse(xe2.GetAttribute("sex"));
            // Element children of the item are its visual components, each placed at one pos.
            XmlNodeList innerXnl = xe2.ChildNodes;
            for (int j = 0; j < innerXnl.Count; j++)
            {
                if (innerXnl[j].NodeType == XmlNodeType.Comment)
                    continue;
                XmlElement innerXe2 = (XmlElement)innerXnl[j];
                IItemComponent itemCom = new IItemComponent();
                // spriteName and atlasName become empty strings when missing. pos, coordinateX and
                // coordinateY throw FormatException when missing.
                itemCom.SpriteName = innerXe2.GetAttribute("spriteName");
                itemCom.AtlasName = innerXe2.GetAttribute("atlasName");
                // pos must parse as a byte, 0 to 255. A value such as 256 throws
                // OverflowException.
                itemCom.Pos = byte.Parse(innerXe2.GetAttribute("pos"));
                // The coordinates are written with a dot, whatever the device's culture.
                itemCom.CoordinateX = float.Parse(innerXe2.GetAttribute("coordinateX"), CultureInfo.InvariantCulture);
                itemCom.CoordinateY = float.Parse(innerXe2.GetAttribute("coordinateY"), CultureInfo.InvariantCulture);
                // ItemComDic is keyed by pos, so two components with the same pos inside one item
                // make Add throw ArgumentException and end the load.
                iItem.ItemComDic.Add(itemCom.Pos, itemCom);
            }

            // Only read here. It is tested after the item has been filed, because
            // MoveItemToUserDic moves only ids already present in the SD dictionaries.
            string isInPackage = xe2.GetAttribute("ispackage");
            
            // Every item is filed as a store item, under its type here and also in SDitemDic
            // just below. MoveItemToUserDic relies on both entries when it moves a bought item
            // out.
            AddItemListForType(iItem.ItemType, iItem);
            SDitemDic.Add(iItem.ItemId, iItem);
            // Only the exact string "1" counts as owned. A missing attribute gives an empty
            // string, so that item stays in the store. An owned item is moved to itemDic and
            // its per-type owned dictionary, where the per-type getters and SetAllRandomDic
            // see it.
            if(isInPackage == "1")
                MoveItemToUserDic(iItem.ItemType, iItem);
        } 
    }

    /// <summary>
    /// Finds a moved item of any type by id. It returns null both for unknown ids and for items
    /// that are still only in SDitemDic.
    /// </summary>
    public static IItem GetItem(uint itemId)
    {
        if (itemDic.ContainsKey(itemId))
            return itemDic[itemId];
        return null;
    }

    /// <summary>
    /// Counterpart of GetItem over SDitemDic. After MoveItemToUserDic moves an id, this returns
    /// null for it and GetItem returns the item.
    /// </summary>
    public static IItem GetSDItem(uint itemId)
    {
        if (SDitemDic.ContainsKey(itemId))
            return SDitemDic[itemId];
        return null;
    }

    /// <summary>
    /// Looks only in hairItemDic. An id of another type, or a hair item still in SDhairItemDic,
    /// gives null.
    /// </summary>
    public static IItem GetHairItem(uint itemId)
    {
        if (hairItemDic.ContainsKey(itemId))
            return hairItemDic[itemId];
        return null;
    }

    /// <summary>
    /// Builds a new dictionary of moved hair items whose Sex equals sex or is 2. Example: with
    /// items of Sex 0, 1 and 2, a request for 1 returns the Sex 1 and Sex 2 items, and a request
    /// for 2 returns only the Sex 2 items. The dictionary is new, but the IItem objects are the
    /// shared ones, so changing an item through it changes it everywhere.
    /// </summary>
    public static Dictionary<uint, IItem> GetHairItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach(KeyValuePair<uint,IItem> kv in hairItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Applies the same sex filter to SDhairItemDic, giving hair items not yet moved. For ids that
    /// appear once in the XML, this result and GetHairItems for the same sex never share an id.
    /// </summary>
    public static Dictionary<uint, IItem> GetSDHairItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDhairItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Looks only in faceItemDic and returns null when the id is absent there, including for face
    /// items that are still in SDfaceItemDic.
    /// </summary>
    public static IItem GetFaceItem(uint itemId)
    {
        if (faceItemDic.ContainsKey(itemId))
            return faceItemDic[itemId];
        return null;
    }

    /// <summary>
    /// Returns the live faceItemDic, not a copy. Adding or removing through the result changes the
    /// shared state, and later moves show up in it. Enumerating it while MoveItemToUserDic adds to
    /// it throws InvalidOperationException.
    /// </summary>
    public static Dictionary<uint, IItem> GetFaceItems()
    {
        return faceItemDic;
    }

    /// <summary>
    /// Gives a filtered copy using the same rule as GetHairItems: Sex equal to sex, or Sex 2.
    /// </summary>
    public static Dictionary<uint, IItem> GetFaceItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in faceItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Gives a snapshot of SDfaceItemDic for this sex. A later MoveItemToUserDic does not remove
    /// the item from a result already returned.
    /// </summary>
    public static Dictionary<uint, IItem> GetSDFaceItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDfaceItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Looks only in eyeItemDic, so an eye item with this id that is still in SDeyeItemDic gives
    /// null.
    /// </summary>
    public static IItem GetEyeItem(uint itemId)
    {
        if (eyeItemDic.ContainsKey(itemId))
            return eyeItemDic[itemId];
        return null;
    }

    /// <summary>
    /// Returns the live dictionary like GetFaceItems(). Callers that need a stable list should take
    /// the sex overload, which builds a separate dictionary.
    /// </summary>
    public static Dictionary<uint, IItem> GetEyeItems()
    {
        return eyeItemDic;
    }

    /// <summary>
    /// Example: eye items 10 with Sex 0, 11 with Sex 2 and 12 with Sex 1. A request with sex 0
    /// yields 10 and 11.
    /// </summary>
    public static Dictionary<uint, IItem> GetEyeItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in eyeItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// An empty SDeyeItemDic, or a sex with neither a match nor any Sex 2 item, gives an empty
    /// dictionary rather than null.
    /// </summary>
    public static Dictionary<uint, IItem> GetSDEyeItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDeyeItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static IItem GetEyebrowItem(uint itemId)
    {
        if (eyebrowItemDic.ContainsKey(itemId))
            return eyebrowItemDic[itemId];
        return null;
    }

    /// <summary>
    /// Returns eyebrowItemDic itself, so a later Clear empties the dictionary the caller is
    /// holding.
    /// </summary>
    public static Dictionary<uint, IItem> GetEyebrowItems()
    {
        return eyebrowItemDic;
    }

    public static Dictionary<uint, IItem> GetEyebrowItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in eyebrowItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Unlike GetSDItem, this returns every unmoved eyebrow item that fits the sex rule rather than
    /// a single item by id.
    /// </summary>
    public static Dictionary<uint, IItem> GetSDEyebrowItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDeyebrowItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static IItem GetNoseItem(uint itemId)
    {
        if (noseItemDic.ContainsKey(itemId))
            return noseItemDic[itemId];
        return null;
    }

    public static Dictionary<uint, IItem> GetNoseItems()
    {
        return noseItemDic;
    }

    public static Dictionary<uint, IItem> GetNoseItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in noseItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// sex is compared as a plain byte. A request with 3 matches items with Sex 3 plus all Sex 2
    /// items.
    /// </summary>
    public static Dictionary<uint, IItem> GetSDNoseItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDnoseItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Looks only in featuresItemDic, which holds items moved under IT_FEATURES, and returns null
    /// otherwise.
    /// </summary>
    public static IItem GetFeaturesItem(uint itemId)
    {
        if (featuresItemDic.ContainsKey(itemId))
            return featuresItemDic[itemId];
        return null;
    }

    public static Dictionary<uint, IItem> GetFeaturesItems()
    {
        return featuresItemDic;
    }

    public static Dictionary<uint, IItem> GetFeaturesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in featuresItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static Dictionary<uint, IItem> GetSDFeaturesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDfeaturesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static IItem GetMouthItem(uint itemId)
    {
        if (mouthItemDic.ContainsKey(itemId))
            return mouthItemDic[itemId];
        return null;
    }

    public static Dictionary<uint, IItem> GetMouthItems()
    {
        return mouthItemDic;
    }

    /// <summary>
    /// Iterates the whole of mouthItemDic on every call, so the cost grows with the number of moved
    /// mouth items.
    /// </summary>
    public static Dictionary<uint, IItem> GetMouthItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in mouthItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static Dictionary<uint, IItem> GetSDMouthItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDmouthItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static IItem GetGlassesItem(uint itemId)
    {
        if (glassesItemDic.ContainsKey(itemId))
            return glassesItemDic[itemId];
        return null;
    }

    /// <summary>
    /// Returns the live glassesItemDic. Removing an entry through it leaves the item in itemDic, so
    /// the two stop agreeing.
    /// </summary>
    public static Dictionary<uint, IItem> GetGlassesItems()
    {
        return glassesItemDic;
    }

    public static Dictionary<uint, IItem> GetGlassesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in glassesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static Dictionary<uint, IItem> GetSDGlassesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDglassesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Looks only in upperClothesItemDic. Upper and lower clothes are kept apart, so a
    /// lower-clothes id gives null here.
    /// </summary>
    public static IItem GetUpperClothesItem(uint itemId)
    {
        if (upperClothesItemDic.ContainsKey(itemId))
            return upperClothesItemDic[itemId];
        return null;
    }

    public static Dictionary<uint, IItem> GetUpperClothesItems()
    {
        return upperClothesItemDic;
    }

    public static Dictionary<uint, IItem> GetUpperClothesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in upperClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static Dictionary<uint, IItem> GetSDUpperClothesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDupperClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Looks only in lowerClothesItemDic, the counterpart of GetUpperClothesItem.
    /// </summary>
    public static IItem GetLowerClothesItem(uint itemId)
    {
        if (lowerClothesItemDic.ContainsKey(itemId))
            return lowerClothesItemDic[itemId];
        return null;
    }

    public static Dictionary<uint, IItem> GetLowerClothesItems()
    {
        return lowerClothesItemDic;
    }

    public static Dictionary<uint, IItem> GetLowerClothesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in lowerClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static Dictionary<uint, IItem> GetSDLowerClothesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDlowerClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Looks only in shoesItemDic and returns null for a shoes item that has not been moved.
    /// </summary>
    public static IItem GetShoesItem(uint itemId)
    {
        if (shoesItemDic.ContainsKey(itemId))
            return shoesItemDic[itemId];
        return null;
    }

    public static Dictionary<uint, IItem> GetShoesItems()
    {
        return shoesItemDic;
    }

    public static Dictionary<uint, IItem> GetShoesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in shoesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    public static Dictionary<uint, IItem> GetSDShoesItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDshoesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// Looks only in skinColorItemDic. Skin colors are filed, moved and filtered by Sex just like
    /// the worn items.
    /// </summary>
    public static IItem GetSkinColorItem(uint itemId)
    {
        if (skinColorItemDic.ContainsKey(itemId))
            return skinColorItemDic[itemId];
        return null;
    }

    public static Dictionary<uint, IItem> GetSkinColorItems()
    {
        return skinColorItemDic;
    }

    public static Dictionary<uint, IItem> GetSkinColorItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in skinColorItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// This is the last of the SD getters. Like the others, it returns a new dictionary on each
    /// call, so two calls return distinct objects with the same entries.
    /// </summary>
    public static Dictionary<uint, IItem> GetSDSkinColorItems(byte sex)
    {
        Dictionary<uint, IItem> dic = new Dictionary<uint, IItem>();
        foreach (KeyValuePair<uint, IItem> kv in SDskinColorItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic.Add(kv.Key, kv.Value);
                }
            }
        }
        return dic;
    }
    /// <summary>
    /// Refills twelve caller-owned dictionaries, one per type from hair to skin color, with every
    /// item of matching sex from both sets. Moved items are added first, then SD items. Every
    /// target is cleared first, so anything the caller put in it is lost. All twelve arguments must
    /// be non-null, or Clear throws NullReferenceException. Background items take no part.
    /// </summary>
    public static void SetAllRandomDic(byte sex, 
        Dictionary<uint, IItem> HairItems,
        Dictionary<uint, IItem> FaceItems,
        Dictionary<uint, IItem> EyeItems,
        Dictionary<uint, IItem> EyebrowItems,
        Dictionary<uint, IItem> NoseItems,
        Dictionary<uint, IItem> FeaturesItems,
        Dictionary<uint, IItem> MouthItems,
        Dictionary<uint, IItem> GlassesItems,
        Dictionary<uint, IItem> UpperClothesItems,
        Dictionary<uint, IItem> LowerClothesItems,
        Dictionary<uint, IItem> ShoesItems,
        Dictionary<uint, IItem> SkinColorItems)
    {
        // All twelve clears run before any filling. If the same dictionary is passed for two
        // parameters, it ends up holding both types' items rather than having one type wiped by
        // the other's clear.
        HairItems.Clear();
        FaceItems.Clear();
        EyeItems.Clear();
        EyebrowItems.Clear();
        NoseItems.Clear();
        FeaturesItems.Clear();
        MouthItems.Clear();
        GlassesItems.Clear();
        UpperClothesItems.Clear();
        LowerClothesItems.Clear();
        ShoesItems.Clear();
        SkinColorItems.Clear();
        // First pass over the moved dictionaries. Because these entries are added before the SD
        // pass, an id found in both a moved and an SD dictionary keeps the moved entry.
        foreach (KeyValuePair<uint, IItem> kv in hairItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!HairItems.ContainsKey(kv.Key))
                {
                    HairItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in faceItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!FaceItems.ContainsKey(kv.Key))
                {
                    FaceItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in eyeItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!EyeItems.ContainsKey(kv.Key))
                {
                    EyeItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in eyebrowItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!EyebrowItems.ContainsKey(kv.Key))
                {
                    EyebrowItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in noseItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!NoseItems.ContainsKey(kv.Key))
                {
                    NoseItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in featuresItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!FeaturesItems.ContainsKey(kv.Key))
                {
                    FeaturesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in mouthItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!MouthItems.ContainsKey(kv.Key))
                {
                    MouthItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in glassesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!GlassesItems.ContainsKey(kv.Key))
                {
                    GlassesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in upperClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!UpperClothesItems.ContainsKey(kv.Key))
                {
                    UpperClothesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in lowerClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!LowerClothesItems.ContainsKey(kv.Key))
                {
                    LowerClothesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in shoesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!ShoesItems.ContainsKey(kv.Key))
                {
                    ShoesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in skinColorItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!SkinColorItems.ContainsKey(kv.Key))
                {
                    SkinColorItems.Add(kv.Key, kv.Value);
                }
            }
        }


        // Second pass over the SD dictionaries. The ContainsKey checks skip ids the first pass
        // already added. Example: hair ids 5 (moved, Sex 1), 6 (SD, Sex 2) and 7 (SD, Sex 0) with
        // sex 1 leave HairItems holding 5 and 6.
        foreach (KeyValuePair<uint, IItem> kv in SDhairItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!HairItems.ContainsKey(kv.Key))
                {
                    HairItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDfaceItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!FaceItems.ContainsKey(kv.Key))
                {
                    FaceItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDeyeItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!EyeItems.ContainsKey(kv.Key))
                {
                    EyeItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDeyebrowItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!EyebrowItems.ContainsKey(kv.Key))
                {
                    EyebrowItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDnoseItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!NoseItems.ContainsKey(kv.Key))
                {
                    NoseItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDfeaturesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!FeaturesItems.ContainsKey(kv.Key))
                {
                    FeaturesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDmouthItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!MouthItems.ContainsKey(kv.Key))
                {
                    MouthItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDglassesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!GlassesItems.ContainsKey(kv.Key))
                {
                    GlassesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDupperClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!UpperClothesItems.ContainsKey(kv.Key))
                {
                    UpperClothesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDlowerClothesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!LowerClothesItems.ContainsKey(kv.Key))
                {
                    LowerClothesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        foreach (KeyValuePair<uint, IItem> kv in SDshoesItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!ShoesItems.ContainsKey(kv.Key))
                {
                    ShoesItems.Add(kv.Key, kv.Value);
                }
            }
        }
        // This is the last SD pass. Afterwards each target holds the sex-filtered union of its
        // type's moved and SD dictionaries.
        foreach (KeyValuePair<uint, IItem> kv in SDskinColorItemDic)
        {
            if (kv.Value.Sex == sex || kv.Value.Sex == 2)
            {
                if (!SkinColorItems.ContainsKey(kv.Key))
                {
                    SkinColorItems.Add(kv.Key, kv.Value);
                }
            }
        }
    }
}
