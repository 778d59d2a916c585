using UnityEngine;

/// <summary>
/// Simple example script showing how to equip random items on clicks.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is drawn from.
		var itemList = InvDatabase.list[0].items;
		if (itemList.Count == 0) return;

		// Gives qualities 0 to 11, since 12 is excluded.
		int qualityLevels = 12;
		

		// Find a random item template
		int itemIndex = Random.Range(0, itemList.Count);
		// The list index is passed as the item ID below.
		InvBaseItem template = itemList[itemIndex];

		// Create the item
		InvGameItem item = new InvGameItem(itemIndex, template);

		// Set some random quality
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);

		// Equip the item
		equipment.Equip(item);
	}
}
