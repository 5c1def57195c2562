/*
 * Drives RacingLevel1 through scripted input and checks ranks, the wrong-way warning, completion
 * stars and the return to the menu. Stars are tested by resetting the target time and re-enabling
 * the page; rank order is tested by feeding set progress to the controller.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded level.
    /// </summary>
    public RaceTests()
    {
        Load("RacingLevel1");
    }

    [Fact]
    public void RaceRanksWaypointsWrongWayAndCompletion()
    {
        Run("wait 0.1");
        Assert.Equal("Rank3", Get<SpriteRenderer>("AICar1/RankMarker").sprite.name);
        Assert.Equal(4, Get<CarDetails>("PlayerCar").MyRank_Number);
        Assert.False(Shown("PlayerCar/RankMarker"));
        Run("enter Waypoint1");
        Assert.Equal(1, Get<CarDetails>("PlayerCar").MyRank_Number);
        Assert.Equal("Rank4", Get<SpriteRenderer>("AICar1/RankMarker").sprite.name);

        Run("enter CheckPoint1", "enter CheckPoint2", "enter CheckPoint3", "wait 1.2");
        Assert.False(Shown("WrongWay"));
        Run("enter Waypoint3", "wait 0.8");
        Assert.False(Shown("WrongWay"));
        // The warning is absent 0.8 s after entering Waypoint3 and present by 1.2 s, so it appears
        // only after a delay.
        Run("wait 0.4");
        Assert.True(Shown("WrongWay"));

        Run("enter CheckPoint4", "wait 1");
        Assert.True(Shown("RaceComplete"));
        Assert.Equal(Vector3.one, Find("RaceComplete/Star3").transform.localScale);
        Run("tap HomeButton check", "wait 0.1");
        Assert.Equal("MenuNew", Scene);
    }

    [Fact]
    public void RaceStarsComeFromTheTimeLeft()
    {
        var page = Find("RaceComplete");
        Globals.LevelFailOrLevelComplete = true;
        int Stars(float timeLeft)
        {
            LevelTimeManager.Instance.TargetTime = timeLeft;
            // Toggling the page off and on makes its enable-time logic run again with the new
            // target time.
            page.SetActive(false);
            page.SetActive(true);
            Run("wait 0.5");
            // A star counts only if its scale is exactly one after the wait.
            return Enumerable.Range(1, 3).Count(i => Find("RaceComplete/Star" + i).transform.localScale.Equals(Vector3.one));
        }
        Assert.Equal(1, Stars(20));
        Assert.Equal(2, Stars(40));
        Assert.Equal(3, Stars(60));
        Assert.Equal(0, Stars(61));
    }

    [Fact]
    public void RanksGoByWaypointsPassedThenDistance()
    {
        var cars = new[] { "AICar1", "AICar2", "AICar3", "PlayerCar" }.Select(Find).ToArray();
        var progress = new[] { (2, 90f), (2, 10f), (3, 500f), (0, 1f) };
        for (int i = 0; i < cars.Length; i++)
        {
            // A higher waypoint index ranks first, and a tie goes to the smaller distance: AICar3
            // (3, 500) is 1st, AICar2 (2, 10) 2nd, AICar1 (2, 90) 3rd and PlayerCar (0, 1) 4th.
            RacingGameController.Instance.SetRank(new Player { activeWaypointIndex = progress[i].Item1, distanceToWaypoint = progress[i].Item2 }, cars[i]);
        }
        Assert.Equal(new[] { 3, 2, 1, 4 }, cars.Select(c => c.GetComponent<CarDetails>().MyRank_Number));
    }

    [Fact]
    public void RanksMeasureToTheWaypointWhereverTheTrackLies()
    {
        // Moving the track and every car by the same offset must leave the ranks unchanged, so
        // distances are measured to the waypoints and not to the world origin.
        Find("Waypoints").transform.position = new Vector3(1000, 0, 0);
        foreach (var car in new[] { "PlayerCar", "AICar1", "AICar2", "AICar3" }) Find(car).transform.position += new Vector3(1000, 0, 0);
        Run("wait 0.1");
        Assert.Equal(4, Get<CarDetails>("PlayerCar").MyRank_Number);
        Assert.Equal(1, Get<CarDetails>("AICar3").MyRank_Number);
    }

    [Fact]
    public void GizmosDrawWaypointsAndBrakeZones()
    {
        Run("tap BrakeZones OnDrawGizmos", "tap Waypoints OnDrawGizmos");
        Assert.Contains("Gizmo: Sphere (0.0, 0.0, 100.0) 2", Log);
        Assert.Contains("Gizmo: Line (-100.0, 0.0, 200.0) (0.0, 0.0, 100.0)", Log);
        Assert.Contains("Gizmo: Cube (100.0, 0.0, 200.0) (20.0, 5.0, 20.0)", Log);
    }
}
