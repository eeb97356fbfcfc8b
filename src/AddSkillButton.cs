/*
 * Decides between adding a skill on a short tap and showing its tooltip on a long hold. The
 * pointer events set one timer field, and Update advances that timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AddSkillButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    internal SkillType typeToAdd;
    public Image buttonImage;
    public GameObject chargedSkillGlow;
    public GameObject passiveSkillGlow;
    public Text labelText;

    [SerializeField]
    private float timeToHoldBeforeTooltip;

    /// <summary>
    /// A value of -1 means not pressed. Values from 0.01 up to the threshold mean the button is
    /// held and counting. Anything past the threshold means the release won't add the skill.
    /// </summary>
    private float buttonHeldLength = -1f;

    public void AddSkill()
    {
        PlayerController.localInstance.mySkillTree.AddSkill(typeToAdd, false);
        AudioController.Play("UI_Upgrade");
        UIPlayerSkills.Instance.toolTip.SetActive(false);
    }

    void Update()
    {
        // Counting stops once the threshold is crossed, so the tooltip is requested once per hold.
        if (buttonHeldLength > 0 && buttonHeldLength < timeToHoldBeforeTooltip)
        {
            buttonHeldLength += Time.deltaTime;
            if (buttonHeldLength > timeToHoldBeforeTooltip)
            {
                UIPlayerSkills.Instance.DisplayToolTipForNextSkill(typeToAdd);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) 
    {
        // The timer starts just above zero because Update only counts while the value is positive.
        buttonHeldLength = 0.01f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (buttonHeldLength < timeToHoldBeforeTooltip)
        {
            //Skip tooltip, add skill!
            AddSkill();
        }
        buttonHeldLength = -1f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Pushing the timer past the threshold stops Update and makes the later release skip
        // AddSkill, so sliding off the button cancels the add.
        buttonHeldLength = timeToHoldBeforeTooltip + 0.01f;
    }
}
