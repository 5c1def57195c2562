/*
 * Runs the level-complete screen. It hides itself on Awake. Each time it is enabled, it subscribes
 * to coin changes, counts the coin label up from zero to the saved total, and shrinks every patch,
 * popup, star and button to zero scale. It then animates them back in with iTween. The number of
 * stars revealed depends on the level's target time, and the buttons pop in one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RacingLevelComplete : MonoBehaviour
{
    public RacingLevelComplete Instance;

    [SerializeField] GameObject TopPatch;
    [SerializeField] GameObject BottomPatch;
    [SerializeField] GameObject Popup;
    [SerializeField] GameObject[] Buttons;
    [SerializeField] GameObject[] Stars;
    [SerializeField] Text CoinsText;

    private void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
        // The coin label is only filled in when GameDataHandler exists; later coin events still
        // update it.
        if(GameDataHandler.Instance)
        {
            UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);
        }
      
        // The reset must come before Open so every element starts at zero scale and only the
        // tweens make it visible.
        ResetLevelCompletePage();
        StartCoroutine(Open());

        
    }

    void OnDisable()
    {
        // Unsubscribing here keeps a hidden screen from animating the label when coins change.
        GlobalVariables.CoinsAddedEvent -= UpdateCashText;

    }
    void UpdateCashText(int cashAmount)
    {
        // Tweens from 0 to cashAmount over half a second and calls AnimateCash by name each
        // update. For example, a total of 300 counts 0 to 300 linearly in 0.5 s.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", .5f, "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Reached only by name through iTween's OnUpdate, so renaming it stops the count-up.
    /// </summary>
    void AnimateCash(int value)
    {
        CoinsText.text = "" + value;
    }

    void ResetLevelCompletePage()
    {
        TopPatch.transform.localScale = Vector3.zero;
        BottomPatch.transform.localScale = Vector3.zero;
        Popup.transform.localScale = Vector3.zero;
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].transform.localScale = Vector3.zero;
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].transform.localScale = Vector3.zero;
        }
    }


    /// <summary>
    /// Waits for delay, then slides the patches and popup in. After 0.35 s it spins in the earned
    /// stars, and then scales in the buttons 0.15 s apart.
    /// </summary>
    public IEnumerator Open(float delay = 0)
    {
            yield return new WaitForSeconds(delay);
            gameObject.SetActive(true);
            TopPatch.transform.localScale = Vector3.one;
            // MoveFrom starts the patch at local y 60 and eases it back to where it sits in the
            // layout.
            iTween.MoveFrom(TopPatch, iTween.Hash("y", 60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
            BottomPatch.transform.localScale = Vector3.one;
            iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
            Popup.transform.localScale = Vector3.one;
            iTween.MoveFrom(Popup, iTween.Hash("x", -1100f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(.35f);
            for (int i = 0; i < Stars.Length; i++)
            {
                // Shows the first ReturnBonusStars stars. For example, 2 reveals Stars[0] and
                // Stars[1], and the rest stay at zero scale from the reset.
                if (i <= ReturnBonusStars -1 )
                {
                Stars[i].transform.localScale = Vector3.one;
                    iTween.RotateFrom(Stars[i], iTween.Hash("z", 180f, "time", .45f, "easeType", iTween.EaseType.easeInElastic));
                }
          
            }
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].transform.localScale = Vector3.one;
                iTween.ScaleFrom(Buttons[i], iTween.Hash("x", 0, "time", .25f, "islocal", true, "easeType", iTween.EaseType.easeOutCubic));
                yield return new WaitForSeconds(.15f);
            }
    }


    /// <summary>
    /// Maps the level's TargetTime to a star count: up to 20 gives 1, above 20 up to 40 gives 2,
    /// above 40 up to 60 gives 3, and above 60 gives 0. For example, 35 gives 2.
    /// </summary>
    int ReturnBonusStars
    {
        get
        {
            float currentTime = LevelTimeManager.Instance.TargetTime;
            if (currentTime <= 20)
            {
                return 1;
            }
            else if (currentTime <= 40 && currentTime > 20)
            {
                return 2;
            }
            else if (currentTime <= 60 && currentTime > 40)
            {
                return 3;
            }
            else
                return 0;
        }

    }
}
