using System.Collections.Generic;
using UnityEngine;

public class DummyCarPhysics : MonoBehaviour
{

    /* In this script,I record Postion and Rotation of my car at every frame that is attach to my car
        */
      
    int i;
    [SerializeField]
    private List<Vector3> Positions = new List<Vector3>();

    [SerializeField]
    private List<Vector3> Rotations =new List<Vector3>();
    private void Start()
    {
    }
   
    /// <summary>
    /// One sample per frame, with no limit. Index k in both lists is the same frame.
    /// </summary>
    private void Update()
    {
        Positions.Add(transform.position);
        Rotations.Add(transform.eulerAngles);
    }
  
   
}
