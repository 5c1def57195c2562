using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Container of the waypoints. All waypoints should be child of this container. Every AI must attached to the waypoint container through RCC_CarControllerV3 inspector, and AI will use that container to follow it's assigned track.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Waypoints Container")]
public class RCC_AIWaypointsContainer : MonoBehaviour {

    /// <summary>
    /// Type.
    /// </summary>
    public Type type;

    /// <summary>
    /// Chooses between following the waypoints list and chasing the target.
    /// </summary>
    public enum Type {
        FollowWaypoints,
        ChaseThisObject
    }

    /// <summary>
    /// The target object. Obstacle or some kind of others.
    /// </summary>
    public Transform target;

    /// <summary>
    /// All waypoints.
    /// </summary>
    public List<Transform> waypoints = new List<Transform>();

    /// <summary>
    /// Draws waypoints and connections.
    /// </summary>
    void OnDrawGizmos() {

        for (int i = 0; i < waypoints.Count; i++) {

            Gizmos.color = new Color(0, 1, 1, .3f);
            Gizmos.DrawSphere(waypoints[i].transform.position, 2f);
            // The solid sphere marks the point; the 20-unit wire sphere shows the reach around it.
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 20f);

            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0) {

                Gizmos.color = Color.green;

                // Connects each waypoint to the next in list order.
                if (i < waypoints.Count - 1)
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                // The closing line from last to first needs at least 3 waypoints and is redrawn
                // for every i below Count - 2; with 4 waypoints it is drawn at i = 0 and 1.
                if (i < waypoints.Count - 2)
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);

            }

        }

    }

}
