/*
 * A component that only holds a public GameObject reference named pfx.
 */
using UnityEngine;

public class IconIcon : MonoBehaviour
{
	public GameObject pfx;
}
