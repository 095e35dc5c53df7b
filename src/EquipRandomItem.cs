using UnityEngine;

/// <summary>
/// Attach this script to a button or some other UI element and give it an InvEquipment reference.
/// Each time it's pressed it will equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// This example picks an item from the first database
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		int qualityLevels = 12;

		// Pick a random item from the list
		int itemIndex = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[itemIndex];
		// The item's position in that list is passed as its ID.
		InvGameItem item = new InvGameItem(itemIndex, baseItem);

		// Set the item's quality and item level
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the item
		equipment.Equip(item);
	}
}
