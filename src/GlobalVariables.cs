using System;
using System.Linq;
using UnityEngine;

public enum Seasons { Season1, Season2, Season3 }

public enum vehicleType { Cash, Timer, Videos, VideoAndCash }

public class GlobalVariables : MonoBehaviour
{
    public static GlobalVariables Instance;

    /// <summary>
    /// Raised with the new balance whenever coins are added or deducted.
    /// </summary>
    public static event Action<int> CoinsAddedEvent;

    /// <summary>
    /// Videos to watch to unlock each vehicle, and the PlayerPrefs key that counts them.
    /// </summary>
    public int[] VideoCounts = { 0, 0, 3, 5, 5, 7, 7, 10 };
    public string[] VideoKeys = { "Vehicle1Videos", "Vehicle2Videos", "Vehicle3Videos", "Vehicle4Videos",
                                  "Vehicle5Videos", "Vehicle6Videos", "Vehicle7Videos", "Vehicle8Videos" };

    /// <summary>
    /// 1-based over all seasons: level 4 of the second season is 14.
    /// </summary>
    [HideInInspector] public int CurrentLevel = 1;
    [HideInInspector] public Seasons CurrentSeason;
    [HideInInspector] public string NextSceneToLoad = SceneNames.Menu;
    [HideInInspector] public int SelectedVehicle = 1;
    [HideInInspector] public int SelectedRaceType;
    [HideInInspector] public bool RaceModeIsActivated;
    [HideInInspector] public bool OpenLevelSelectionPageInMenu;
    [HideInInspector] public int DiscountCount;
    [HideInInspector] public bool LevelFailOrLevelComplete;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    GameData Data
    {
        get { return GameDataHandler.Instance.GameData; }
    }

    public void AddCash(int amount, bool showToast)
    {
        Data.GameCoins += amount;
        if (CoinsAddedEvent != null)
        {
            CoinsAddedEvent(Data.GameCoins);
        }
        if (showToast)
        {
            PluginManager.Instance.ShowToast(amount + " Coins Added!");
        }
    }

    public void DeductCash(int amount)
    {
        Data.GameCoins -= amount;
        if (CoinsAddedEvent != null)
        {
            CoinsAddedEvent(Data.GameCoins);
        }
    }

    public void UnlockAllLevels()
    {
        for (int i = 0; i < Data.UnlockedLevels.Length; i++)
        {
            Data.UnlockedLevels[i] = 10;
        }
    }

    public void UnlockAllVehicles()
    {
        for (int i = 0; i < Data.VehicleUnlockSystem.Length; i++)
        {
            Data.VehicleUnlockSystem[i] = 1;
        }
    }

    public bool IsAllLevelsUnlocked
    {
        get { return Data.UnlockedLevels.All(count => count >= 10); }
    }

    public bool IsAllVehiclesUnlocked
    {
        get { return Data.VehicleUnlockSystem.All(state => state == 1); }
    }

    /// <summary>
    /// True means muted. Kept in PlayerPrefs, so the choice survives a restart.
    /// </summary>
    public bool CheckSoundStatus
    {
        get { return PlayerPrefs.GetInt("SoundMuted") == 1; }
        set { PlayerPrefs.SetInt("SoundMuted", value ? 1 : 0); }
    }

    public bool CheckMusicStatus
    {
        get { return PlayerPrefs.GetInt("MusicMuted") == 1; }
        set { PlayerPrefs.SetInt("MusicMuted", value ? 1 : 0); }
    }

    public int StarsCount
    {
        get { return Data.LevelStars.Sum(); }
    }

    /// <summary>
    /// Stars of one season's ten levels; season is 0-based.
    /// </summary>
    public int StarsCountBySeasons(int season)
    {
        return Data.LevelStars.Skip(season * 10).Take(10).Sum();
    }
}
