/*
 * Plays the Ingame scene with the host's enter, exit, hit, key, tap and wait commands, and checks
 * checkpoints, rewards, the level clock, revives, scripted scene objects, terrain sampling and
 * recording. Each test starts with the first checkpoint current. Checkpoint order, elapsed time
 * and the save point set by the last checkpoint carry through a test. Rewards land in the shared
 * GameData: level N of the run maps to LevelStars[N-1] and to UnlockedLevels[season index]. The
 * current target checkpoint's pipe is tinted green and the next one cyan.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    public LevelTests()
    {
        Load(SceneNames.Ingame);
    }

    static Color Tint(string checkPoint) => Get<MeshRenderer>(checkPoint + "/Pipe").material.GetColor("_TintColor");

    [Fact]
    public void CheckpointsAdvanceOneByOne()
    {
        Assert.Equal("0 / 3", TextOf("CheckpointsText"));
        Assert.Equal(Color.green, Tint("CheckPoint1"));
        Assert.Equal(Color.cyan, Tint("CheckPoint2"));
        // show logs an object's properties, and the cyan tint appears there as RGBA(0, 1, 1, 1).
        Run("show CheckPoint2/Pipe");
        Assert.Contains("_TintColor=RGBA(0.000, 1.000, 1.000, 1.000)", Log);
        // The next checkpoint's collider stays off, and the one after it stays hidden, until each
        // becomes current.
        Assert.False(Get<BoxCollider>("CheckPoint2").enabled);
        Assert.False(Shown("CheckPoint3"));
        Assert.Equal("CheckPoint1", TruckNavigationBar.Instance.Target.name);

        // Entering CheckPoint2 out of order does nothing because only the current checkpoint
        // counts, so this pair yields 1 / 3.
        Run("enter CheckPoint2", "enter CheckPoint1");
        Assert.Equal("1 / 3", TextOf("CheckpointsText"));
        Assert.Equal(Color.green, Tint("CheckPoint2"));
        Assert.Equal(Color.cyan, Tint("CheckPoint3"));
        Assert.Equal("CheckPoint2", TruckNavigationBar.Instance.Target.name);
        // The passed checkpoint becomes the save point that a later revive returns to.
        Assert.Equal("CheckPoint1", OffroadGameManager.Instance.SavePoint.name);
        Assert.True(Get<AudioSource>("CheckPointSound").isPlaying);

        // The third checkpoint ends the level: the counter panel hides and the navigation target
        // is cleared, which Unity's bool conversion reads as false.
        Run("enter CheckPoint2", "enter CheckPoint3");
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("CheckpointsPanel"));
        Assert.False(TruckNavigationBar.Instance.Target);
    }

    [Fact]
    public void LevelCompleteKeepsStarsUnlocksAndPays()
    {
        // Finishing at once earns 3 stars and 1500 coins, and raises season 1's unlocked count to
        // 2.
        Run("enter CheckPoint1", "enter CheckPoint2", "enter CheckPoint3");
        Assert.Equal(3, Data.LevelStars[0]);
        Assert.Equal(2, Data.UnlockedLevels[0]);
        Assert.Equal(1500, Data.GameCoins);
        Assert.Equal("1500", TextOf("RewardText"));
        Assert.True(Shown("LevelComplete/Star3"));
        // DoubleReward pays the 1500 again and hides its button.
        Run("tap LevelComplete DoubleReward");
        Assert.Equal(3000, Data.GameCoins);
        Assert.False(Shown("DoubleRewardButton"));
    }

    [Fact]
    public void StarsFollowTheTimeLeftAndOnlyTheNewestLevelUnlocks()
    {
        // Level 3 is already unlocked and level 1 already holds 3 stars.
        Data.UnlockedLevels[0] = 3;
        Data.LevelStars[0] = 3;
        // Finishing after 50 s gives 2 stars and 1000 coins. The stored best stays 3, and the
        // unlocked count stays 3 because level 1 is not the newest level.
        Run("wait 50", "enter CheckPoint1", "enter CheckPoint2", "enter CheckPoint3");
        Assert.Equal(1000, Data.GameCoins);
        Assert.True(Shown("LevelComplete/Star2"));
        Assert.False(Shown("LevelComplete/Star3"));
        Assert.Equal(3, Data.LevelStars[0]);
        Assert.Equal(3, Data.UnlockedLevels[0]);

        // Level 11 stores its stars in LevelStars[10] and its unlock in UnlockedLevels[1]. After
        // 90 s it earns 1 star and unlocks level 2 of that season.
        Globals.CurrentLevel = 11;
        Load(SceneNames.Ingame);
        Run("wait 90", "enter CheckPoint1", "enter CheckPoint2", "enter CheckPoint3");
        Assert.Equal(1, Data.LevelStars[10]);
        Assert.Equal(2, Data.UnlockedLevels[1]);
    }

    [Fact]
    public void TimeUpOffersARevive()
    {
        // By 120.1 s the level clock has run out, and the revive panel pauses play at time scale
        // 0.
        Run("wait 120.1");
        Assert.True(Shown("ResumePanel"));
        Assert.Equal("Time Up!", TextOf("DescriptionText"));
        Assert.Equal(0, Time.timeScale);
        // The video revive resumes play at scale 1, sets TargetTime between 59 and 60, and
        // re-enables the play-area canvas.
        Run("tap ResumePanel WatchVideo");
        Assert.False(Shown("ResumePanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(LevelTimeManager.Instance.TargetTime, 59, 60);
        Assert.True(Get<Canvas>("PlayArea").enabled);
    }

    [Fact]
    public void ResumeRevivesACrashOnceThenFails()
    {
        // A crash before any checkpoint has no save point, so the level fails at once.
        Run("tap ResumePanel Open Crashed");
        Assert.True(Shown("LevelFailed"));

        Load(SceneNames.Ingame);
        Run("enter CheckPoint1", "enter CameraZone", "tap ResumePanel Open Crashed");
        Assert.Equal("Crashed!", TextOf("DescriptionText"));
        // The revive moves the player to the CheckPoint1 save point with zero velocity.
        Run("tap ResumePanel WatchVideo");
        Assert.Equal(Find("CheckPoint1").transform.position, Program.Player().transform.position);
        Assert.Equal(Vector3.zero, Program.Player().GetComponent<Rigidbody>().velocity);
        // The second Open fails straight away because the revive was already used.
        Run("tap ResumePanel Open Timer");
        Assert.False(Shown("ResumePanel"));
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void ResumeFailsWhenTheCountdownEndsOrOffline()
    {
        // The revive countdown runs out between 4.5 and 5.1 s, and then the level fails.
        Run("tap ResumePanel Open Timer", "wait 4.5");
        Assert.False(Shown("LevelFailed"));
        Run("wait 0.6");
        Assert.True(Shown("LevelFailed"));

        Load(SceneNames.Ingame);
        // With the network off the revive panel is skipped and the level fails at once.
        Run("network off", "tap ResumePanel Open Timer");
        Assert.True(Shown("LevelFailed"));
        Assert.False(Shown("ResumePanel"));
        Run("tap HomeButton check", "wait 0.1");
        Assert.Equal("MenuNew", Scene);
    }

    [Fact]
    public void TrafficDropsOutWhenHitAndCanStartAgain()
    {
        var car = Find("TrafficCar");
        var wheel = Find("TrafficCar/Wheel1").transform;
        // The traffic car starts moving along its hoMove path.
        Assert.True(car.GetComponent<hoMove>().isMoving);
        // StopWheels holds the wheel angles still over 0.2 s, and StartWheels turns them again.
        Run("tap TrafficCar StopWheels");
        var angle = wheel.eulerAngles;
        Run("wait 0.2");
        Assert.Equal(angle, wheel.eulerAngles);
        Run("tap TrafficCar StartWheels", "wait 0.2");
        Assert.NotEqual(angle, wheel.eulerAngles);

        // The player's velocity at the hit passes to the car: it stops following its path, turns
        // non-kinematic and takes z 15.
        Program.Player().GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
        Run("hit TrafficCar");
        Assert.False(car.GetComponent<hoMove>().isMoving);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(15, car.GetComponent<Rigidbody>().velocity.z);
        // Within 1 s the hit car is deactivated. StartAgain puts it back on its path as kinematic.
        Run("wait 1");
        Assert.False(car.activeSelf);
        Run("tap TrafficCar StartAgain");
        Assert.True(car.GetComponent<hoMove>().isMoving);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void CameraZoneSetsAndRestoresTheCamera()
    {
        // Inside the zone the camera uses distance 12 and height 5, and leaving restores 6 and 2.
        Run("enter CameraZone");
        Assert.Equal(12, Get<RCC_Camera>("Camera").TPSDistance);
        Assert.Equal(5, Get<RCC_Camera>("Camera").TPSHeight);
        Run("exit CameraZone");
        Assert.Equal(6, Get<RCC_Camera>("Camera").TPSDistance);
        Assert.Equal(2, Get<RCC_Camera>("Camera").TPSHeight);
    }

    [Fact]
    public void RockAndTrainStartOnceAndFollowTheSoundSetting()
    {
        // CheckSoundStatus true means sound off. It is set before the reload, and the new scene's
        // sources then play muted.
        Globals.CheckSoundStatus = true;
        Load(SceneNames.Ingame);
        // The rock trigger drops the rock, and the train trigger starts the train and turns its
        // own collider off.
        Run("enter RockTrigger", "enter TrainTrigger");
        Assert.False(Get<Rigidbody>("Rock").isKinematic);
        Assert.True(Get<AudioSource>("Rock").isPlaying && Get<AudioSource>("Rock").mute);
        Assert.True(Get<hoMove>("Train").isMoving);
        Assert.True(Get<AudioSource>("Train").isPlaying && Get<AudioSource>("Train").mute);
        Assert.False(Get<BoxCollider>("TrainTrigger").enabled);
        Assert.False(Get<AudioSource>("WaterFall1").enabled);
        // The rock trigger is off after its first use, so a second entry only logs that it is not
        // a trigger.
        Run("enter RockTrigger");
        Assert.Contains("RockTrigger is not a trigger now", Log);
    }

    [Fact]
    public void RateFeedbackAndSharePopups()
    {
        // Yes on the feedback popup opens the rate popup, and rating logs the store address and
        // closes it.
        Run("tap FeedbackPopup Open", "tap FeedbackPopup Yes");
        Assert.False(Shown("FeedbackPopup"));
        Assert.True(Shown("RatePopup"));
        Assert.Equal("Enjoying the ride? Rate us 5 stars!", TextOf("RatePopup/RateText"));
        Run("tap RatePopup RateInMenu");
        Assert.False(Shown("RatePopup"));
        Assert.Contains("OpenURL: market://details?id=", Log);
        // No and Later close their popups without leaving the scene.
        Run("tap FeedbackPopup Open", "tap FeedbackPopup No", "tap RatePopup Open", "tap RatePopup Later");
        Assert.False(Shown("FeedbackPopup") || Shown("RatePopup"));

        Run("tap SharePopup Open");
        Assert.Equal("Share the game with your friends!", TextOf("ShareText"));
        // Sharing logs the share and returns to MenuNew, as the in-game Rate does below.
        Run("tap SharePopup FShare", "wait 0.1");
        Assert.Contains("Facebook: shared", Log);
        Assert.Equal("MenuNew", Scene);

        Load(SceneNames.Ingame);
        Run("tap RatePopup Rate", "wait 0.1");
        Assert.Equal("MenuNew", Scene);
    }

    [Fact]
    public void ResetKeyReloadsAndHomeButtonGoesToTheMenu()
    {
        var manager = Find("GameManager");
        // The R key reloads GameScene. The old GameManager reference reads false because that
        // object is destroyed, and a new one is found.
        Run("key R", "wait 0.1");
        Assert.Equal("GameScene", Scene);
        Assert.False(manager);
        Assert.True(Find("GameManager"));
        Run("tap HomeButton check", "wait 0.1");
        Assert.Equal("MenuNew", Scene);
    }

    [Fact]
    public void TimedObjectsActAfterTheirDelays()
    {
        // The controls hint shows by 2.7 s and hides by 3.2 s. The start banner is destroyed by
        // 4.2 s and the smoke by 5.2 s, while the spark remains.
        Run("wait 2.7");
        Assert.True(Shown("ControlsHint"));
        Run("wait 0.5");
        Assert.False(Shown("ControlsHint"));
        Assert.True(Find("StartBanner"));
        Run("wait 1");
        Assert.Null(Find("StartBanner"));
        Assert.True(Find("Smoke"));
        Run("wait 1");
        Assert.Null(Find("Smoke"));
        Assert.True(Find("Spark"));
    }

    [Fact]
    public void TerrainSurfaceReadsTheLayerMix()
    {
        // At the first point the layer weights are all layer 0, and the heaviest layer at the
        // second point is 1.
        Assert.Equal(new[] { 1f, 0f }, TerrainSurface.GetTextureMix(new Vector3(250, 0, 500)));
        Assert.Equal(1, TerrainSurface.GetMainTexture(new Vector3(750, 0, 500)));
    }

    [Fact]
    public void MainTextureTiesKeepTheLowerLayerAndNoTerrainGivesLayerZero()
    {
        // Setting one alphamap cell to an even 0.5/0.5 split makes GetMainTexture keep layer 0,
        // the lower index, on the tie.
        Terrain.activeTerrain.terrainData.SetAlphamaps(40, 10, new float[,,] { { { 0.5f, 0.5f } } });
        Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(630, 0, 160)));
        // The menu has no active terrain, so the mix is null and the main layer falls back to 0.
        Run("tap HomeButton check", "wait 0.1");
        Assert.Null(TerrainSurface.GetTextureMix(Vector3.zero));
        Assert.Equal(0, TerrainSurface.GetMainTexture(Vector3.zero));
    }

    [Fact]
    public void DummyCarPhysicsRecordsEveryFrame()
    {
        var recorder = Get<DummyCarPhysics>("Truck1");
        // Positions and Rotations are private lists, read by reflection through Field.
        int before = Field<List<Vector3>>(recorder, "Positions").Count;
        Run("enter CheckPoint1", "wait 0.1");
        var positions = Field<List<Vector3>>(recorder, "Positions");
        // One trigger entry plus 0.1 s adds 4 positions, the last one at (0, 0, 100), and the
        // rotation list stays the same length.
        Assert.Equal(before + 4, positions.Count);
        Assert.Equal(new Vector3(0, 0, 100), positions[positions.Count - 1]);
        Assert.Equal(positions.Count, Field<List<Vector3>>(recorder, "Rotations").Count);
    }
}
