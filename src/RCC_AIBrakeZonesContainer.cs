/*
 * Draws each listed brake zone in the Scene view as a translucent red box the size of that zone's
 * BoxCollider, so zones can be placed and sized by eye.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Container for Brake Zones.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

    /// <summary>
    /// All brake zones.
    /// </summary>
    public List<Transform> brakeZones = new List<Transform>();

    void OnDrawGizmos() {

        for (int i = 0; i < brakeZones.Count; i++) {

            // Setting the zone's localToWorldMatrix lets the cube be drawn at Vector3.zero while
            // still following the zone's position, rotation and scale.
            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1f, 0f, 0f, 0.25f);
            // Each listed transform needs a BoxCollider, whose local size sets the cube.
            Vector3 size = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, size);

        }

    }

}
