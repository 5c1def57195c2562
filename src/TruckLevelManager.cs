using System;
using UnityEngine;

public class TruckLevelManager : MonoBehaviour
{
    public static TruckLevelManager Instance;

    [Serializable]
    public class Level
    {
        /// <summary>
        /// Seconds the player has to reach every checkpoint.
        /// </summary>
        public float TargetTime;
        public CheckPointManager CheckPoints;
    }

    /// <summary>
    /// One per level: CurrentLevel 1 reads Levels[0].
    /// </summary>
    public Level[] Levels;

    void Awake()
    {
        Instance = this;
    }
}
