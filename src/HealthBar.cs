/*
 * Animates a health bar built from three fill images. A loss drops the main fill at once and
 * leaves the decrease fill behind as a trail whose alpha fades out. A gain shows the new level on
 * the increase fill and lets the main fill climb toward it. StartHealthGain and StartHealthLoss
 * set the shared current, target and max amounts, and Update advances whichever animation those
 * fields describe each frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives three stacked fill images: main shows current health, increase previews a pending gain,
/// decrease shows a fading loss. A target of 0 means no lerp or fade is running, but for the fade of
/// a loss to 0 health.
/// </summary>
public class HealthBar : MonoBehaviour
{
    // BAR LERPS
    [Header("Health")]
    [SerializeField]
    protected Image healthBarMain = null;
    [SerializeField]
    private Image healthBarDecrease = null;
    [SerializeField]
    private Image healthBarIncrease = null;
    private float lerpCurrentAmountHealth = 0f;
    private float lerpTargetAmountHealth = 0f;
    private float lerpMaxAmountHealth;
    /// <summary>
    /// Health per second while a gain lerps, but alpha per second while a loss trail fades;
    /// StartHealthLoss sets it to 1 / fadeDurationHealth, and StartHealthGain only ever raises it.
    /// </summary>
    internal float lerpSpeedHealth;
    private Color healthBarDecreaseColor;
    /// <summary>
    /// Alpha the decrease image had at Awake; every loss restores the trail to it.
    /// </summary>
    private float healthBarDecreaseFullAlpha = 0f;
    public float fadeDurationHealth = 1f;
    /// <summary>
    /// Starting fraction of a gain, for example 0.3 for 30 of 100; it is -1 after a reset and 0
    /// once finished. Update only finishes a gain while this is above 0, so a gain from 0 health
    /// never calls FinishLerpingHealth.
    /// </summary>
    protected float healthGainStartPercent = -1;

    public float currentHealth { get { return lerpCurrentAmountHealth; } }

    public float currentTargetHealth { get { return lerpTargetAmountHealth; } }

    //_______________________________________________________________________
    /// <summary>
    /// Determines whether this health bar is currently lerping up.
    /// </summary>
    public bool IsLerpingUp()
    {
        // The target check matters because a target of 0 means idle, even when current health is
        // above 0.
        return
            lerpTargetAmountHealth != 0 &&
            lerpCurrentAmountHealth < lerpTargetAmountHealth;
    }

    protected virtual void Awake()
    {
        healthBarDecreaseColor = healthBarDecrease.color;
        healthBarDecreaseFullAlpha = healthBarDecreaseColor.a;
    }

    /// <summary>
    /// Init the specified player and allied.
    /// </summary>
    /// <param name="a_player">Player.</param>
    /// <param name="a_allied">If null, this healthbar is the player healthbar.</param>
    public virtual void Init(Controller a_player, bool? a_allied, int a_maxAmount)
    {
        SetTeam(a_allied);
    }

    public virtual void SetTeam(bool? a_allied)
    {
        if (!a_allied.HasValue)
        {
            healthBarMain.color = Global.settings.myHealthBarColour;
        }
        else
        {
            healthBarMain.color = a_allied.Value ? Global.settings.allyHealthBarColour : Global.settings.enemyHealthBarColour;
        }
    }

    public virtual void ResetBar(float a_health, int a_level, float a_xp, float a_maxXP)
    {
        healthGainStartPercent = -1f;
        // Passing the health as both amount and max fills every image to 1, so the bar resets to
        // full; level and XP are ignored here.
        SetHealthFraction(a_health, a_health);
    }

    //_______________________________________________________________________
    //_______________________________________________ HEALTH START GAIN
    //_______________________________________________________________________

    public void StartHealthGain(float a_oldAmount, float a_newAmount, float a_max, float a_gainSpeed)
    {
        if (a_newAmount < a_oldAmount)
        {
            throw new UnityException("Can't start health gain, new health (" + a_newAmount + ") is lower than current health (" + a_oldAmount + ")");
        }
        // A gain replaces any running animation. With old 30, new 60 and max 100, the increase
        // fill shows 0.6 at once and the main fill climbs from 0.3.
        lerpCurrentAmountHealth = a_oldAmount;
        lerpTargetAmountHealth = a_newAmount;
        lerpMaxAmountHealth = a_max;

        if (a_gainSpeed > lerpSpeedHealth)
        {
            lerpSpeedHealth = a_gainSpeed;
        }

        healthBarDecrease.fillAmount = 0;

        healthBarIncrease.fillAmount = lerpTargetAmountHealth / lerpMaxAmountHealth;
        healthGainStartPercent = a_oldAmount / a_max;
    }

    //_______________________________________________________________________
    //_______________________________________________ HEALTH START LOSS
    //_______________________________________________________________________

    public void StartHealthLoss(float a_oldAmount, float a_newAmount, float a_max)
    {
        if (a_newAmount > a_oldAmount)
        {
            throw new UnityException("Can't start health loss, new health (" + a_newAmount + ") is higher than current health (" + a_oldAmount + ")");
        }

        // Current and target both equal the new amount, so IsLerpingUp stays false and Update runs
        // the fade branch.
        lerpCurrentAmountHealth = lerpTargetAmountHealth = a_newAmount;
        lerpMaxAmountHealth = a_max;

        // With the default 1 second, a trail at full alpha 1 fades out in one second; a lower full
        // alpha fades proportionally sooner.
        lerpSpeedHealth = 1 / fadeDurationHealth;

        healthBarIncrease.fillAmount = 0;
        // Old 80, new 50 and max 100 leave the trail at 0.8 behind a main fill of 0.5.
        healthBarDecrease.fillAmount = a_oldAmount / lerpMaxAmountHealth;

        healthBarMain.fillAmount = lerpTargetAmountHealth / lerpMaxAmountHealth;

        healthBarDecreaseColor.a = healthBarDecreaseFullAlpha;
    }

    //_______________________________________________________________________
    //_______________________________________________

    protected virtual void Update()
    {
        // Nothing animates while the target is 0, including after a fade or lerp has finished, but
        // a loss to 0 health still fades its trail out.
        if (lerpTargetAmountHealth != 0 || (lerpCurrentAmountHealth == 0 && healthBarDecreaseColor.a > 0))
        {
            // A running gain takes priority, so any trail fade waits until the gain ends.
            if (IsLerpingUp())
            {
                UpdateLerp(ref lerpCurrentAmountHealth, ref lerpTargetAmountHealth, lerpSpeedHealth);

                healthBarMain.fillAmount = lerpCurrentAmountHealth / lerpMaxAmountHealth;
            }
            else
            {
                UpdateHealthBarFade();
            }
        }

        // Reached once a gain hits its target, is cancelled or is replaced by a loss, since each
        // of these stops IsLerpingUp.
        if (healthGainStartPercent > 0 && !IsLerpingUp())
        {
            FinishLerpingHealth();
        }
    }

    protected virtual void FinishLerpingHealth()
    {
        healthGainStartPercent = 0;
    }

    //_______________________________________________________________________
    protected void UpdateLerp(ref float a_from, ref float a_to, float a_speed)
    {
        if (a_from < a_to)
        {
            // Reaching a_to sets it to 0 through ref, which ends the lerp. For example, 58 toward
            // 60 at speed 20 with a 0.2 s frame gives 62, which is clamped to 60.
            a_from += a_speed * Time.deltaTime;
            if (a_from > a_to)
            {
                a_from = a_to;
                a_to = 0;
            }
        }
        else
        {
            // Speed is added here too, so this branch only reaches a_to when a_speed is negative.
            a_from += a_speed * Time.deltaTime;

            if (a_from < a_to)
            {
                a_from = a_to;
                a_to = 0;
            }
        }
    }

    /// <summary>
    /// Updates the health bar in fade mode.
    /// </summary>
    private void UpdateHealthBarFade()
    {
        healthBarDecreaseColor.a -= lerpSpeedHealth * Time.deltaTime;
        if (healthBarDecreaseColor.a <= 0)
        {
            // A target of 0 ends the fade; with the stored alpha now at or below 0, a trail to 0
            // health also stops.
            lerpCurrentAmountHealth = lerpTargetAmountHealth;
            lerpTargetAmountHealth = 0;
        }

        // Color is a struct, so the edited copy has to be assigned back for the image to change.
        healthBarDecrease.color = healthBarDecreaseColor;
    }

    //_______________________________________________________________________
    public void SetHealthFraction(float a_amount, float a_max)
    {
        lerpCurrentAmountHealth = a_amount;
        lerpMaxAmountHealth = a_max;

        // Equal fills hide both the gain preview and the loss trail; the lerp target is left as it
        // is.
        healthBarIncrease.fillAmount = healthBarDecrease.fillAmount = healthBarMain.fillAmount = lerpCurrentAmountHealth / lerpMaxAmountHealth;
    }

    //_______________________________________________________________________
    //_______________________________________________ HEALTH
    //_______________________________________________________________________
    public void CancelHealthLerp()
    {
        // Freezes the main fill where it is; the preview fills keep their values.
        lerpTargetAmountHealth = 0;
    }
    //_______________________________________________________________________
}
