/*
 * Holds the waterfall audio sources and silences them by disabling each one; the instance comes
 * from a lazily found singleton that Start also sets.
 */
using UnityEngine;

public class WaterFallManager : MonoBehaviour
{
    static WaterFallManager _instance;

    public static WaterFallManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WaterFallManager>();
            }
            return _instance;
        }
    }

    public AudioSource[] waterFallSource;

    void Start()
    {
        _instance = this;
    }

    public void MuteWaterFalls()
    {
        for (int i = 0; i < waterFallSource.Length; i++)
        {
            waterFallSource[i].enabled = false;
        }
    }


}
