using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Access to the Global Settings asset, loaded from Resources the first time it is needed.
/// </summary>
public static class Global
{
	private static GlobalSettings s_settings;

	public static GlobalSettings settings
	{
		get
		{
			if (s_settings == null)
			{
				s_settings = Resources.Load<GlobalSettings>("Global Settings");
			}
			return s_settings;
		}
	}

	/// <summary>
	/// Index in the settings list of that type of the item with the id. An unknown id gives the first
	/// item when a_firstIfNotFound, else the item with an empty id (nothing equipped), else 0.
	/// </summary>
	public static int GetIndexOfItemWithId(SelectionMenuEquipment.EquipmentTypes a_type, string a_id, bool a_firstIfNotFound)
	{
		List<string> ids = (a_type switch
		{
			SelectionMenuEquipment.EquipmentTypes.COLOR => settings.colours.Select(a_item => a_item.id),
			SelectionMenuEquipment.EquipmentTypes.WEAPON => settings.weaponsSingleHanded.Select(a_item => a_item.id),
			SelectionMenuEquipment.EquipmentTypes.HAT => settings.hats.Select(a_item => a_item.id),
			SelectionMenuEquipment.EquipmentTypes.FACE => settings.faces.Select(a_item => a_item.id),
			SelectionMenuEquipment.EquipmentTypes.TAIL => settings.tails.Select(a_item => a_item.id),
			_ => settings.podiums.Select(a_item => a_item.id)
		}).ToList();

		int index = ids.IndexOf(a_id);
		if (index < 0 && !a_firstIfNotFound)
		{
			index = ids.FindIndex(string.IsNullOrEmpty);
		}
		return Mathf.Max(index, 0);
	}
}
