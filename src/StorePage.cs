/*
 * Drives the store panel. On enable it subscribes to coin changes, counts the coin label up from
 * zero, collapses every panel part and runs Open, which brings the top and bottom patches in and
 * then drops the buttons in one by one. When the purchase handler has products loaded, four price
 * labels are filled from fixed entries of its product list, and buy buttons pass an index into
 * that same list. OnDisable removes the event subscription that OnEnable adds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StorePage : MonoBehaviour
{
    [SerializeField] private GameObject TopPatch;
    [SerializeField] private GameObject BottomPatch;
    [SerializeField] private GameObject[] Buttons;
    [SerializeField] private UnityEngine.UI.Text[] StoreItemsText;

    [SerializeField] private GameObject UnlockAllVehicles;
    [SerializeField] private GameObject UnlockAllLevels;
    [SerializeField] private GameObject VehiclesAndLevelsButton;
    #region UIReferences

    [SerializeField] private UnityEngine.UI.Text CoinsText;
    #endregion


    public void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled page stops receiving coin updates.
        GlobalVariables.CoinsAddedEvent += UpdateCashText;

        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
        
        // Everything is collapsed first so nothing shows before Open reveals it; Open sets each
        // part back to full scale right before its tween.
        ResetStorePage();
        StartCoroutine(Open(0.0f));
        if(InappPurchaseHandler.Instance)
            if (InappPurchaseHandler.Instance.products.Count > 0)
            {
                // Label slots do not follow catalog order: slot 0 reads entry 5, slot 1 entry 7,
                // slot 2 entry 9 and slot 3 entry 8. Prices are written only when at least one
                // product is loaded; otherwise the labels keep their previous text.
                StoreItemsText[0].text = InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[5].ProductID].price;
                StoreItemsText[1].text = InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[7].ProductID].price;
                StoreItemsText[2].text = InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[9].ProductID].price;
                StoreItemsText[3].text = InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[8].ProductID].price;
            }
    }
    public void CheckButtonVisibility()
    {
        // This only deactivates buttons. The combined button hides only when both unlocks are
        // owned; with just one owned, only that unlock's button hides.
        if (GlobalVariables.Instance.IsAllLevelsUnlocked && GlobalVariables.Instance.IsAllVehiclesUnlocked)
        {
            UnlockAllVehicles.SetActive(false);
            UnlockAllLevels.SetActive(false);
            VehiclesAndLevelsButton.SetActive(false);
        }
        else if (GlobalVariables.Instance.IsAllLevelsUnlocked)
        {
            UnlockAllLevels.SetActive(false);
        }
        else if (GlobalVariables.Instance.IsAllVehiclesUnlocked)
        {
            UnlockAllVehicles.SetActive(false);
        }
    }

    void ResetStorePage()
    {
        TopPatch.transform.localScale = Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].transform.localScale = Vector3.zero;
        }
    }

    private void OnDisable()
    {
        GlobalVariables.CoinsAddedEvent -= UpdateCashText;
    }


    void UpdateCashText(int cashAmount)
    {
        // The count always starts from 0, not from the shown value, so for 250 coins the text
        // climbs from 0 to 250 over half a second. iTween finds AnimateCash by name, so renaming
        // that method stops the counter.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", 0.5f,
            "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
    }

    void AnimateCash(int value)
    {
        CoinsText.text = value.ToString();
    }

    public IEnumerator Open(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);

        gameObject.SetActive(true);

        TopPatch.transform.localScale = Vector3.one;
        // MoveFrom places the patch 60 local units above its set position and eases it back over
        // one second; the bottom patch comes from 60 below.
        iTween.MoveFrom(TopPatch, iTween.Hash("y", 60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));

        BottomPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));

        // The buttons start at 0.75 s, before the patches finish their one-second move.
        yield return new WaitForSeconds(0.75f);

        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].transform.localScale = Vector3.one;
            // Even-indexed buttons rise from 500 below and odd ones drop from 500 above. Each
            // starts 0.25 s after the previous one, so with four buttons the last starts 0.75 s
            // after the first.
            if (i % 2 == 0)
                iTween.MoveFrom(Buttons[i], iTween.Hash("y", -500, "time", 0.65f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic));
            else
                iTween.MoveFrom(Buttons[i], iTween.Hash("y", 500, "time", 0.65f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.25f);
        }
    }

    public void BuyButton(int index)
    {
        // The index refers to the same product list used for the price labels in OnEnable.
        InappPurchaseHandler.Instance.PurchaseProduct(InappPurchaseHandler.Instance.InAppProducts[index].ProductID);
    }
}
