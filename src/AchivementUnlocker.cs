/*
 * Reports Google Play Games achievements from saved progress. Each call reads level counts and
 * vehicle unlock flags from GameDataHandler's data, plus two all-unlocked flags on
 * GlobalVariables, and calls ReportProgress with a progress of 100 for every condition that is
 * met. No state is kept here, so achievements already earned are reported again on each call.
 */
using UnityEngine;

public class AchivementUnlocker : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake; other scripts reach the unlocker through this field.
    /// </summary>
    public static AchivementUnlocker Instance;

    void Awake()
    {
        Instance = this;
    }

    public void CheckAchivement()
    {
        // Thresholds are tested independently, so when UnlockedLevels[0] is 8, one call reports
        // the 3, 5 and 8 achievements together.
        if (GameDataHandler.Instance.GameData.UnlockedLevels[0] >= 3) {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVELS_3", 100);
        }

        if (GameDataHandler.Instance.GameData.UnlockedLevels[0] >= 5)
        {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVELS_5", 100);
        }

        if (GameDataHandler.Instance.GameData.UnlockedLevels[0] >= 8)
        {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVELS_8", 100);
        }

        if (GameDataHandler.Instance.GameData.UnlockedLevels[1] >= 2) {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_TIME_ATTACK", 100);
        }

        // Each vehicle achievement is checked on its own, like the level ones above.
        if (GameDataHandler.Instance.GameData.VehicleUnlockSystem[1] == 1)
        {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_VEHICLES_2", 100);
        }

        if (GameDataHandler.Instance.GameData.VehicleUnlockSystem[3] == 1)
        {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_VEHICLES_4", 100);
        }

        if (GameDataHandler.Instance.GameData.VehicleUnlockSystem[7] == 1)
        {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_VEHICLES_8", 100);
        }

        if (GlobalVariables.Instance.IsAllVehiclesUnlocked) {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_ALL_VEHICLES", 100);
        }

        if (GlobalVariables.Instance.IsAllLevelsUnlocked)
        {
            GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_ALL_LEVELS", 100);
        }
    }
}
