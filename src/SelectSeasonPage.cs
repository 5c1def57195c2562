/*
 * Shows the season selection page, where seasons unlock by total stars: the first is always open,
 * the second at 20 stars and the third at 50. On enable the page hides its elements and then
 * animates them in, updates the lock overlays and star totals, and starts the coin counter.
 * Picking an open season stores it as the current season and asks the menu handler to show level
 * selection.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/// <summary>
/// Lock overlay and star label for one season card.
/// </summary>
[Serializable]
class Season
{
    public GameObject Locked;
    public Text StarsCountText;
}
public class SelectSeasonPage : MonoBehaviour {

    [SerializeField] GameObject TopPatch = null;
    [SerializeField] GameObject BottomPatch = null;
    [SerializeField] GameObject[] SeasonsObjects;
    [SerializeField] Season[] Seasons;
    [SerializeField] Text CoinsText = null;
    public void OnEnable()
    {
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
        ResetSeasonPage();
        StartCoroutine(Open());
        CheckSeasonAvailability();
        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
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
    public void CheckSeasonAvailability() {
        int totalStars = GlobalVariables.Instance.StarsCount;
        // Each label shows the stars earned across this season and all earlier ones, out of 30 per
        // season; for example, 12 and 9 stars in the first two seasons show 21/60.
        for(int i = 0; i < Seasons.Length; i++) {
            switch (i) {
                case 0:
                    Seasons[i].Locked.SetActive(false);
                    Seasons[i].StarsCountText.text = GlobalVariables.Instance.StarsCountBySeasons(i).ToString() + "/30";
                    break;
                case 1:
                    // This method only unlocks: a season below its threshold keeps the Locked
                    // state it has in the scene, and its label is left as it is.
                    if (totalStars >= 20) {
                        Seasons[i].Locked.SetActive(false);
                        Seasons[i].StarsCountText.text = (GlobalVariables.Instance.StarsCountBySeasons(0) + GlobalVariables.Instance.StarsCountBySeasons(i)).ToString() + "/60";
                    }
                    break;
                case 2:
                    if (totalStars >= 50) {
                        Seasons[i].Locked.SetActive(false);
                        Seasons[i].StarsCountText.text = (GlobalVariables.Instance.StarsCountBySeasons(0) + GlobalVariables.Instance.StarsCountBySeasons(1) + GlobalVariables.Instance.StarsCountBySeasons(i)).ToString() + "/90";
                    }
                    break;
            }
        }
    }
    public void SelectSeason(int index)
    {
        int totalStars = GlobalVariables.Instance.StarsCount;
        // Repeats the 20 and 50 star thresholds so that a click on a locked card does nothing.
        if (index == 1 && totalStars < 20)
        {
            return;
        }
        else if (index == 2 && totalStars < 50)
        {
            return;
        }
        // index follows the card order, 0 to 2, and is cast straight to the season value.
        GlobalVariables.Instance.CurrentSeason = (Seasons)index;
        TruckSimulatorMenuHandler.Instance.ShowSelectLevel();
    }
    void ResetSeasonPage()
    {
        TopPatch.transform.localScale = Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        // Loops over Seasons.Length but scales SeasonsObjects, so SeasonsObjects needs at least as
        // many entries; Open does the same.
        for (int i = 0; i < Seasons.Length; i++)
        {
            SeasonsObjects[i].transform.localScale = Vector3.zero;
        }
    }

    public IEnumerator Open(float delay = 0)
    {
        yield return new WaitForSeconds(delay); gameObject.SetActive(true);
        TopPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(TopPatch, iTween.Hash("y", 60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));

        BottomPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Seasons.Length; i++)
        {
            SeasonsObjects[i].transform.localScale = Vector3.one;
            iTween.MoveFrom(SeasonsObjects[i], iTween.Hash("y", 500, "time", 0.65f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.15f);
        }
    }
}
