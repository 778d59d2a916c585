// Stand-in for the base classes of NGUI's inventory example: item templates and items,
// databases, equipment, storage and item slots.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulder, Bracers, Boots, Trinket }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	// The template is given, so the id is not kept.
	public InvGameItem (int id, InvBaseItem baseItem) { this.baseItem = baseItem; }

	public string name { get { return baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();

	// The scene's live databases.
	static public List<InvDatabase> list
	{
		get
		{
			mList.RemoveAll(db => db == null);
			return mList;
		}
	}

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake () { mList.Add(this); }

	static public InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	// Puts the item in its template's slot, returning the one it replaces.
	public InvGameItem Equip (InvGameItem item)
	{
		return (item != null) ? Replace(item.baseItem.slot, item) : null;
	}

	// Returns the slot's previous item, or hands back an item that does not fit the slot.
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem.slot != slot)) return item;
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;

		foreach (InvAttachmentPoint ap in GetComponentsInChildren<InvAttachmentPoint>())
			if (ap.slot == slot) ap.Attach((item != null) ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		mItems.TryGetValue(slot, out item);
		return item;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;

	Dictionary<int, InvGameItem> mItems = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem (int slot)
	{
		InvGameItem item;
		mItems.TryGetValue(slot, out item);
		return item;
	}

	// Returns the slot's previous item; a slot out of range hands the item back.
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;
		return prev;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	// The item carried by the pointer, one for all slots.
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);

	// Swaps the carried item with the slot's; an item the slot refuses stays carried.
	void OnClick () { mDraggedItem = Replace(mDraggedItem); }

	void Update ()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		InvGameItem item = observedItem;
		label.text = (item != null) ? item.name : "";
	}
}
