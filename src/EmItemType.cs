/// <summary>
/// Item types, numbered from 0 in UserRole's order; ItemConfig reads the number from the itemType
/// attribute.
/// </summary>
public enum EmItemType
{
	IT_HAIR = 0,
	IT_FACE,
	IT_EYE,
	IT_EYEBROW,
	IT_NOSE,
	IT_FEATURES,
	IT_MOUTH,
	IT_GLASSES,
	IT_UPPERCLOTHES,
	IT_LOWERCLOTHES,
	IT_SHOES,
	IT_SKINCOLOR,
	IT_BackGroud
}
