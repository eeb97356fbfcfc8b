using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the upgrade and equipment menus: the list selection, the purchase confirmation popup and
/// the description texts.
/// </summary>
public abstract class SelectionMenu : MonoBehaviour
{
    [Header("Purchase Confirmation")]
    [SerializeField] private GameObject confirmationPopup;
    [SerializeField] private Text confirmationTitleText;
    [SerializeField] private Text confirmationMessageText;

    /// <summary>
    /// PlayFab's virtual currency codes, indexed by Inventory.CurrencyTypes.
    /// </summary>
    private static readonly string[] currencyCodes = { "PG" };

    private string pendingItemId;
    private string pendingCurrencyCode;
    private string pendingColourHex;
    private string pendingDisplayName;
    private int pendingCost;

    public abstract void ItemSelected(int a_index, bool a_forceSelect);

    /// <summary>
    /// Shows the confirmation popup; the purchase is made by ConfirmPurchase, called from its yes
    /// button.
    /// </summary>
    protected void TryPurchase(string a_itemId, string a_colourHex, string a_displayName, Inventory.CurrencyTypes a_currency, int a_cost, string a_title, string a_message)
    {
        pendingItemId = a_itemId;
        pendingColourHex = a_colourHex;
        pendingDisplayName = a_displayName;
        pendingCurrencyCode = currencyCodes[(int)a_currency];
        pendingCost = a_cost;
        confirmationTitleText.text = a_title;
        confirmationMessageText.text = a_message;
        confirmationPopup.SetActive(true);
    }

    public void ConfirmPurchase()
    {
        PlayfabManager.instance.PurchaseItem(pendingItemId, pendingCurrencyCode, pendingCost, PurchaseSucceeded, PurchaseFailed);
    }

    public void CancelPurchase()
    {
        confirmationPopup.SetActive(false);
    }

    protected virtual void PurchaseSucceeded()
    {
        confirmationPopup.SetActive(false);
    }

    /// <summary>
    /// The popup stays open with the error, and nothing else changes.
    /// </summary>
    private void PurchaseFailed(string a_error)
    {
        Debug.LogWarning("Purchase of " + pendingItemId + " failed: " + a_error);
        confirmationMessageText.text = "COULD NOT PURCHASE <color=#" + pendingColourHex + ">" + pendingDisplayName + "</color>\n" + a_error;
    }

    /// <summary>
    /// a_nextText is null at the top level, and a_currentText at level 0, where "-" is shown.
    /// </summary>
    protected void ParsePlayFabDescription(Text a_description, Text a_next, Text a_current, string a_nextText, string a_currentText, string a_descriptionText, int a_level)
    {
        a_description.text = a_descriptionText;
        a_next.text = a_nextText ?? string.Empty;
        a_current.text = a_level > 0 ? a_currentText : "-";
    }
}
