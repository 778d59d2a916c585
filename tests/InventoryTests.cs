/*
 * Checks the Inventory scene: the hero's start-up equipping, a random equip, carrying items
 * between equipment and bag slots by clicks, and the model copy hung under each attachment point.
 */
using UnityEngine;
using Xunit;

/// <summary>NGUI's inventory example: the hero starts with IDs 1 (Sword) and 3 (Armor); ID 42 has no template.</summary>
public class InventoryTests : GameTest
{
	InvEquipment Hero { get { return Find<InvEquipment>("Hero"); } }

	string Attached(string point)
	{
		Transform t = GameObject.Find(point).transform;
		// Gives the name of the first child under the point, or null when nothing is attached; an
		// equipped sword shows up as "Sword model(Clone)".
		return t.childCount == 0 ? null : t.GetChild(0).name;
	}

	[Fact]
	public void EquipItemsEquipsItsIdsAndSkipsAnUnknownOne()
	{
		Play("load Inventory");
		Assert.Equal("Sword", Hero.GetItem(InvBaseItem.Slot.Weapon).name);
		Assert.Equal("Armor", Hero.GetItem(InvBaseItem.Slot.Body).name);
		Assert.Contains("Can't resolve the item ID of 42", Printed);
		Assert.Null(Hero.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemFromTheFirstDatabase()
	{
		Play("load Inventory");
		// Both starting items are removed first, so after the click exactly one of the three slots
		// holds an item.
		Hero.Replace(InvBaseItem.Slot.Weapon, null);
		Hero.Replace(InvBaseItem.Slot.Body, null);
		Play("click EquipRandomItem");
		int equipped = 0;
		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body })
			if (Hero.GetItem(slot) != null) equipped++;
		Assert.Equal(1, equipped);
	}

	[Fact]
	public void SlotClicksCarryItemsAndAnItemFitsOnlyItsOwnSlot()
	{
		// The first click lifts the sword off the hero, leaving the Weapon slot empty. The Shield
		// slot then refuses the sword, and bag slot 2 takes it.
		Play("load Inventory", "click Weapon slot");
		Assert.Equal("", Text("Weapon slot"));
		Play("click Shield slot");
		Assert.Null(Hero.GetItem(InvBaseItem.Slot.Shield));
		Play("click bag slot 2");
		Assert.Equal("Sword", Text("bag slot 2"));
		Play("click bag slot 2", "click Weapon slot");
		Assert.Equal("Sword", Text("Weapon slot"));
		Assert.Equal("", Text("bag slot 2"));
	}

	[Fact]
	public void AnAttachmentPointHoldsTheEquippedItemsPrefab()
	{
		Play("load Inventory");
		Assert.Equal("Sword model(Clone)", Attached("Weapon point"));
		Assert.Null(Attached("Shield point"));
		Play("click Weapon slot");
		Assert.Null(Attached("Weapon point"));
		Play("click Weapon slot");
		Assert.Equal("Sword model(Clone)", Attached("Weapon point"));
	}
}
