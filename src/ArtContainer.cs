using UnityEngine;

/// <summary>
/// The visible blob: its equipment slots, its two materials and its animator.
/// </summary>
public class ArtContainer : MonoBehaviour
{
	[Header("Equipment Slots")]
	[SerializeField]
	private Transform weaponSlot;
	[SerializeField]
	private Transform hatSlot;
	[SerializeField]
	private Transform faceSlot;
	[SerializeField]
	private Transform tailSlot;

	[Header("Body")]
	[SerializeField]
	private Renderer innerRenderer;
	[SerializeField]
	private Renderer outerRenderer;
	[SerializeField]
	private Animator animator;

	/// <summary>
	/// Replaces whatever each slot held with the item's prefab; an item without a prefab leaves
	/// its slot empty.
	/// </summary>
	public void EquipItems(UnlockableWeapon a_weapon, UnlockablePrefab a_hat, UnlockablePrefab a_face, UnlockablePrefab a_tail)
	{
		EquipInSlot(weaponSlot, a_weapon.prefab);
		EquipInSlot(hatSlot, a_hat.prefab);
		EquipInSlot(faceSlot, a_face.prefab);
		EquipInSlot(tailSlot, a_tail.prefab);
	}

	private void EquipInSlot(Transform a_slot, GameObject a_prefab)
	{
		Helpers.RemoveAllChildren(a_slot);
		if (a_prefab)
		{
			Instantiate(a_prefab, a_slot);
		}
	}

	public void SwapMaterial(Material a_inner, Material a_outer)
	{
		innerRenderer.material = a_inner;
		outerRenderer.material = a_outer;
	}

	public void SetAnimBool(string a_name, bool a_value)
	{
		animator.SetBool(a_name, a_value);
	}
}
