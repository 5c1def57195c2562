using UnityEngine;

/// <summary>
/// AI will brake once arrives this zone.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

    /// <summary>
    /// Speed the AI should slow to inside this zone.
    /// </summary>
    public float targetSpeed = 50f;

}
