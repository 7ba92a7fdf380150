/*
 * Holds one character's data: an id that starts as an empty string, a name, a sex stored as a
 * byte, and twelve IItem slots for hair, face, eye, eyebrow, nose, features, mouth, glasses, upper
 * and lower clothes, shoes and skin colour. Each property reads and writes its field directly with
 * no checks, so a null name or item passes through unchanged. Only id has a non-null default.
 */
using UnityEngine;

public class UserRole
{
	string id = string.Empty;
	
	string name;
	
	byte sex;

	IItem hairItem;
	IItem faceItem;
	IItem eyeItem;
	IItem eyebrowItem;
	IItem noseItem;
	IItem featuresItem;
	IItem mouthItem;
	IItem glassesItem;
	IItem upperClothesItem;
	IItem lowerClothesItem;
	IItem shoesItem;
	IItem skinColorItem;

	public string Id
	{
		get { return id; }
        set { id = value; }
	}
	public string Name
	{
		get { return name; }
        set { name = value; }
	}
	public byte Sex
	{
		get { return sex; }
        set { sex = value; }
	}
	public IItem HairItem
	{
		get { return hairItem; }
        set { hairItem = value; }
	}
	public IItem FaceItem
	{
		get { return faceItem; }
        set { faceItem = value; }
	}
	public IItem EyeItem
	{
		get { return eyeItem; }
        set { eyeItem = value; }
	}
	public IItem EyebrowItem
	{
		get { return eyebrowItem; }
        set { eyebrowItem = value; }
	}
	public IItem NoseItem
	{
		get { return noseItem; }
        set { noseItem = value; }
	}
	public IItem FeaturesItem
	{
		get { return featuresItem; }
        set { featuresItem = value; }
	}
	public IItem MouthItem
	{
		get { return mouthItem; }
        set { mouthItem = value; }
	}
	public IItem GlassesItem
	{
		get { return glassesItem; }
        set { glassesItem = value; }
	}
	public IItem UpperClothesItem
	{
		get { return upperClothesItem; }
        set { upperClothesItem = value; }
	}
	public IItem LowerClothesItem
	{
		get { return lowerClothesItem; }
        set { lowerClothesItem = value; }
	}
	public IItem ShoesItem
	{
		get { return shoesItem; }
        set { shoesItem = value; }
	}
	public IItem SkinColorItem
	{
		get { return skinColorItem; }
        set { skinColorItem = value; }
	}
}
