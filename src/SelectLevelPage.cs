/*
 * Shows the level grid for the current season. On enable it hides every element, then animates the
 * header, footer and level tiles in. It marks each tile locked or unlocked and colours the stars
 * earned on each unlocked tile. The unlocked count also picks which of four horizontal panel
 * positions to start on, and Next, Prev and LateUpdate slide the panel between them. Choosing an
 * unlocked level stores its season-offset number and loads vehicle selection through the loading
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// UI for one level tile; Stars needs at least three entries because the star loop always colours
/// three.
/// </summary>
[Serializable]
class SelectLevel
{
    public Image LevelImage;
    public GameObject LockedObjects;
    public GameObject UnlockedObjects;
    public Image[] Stars;
}
public class SelectLevelPage : MonoBehaviour {

    [SerializeField] GameObject TopPatch = null;
    [SerializeField] GameObject BottomPatch = null;
    [SerializeField] GameObject[] LevelObjects;
    [SerializeField] SelectLevel[] SelectLevelObjects;
    [SerializeField] Sprite[] SeasonImagesLocked;
    [SerializeField] Sprite[] SeasonImagesUnlocked;

    /// <summary>
    /// Target local x of the levels panel, indexed by PositionIndex, which stays within 0 to 3, so
    /// at least four entries are needed.
    /// </summary>
    [SerializeField] float[] PanalXPositions;
    int PositionIndex = 0;
    
    [SerializeField] Transform LevelsPanal = null;
    /// <summary>
    /// Only x is ever assigned, so y and z stay zero and LateUpdate also pulls the panel's y and z
    /// toward zero.
    /// </summary>
    Vector3 currentPanalPosition;

    [SerializeField] Text CoinsText = null;
    [SerializeField] GameObject UnlockAllLevelsButton = null;
    int unlockedLevelCount = 0;
    int seasonIndexForStars = 0;
    void OnEnable()
    {
        // Added here and removed in OnDisable, so only an enabled page reacts to coin changes.
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
        resetLevelPage();
        StartCoroutine(Open());

        CheckLevelUnlock();
    }
    void OnDisable()
    {
        GlobalVariables.CoinsAddedEvent -= UpdateCashText;
    }
    void UpdateCashText(int cashAmount)
    {
        // iTween counts from 0 to the new amount over half a second and sends each value to
        // AnimateCash by name, so the counter restarts from zero on every change.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", 0.5f, "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
    }

    void AnimateCash(int value)
    {
        CoinsText.text = value.ToString();
    }
    public void CheckLevelUnlock() {
        // Tiles whose zero-based index is below this count are shown unlocked.
        unlockedLevelCount = GameDataHandler.Instance.GameData.UnlockedLevels[(int)GlobalVariables.Instance.CurrentSeason];
        for (int i = 0; i < SelectLevelObjects.Length; i++)
        {
            if (i < unlockedLevelCount)
            {
                SelectLevelObjects[i].UnlockedObjects.SetActive(true);
                SelectLevelObjects[i].LockedObjects.SetActive(false);
                SelectLevelObjects[i].LevelImage.sprite = SeasonImagesUnlocked[(int)GlobalVariables.Instance.CurrentSeason];
                // Stars for all seasons share one flat LevelStars array at offsets 0, 10 and 20;
                // for example, tile 2 in Season2 reads LevelStars[12].
                if (GlobalVariables.Instance.CurrentSeason == Seasons.Season2)
                {
                    seasonIndexForStars = 10;
                }
                else if (GlobalVariables.Instance.CurrentSeason == Seasons.Season3)
                {
                    seasonIndexForStars = 20;
                }
                else {
                    seasonIndexForStars = 0;
                }
                for(int j = 0;j < 3;j++)
                {
                    // A star count of 2 turns stars 0 and 1 white and star 2 gray.
                    if(j < GameDataHandler.Instance.GameData.LevelStars[seasonIndexForStars + i]){
                        SelectLevelObjects[i].Stars[j].color = Color.white;
                    }
                    else{
                        SelectLevelObjects[i].Stars[j].color = Color.gray;
                    }
                }
            }
            else
            {
                SelectLevelObjects[i].UnlockedObjects.SetActive(false);
                SelectLevelObjects[i].LockedObjects.SetActive(true);
                SelectLevelObjects[i].LevelImage.sprite = SeasonImagesLocked[(int)GlobalVariables.Instance.CurrentSeason];
            }
        }
        Debug.Log("Unlocked Count " + unlockedLevelCount);
        // Three tiles per panel step: counts up to 3 give position 0, 4 to 6 give 1, 7 to 9 give
        // 2, and anything above 9 gives 3, so 7 unlocked levels open on position 2.
        if (unlockedLevelCount <= 3)
        {
            PositionIndex = 0;
        }
        else if (unlockedLevelCount > 3 && unlockedLevelCount <= 6)
        {
            PositionIndex = 1;
        }
        else if (unlockedLevelCount > 6 && unlockedLevelCount <= 9)
        {
            PositionIndex = 2;
        }
        else if (unlockedLevelCount >= 9)
        {
            PositionIndex = 3;
        }
        if (GlobalVariables.Instance.IsAllLevelsUnlocked && UnlockAllLevelsButton)
        {
            UnlockAllLevelsButton.SetActive(false);
        }
    }
    public void SelectLevel(int lvlNumber)
    {
        // lvlNumber is one-based, so level 1 is accepted once one level is unlocked and higher
        // levels are ignored.
        if (lvlNumber <= GameDataHandler.Instance.GameData.UnlockedLevels[(int)GlobalVariables.Instance.CurrentSeason])
        {
            // Converts to a global level number with the same 10 and 20 offsets, so level 3 of
            // Season3 becomes 23.
            if (GlobalVariables.Instance.CurrentSeason == Seasons.Season2)
            {
                lvlNumber += 10;
            }
            else if (GlobalVariables.Instance.CurrentSeason == Seasons.Season3)
            {
                lvlNumber += 20;
            }
            GlobalVariables.Instance.CurrentLevel = lvlNumber;
            GlobalVariables.Instance.NextSceneToLoad = SceneNames.VehicleSelection;
            SceneManager.LoadScene(SceneNames.Loading);
        }
    }
    void resetLevelPage()
    {
        // Zero scale keeps each element hidden until Open scales it back just before animating it.
        TopPatch.transform.localScale = Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        for (int i = 0; i < LevelObjects.Length; i++)
        {
            LevelObjects[i].transform.localScale = Vector3.zero;
        }
    }

    public IEnumerator Open(float delay = 0)
    {
        yield return new WaitForSeconds(delay); gameObject.SetActive(true);
        TopPatch.transform.localScale = Vector3.one;
        // MoveFrom jumps the patch to local y 60 and eases it back to where it was; the bottom
        // patch does the same from -60.
        iTween.MoveFrom(TopPatch,iTween.Hash("y",60f,"time",1,"islocal",true,"easeType",iTween.EaseType.easeOutBack));
        
        BottomPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.5f);

        for(int i = 0; i < LevelObjects.Length; i++)
        {
            LevelObjects[i].transform.localScale = Vector3.one;
            // Tiles drop in from local y 500 one after another, 0.15 seconds apart, starting half
            // a second after the patches.
            iTween.MoveFrom(LevelObjects[i], iTween.Hash("y", 500, "time", 0.65f, "islocal",true, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.15f);
        }
    }

    public void UnlockAllLevelsButtonClick(){
        InappPurchaseHandler.Instance.PurchaseProduct(InappPurchaseHandler.Instance.InAppProducts[7].ProductID);
    }

    public void Next() {
        if (PositionIndex < 3) {
            PositionIndex++;
        }
    }

    public void Prev() {
        if(PositionIndex > 0) {
            PositionIndex--;
        }
    }

    void LateUpdate() {
        // Each frame the panel covers 10 × deltaTime of the remaining distance, which at 60 fps is
        // about a sixth, so it eases toward the target instead of snapping.
        currentPanalPosition.x = PanalXPositions[PositionIndex];
        LevelsPanal.localPosition = Vector3.Lerp(LevelsPanal.localPosition, currentPanalPosition, 10 * Time.deltaTime);
    }

}
