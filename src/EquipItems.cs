using UnityEngine;

/// <summary>
/// Example script showing how when making a MMORPG-style or a Diablo-style game you would actually end up
/// equipping items and how that would look like.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			// The component is added when missing so the items have somewhere to go.
			if (eq == null)
				eq = gameObject.AddComponent<InvEquipment>();

			// The integer Random.Range excludes its upper bound, so quality is one of 0 to 11.
			int qualityLevels = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				// IDs without a template are logged and skipped; the others are still equipped.
				InvBaseItem template = InvDatabase.FindByID(id);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(id, template);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// Having an "Equip Items" component is not meant to persist. Items are supposed to be loaded at this point.
		Destroy(this);
	}
}
