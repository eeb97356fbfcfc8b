/*
 * Points toward a leader's RectTransform. Each frame it measures the leader's offset from a parent
 * transform and hides the indicator while the leader is close. Otherwise it places the indicator
 * on a circle around the centre of its anchor space, with an arrow rotated toward the leader.
 * SetLeadersTransform chooses the leader and can tint images by team.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderIndicator : MonoBehaviour
{
    [Header("Hierarchy")]
    [SerializeField] private RectTransform parentRectTransform = null;
    [SerializeField] private RectTransform mainCanvasTransform = null;
    [SerializeField] private RectTransform arrowTransform = null;
    [SerializeField] private GameObject enableInTeamMode = null;
    /// <summary>
    /// While null, the indicator stays hidden.
    /// </summary>
    private RectTransform leadersTransform = null;

    private Vector3 leaderDirection;
    private Vector2 anchoredPosition;

    [SerializeField] private Color alliedFlagColour = new Color();
    [SerializeField] private Color enemyFlagColour = new Color();
    [SerializeField] private Image[] teamTintImages = null;

    /// <summary>
    /// Mirrors the canvas object's active state, so SetActive is only called on a change.
    /// </summary>
    private bool isVisible;

    [Range(0f, 1f)]
    [SerializeField] private float radius;

    public static LeaderIndicator instance;

    [Header("Tuning")]
    [SerializeField] private float cutOffWidth = 9f;
    [SerializeField] private float cutOffHeight = 5f;

    Vector3 arrowEulerAngles = Vector3.zero;

    public void SetLeadersTransform(RectTransform a_leadersTransform, bool? a_friendly = null)
    {
        leadersTransform = a_leadersTransform;

        // Null keeps the current tints.
        if (a_friendly != null)
        {
            for (var i = 0; i < teamTintImages.Length; i++)
            {
                teamTintImages[i].color = (bool)a_friendly ? alliedFlagColour : enemyFlagColour;
            }
        }
    }

    void Awake()
    {
        // A second indicator throws here, so only one may exist.
        if (instance != null) { throw new UnityException("Singleton instance already exists"); }

        instance = this;
        isVisible = false;
        mainCanvasTransform.gameObject.SetActive(false);

        // GameModeManager.instance must be set before this Awake runs.
        enableInTeamMode.SetActive(GameModeManager.instance.teamsEnabled);
    }

    // Update is called once per frame
    void Update()
    {
        if (leadersTransform != null)
        {
            leaderDirection = leadersTransform.position - parentRectTransform.position;

            float dirX = Mathf.Abs(leaderDirection.x);
            float dirY = Mathf.Abs(leaderDirection.y);

            // The leader counts as close only inside both cut-offs, 9 by 5 by default.
            if (dirX < cutOffWidth)
            {
                if (dirY < cutOffHeight)
                {
                    if (isVisible)
                    {
                        isVisible = false;
                        mainCanvasTransform.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Normalizing includes z, so a depth offset shortens x and y. A leader
                    // straight to the right gives (1, 0) and, with radius 0.4, an anchor of (0.9,
                    // 0.5).
                    leaderDirection.Normalize();

                    anchoredPosition.x = (0.5f + leaderDirection.x * radius);
                    anchoredPosition.y = (0.5f + leaderDirection.y * radius);

                    mainCanvasTransform.anchorMax = mainCanvasTransform.anchorMin = anchoredPosition;

                    // The angle is 0 with the leader straight above, 90 to the left and -90 to the
                    // right.
                    arrowEulerAngles.z = Mathf.Atan2(-leaderDirection.x, leaderDirection.y) * Mathf.Rad2Deg;

                    arrowTransform.localEulerAngles = arrowEulerAngles;

                    if (!isVisible)
                    {
                        isVisible = true;
                        mainCanvasTransform.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // Same placement as above, for a leader beyond the horizontal cut-off.
                leaderDirection.Normalize();

                anchoredPosition.x = (0.5f + leaderDirection.x * radius);
                anchoredPosition.y = (0.5f + leaderDirection.y * radius);

                mainCanvasTransform.anchorMax = mainCanvasTransform.anchorMin = anchoredPosition;

                arrowEulerAngles.z = Mathf.Atan2(-leaderDirection.x, leaderDirection.y) * Mathf.Rad2Deg;

                arrowTransform.localEulerAngles = arrowEulerAngles;

                if (!isVisible)
                {
                    isVisible = true;
                    mainCanvasTransform.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (isVisible)
            {
                isVisible = false;
                mainCanvasTransform.gameObject.SetActive(false);
            }
        }
    }
}
