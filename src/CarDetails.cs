/*
 * Tracks a car's progress around a waypoint loop each frame and feeds it to the racing
 * controller's ranking. AI cars show the resulting rank sprite, and the player's car gets a
 * wrong-way warning instead. In LateUpdate, checkWaypoints advances the target waypoint and the
 * pass count. SetRank then receives the total passed plus the distance to the waypoint after the
 * current one. For the player, CheckForWrongway also times how long the car faces away from a
 * target transform while moving.
 */
using System;
using UnityEngine;


public class CarDetails : MonoBehaviour
{

    public static CarDetails Instance;
    public RCC_AIWaypointsContainer waypointsContainer;
    [SerializeField] bool IsPlayer;
    /// <summary>
    /// Only nextPoint_Temp has an initializer and the rest start at 0, so the car first aims for
    /// waypoint 0 while its ranking distance is measured to waypoint 1.
    /// </summary>
    int lap, currentWaypoint, totalWaypointPassed, nextPoint_Temp = 1;
    public int MyRank_Number;
    [SerializeField] SpriteRenderer carRank_Sprite;
    Vector3 nextWaypointPosition, currentWaypointPosition;
    int nextWaypointPassRadius = 40;
    RacingGameController racingGameController;
    RCC_MobileButtons rCC_MobileButtons;
    Vector3 lineStart, lineEnd;
    float distanceToEndPoint, distanceToStartPoint, tempDistanceToEndPoint = -1;
    float tempActiveWaypoint;
    float distance;
    [SerializeField] bool goingWrongway;
    float wrongwayTimer;

    [SerializeField]
    Transform target;

    void Awake()
    {
        Instance = this;

        // The controller and the buttons are cached only if they already exist when this Awake
        // runs; they are not looked up again.
        if (RacingGameController.Instance)
        {
            racingGameController = RacingGameController.Instance;
        }

        if (RCC_MobileButtons.Instance) {
            rCC_MobileButtons = RCC_MobileButtons.Instance;
        }
    }

    void checkWaypoints()
    {
        // The waypoint is flattened to the car's height and moved into local space, so the
        // magnitude is the horizontal distance to it.
        nextWaypointPosition = transform.InverseTransformPoint(new Vector3(
            waypointsContainer.waypoints[currentWaypoint].position.x,
            transform.position.y, waypointsContainer.waypoints[currentWaypoint].position.z));

        if (nextWaypointPosition.magnitude < nextWaypointPassRadius)
        {
            currentWaypoint++;
            totalWaypointPassed++;

            // Example with 10 waypoints: passing index 9 wraps currentWaypoint to 0, adds a lap
            // and sets nextPoint_Temp to 1.
            if (currentWaypoint >= waypointsContainer.waypoints.Count)
            {
                currentWaypoint = 0;
                lap++;
            }

            nextPoint_Temp = currentWaypoint + 1;

            if (nextPoint_Temp >= waypointsContainer.waypoints.Count)
            {
                nextPoint_Temp = 0;
            }
         
        }
    }
    void LateUpdate()
    {
        checkWaypoints();     
        if (IsPlayer)
            CheckForWrongway();
        // Ranking combines the total waypoints passed with the distance to the container's child
        // at nextPoint_Temp, not to the waypoint currently being chased.
        racingGameController.SetRank(new Player { activeWaypointIndex = totalWaypointPassed, distanceToWaypoint = Vector3.Distance(waypointsContainer.transform.GetChild(nextPoint_Temp).transform.position, transform.position), name = name }, gameObject);

        if (!IsPlayer)
        {
            // MyRank_Number is read as 1-based, so rank 1 selects carRankImages[0]; the sprite is
            // reassigned only when it differs.
            if (carRank_Sprite.sprite != racingGameController.carRankImages[MyRank_Number - 1])
            {
                carRank_Sprite.sprite = racingGameController.carRankImages[MyRank_Number - 1];
            }
        }
        else if(carRank_Sprite.gameObject.transform && carRank_Sprite.gameObject.activeInHierarchy) {
            carRank_Sprite.gameObject.SetActive(false);
        }   
    }
  
    void CheckForWrongway()
    {
        float angleOfRotationTo = target.transform.eulerAngles.y;
        float angleOfRotationFrom = transform.eulerAngles.y;

        float differenceOfAngles = angleOfRotationTo - angleOfRotationFrom;

        // The flag uses the timer from earlier frames, so the warning appears once facing away has
        // lasted a full second.
        goingWrongway = (wrongwayTimer >= 1) ? true : false;

        if (goingWrongway)
        {
            if (rCC_MobileButtons && rCC_MobileButtons.WrongWayImg && !rCC_MobileButtons.WrongWayImg.gameObject.activeInHierarchy)
            {
                rCC_MobileButtons.WrongWayImg.gameObject.SetActive(true);
            }
        }
        else
        {
            if (rCC_MobileButtons && rCC_MobileButtons.WrongWayImg && rCC_MobileButtons.WrongWayImg.gameObject.activeInHierarchy)
            {
                rCC_MobileButtons.WrongWayImg.gameObject.SetActive(false);
            }
        }

        // Yaw values lie in 0 to 360, so the difference runs from -360 to 360. For example, target
        // 10 and car 190 give -180, whose absolute value falls in the 120 to 230 band. Dropping
        // below speed 1 resets the timer.
        if (Mathf.Abs(differenceOfAngles) <= 230f && Mathf.Abs(differenceOfAngles) >= 120f)
        {
            if (GetComponent<Rigidbody>().velocity.magnitude >= 1)
            {
                wrongwayTimer += Time.deltaTime;
            }
            else
            {
                wrongwayTimer = 0;
            }
        }
        else
        {
            wrongwayTimer = 0;
        }
    }


}
