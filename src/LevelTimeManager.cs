using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelTimeManager : MonoBehaviour
{
    public static LevelTimeManager Instance;

    public Text CheckpointsText;

    [SerializeField] Text TimeText;

    /// <summary>
    /// Seconds left, counting down after StartLevelTime.
    /// </summary>
    [HideInInspector] public float TargetTime;

    bool counting;

    void Awake()
    {
        Instance = this;
    }

    public void StartLevelTime(float seconds)
    {
        TargetTime = seconds;
        counting = true;
    }

    /// <summary>
    /// Stops once the level is over; at zero the resume panel offers more time.
    /// </summary>
    void Update()
    {
        if (!counting || GlobalVariables.Instance.LevelFailOrLevelComplete)
        {
            return;
        }
        TargetTime -= Time.deltaTime;
        if (TargetTime <= 0)
        {
            TargetTime = 0;
            counting = false;
            if (ResumePanalScript.Instance)
            {
                ResumePanalScript.Instance.Open(ResumePanalScript.ResumeType.Timer);
            }
        }
        TimeText.text = TimeSpan.FromSeconds(TargetTime).ToString(@"mm\:ss");
    }
}
