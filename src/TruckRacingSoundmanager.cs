/*
 * Keeps the checkpoint-effect and music audio sources alive across scenes and mutes either on
 * request. Muting the effects also silences WaterFallManager's waterfalls, while passing false
 * leaves those waterfalls untouched.
 */
using UnityEngine;

public class TruckRacingSoundmanager : MonoBehaviour
{
    public static TruckRacingSoundmanager Instance;

    public AudioSource CheckPointSource;

    [SerializeField] AudioSource MusicSource;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// True mutes the effects, and the scene's waterfalls with them.
    /// </summary>
    public void SetSoundFxVolume(bool muted)
    {
        CheckPointSource.mute = muted;
        if (muted && WaterFallManager.Instance)
        {
            WaterFallManager.Instance.MuteWaterFalls();
        }
    }

    public void SetMusicVolume(bool muted)
    {
        MusicSource.mute = muted;
    }
}
