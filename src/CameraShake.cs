using UnityEngine;

/// <summary>
/// Shakes this (camera) transform around its rest position using named presets.
/// </summary>
public class CameraShake : MonoBehaviour
{
	[System.Serializable]
	public class ShakePreset
	{
		public string name;
		public float duration;
		public float magnitude;
	}

	public static CameraShake instance;

	[SerializeField]
	private ShakePreset[] shakePresets;

	private ShakePreset currentShake;
	private float shakeEndTime;
	private Vector3 restPosition;

	void Awake()
	{
		instance = this;
	}

	public void StartCameraShake(string a_shakeName)
	{
		// A shake started during another keeps the first one's rest position.
		if (currentShake == null)
		{
			restPosition = transform.localPosition;
		}
		currentShake = System.Array.Find(shakePresets, a_preset => a_preset.name == a_shakeName);
		shakeEndTime = Time.time + currentShake.duration;
	}

	void Update()
	{
		if (currentShake == null)
		{
			return;
		}
		if (Time.time < shakeEndTime)
		{
			transform.localPosition = restPosition + Random.onUnitSphere * currentShake.magnitude;
		}
		else
		{
			transform.localPosition = restPosition;
			currentShake = null;
		}
	}
}
