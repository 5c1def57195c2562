using UnityEngine;

public class OffroadGameManager : MonoBehaviour
{
    public static OffroadGameManager Instance;

    /// <summary>
    /// The last checkpoint passed; a revived crash puts the vehicle back there.
    /// </summary>
    [HideInInspector] public Transform SavePoint;

    [SerializeField] GameObject[] Vehicles;

    GameObject vehicle;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows only the chosen vehicle (SelectedVehicle is 1-based), sets up the current level's
    /// checkpoints and starts its time.
    /// </summary>
    void Start()
    {
        GlobalVariables.Instance.LevelFailOrLevelComplete = false;
        for (int i = 0; i < Vehicles.Length; i++)
        {
            Vehicles[i].SetActive(i == GlobalVariables.Instance.SelectedVehicle - 1);
        }
        vehicle = Vehicles[GlobalVariables.Instance.SelectedVehicle - 1];

        TruckLevelManager.Level level = TruckLevelManager.Instance.Levels[GlobalVariables.Instance.CurrentLevel - 1];
        level.CheckPoints.gameObject.SetActive(true);
        level.CheckPoints.SetCheckpoints();
        LevelTimeManager.Instance.StartLevelTime(level.TargetTime);

        if (TruckRacingSoundmanager.Instance)
        {
            TruckRacingSoundmanager.Instance.SetSoundFxVolume(GlobalVariables.Instance.CheckSoundStatus);
        }
    }

    /// <summary>
    /// Finishing the newest unlocked level of a season unlocks the next one of that season.
    /// </summary>
    public void LevelCompleted()
    {
        GlobalVariables.Instance.LevelFailOrLevelComplete = true;
        int[] unlockedLevels = GameDataHandler.Instance.GameData.UnlockedLevels;
        int season = (GlobalVariables.Instance.CurrentLevel - 1) / 10;
        int level = (GlobalVariables.Instance.CurrentLevel - 1) % 10 + 1;
        if (level == unlockedLevels[season] && level < 10)
        {
            unlockedLevels[season]++;
        }
        Truck2019LevelComplete.Instance.Open();
    }

    public void LevelFailed()
    {
        GlobalVariables.Instance.LevelFailOrLevelComplete = true;
        LevelFailScript.Instance.Open();
    }

    public void ResumePlayer()
    {
        vehicle.transform.position = SavePoint.position;
        vehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
