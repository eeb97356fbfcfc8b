using UnityEngine;

/// <summary>
/// The front end's swipe between screens; other scripts turn swiping off while they are dragged.
/// </summary>
public class ScreenScroller : MonoBehaviour
{
    public static ScreenScroller Instance;

    public bool scrollEnabled = true;

    private void Awake()
    {
        Instance = this;
    }
}
