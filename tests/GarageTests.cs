/*
 * Drives the vehicle-selection scene with the host's tap and wait commands and checks each way a
 * vehicle is unlocked: coins, videos, a timer, sharing and purchases. The constructor moves from
 * the menu left by GameTest into the garage through the Loading scene. Each Next tap moves one
 * shared selection index, and the unlock array entry checked equals the number of taps, so four
 * taps reach entry 4. Server flags and purchase payment are set before the tap that reads them.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    public GarageTests()
    {
        // Load ends with a 0.1 s wait, so the garage UI exists before the first assertion.
        Load(SceneNames.VehicleSelection);
    }

    [Fact]
    public void BrowseShowsNameStatsAndTheButtonsOfTheUnlockType()
    {
        // The vehicle shown first offers only Start, with no video, buy or locked label.
        Assert.True(Shown("StartButton"));
        Assert.False(Shown("WatchVideoButton") || Shown("BuyButton") || Shown("VehicleLockedText"));
        // One Next reaches the timer-unlocked Dumper, so the Timer button replaces Start.
        Run("tap Garage NextButtonClick");
        Assert.Equal("Dumper", TextOf("VehicleNameText"));
        Assert.True(Shown("TimerButton"));
        Assert.False(Shown("StartButton"));
        Run("tap Garage NextButtonClick");
        // The second Next reaches a coin vehicle priced 5000, and its first stat bar fill is
        // compared to three decimals.
        Assert.Equal("5000", TextOf("BuyCost"));
        Assert.True(Shown("BuyButton"));
        Assert.False(Shown("TimerButton"));
        Assert.Equal(0.46f, Get<Image>("Bar1").fillAmount, 3);
        // Three Prev taps from the third vehicle are one more than needed to reach the first, and
        // the test expects Pickup with Start after them.
        Run("tap Garage PrevButtonClick", "tap Garage PrevButtonClick", "tap Garage PrevButtonClick");
        Assert.Equal("Pickup", TextOf("VehicleNameText"));
        Assert.True(Shown("StartButton"));
    }

    [Fact]
    public void BuyWithCoinsOrOpenTheShop()
    {
        // 10000 coins is the price of the vehicle four taps away, so buying leaves 0 and sets
        // entry 4 to 1.
        Globals.AddCash(10000, false);
        for (int i = 0; i < 4; i++) Run("tap Garage NextButtonClick");
        Run("tap Garage BuyOrWatchVideo true");
        Assert.Equal(0, Data.GameCoins);
        Assert.Equal(1, Data.VehicleUnlockSystem[4]);
        Assert.True(Shown("StartButton"));
        Assert.False(Shown("BuyButton") || Shown("WatchVideoButton"));
        // Prev then Next redraws the bought vehicle, and the video button must stay hidden.
        Run("tap Garage PrevButtonClick", "tap Garage NextButtonClick");
        Assert.False(Shown("WatchVideoButton"));
        // With 0 coins left, buying vehicle 5 fails: its entry stays 0 and the shop page opens
        // instead.
        Run("tap Garage NextButtonClick", "tap Garage BuyOrWatchVideo true");
        Assert.Equal(0, Data.VehicleUnlockSystem[5]);
        Assert.True(Shown("ShopPage"));
    }

    [Fact]
    public void VideosUnlockAfterTheRequiredCount()
    {
        Run("tap Garage NextButtonClick", "tap Garage NextButtonClick", "tap Garage NextButtonClick");
        Assert.Equal("5", TextOf("VideoText"));
        // Vehicle 3 needs five videos, and each false BuyOrWatchVideo counts one, so four taps
        // leave 1 to go and the fifth unlocks it.
        for (int i = 0; i < 4; i++) Run("tap Garage BuyOrWatchVideo false");
        Assert.Equal("1", TextOf("VideoText"));
        Assert.Equal(0, Data.VehicleUnlockSystem[3]);
        Run("tap Garage BuyOrWatchVideo false");
        Assert.Equal(1, Data.VehicleUnlockSystem[3]);
        Assert.False(Shown("WatchVideoButton"));
        Assert.True(Shown("StartButton"));
        // The count is kept in PlayerPrefs under a key one above the array index, Vehicle4Videos
        // for entry 3.
        Assert.Equal(5, PlayerPrefs.GetInt("Vehicle4Videos"));
    }

    [Fact]
    public void TimerUnlocksAtTheServersDeadline()
    {
        // The deadline is a date string in GameData about two hours ahead. The upper bound of 2.01
        // allows for the time the start took.
        Assert.InRange((DateTime.Parse(Data.TimerVehicleUnlock) - DateTime.Now).TotalHours, 1.9, 2.01);
        Run("tap Garage NextButtonClick", "wait 0.1");
        Assert.StartsWith("01:59:", TextOf("TimerText"));
        // Waiting the full 7200 s passes the deadline and unlocks entry 1.
        Run("wait 7200");
        Assert.Equal(1, Data.VehicleUnlockSystem[1]);
        Assert.True(Shown("StartButton"));
    }

    [Fact]
    public void ShareUnlocksAfterTwoSeconds()
    {
        // Sharing unlocks after a delay between 1.5 and 2.1 s, so the vehicle is still locked at
        // 1.5 s and unlocked 0.6 s later.
        Run("tap Garage NextButtonClick", "tap Garage FshareToUnlock", "wait 1.5");
        Assert.Equal(0, Data.VehicleUnlockSystem[1]);
        Run("wait 0.6");
        Assert.Equal(1, Data.VehicleUnlockSystem[1]);
        Assert.False(Shown("TimerButton"));
        Assert.True(Shown("StartButton"));
    }

    [Fact]
    public void SelectVehicleStartsTheGameOrTheRaceAndBackGoesHome()
    {
        // Two Next taps leave index 2, SelectedVehicle reads 3, and only Truck3 is active in
        // GameScene.
        Run("tap Garage NextButtonClick", "tap Garage NextButtonClick", "tap Garage SelectVehicle", "wait 0.1");
        Assert.Equal("GameScene", Scene);
        Assert.Equal(3, Globals.SelectedVehicle);
        Assert.True(Shown("Truck3"));
        Assert.False(Shown("Truck1"));

        Load(SceneNames.VehicleSelection);
        // With race mode set, SelectVehicle opens RacingLevel1 instead and clears the flag.
        Globals.RaceModeIsActivated = true;
        Run("tap Garage SelectVehicle", "wait 0.1");
        Assert.Equal("RacingLevel1", Scene);
        Assert.False(Globals.RaceModeIsActivated);

        Load(SceneNames.VehicleSelection);
        Run("tap Garage BackToHome", "wait 0.1");
        Assert.Equal("MenuNew", Scene);
        Assert.True(Shown("SelectLevelPage"));
    }

    [Fact]
    public void DiscountPopupOnTheFirstAndEveryThirdVisitAfter()
    {
        // While the server marks the discount unavailable, no popup appears.
        ServerDataHandler.Instance.CommonData.Discount.isAvailable = false;
        Load(SceneNames.VehicleSelection);
        Run("wait 2.1");
        Assert.False(Shown("DiscountPopup"));
        ServerDataHandler.Instance.CommonData.Discount.isAvailable = true;
        // With the discount available, five visits show the popup on the first and the fourth,
        // each checked 2.1 s after loading.
        var shown = new bool[5];
        for (int visit = 0; visit < shown.Length; visit++)
        {
            Load(SceneNames.VehicleSelection);
            Run("wait 2.1");
            shown[visit] = Shown("DiscountPopup");
        }
        Assert.Equal(new[] { true, false, false, true, false }, shown);
    }

    [Fact]
    public void UnlockAllAndSecondVehiclePurchases()
    {
        // Purchases are unpaid by default, so the all-vehicles purchase logs a failure and sets
        // nothing.
        Run("tap Garage UnlockAllVehicles");
        Assert.Contains("purchase of all_vehicles failed", Log);
        Assert.False(Globals.IsAllVehiclesUnlocked);

        UnityPurchasing.PaysPurchases = true;
        Run("tap Garage Buy2ndVehicle");
        Assert.Equal(1, Data.VehicleUnlockSystem[1]);
        // Owning only the second vehicle keeps the unlock-all button visible after the visibility
        // check is tapped.
        Run("tap Garage CheckUnlockButtonVisibility");
        Assert.True(Shown("UnlockVehiclesButton"));
        Run("tap Garage UnlockAllVehicles", "tap Garage CheckUnlockButtonVisibility");
        Assert.True(Globals.IsAllVehiclesUnlocked);
        Assert.False(Shown("UnlockVehiclesButton"));

        Load(SceneNames.Ingame);
        // In game, ShortInAppPopup's check with the second vehicle owned shows LevelFailed.
        Run("tap ShortInAppPopup Check2ndVehicleUnlockedStatus");
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void ColorPickerFollowsTheSliders()
    {
        Assert.Equal(new Color(1, 0.5f, 0), Get<ColorPickerBySliders>("ColorPicker").color);
        // The picker starts at (1, 0.5, 0). Setting Slider3 to 0.25 changes only blue, after a 0.1
        // s wait.
        Run("tap ColorPicker/Slider3 set_value 0.25", "wait 0.1");
        Assert.Equal(new Color(1, 0.5f, 0.25f), Get<ColorPickerBySliders>("ColorPicker").color);
    }
}
