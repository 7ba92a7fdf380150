using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The role on screen: puts the items of ThisUserRole on its part sprites, and plays its actions on
/// the Animator of its GameObject.
/// </summary>
public class IRole : MonoBehaviour
{
	private UserRole thisUserRole;
	private Dictionary<byte, UISprite> partDic = new Dictionary<byte, UISprite>();

	public UserRole ThisUserRole
	{
		get { return thisUserRole; }
		set { thisUserRole = value; }
	}

	public void ChangeHairComponent(IItem item)
	{
		ChangeComponent(item);
	}

	public void ChangeUpperClothesComponent(IItem item)
	{
		ChangeComponent(item);
	}

	public void ChangeLowerClothesComponent(IItem item)
	{
		ChangeComponent(item);
	}

	public void ChangeShoesComponent(IItem item)
	{
		ChangeComponent(item);
	}

	/// <summary>
	/// Shows ThisUserRole: each of its items that is set is put on.
	/// </summary>
	public void ChangeSelected()
	{
		IItem[] items = {thisUserRole.HairItem, thisUserRole.FaceItem, thisUserRole.EyeItem, thisUserRole.EyebrowItem,
			thisUserRole.NoseItem, thisUserRole.FeaturesItem, thisUserRole.MouthItem, thisUserRole.GlassesItem,
			thisUserRole.UpperClothesItem, thisUserRole.LowerClothesItem, thisUserRole.ShoesItem, thisUserRole.SkinColorItem};
		foreach (IItem item in items) {
			if (item != null)
				ChangeComponent(item);
		}
	}

	/// <summary>
	/// The sprite of one part of the role, made on first use on a GameObject of its own.
	/// </summary>
	public UISprite GetPart(byte pos)
	{
		if (!partDic.ContainsKey(pos))
			partDic.Add(pos, new GameObject(name + "Part" + pos).AddComponent<UISprite>());
		return partDic[pos];
	}

	private void ChangeComponent(IItem item)
	{
		foreach (IItemComponent itemCom in item.ItemComDic.Values) {
			UISprite part = GetPart(itemCom.Pos);
			part.spriteName = itemCom.SpriteName;
			part.transform.localPosition = new Vector3(itemCom.CoordinateX, itemCom.CoordinateY, 0);
		}
	}

	public void Play(uint actionId, float normalizedTime)
	{
		Play(ActionAnimationConfig.GetActionAnimation(actionId), normalizedTime);
	}

	/// <summary>
	/// Plays the action's state from normalizedTime at normal speed.
	/// </summary>
	public void Play(IActionAnimation action, float normalizedTime)
	{
		Animator animator = GetAnimator();
		animator.speed = 1f;
		animator.Play(action.StateName, 0, normalizedTime);
	}

	public void Play(IActionAnimation action)
	{
		Play(action, 0f);
	}

	/// <summary>
	/// Freezes the action where it is.
	/// </summary>
	public void Stop()
	{
		GetAnimator().speed = 0f;
	}

	public Animator GetAnimator()
	{
		return GetComponent<Animator>();
	}
}
