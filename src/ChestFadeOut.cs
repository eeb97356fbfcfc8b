using UnityEngine;

/// <summary>
/// Fades its canvas group out over fadeDuration, then shows the panel that was asked for.
/// </summary>
public class ChestFadeOut : MonoBehaviour
{
    public static ChestFadeOut instance;

    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private float fadeDuration = 0.5f;
    /// <summary>
    /// Indexed by PanelID.
    /// </summary>
    [SerializeField] private GameObject[] panels;

    private GameObject panelToShow;

    private void Awake()
    {
        instance = this;
    }

    public void FadeOutChest(PanelID a_panel)
    {
        panelToShow = panels[(int)a_panel];
        canvasGroup.alpha = 1f;
    }

    private void Update()
    {
        if (panelToShow)
        {
            canvasGroup.alpha = Mathf.Max(0f, canvasGroup.alpha - Time.deltaTime / fadeDuration);
            if (canvasGroup.alpha <= 0f)
            {
                panelToShow.SetActive(true);
                panelToShow = null;
            }
        }
    }
}
