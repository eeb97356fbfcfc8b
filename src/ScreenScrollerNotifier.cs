using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// A script to disable the screen scroller when an object is being dragged.
/// </summary>
/// <remarks>
/// <para>This script is used with the Daily Quest / Daily REward dragbar on the FrontEnd. Without this script attached,
/// the player would move the dragbars left or right and cause the screen to switch if they dragged far enough</para>
/// </remarks>

/// <example>
/// <para>attach this script to an object with a graphic ratcast,
/// set "disableOnDrag", if the component should disable scrolling when the object is dragged</para>
/// </example>
/// 
/// <seealso cref='ScreenScroller'/>
public class ScreenScrollerNotifier : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler 
{
    /// <summary>
    /// When false, every handler does nothing and screen swiping is never touched.
    /// </summary>
    [SerializeField]
    private bool disableOnDrag = false;

    /// <summary>
    /// Both flags write one shared value with no count, so the first release re-enables scrolling
    /// even if another notifier is still held.
    /// </summary>
    public void OnBeginDrag(PointerEventData data)
    {
        if (disableOnDrag)
        {
            // Pointer down and begin drag both clear the flag, and pointer up and end drag both
            // set it, so a press without a drag still blocks swiping.
            ScreenScroller.Instance.scrollEnabled = false;
        }
    }
    public void OnEndDrag(PointerEventData data)
    {
        if (disableOnDrag)
        {
            ScreenScroller.Instance.scrollEnabled = true;
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (disableOnDrag)
        {
            ScreenScroller.Instance.scrollEnabled = false;
        }
    }
    public void OnPointerUp(PointerEventData data)
    {
        if (disableOnDrag)
        {
            ScreenScroller.Instance.scrollEnabled = true;
        }
    }
}
