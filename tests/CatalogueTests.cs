/*
 * Each test starts from a catalogue that TestHost.ResetCatalogue has emptied and
 * ItemConfig.LoadConfig has refilled from ItemConfig.FILE_NAME, and ends by resetting it and
 * clearing RoleManager's list and selected role, because both are static state shared by every
 * test. ItemConfig keeps owned items (GetItem and the per-type getters) apart from store items
 * (the GetSD getters), and the per-type lists are filtered by sex. The tests follow items across
 * those two sides through loading, buying, clearing and random picks, then check RoleManager's
 * ordering and dressing an IRole from a list of items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The item catalogue, the role store and dressing a role.
/// </summary>
public class CatalogueTests : IDisposable
{
	public CatalogueTests()
	{
		TestHost.ResetCatalogue();
		ItemConfig.LoadConfig(ItemConfig.FILE_NAME);
	}

	public void Dispose()
	{
		TestHost.ResetCatalogue();
		RoleManager.sInstance.ClearRoleList();
		RoleManager.sInstance.CurrentSelectRole = null;
	}

	[Fact]
	public void LoadConfig_FilesOwnedAndStoreItemsByTypeAndSex()
	{
		// Item 1001 is owned hair, so it is on the owned side and absent from the store.
		IItem ownedHair = ItemConfig.GetItem(1001);
		Assert.Same(ownedHair, ItemConfig.GetHairItem(1001));
		Assert.Null(ItemConfig.GetSDItem(1001));
		Assert.Equal("hair_01_front", ownedHair.ItemComDic[0].SpriteName);
		// Component 0 carries the sprite name and a fractional coordinate parsed from the file.
		Assert.Equal(120.5f, ownedHair.ItemComDic[0].CoordinateY);

		// Owned hair 1001 is for sex 0 only; store hair 1002 is for sex 1 only and costs 200.
		Assert.Equal(new uint[] { 1001 }, ItemConfig.GetHairItems(0).Keys);
		Assert.Empty(ItemConfig.GetHairItems(1));
		Assert.Equal(new uint[] { 1002 }, ItemConfig.GetSDHairItems(1).Keys);
		Assert.Empty(ItemConfig.GetSDHairItems(0));
		Assert.Equal(200u, ItemConfig.GetSDItem(1002).Gold);

		// Sex 2 fits either sex.
		Assert.Contains(2001u, ItemConfig.GetFaceItems(0).Keys);
		Assert.Contains(2001u, ItemConfig.GetFaceItems(1).Keys);
		Assert.Contains(11001u, ItemConfig.GetSDShoesItems(1).Keys);

		// A device that writes decimals with a comma reads the same coordinates.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// The reset comes first because loading an id already in the catalogue throws, as the
			// last bad-catalogue case shows.
			TestHost.ResetCatalogue();
			ItemConfig.LoadConfig(ItemConfig.FILE_NAME);
		}
		finally
		{
			// Restored in finally so later tests do not run under the German culture.
			CultureInfo.CurrentCulture = culture;
		}
		// Still 120.5, so parsing does not follow the current culture.
		Assert.Equal(120.5f, ItemConfig.GetItem(1001).ItemComDic[0].CoordinateY);
	}

	[Fact]
	public void MoveItemToUserDic_MovesABoughtItemOnce()
	{
		IItem bought = ItemConfig.GetSDItem(9002);
		// Called twice to show the second move neither throws nor adds the item again.
		ItemConfig.MoveItemToUserDic(EmItemType.IT_UPPERCLOTHES, bought);
		ItemConfig.MoveItemToUserDic(EmItemType.IT_UPPERCLOTHES, bought);

		// After the move the same object sits on the owned side, in both the general and the
		// upper-clothes dictionary, and is gone from the store.
		Assert.Same(bought, ItemConfig.GetItem(9002));
		Assert.Same(bought, ItemConfig.GetUpperClothesItem(9002));
		Assert.Null(ItemConfig.GetSDItem(9002));
		Assert.Empty(ItemConfig.GetSDUpperClothesItems(1));
		// Four owned items in all, with this one counted once.
		Assert.Equal(4, ItemConfig.itemDic.Count);
	}

	[Fact]
	public void Clear_EmptiesTheOwnedSideAndKeepsTheStore()
	{
		// Only the owned side is emptied.
		ItemConfig.Clear();

		Assert.Null(ItemConfig.GetItem(1001));
		Assert.Empty(ItemConfig.GetHairItems(0));
		Assert.NotNull(ItemConfig.GetSDItem(1002));
	}

	[Fact]
	public void SetAllRandomDic_FillsEachTypeAndKeepsTheOwnedEntry()
	{
		// A different object under the owned id 1001 is put in the store to show that the owned
		// entry wins.
		IItem storeCopy = new IItem { ItemId = 1001, ItemType = EmItemType.IT_HAIR };
		ItemConfig.SDhairItemDic.Add(1001, storeCopy);
		List<Dictionary<uint, IItem>> dics = new List<Dictionary<uint, IItem>>();
		// Each target starts with a stray key 99 so the test can see the call empties it first.
		for (int i = 0; i < 12; i++)
			dics.Add(new Dictionary<uint, IItem> { { 99, null } });

		ItemConfig.SetAllRandomDic(0, dics[0], dics[1], dics[2], dics[3], dics[4], dics[5], dics[6], dics[7], dics[8], dics[9], dics[10], dics[11]);

		// Hair for sex 0 is exactly the owned object; the other lists hold their one matching
		// item, and the twelfth ends up empty.
		Assert.Same(ItemConfig.GetItem(1001), Assert.Single(dics[0]).Value);
		Assert.Equal(new uint[] { 2001 }, dics[1].Keys);
		Assert.Equal(new uint[] { 3001 }, dics[2].Keys);
		Assert.Equal(new uint[] { 9001 }, dics[8].Keys);
		Assert.Equal(new uint[] { 11001 }, dics[10].Keys);
		Assert.Empty(dics[11]);
	}

	[Fact]
	public void RoleStore_AddsNewestFirstFindsAndDeletesById()
	{
		RoleManager roles = RoleManager.sInstance;
		// Trace: a gives [a]; b goes in front, [b, a]; c at index 2, [b, a, c]; the second a goes
		// in front, [a, b, a, c].
		roles.AddRole(new UserRole { Id = "a" });
		roles.AddRole(new UserRole { Id = "b" });
		roles.AddRole(2, new UserRole { Id = "c" });
		roles.AddRole(new UserRole { Id = "a", Name = "second a" });

		Assert.Equal(new[] { "a", "b", "a", "c" }, roles.GetRoleList().ConvertAll(r => r.Id));
		// GetRole returns the first match, the newest a.
		Assert.Equal("second a", roles.GetRole("a").Name);
		Assert.Null(roles.GetRole("x"));

		// DelRole removes only the first match; an unknown id changes nothing.
		roles.DelRole("a");
		roles.DelRole("x");
		Assert.Equal(new[] { "b", "a", "c" }, roles.GetRoleList().ConvertAll(r => r.Id));
		// Index 9 is past the three roles, so the insert throws.
		Assert.Throws<ArgumentOutOfRangeException>(() => roles.AddRole(9, new UserRole()));
	}

	[Fact]
	public void SetUserInfo_DressesTheRoleWithTheItems()
	{
		RoleManager.sInstance.CurrentSelectRole = new UserRole { Id = "old", HairItem = ItemConfig.GetItem(1001) };
		IRole role = new GameObject("Role").AddComponent<IRole>();
		UserRole dressed = new UserRole { Id = "new" };
		// Store and owned items may be mixed; each is placed by its type.
		List<IItem> items = new List<IItem> { ItemConfig.GetSDItem(1002), ItemConfig.GetItem(9001), ItemConfig.GetSDItem(11001), ItemConfig.GetItem(2001) };

		// The given UserRole is filled in, attached to the IRole and returned as the same object.
		UserRole result = RoleManager.sInstance.SetUserInfo(role, dressed, items);

		Assert.Same(dressed, result);
		Assert.Same(dressed, role.ThisUserRole);
		Assert.Equal(1002u, result.HairItem.ItemId);
		Assert.Equal(2001u, result.FaceItem.ItemId);
		Assert.Equal("hair_02_front", role.GetPart(0).spriteName);
		// The old look was shown first; the new hair has no back part.
		Assert.Equal("hair_01_back", role.GetPart(1).spriteName);
		Assert.Equal("face_01", role.GetPart(2).spriteName);
		Assert.Equal("upper_01", role.GetPart(9).spriteName);
		// Parts are positioned as well as given sprites: part 12 ends at y -240.
		Assert.Equal(-240f, role.GetPart(12).transform.localPosition.y);
	}

	[Theory]
	[InlineData(null, typeof(NullReferenceException))]
	[InlineData("<Other />", typeof(NullReferenceException))]
	[InlineData("<Items><Item itemId='7' itemType='0' /><Item itemId='x' itemType='0' /></Items>", typeof(FormatException))]
	[InlineData("<Items><Item itemId='7' itemType='0'><C pos='1' coordinateX='0' coordinateY='0' /><C pos='1' coordinateX='0' coordinateY='0' /></Item></Items>", typeof(ArgumentException))]
	[InlineData("<Items><Item itemId='1002' itemType='0' /></Items>", typeof(ArgumentException))]
	public void LoadConfig_FailsOnAMissingOrBadCatalogue(string xml, Type error)
	{
		// The bad catalogue is written under Resources and loaded by the name BadConfig.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "BadConfig.xml");
		// For null no file is written, so the load of a missing file throws.
		if (xml != null)
			File.WriteAllText(file, xml);
		try
		{
			// Cases in order: missing file, wrong root element, a non-numeric itemId after a good
			// item, two components with the same pos, and an id already loaded.
			Assert.Throws(error, () => ItemConfig.LoadConfig("BadConfig"));
		}
		finally
		{
			File.Delete(file);
		}
		// Items read before the failing one stay in the store: item 7 survives the
		// FormatException.
		if (xml != null && xml.Contains("'x'"))
			Assert.NotNull(ItemConfig.GetSDItem(7));
	}
}
