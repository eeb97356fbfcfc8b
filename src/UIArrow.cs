using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that controls the behavior of the tutorial arrow UI prefab.
/// </summary>
/// <remarks>
/// <para>This is used in the tutorial FTUE to guide the player to perform certain actions.
/// The arrow can also show the "hint" character(s) and hero(es) associated with dialogs (ex: Lynguard greeting) to the player.</para>
/// <para>Attach this script to the hand gameobject in the arrow prefab. Create an ui image element to serve as the reskin-able arrow image.
/// Link this image to the "arrowImage" parameter. Create ui text elements to serve as hero/character icon and name, and link those to the levelText and nameText parameters.</para>
/// </remarks>
public class UIArrow : MonoBehaviour
{
    /// <summary>
    /// Reskin point for the arrow graphic; hand visuals stay on this object.
    /// </summary>
    public Image arrowImage;
    public Text levelText;
    public Text nameText;

    /// <summary>
    /// The transform used to set the position of the arrow.
    /// </summary>
    [Tooltip("The transform used to set the position of the arrow.")]
    public RectTransform posTransform;

    /// <summary>
    /// The transform used to set the rotation of the arrow.
    /// </summary>
    [Tooltip("The transform used to set the rotation of the arrow.")]
    public RectTransform rotTransform;
}
