using UnityEngine;

/// <summary>
/// Use this if you want to be able to equip items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// With no storage assigned the slot shows nothing, and Replace returns the given item to the
	/// caller.
	/// </summary>
	public int slot;

	/// <summary>
	/// Item shown in this slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the item, returning the previous item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
