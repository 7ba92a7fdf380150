/*
 * Singleton store for the user's roles: a list that AddRole fills newest-first, the currently
 * selected role, and a role being created. SetUserInfo previews a role on an IRole by first
 * attaching a snapshot of the current selection, then the new role data, with each supplied item
 * stored in its slot and sent to the matching component method.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleManager 
{
	private UserRole currentSelectRole;
	/// <summary>
	/// The one-argument AddRole inserts at index 0, so GetRoleList returns the latest addition
	/// first.
	/// </summary>
	private List<UserRole> roleList = new List<UserRole>();
	private UserRole creatingRole = new UserRole();
	
	#region 单件
	public RoleManager ()
	{
		
	}
	
	public void ClearRoleList()
	{
		roleList.Clear();
	}
	
	private static  RoleManager instance = null;
	
	public static RoleManager sInstance {
		get {
			if (instance == null) {
				instance = new RoleManager ();
			}
			return instance;
		}
	}
	
	#endregion
	
	public UserRole CreatingRole {
		get {
			return creatingRole;
		}
		set {
			creatingRole = value;
		}
	}
	
	public UserRole CurrentSelectRole {
		get {
			return currentSelectRole;
		}
		set {
			currentSelectRole = value;
		}
	}
	
	public void AddRole(int index,UserRole role)
	{
		// Throws ArgumentOutOfRangeException if index is negative or greater than Count; an index
		// equal to Count appends.
		roleList.Insert(index,role);
	}
	
	public void AddRole(UserRole role)
	{
		roleList.Insert(0,role);
	}

	/// <summary>
	/// Dels the role.
	/// </summary>
	/// <param name="id">Role id.</param>
	public void DelRole(string id)
	{
		// Removes only the first role with a matching Id; an unknown id changes nothing.
		for (int i=0; i<roleList.Count; i++) {
			if(roleList[i].Id == id)
			{
				roleList.Remove(roleList[i]);
				return;
			}
		}
	}
	
	public UserRole GetRole(string id)
	{
		for (int i=0; i<roleList.Count; i++) {
			if(roleList[i].Id == id)
			{
				return roleList[i];
			}
		}
		// Returns the first match, or null when no role has that id.
		return null;
	}
	
	public List<UserRole> GetRoleList()
	{
		// Returns the live list, not a copy, so changes made by callers alter the manager's state.
		return this.roleList;
	}
	

	public UserRole SetUserInfo(IRole tempIRole,UserRole tempUserRole, List<IItem> ItemList)
	{
		// currentSelectRole must be set before calling; CopyUserRole reads its fields and throws
		// NullReferenceException on null.
		UserRole oldRole = new UserRole();
		//保留旧的数据
		CopyUserRole(RoleManager.sInstance.currentSelectRole,oldRole);
		
		//切换临时的角色形象，unselect防止出塔罗牌
		tempIRole.ThisUserRole = oldRole;
		// ChangeSelected runs while the IRole holds the snapshot, before the new role data is
		// attached.
		tempIRole.ChangeSelected();
		//这个可以播放特效 存储角色信息
		tempIRole.ThisUserRole =  tempUserRole;
		// Items are applied in list order, so a later item of the same type replaces an earlier
		// one, and types not listed reach default and are ignored; for example [hair A, shoes B,
		// hair C] leaves HairItem as C.
		foreach (var item in ItemList) {
			switch(item.ItemType)
			{
				case EmItemType.IT_UPPERCLOTHES:
					tempUserRole.UpperClothesItem = item;
					tempIRole.ChangeUpperClothesComponent(tempUserRole.UpperClothesItem);
					break;
				case EmItemType.IT_LOWERCLOTHES:
					tempUserRole.LowerClothesItem = item;
					tempIRole.ChangeLowerClothesComponent(tempUserRole.LowerClothesItem);
					break;
				case EmItemType.IT_SHOES:
					tempUserRole.ShoesItem = item;
					tempIRole.ChangeShoesComponent(tempUserRole.ShoesItem);
					break;
				case EmItemType.IT_HAIR:
					tempUserRole.HairItem = item;
					tempIRole.ChangeHairComponent(tempUserRole.HairItem);
					
					break;
				// From here on, each face-part type stores its slot and passes the item to
				// ChangeHairComponent.
				case EmItemType.IT_FACE:
					
					tempUserRole.FaceItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.FaceItem);
					
					break;
				case EmItemType.IT_EYE:
					
					tempUserRole.EyeItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.EyeItem);
					
					break;	
				case EmItemType.IT_EYEBROW:
					
					tempUserRole.EyebrowItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.EyebrowItem);
					
					break;	
				case EmItemType.IT_NOSE:
					
					tempUserRole.NoseItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.NoseItem);
					
					break;	
				case EmItemType.IT_FEATURES:
					
					tempUserRole.FeaturesItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.FeaturesItem);
					
					break;	
				case EmItemType.IT_MOUTH:
					
					tempUserRole.MouthItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.MouthItem);
					
					break;	
				case EmItemType.IT_GLASSES:
					
					tempUserRole.GlassesItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.GlassesItem);
					
					break;
				case EmItemType.IT_SKINCOLOR:
					
					tempUserRole.SkinColorItem = item;
					
					tempIRole.ChangeHairComponent(tempUserRole.SkinColorItem);
					
					break;	
				default:
					break;
			}
		}
		
		// Returns the same tempUserRole object that was passed in, now mutated.
		return tempUserRole;
	}
	
	/// <summary>
	/// Shallow copy: Base and New end up sharing the same item references.
	/// </summary>
	private void CopyUserRole(UserRole Base,UserRole New)
	{
		New.Id = Base.Id;
		New.Name = Base.Name;
		New.Sex = Base.Sex;
		New.FaceItem = Base.FaceItem;
		New.HairItem = Base.HairItem;
		New.EyebrowItem = Base.EyebrowItem;
		New.EyeItem = Base.EyeItem;
		New.NoseItem = Base.NoseItem;
		New.MouthItem = Base.MouthItem;
		New.FeaturesItem = Base.FeaturesItem;
		New.GlassesItem = Base.GlassesItem;
		New.UpperClothesItem = Base.UpperClothesItem;
		New.LowerClothesItem = Base.LowerClothesItem;
		New.ShoesItem = Base.ShoesItem;
		New.SkinColorItem = Base.SkinColorItem;
	}

}
