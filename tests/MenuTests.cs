/*
 * Starts in the menu that GameTest's constructor leaves, and checks pages, coin counters, bonuses,
 * seasons, level pages, racing entry, settings, the shop and store, restores, achievements,
 * analytics and saved progress. Pages are opened through MenuHandler taps. The selection pages
 * read GameData when they open or when their check method is tapped, so tests change data first.
 * Purchases fail unless UnityPurchasing.PaysPurchases is set, and their effects show in GameData,
 * GlobalVariables and lines written to the captured console. Tests that need saved progress
 * restart the program with a temporary prefs file and quit to save it, while Program.Start(null)
 * restarts without one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuPagesOpenAndReturnWithOnePageOfHistory()
    {
        // Closing the shop returns to the page it was opened from, here the menu.
        Run("tap MenuHandler ShowShopPage");
        Assert.True(Shown("ShopPage"));
        Run("tap MenuHandler CloseShopPage");
        Assert.False(Shown("ShopPage"));
        Assert.True(Shown("MenuPage"));

        // Mode selection animates its RacingMode item to full scale within 1.5 s.
        Run("tap MenuHandler ShowSelectModePage", "wait 1.5");
        Assert.Equal(Vector3.one, Find("RacingMode").transform.localScale);
    }

    [Fact]
    public void PreviousPageRules()
    {
        // A second ShowShopPage keeps the history, so closing the shop returns to settings.
        Run("tap MenuHandler ShowSettingsPage", "tap MenuHandler ShowShopPage", "tap MenuHandler ShowShopPage", "tap MenuHandler CloseShopPage");
        Assert.True(Shown("SettingsPage"));
        Assert.False(Shown("ShopPage"));

        // Leaving a season page opened from mode selection goes back to mode selection.
        Run("tap MenuHandler ShowSelectModePage", "tap MenuHandler ShowSelectSeason", "tap MenuHandler CloseSelectModePage");
        Assert.False(Shown("SelectModePage"));
        Run("tap MenuHandler CloseSelectSeason");
        Assert.True(Shown("SelectModePage"));

        // Mode selection reopened from the season page still goes back to the menu.
        Run("tap MenuHandler CloseSelectModePage", "tap MenuHandler ShowShopPage", "tap MenuHandler CloseShopPage");
        Assert.False(Shown("SelectModePage"));
    }

    [Fact]
    public void CoinCountersCountUpToTheBalanceAndFollowIt()
    {
        Run("tap MenuHandler ShowShopPage");
        // The counters count up to the new balance: part of the way at 0.25 s and exactly 1200 by
        // 0.75 s, on both pages.
        Globals.AddCash(1200, false);
        Run("wait 0.25");
        Assert.InRange(int.Parse(TextOf("MenuPage/CoinsText")), 1, 1199);
        Run("wait 0.5");
        Assert.Equal("1200", TextOf("MenuPage/CoinsText"));
        Assert.Equal("1200", TextOf("ShopPage/CoinsText"));
    }

    [Fact]
    public void WelcomeBonusOnFirstStartThenDailyBonus()
    {
        // A new temp file holds no saved progress, so this start counts as the first.
        var prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Program.Start(prefs);
        // The welcome bonus appears between 1.5 and 2.1 s. Closing it pays 1000 and reports an
        // achievement at 100.
        Run("tap MenuHandler SignInButton", "wait 1.5");
        Assert.False(Shown("WelcomeBonus"));
        Run("wait 0.6", "tap WelcomeBonus Close");
        Assert.Equal(1000, Data.GameCoins);
        Assert.Contains("achievement YOUR_ACHIEVEMENT_ID at 100", Log);

        // quit saves to the file. The next start from it shows the daily bonus by 4.1 s instead of
        // the welcome.
        Run("quit");
        Program.Start(prefs);
        Run("wait 4.1");
        Assert.False(Shown("WelcomeBonus"));
        Assert.True(Shown("DailyBonus"));
        File.Delete(prefs);
    }

    [Fact]
    public void DailyBonusPicksTheDayAndPaysIt()
    {
        // With the last claim a day ago and a count of 2, day 3 is claimable, and checking twice
        // must not advance the count.
        Data.DailyBonusTime = DateTime.Now.AddDays(-1).ToString();
        Data.DailyBonusDayCount = 2;
        // The menu checks again on every visit; an unclaimed day is offered again.
        Run("tap DailyBonus CheckDailyBonus", "tap DailyBonus CheckDailyBonus", "tap DailyBonus Open");
        Assert.True(Get<Button>("Day3/Claim").interactable);
        Assert.False(Get<Button>("Day2/Claim").interactable);
        // Claiming day index 2 pays 750, sets the count to 3, closes the popup and stamps the
        // current time.
        Run("tap DailyBonus ClaimButtonClick 2");
        Assert.Equal(750, Data.GameCoins);
        Assert.Equal(3, Data.DailyBonusDayCount);
        Assert.False(Shown("DailyBonus"));
        Assert.True(DateTime.Now - DateTime.Parse(Data.DailyBonusTime) < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void DailyBonusDayChoice()
    {
        // From a count of 6 on, every later day offers the last button, DAY 7+.
        Data.DailyBonusDayCount = 9;
        Data.DailyBonusTime = DateTime.Now.AddDays(-2).ToString();
        Run("tap DailyBonus CheckDailyBonus");
        Assert.True(Get<Button>("Day7/Claim").interactable);
        Assert.False(Get<Button>("Day6/Claim").interactable);
        // The stored count of 9 is cut back to 6.
        Assert.Equal(6, Data.DailyBonusDayCount);

        // Less than a day after a claim, nothing opens.
        Data.DailyBonusTime = DateTime.Now.AddHours(-3).ToString();
        Run("tap DailyBonus CheckDailyBonus", "tap DailyBonus Open");
        Assert.False(Shown("DailyBonus"));
    }

    [Fact]
    public void SeasonsUnlockByTotalStars()
    {
        // Season 1 holds 12 stars and season 2 holds 8, a total of 20. That is enough for season 2
        // but not for season 3.
        Data.LevelStars[0] = 12;
        Data.LevelStars[10] = 8;
        Run("tap MenuHandler ShowSelectSeason");
        Assert.False(Shown("Season2/Locked"));
        Assert.True(Shown("Season3/Locked"));
        // Each label counts stars from season 1 through that season, out of 30 per season: 12/30,
        // then 12 + 8 = 20/60.
        Assert.Equal("12/30", TextOf("Season1/Stars"));
        Assert.Equal("20/60", TextOf("Season2/Stars"));
        // SelectSeason takes a zero-based index, so 1 picks Season2 and opens its level page with
        // level 1 unlocked.
        Run("tap SelectSeasonPage SelectSeason 1");
        Assert.Equal(Seasons.Season2, Globals.CurrentSeason);
        Assert.True(Shown("Level1/Unlocked"));
    }

    [Fact]
    public void SeasonThresholds()
    {
        // 19 stars falls short of season 2's 20, so selecting it is refused and Season1 stays
        // current.
        Data.LevelStars[0] = 19;
        Run("tap MenuHandler ShowSelectSeason", "tap SelectSeasonPage SelectSeason 1");
        Assert.True(Shown("Season2/Locked"));
        Assert.Equal(Seasons.Season1, Globals.CurrentSeason);

        Data.LevelStars[0] = 49;
        // CheckSeasonAvailability recomputes the locks after the data change. At 49 stars season 3
        // stays locked, and at 50 it opens with the label 50/90.
        Run("tap SelectSeasonPage CheckSeasonAvailability", "tap SelectSeasonPage SelectSeason 2");
        Assert.True(Shown("Season3/Locked"));
        Assert.Equal(Seasons.Season1, Globals.CurrentSeason);

        Data.LevelStars[0] = 50;
        Run("tap SelectSeasonPage CheckSeasonAvailability", "tap SelectSeasonPage SelectSeason 2");
        Assert.False(Shown("Season3/Locked"));
        Assert.Equal("50/90", TextOf("Season3/Stars"));
        Assert.Equal(Seasons.Season3, Globals.CurrentSeason);
    }

    [Fact]
    public void LevelPageLocksShowsStarsAndSelectsThroughLoading()
    {
        // Five unlocked levels in season 2 show levels 1 to 5 open and level 6 locked, with that
        // season's sprite and 2 of 3 stars lit on level 1.
        Data.UnlockedLevels[1] = 5;
        Data.LevelStars[10] = 2;
        Globals.CurrentSeason = Seasons.Season2;
        Run("tap MenuHandler ShowSelectLevel");
        Assert.True(Shown("Level5/Unlocked"));
        Assert.True(Shown("Level6/Locked"));
        Assert.Equal("Season2", Get<Image>("Level1").sprite.name);
        Assert.Equal(Color.white, Get<Image>("Level1/Unlocked/Star2").color);
        Assert.Equal(Color.gray, Get<Image>("Level1/Unlocked/Star3").color);

        // The unpaid all-levels purchase fails, and the locked level 6 leaves CurrentLevel at 1.
        Run("tap SelectLevelPage UnlockAllLevelsButtonClick", "tap SelectLevelPage SelectLevel 6");
        Assert.Contains("purchase of all_levels failed", Log);
        Assert.Equal(1, Globals.CurrentLevel);
        // Level 4 of season 2 becomes CurrentLevel 14, which is 10 levels per season plus 4, and
        // the game moves on to VehicleSelection.
        Run("tap SelectLevelPage SelectLevel 4", "wait 0.1");
        Assert.Equal(14, Globals.CurrentLevel);
        Assert.Equal("VehicleSelection", Scene);
    }

    [Fact]
    public void LevelPageStartsOnTheNewestPageAndStopsAtTheEnds()
    {
        Data.UnlockedLevels[0] = 5;
        Run("tap MenuHandler ShowSelectLevel", "wait 1");
        // With five levels unlocked, the panel opens at -800, the page holding the newest level.
        // Pages are 800 apart.
        Assert.Equal(-800, Find("LevelsPanel").transform.localPosition.x, 0);
        // Three Next taps from -800 would reach -3200, but the panel stops at -2400. Four Prev
        // taps from there stop at 0.
        Run("tap SelectLevelPage Next", "tap SelectLevelPage Next", "tap SelectLevelPage Next", "wait 1");
        Assert.Equal(-2400, Find("LevelsPanel").transform.localPosition.x, 0);
        Run("tap SelectLevelPage Prev", "tap SelectLevelPage Prev", "tap SelectLevelPage Prev", "tap SelectLevelPage Prev", "wait 1");
        Assert.Equal(0, Find("LevelsPanel").transform.localPosition.x, 0);
    }

    [Fact]
    public void RacingCategoryPaysAndPicksTheRaceType()
    {
        Globals.AddCash(3000, false);
        // The 2500 category takes 2500 of the 3000 coins, sets race type 1 and race mode, and
        // opens the garage.
        Run("tap MenuHandler ShowRacingModePage", "tap RacingModePage SelectRacingCategory 2500", "wait 0.1");
        Assert.Equal(500, Data.GameCoins);
        Assert.Equal(1, Globals.SelectedRaceType);
        Assert.True(Globals.RaceModeIsActivated);
        Assert.Equal("VehicleSelection", Scene);
    }

    [Fact]
    public void RacingCategoryOtherAmountAndShortfall()
    {
        Globals.AddCash(1000, false);
        // The 1000 category sets race type 2 and spends all 1000 coins.
        Run("tap MenuHandler ShowRacingModePage", "tap RacingModePage SelectRacingCategory 1000");
        Assert.Equal(2, Globals.SelectedRaceType);
        Assert.Equal(0, Data.GameCoins);

        // After a restart the balance is 0, so the 2500 category opens the shop instead, spends
        // nothing and leaves race mode off.
        Program.Start(null);
        Run("tap MenuHandler ShowRacingModePage", "tap RacingModePage SelectRacingCategory 2500");
        Assert.True(Shown("ShopPage"));
        Assert.False(Shown("RacingModePage"));
        Assert.Equal(0, Data.GameCoins);
        Assert.False(Globals.RaceModeIsActivated);
    }

    [Fact]
    public void SettingsToggleSoundAndMusicAndKeepThem()
    {
        // CheckSoundStatus true and MusicMuted 1 both mean off: the icons switch to their Off
        // sprites and the sources mute. A second sound tap turns sound back on.
        Run("tap MenuHandler ShowSettingsPage", "tap SettingsPage SoundButton", "tap SettingsPage MusicButton");
        Assert.True(Globals.CheckSoundStatus);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicMuted"));
        Assert.Equal("SoundOff", Get<Image>("SoundIcon").sprite.name);
        Assert.Equal("MusicOff", Get<Image>("MusicIcon").sprite.name);
        Assert.True(Get<AudioSource>("CheckPointSound").mute);
        Assert.True(Get<AudioSource>("Music").mute);
        Run("tap SettingsPage SoundButton");
        Assert.Equal("SoundOn", Get<Image>("SoundIcon").sprite.name);

        // The promo button logs its offer text, and the privacy button logs the address it opens.
        Run("tap SettingsPage PromoButton", "tap SettingsPage OpenPrivacyPolicy");
        Assert.Contains("Get 5000 Cash worth of 0.99 USD", Log);
        Assert.Contains("OpenURL: http://studio.example/privacypolicy.html", Log);
    }

    [Fact]
    public void PromoButtonFollowsTheServersPromoFlag()
    {
        Run("tap MenuHandler ShowSettingsPage");
        Assert.True(Get<Button>("PromoButton").interactable);
        ServerDataHandler.Instance.BaseData.Promo.isEnabled = false;
        // The server's promo flag is read when the page opens, so the page is closed and reopened
        // to pick up the change.
        Run("tap MenuHandler CloseSettingsPage", "tap MenuHandler ShowSettingsPage");
        Assert.False(Get<Button>("PromoButton").interactable);
    }

    [Fact]
    public void ShopShowsPricesSellsNothingUnpaidAndPaysTheVideo()
    {
        Run("tap MenuHandler ShowShopPage");
        Assert.Equal("7.99 USD", TextOf("CashPack5/Price"));
        // BuyProduct 1 is the 10000 cash pack. Unpaid, it logs a failure and a toast and adds no
        // coins.
        Run("tap ShopPage BuyProduct 1");
        Assert.Contains("purchase of cash_10000 failed", Log);
        Assert.Contains("Toast: Purchase failed!", Log);
        Assert.Equal(0, Data.GameCoins);
        // The video reward pays 1000.
        Run("tap ShopPage WatchVideoFor1000");
        Assert.Equal(1000, Data.GameCoins);
    }

    [Fact]
    public void StoreShowsItsPricesAndHidesOwnedUnlocks()
    {
        Run("tap MenuHandler ShowStorePage");
        Assert.Equal("1.99 USD", TextOf("NoAdsButton/Price"));
        Assert.Equal("4.99 USD", TextOf("AllLevelsAndVehiclesButton/Price"));
        // BuyButton 7 is the all-levels product.
        Run("tap StorePage BuyButton 7");
        Assert.Contains("purchase of all_levels failed", Log);
        Globals.UnlockAllLevels();
        // Once levels are unlocked, the check hides only the levels button, and the combined
        // button stays while vehicles remain locked.
        Run("tap StorePage CheckButtonVisibility");
        Assert.False(Shown("AllLevelsButton"));
        Assert.True(Shown("AllVehiclesButton"));
        Assert.True(Shown("AllLevelsAndVehiclesButton"));
    }

    [Fact]
    public void FiveHundredCoinVideoInMenuAndGarage()
    {
        Run("tap MenuHandler WatchVideotoGet500Coins");
        Assert.Equal(500, Data.GameCoins);
        Load(SceneNames.VehicleSelection);
        // The 500 reward pays in both the menu and the garage: 500 + 500 = 1000.
        Run("tap Garage WatchVideoToGet500");
        Assert.Equal(1000, Data.GameCoins);
    }

    [Fact]
    public void GooglePlayGamesSignInOutAndScreens()
    {
        Run("tap MenuHandler SignInButton");
        Assert.Equal("Sign Out", TextOf("SignInText"));
        // The sign-in button toggles, so the second tap signs out and the label returns to Sign
        // In. The achievement and leaderboard screens were opened while signed in.
        Run("tap MenuHandler ShowAcheivements", "tap MenuHandler ShowLeaderBoard", "tap MenuHandler SignInButton");
        Assert.Equal("Sign In", TextOf("SignInText"));
        Assert.Contains("Social: achievements shown", Log);
        Assert.Contains("Social: leaderboard shown", Log);
    }

    [Fact]
    public void RateAndMoreGamesOpenStoreAddresses()
    {
        // Rate opens the store entry for this app's identifier, and MoreGames opens a publisher
        // search.
        Run("tap MenuHandler RateGame", "tap MenuHandler MoreGames");
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, Log);
        Assert.Contains("OpenURL: market://search?q=pub:", Log);
    }

    [Fact]
    public void PaidPurchaseGrantsAndRefreshesTheStore()
    {
        UnityPurchasing.PaysPurchases = true;
        // With payment on, BuyButton 8 grants all vehicles but not all levels, and the store hides
        // that button.
        Run("tap MenuHandler ShowStorePage", "tap StorePage BuyButton 8");
        Assert.True(Globals.IsAllVehiclesUnlocked);
        Assert.False(Globals.IsAllLevelsUnlocked);
        Assert.False(Shown("AllVehiclesButton"));
    }

    [Fact]
    public void RestorePurchasesMapsEachIndex()
    {
        var bridge = BridgeManager_Caltavo.Instance;
        int[] cash = { 10000, 25000, 50000, 75000, 100000 };
        // Restore indexes 0 to 4 add the cash packs in turn, so the balance runs 10000, 35000,
        // 85000, 160000 and 260000.
        for (int i = 0, total = 0; i < cash.Length; i++)
        {
            bridge.RestorePurchases(i);
            Assert.Equal(total += cash[i], Data.GameCoins);
        }
        // Index 5 sets no-ads, 6 unlocks only the second vehicle, 7 unlocks all levels and 8
        // unlocks all vehicles.
        bridge.RestorePurchases(5);
        Assert.True(Data.NoadsPurchased);
        bridge.RestorePurchases(6);
        Assert.Equal(1, Data.VehicleUnlockSystem[1]);
        Assert.False(Globals.IsAllVehiclesUnlocked);
        bridge.RestorePurchases(7);
        Assert.True(Globals.IsAllLevelsUnlocked);
        Assert.False(Globals.IsAllVehiclesUnlocked);
        bridge.RestorePurchases(8);
        Assert.True(Globals.IsAllVehiclesUnlocked);
        foreach (int both in new[] { 9, 10 })
        {
            // A fresh GameData before each of 9 and 10 shows that each index alone grants both
            // flags.
            GameDataHandler.Instance.GameData = new GameData();
            bridge.RestorePurchases(both);
            Assert.True(Globals.IsAllVehiclesUnlocked && Globals.IsAllLevelsUnlocked);
        }
    }

    [Fact]
    public void UnlockFlagsNeedEverySeasonAndVehicle()
    {
        // One season at 9 unlocked levels or one vehicle at 0 keeps the matching all-unlocked flag
        // false.
        Data.UnlockedLevels = new[] { 10, 10, 9 };
        Data.VehicleUnlockSystem = new[] { 1, 1, 1, 1, 1, 1, 1, 0 };
        Assert.False(Globals.IsAllLevelsUnlocked);
        Assert.False(Globals.IsAllVehiclesUnlocked);
        // Level index 9 counts for season 0 and index 10 for season 1, so seasons split every 10
        // levels.
        Data.LevelStars[9] = 3;
        Data.LevelStars[10] = 2;
        Assert.Equal(3, Globals.StarsCountBySeasons(0));
        Assert.Equal(2, Globals.StarsCountBySeasons(1));
    }

    [Fact]
    public void AchievementsReportEveryReachedGoal()
    {
        // The test signs in first. Loading the garage then reports the reached level and vehicle
        // goals at 100, but not LEVELS_8 with five levels unlocked, nor ALL_VEHICLES.
        Run("tap MenuHandler SignInButton");
        Data.UnlockedLevels[0] = 5;
        Data.VehicleUnlockSystem[1] = Data.VehicleUnlockSystem[3] = Data.VehicleUnlockSystem[7] = 1;
        Load(SceneNames.VehicleSelection);
        foreach (var id in new[] { "LEVELS_3", "LEVELS_5", "VEHICLES_2", "VEHICLES_4", "VEHICLES_8" }) Assert.Contains(id + " at 100", Log);
        Assert.DoesNotContain("LEVELS_8", Log);
        Assert.DoesNotContain("ALL_VEHICLES", Log);
    }

    [Fact]
    public void AnalyticsGetsPagesAndPurchases()
    {
        // The menu page event is logged at start.
        Assert.Contains("Answers custom event Menu_Page", Log);
        UnityPurchasing.PaysPurchases = true;
        // A paid BuyProduct 2 logs the purchase with its id, type, price and result, and pays
        // 25000.
        Run("tap MenuHandler ShowShopPage", "tap ShopPage BuyProduct 2");
        Assert.Contains("Answers purchase cash_25000 (cash_25000, Consumable) 1.99 USD success: True", Log);
        Assert.Equal(25000, Data.GameCoins);
    }

    [Fact]
    public void ButtonAnimPulsesThePlayButton()
    {
        // Twelve samples 0.1 s apart cover 1.2 s of the pulse. Each scale stays within 1 to 1.05,
        // and the samples differ by more than 0.03.
        var scales = new float[12];
        for (int i = 0; i < scales.Length; i++)
        {
            Run("wait 0.1", "show PlayButton");
            scales[i] = Find("PlayButton").transform.localScale.x;
        }
        // At least one show log catches the scale between 1.01 and 1.04.
        Assert.Matches(@"localScale=\(1\.0[1-4]", Log);
        Assert.All(scales, s => Assert.InRange(s, 1f, 1.05f));
        Assert.True(scales.Max() - scales.Min() > 0.03f);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        var prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Program.Start(prefs);
        // Coins, stars and the music setting are changed, saved by quit, and read back from the
        // same file on the next start.
        Globals.AddCash(700, false);
        Data.LevelStars[0] = 2;
        Globals.CheckMusicStatus = true;
        Run("quit");

        Program.Start(prefs);
        Assert.Equal(700, Data.GameCoins);
        // StarsCount sums the stored stars, here 2.
        Assert.Equal(2, Globals.StarsCount);
        Run("tap MenuHandler ShowSettingsPage");
        Assert.Equal("MusicOff", Get<Image>("MusicIcon").sprite.name);
        File.Delete(prefs);
    }
}
