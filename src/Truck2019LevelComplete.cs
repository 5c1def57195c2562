using UnityEngine;
using UnityEngine.UI;

public class Truck2019LevelComplete : MonoBehaviour
{
    static Truck2019LevelComplete _instance;

    public static Truck2019LevelComplete Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Truck2019LevelComplete>();
            }
            return _instance;
        }
    }

    [SerializeField] GameObject[] Stars;
    [SerializeField] Text RewardText;
    [SerializeField] GameObject DoubleRewardButton;

    int reward;

    void Start()
    {
        _instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stars from the share of the level's time left: more than 2/3 gives 3, more than 1/3 gives 2,
    /// else 1. The best stars of a level are kept, and each star pays 500 coins.
    /// </summary>
    public void Open()
    {
        int levelIndex = GlobalVariables.Instance.CurrentLevel - 1;
        float timeLeft = LevelTimeManager.Instance.TargetTime / TruckLevelManager.Instance.Levels[levelIndex].TargetTime;
        int stars = timeLeft > 2f / 3f ? 3 : timeLeft > 1f / 3f ? 2 : 1;
        int[] levelStars = GameDataHandler.Instance.GameData.LevelStars;
        if (stars > levelStars[levelIndex])
        {
            levelStars[levelIndex] = stars;
        }
        reward = stars * 500;
        GlobalVariables.Instance.AddCash(reward, false);

        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < stars);
        }
        RewardText.text = reward.ToString();
        DoubleRewardButton.SetActive(true);
        gameObject.SetActive(true);
    }

    public void DoubleReward()
    {
        PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.DoubleReward);
    }

    /// <summary>
    /// The video pays the level's reward once more; its button goes so it pays only once.
    /// </summary>
    public void RewardSuccess()
    {
        GlobalVariables.Instance.AddCash(reward, true);
        DoubleRewardButton.SetActive(false);
    }
}
