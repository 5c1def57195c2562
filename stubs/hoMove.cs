// Stand-in for the hoMove path-follower asset: keeps whether the object moves along its path.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public bool moveOnStart;
    public bool isMoving { get; private set; }

    void Start()
    {
        if (moveOnStart) StartMove();
    }

    public void StartMove() => isMoving = true;
    public void Pause() => isMoving = false;
    public void Resume() => isMoving = true;
}
