/*
 * Runs the settings page. It toggles the global sound and music flags and keeps their button
 * sprites and the sound manager's volumes in line with them. It also offers promo code entry and
 * opens a privacy policy page. On enable it hides its elements and animates them in, sets whether
 * the promo button can be pressed, and refreshes the button images so they match flags changed
 * elsewhere. The coin counter follows the static coins event while the page is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SettingsPage : MonoBehaviour {

    [SerializeField] GameObject TopPatch = null;
    [SerializeField] GameObject BottomPatch = null;
    [SerializeField] GameObject Popup = null;
    [SerializeField] GameObject[] Buttons;
    [SerializeField] GameObject PromoBtn = null;
    [SerializeField] Image SoundImage = null;
    [SerializeField] Sprite[] SoundSprites;
    [SerializeField] Image MusicImage = null;
    [SerializeField] Sprite[] MusicSprites;
    [SerializeField] Text CoinsText = null;
    public void OnEnable()
    {
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
        // Called at once so the counter shows the current coins without waiting for an event.
        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
        ResetSettingsPage();
        StartCoroutine(Open());
        // The promo button works only while the server has the promo switched on.
        if (ServerDataHandler.Instance && ServerDataHandler.Instance.BaseData.Promo.isEnabled)
        {
            PromoBtn.GetComponent<Button>().interactable = true;
        }
        else {
            PromoBtn.GetComponent<Button>().interactable = false;
        }
        CheckButtonImage();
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
    public void SoundButton()
    {
        // Flips the flag, then calls CheckButtonImage, which redraws the icon and passes the new
        // value to the sound manager.
        if (GlobalVariables.Instance.CheckSoundStatus)
        {
            GlobalVariables.Instance.CheckSoundStatus = false;
        }
        else
        {
            GlobalVariables.Instance.CheckSoundStatus = true;
        }
        CheckButtonImage();
    }
    public void MusicButton()
    {
        if (GlobalVariables.Instance.CheckMusicStatus)
        {
            GlobalVariables.Instance.CheckMusicStatus = false;
        }
        else
        {
            GlobalVariables.Instance.CheckMusicStatus = true;
        }
        CheckButtonImage();
    }
    public void CheckButtonImage()
    {
        // Sprite index 0 is shown while a flag is true and index 1 while it is false, for both
        // sound and music.
        if (GlobalVariables.Instance.CheckSoundStatus)
        {
            SoundImage.sprite = SoundSprites[0];
        }
        else
        {
            SoundImage.sprite = SoundSprites[1];
        }

        if (GlobalVariables.Instance.CheckMusicStatus)
        {
            MusicImage.sprite = MusicSprites[0];
        }
        else
        {
            MusicImage.sprite = MusicSprites[1];
        }
        // The sound manager is optional here; without one, only the icons change, while the flags
        // still change in GlobalVariables.
        if(TruckRacingSoundmanager.Instance)
        {
            TruckRacingSoundmanager.Instance.SetSoundFxVolume(GlobalVariables.Instance.CheckSoundStatus);
            TruckRacingSoundmanager.Instance.SetMusicVolume(GlobalVariables.Instance.CheckMusicStatus);
        }
            
    }
    void ResetSettingsPage()
    {
        TopPatch.transform.localScale = Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        Popup.transform.localScale = Vector3.zero;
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

        Popup.transform.localScale = Vector3.one;
        // The central popup slides in sideways from local x -1100 together with the patches;
        // afterwards the buttons rise from y -500, 0.25 seconds apart.
        iTween.MoveFrom(Popup, iTween.Hash("x", -1100f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.65f);
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].transform.localScale = Vector3.one;
            iTween.MoveFrom(Buttons[i], iTween.Hash("y", -500, "time", 0.65f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.25f);
        }
    }
    public void PromoButton()
    {
        // Needs the plugin manager, the server base data and a loaded product list, because the
        // message quotes the promo coins and the store price of InAppProducts[0].
        if (PluginManager.Instance && ServerDataHandler.Instance.BaseData != null && InappPurchaseHandler.Instance.products.Count > 0) {
            PluginManager.Instance.ShowPromoPage("Enter Promo Code and Get " + ServerDataHandler.Instance.BaseData.Promo.PromoCoins + " Cash worth of " + InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[0].ProductID].price, "Ok", "Cancel");
        }
    }
    public void OpenPrivacyPolicy() {
        Application.OpenURL("http://studio.example/privacypolicy.html");
    }
}
