/*
 * Runs the coin shop page. On enable it hides its buttons and animates them in, fills the price
 * labels from the loaded store products, and keeps the coin counter in step with the static coins
 * event while enabled. The buttons start purchases by a one-based product index, or request a
 * rewarded video.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopPage : MonoBehaviour {

    [SerializeField]
    GameObject TopPatch = null, BottomPatch = null;
    [SerializeField]
    GameObject[] Buttons;
    [SerializeField]
    Text[] PriceText;
    [SerializeField]
    Text CoinsText = null;
    void OnEnable()
    {
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
        ResetShopPage();
        StartCoroutine(Open());
        // Prices are filled only once the purchase handler has products; PriceText[i] shows the
        // price of InAppProducts[i], so the label order must match the product list.
        if (InappPurchaseHandler.Instance && InappPurchaseHandler.Instance.products.Count>0) {
            for (int i = 0; i < PriceText.Length; i++)
            {
                PriceText[i].text = InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[i].ProductID].price;
            }
        }
    }
    void OnDisable()
    {
        GlobalVariables.CoinsAddedEvent -= UpdateCashText;
    }
    void UpdateCashText(int cashAmount)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", 0.5f, "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
    }

    void AnimateCash(int value)
    {
        CoinsText.text = value.ToString();
    }
    void ResetShopPage()
    {
        TopPatch.transform.localScale = Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].transform.localScale = Vector3.zero;
        }
    }

    public IEnumerator Open(float delay = 0)
    {
        yield return new WaitForSeconds(delay); gameObject.SetActive(true);
        TopPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(TopPatch, iTween.Hash("y", 60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));

        BottomPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.35f);
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].transform.localScale = Vector3.one;
            // Even buttons come in from local (500, -500) and odd ones from (500, 500), so
            // alternate buttons sweep in from below and above.
            if (i%2==0)
            {
                iTween.MoveFrom(Buttons[i], iTween.Hash("x", 500,"y", -500, "time", 0.5f, "islocal", true, "easeType", iTween.EaseType.easeOutCubic));
            }
            else
            {
                iTween.MoveFrom(Buttons[i], iTween.Hash("x", 500,"y", 500, "time", 0.5f, "islocal", true, "easeType", iTween.EaseType.easeOutCubic));
            }
            yield return new WaitForSeconds(0.15f);
        }
    }
    public void BuyProduct(int index) {
        // index is one-based, as passed from the buttons, so index 1 buys InAppProducts[0].
        InappPurchaseHandler.Instance.PurchaseProduct(InappPurchaseHandler.Instance.InAppProducts[index - 1].ProductID);
    }

    public void WatchVideoFor1000() {
        // Requests a rewarded video with the shop-pack reward type; this method itself adds no
        // coins.
        PluginManager.Instance.ShowRewardedVideoAd(0,RewardType_CaltaVo.shopPack);
    }
}
