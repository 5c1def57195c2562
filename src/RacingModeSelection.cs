/*
 * Runs the racing-mode picker. On enable it listens for coin changes, counts the coin label up,
 * shrinks the patches and mode entries to zero scale, and animates them in. Picking a mode charges
 * its price when the player has enough coins, records the race type, and loads the loading scene
 * aimed at vehicle selection. Otherwise it switches to the shop page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RacingModeSelection : MonoBehaviour
{

    [SerializeField] GameObject TopPatch;
    [SerializeField] GameObject BottomPatch;
    [SerializeField] GameObject[] Modes;
    [SerializeField] Text CoinsText;

    public void OnEnable()
    {
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
        // GameDataHandler.Instance is used without a check, so it must exist before this page is
        // enabled.
        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
        ResetRacingModePopup();
        StartCoroutine(Open());
    }
    void OnDisable()
    {
        GlobalVariables.CoinsAddedEvent -= UpdateCashText;
    }
    void UpdateCashText(int cashAmount)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", .5f, "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
    }

    void AnimateCash(int value)
    {
        CoinsText.text = "" + value;
    }
    void ResetRacingModePopup()
    {
        TopPatch.transform.localScale= Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        for (int i = 0; i < Modes.Length; i++)
        {
            Modes[i].transform.localScale = Vector3.zero;
        }
    }
    public IEnumerator Open(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(true);
        TopPatch.transform.localScale=Vector3.one;
        iTween.MoveFrom(TopPatch, iTween.Hash("y", 60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        BottomPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        // The 0.65 s pause lets the patches mostly settle before the modes drop in.
        yield return new WaitForSeconds(.65f);
        for (int i = 0; i < Modes.Length; i++)
        {
            Modes[i].transform.localScale = Vector3.one;
            // Each mode starts at local y 500 and springs into place, staggered by 0.2 s.
            iTween.MoveFrom(Modes[i], iTween.Hash("y", 500, "time", .65f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(.2f);
        }
    }
    /// <summary>
    /// amount is the mode's price and is compared with the saved coin total before anything is
    /// charged.
    /// </summary>
    public void SelectRacingCategory(int amount)
    {
        if (amount <= GameDataHandler.Instance.GameData.GameCoins)
        {
            GlobalVariables.Instance.DeductCash(amount);
            // A price of 2500 picks race type 1; any other affordable price, such as 5000, picks
            // type 2.
            if(amount==2500)
            {
                GlobalVariables.Instance.SelectedRaceType = 1;
            }
            else
            {
                GlobalVariables.Instance.SelectedRaceType = 2;
            }

            GlobalVariables.Instance.RaceModeIsActivated = true;
            // The loading scene is loaded with NextSceneToLoad set first, so it knows to continue
            // to vehicle selection.
            GlobalVariables.Instance.NextSceneToLoad = SceneNames.VehicleSelection;
            SceneManager.LoadScene(SceneNames.Loading);
        }
        else
        {
            // When coins are short and the menu handler exists, the shop opens and this page
            // closes.
            if (TruckSimulatorMenuHandler.Instance)
            {
                TruckSimulatorMenuHandler.Instance.ShowShopPage();
                TruckSimulatorMenuHandler.Instance.CloseRacingModepage();
            }
        }
       
    }
}
