using UnityEngine;

public class TruckNavigationBar : MonoBehaviour
{
    public static TruckNavigationBar Instance;

    /// <summary>
    /// The checkpoint to point at; null once the level is done.
    /// </summary>
    [HideInInspector] public Transform Target;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Target)
        {
            transform.LookAt(Target);
        }
    }
}
