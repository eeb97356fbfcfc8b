/*
 * Bobs a target transform on a sine wave above its start height while spinning it about Y; Start
 * caches the start pose, which Update then rewrites every frame.
 */
using UnityEngine;

public class BobAndSpin : MonoBehaviour {
	[SerializeField] private Transform targetTransform;
	[SerializeField] private float spinRate = 30f;
	[SerializeField] private float bobRate = 1f;
	[SerializeField] private float bobHeight = 0.5f;
	[SerializeField] private float heightOffset = 1f;

	[SerializeField] private float randomSpinOffsetRange;
	
	private Vector3 origPos;
	private Vector3 pos;
	private Vector3 rot;

	private void Start() {
		origPos = pos = targetTransform.position;
		rot = targetTransform.eulerAngles;
		rot.y += Random.Range(0f, randomSpinOffsetRange);
	}
	
	private void Update() {
		// With the defaults the height swings between origPos.y + 0.5 and origPos.y + 1.5.
		pos.y = origPos.y + heightOffset + Mathf.Sin(Time.time * bobRate) * bobHeight;
		targetTransform.position = pos;
		
		rot.y += spinRate * Time.deltaTime;
		targetTransform.eulerAngles = rot;
	}

	private void OnDrawGizmosSelected() {
		// While playing, the position already includes the offset, so the box would be drawn too
		// high.
		if (Application.isPlaying) return;
		var size = Vector3.one;
		size.y *= bobHeight * 2;
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(targetTransform.position + Vector3.up * heightOffset, size);
	}
}
