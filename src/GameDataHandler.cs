using System;
using UnityEngine;

[Serializable]
public class GameData
{
    public int GameCoins;

    /// <summary>
    /// Unlocked level count per season; each starts with its first level open, and the stars
    /// gate the season itself.
    /// </summary>
    public int[] UnlockedLevels = { 1, 1, 1 };

    /// <summary>
    /// Stars per level, ten levels a season.
    /// </summary>
    public int[] LevelStars = new int[30];

    /// <summary>
    /// 1 marks an unlocked vehicle; the first one is unlocked from the start.
    /// </summary>
    public int[] VehicleUnlockSystem = { 1, 0, 0, 0, 0, 0, 0, 0 };

    public bool NoadsPurchased;
    public string DailyBonusTime = string.Empty;
    public string TimerVehicleUnlock = string.Empty;
    public int DailyBonusDayCount;
}

public class GameDataHandler : MonoBehaviour
{
    public static GameDataHandler Instance;

    public GameData GameData;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // Kept as JSON in PlayerPrefs; a first start begins with the defaults above.
        if (PlayerPrefs.HasKey("GameData"))
        {
            GameData = JsonUtility.FromJson<GameData>(PlayerPrefs.GetString("GameData"));
        }
        else
        {
            GameData = new GameData();
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void Save()
    {
        PlayerPrefs.SetString("GameData", JsonUtility.ToJson(GameData));
        PlayerPrefs.Save();
    }
}
