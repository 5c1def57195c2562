using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One car's progress, as CarDetails reports it every frame.
/// </summary>
public class Player
{
    public int activeWaypointIndex;
    public float distanceToWaypoint;
    public string name;
}

public class RacingGameController : MonoBehaviour
{
    static RacingGameController _instance;

    public static RacingGameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RacingGameController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Rank sprites, first place at index 0.
    /// </summary>
    public Sprite[] carRankImages;

    [SerializeField] CheckPointManager CheckPoints;
    [SerializeField] float RaceTime = 60f;
    [SerializeField] GameObject LevelCompletePage;

    readonly Dictionary<GameObject, Player> cars = new Dictionary<GameObject, Player>();

    void Start()
    {
        GlobalVariables.Instance.LevelFailOrLevelComplete = false;
        CheckPoints.SetCheckpoints();
        LevelTimeManager.Instance.StartLevelTime(RaceTime);
    }

    /// <summary>
    /// Ranks every car by waypoints passed, then by the distance to its next one, and writes each
    /// car's 1-based place.
    /// </summary>
    public void SetRank(Player player, GameObject car)
    {
        cars[car] = player;
        int rank = 1;
        foreach (KeyValuePair<GameObject, Player> entry in cars.OrderByDescending(c => c.Value.activeWaypointIndex).ThenBy(c => c.Value.distanceToWaypoint))
        {
            entry.Key.GetComponent<CarDetails>().MyRank_Number = rank++;
        }
    }

    public void LevelCompleted()
    {
        GlobalVariables.Instance.LevelFailOrLevelComplete = true;
        LevelCompletePage.SetActive(true);
    }
}
