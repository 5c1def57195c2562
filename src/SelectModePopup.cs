/*
 * Animates the mode selection popup in each time it is enabled and keeps its coin counter in step
 * with the static coins event while enabled. Every element starts at zero scale and is revealed by
 * the Open coroutine. The header and footer slide in first, then each mode card drops in, 0.2
 * seconds apart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SelectModePopup : MonoBehaviour {

    [SerializeField]
    GameObject TopPatch = null, BottomPatch = null;
    [SerializeField]
    GameObject[] Modes;
    [SerializeField]
    Text CoinsText = null;

    public void OnEnable()
    {
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
        ResetModePopup();
        StartCoroutine(Open());
    }
    void OnDisable()
    {
        GlobalVariables.CoinsAddedEvent -= UpdateCashText;
    }
    void UpdateCashText(int cashAmount)
    {
        // Counts up from 0 to the new total over half a second through AnimateCash.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", 0.5f, "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
    }

    void AnimateCash(int value)
    {
        CoinsText.text = value.ToString();
    }
    void ResetModePopup()
    {
        TopPatch.transform.localScale = Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        for(int i = 0; i < Modes.Length; i++)
        {
            Modes[i].transform.localScale = Vector3.zero;
        }
    }

    public IEnumerator Open(float delay = 0)
    {
        yield return new WaitForSeconds(delay); gameObject.SetActive(true);
        TopPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(TopPatch, iTween.Hash("y", 60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));

        BottomPatch.transform.localScale = Vector3.one;
        iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        // The cards start 0.65 seconds after the patches begin moving.
        yield return new WaitForSeconds(0.65f);
        for(int i = 0; i < Modes.Length; i++) {
            Modes[i].transform.localScale = Vector3.one;
            iTween.MoveFrom(Modes[i], iTween.Hash("y", 500, "time", 0.65f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.2f);
        }
    }
}
