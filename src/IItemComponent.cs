/// <summary>
/// One sprite of an item: which sprite, from which atlas, on which part of the role (Pos) and where.
/// </summary>
public class IItemComponent
{
	string spriteName;
	string atlasName;
	byte pos;
	float coordinateX;
	float coordinateY;

	public string SpriteName
	{
		get { return spriteName; }
		set { spriteName = value; }
	}
	public string AtlasName
	{
		get { return atlasName; }
		set { atlasName = value; }
	}
	public byte Pos
	{
		get { return pos; }
		set { pos = value; }
	}
	public float CoordinateX
	{
		get { return coordinateX; }
		set { coordinateX = value; }
	}
	public float CoordinateY
	{
		get { return coordinateY; }
		set { coordinateY = value; }
	}
}
