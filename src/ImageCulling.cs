/*
 * Turns its sibling Image off while its alpha is at or below 0.003, and back on above that.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageCulling : MonoBehaviour
{
	private Image img;

	void Awake()
	{
		img = GetComponent<Image>();
		if (img == null)
			enabled = false;
	}

	void Update()
	{
		img.enabled = img.color.a > 0.003f;
	}
}
