// The build list: each scene created in code from the game's classes, with the references their
// fields need. Art is a blank placeholder; arrays have the lengths the scripts index.
using System;
using System.IO;
using System.Linq;
using Stores;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Register gives the host a name and a builder per scene; each builder makes its objects with Make
/// and Add and wires the game classes' fields, directly or by name through Set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Where ServerDataHandler asks for its data: the server's stand-in file.
    /// </summary>
    public static string ServerURL = new Uri(Path.Combine(AppContext.BaseDirectory, "server.json")).AbsoluteUri;

    /// <summary>
    /// Order matters: Init makes the first five consumable, and Program's price list follows the
    /// same index.
    /// </summary>
    public static readonly string[] ProductIds =
    {
        "cash_10000", "cash_25000", "cash_50000", "cash_75000", "cash_100000", "no_ads", "second_vehicle",
        "all_levels", "all_vehicles", "all_levels_and_vehicles", "mega_pack"
    };

    /// <summary>
    /// The order here sets each scene's build index: Init is 0, the scene Program.Start loads
    /// first, and RacingLevel1 is 5.
    /// </summary>
    public static void Register()
    {
        Host.Scenes.Add(("Init", Init));
        Host.Scenes.Add(("Loading", Loading));
        Host.Scenes.Add(("MenuNew", Menu));
        Host.Scenes.Add(("VehicleSelection", Garage));
        Host.Scenes.Add(("GameScene", Game));
        Host.Scenes.Add(("RacingLevel1", Racing));
    }

    /// <summary>
    /// The parent is set before the local position, so z is measured from the parent; with active
    /// false the object starts switched off.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent ? parent.transform : null);
        go.transform.localPosition = new Vector3(0, 0, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after SetActive, so on an inactive object it is added while inactive.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Names count from 1: Many("Level", 10, p) makes Level1 to Level10 under p, in that order.
    /// </summary>
    static GameObject[] Many(string prefix, int count, GameObject parent) =>
        Enumerable.Range(1, count).Select(i => Make(prefix + i, parent)).ToArray();

    static T[] Many<T>(string prefix, int count, GameObject parent) where T : Component, new() =>
        Enumerable.Range(1, count).Select(i => Add<T>(prefix + i, parent)).ToArray();

    static Sprite[] Art(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    static void Set(object target, params object[] fields)
    {
        // Takes name and value in turns: Set(x, "A", 1, "B", 2) gives A the value 1 and B the
        // value 2 through Host.Set.
        for (int i = 0; i < fields.Length; i += 2) Host.Set(target, (string)fields[i], fields[i + 1]);
    }

    /// <summary>
    /// A page with the top and bottom bars and the coin counter that every menu page has.
    /// </summary>
    static T Page<T>(string name, GameObject parent, bool active = false) where T : MonoBehaviour, new()
    {
        // A page starts inactive unless active is passed, as DailyBonus and RaceComplete do; its
        // three fields are filled before it is returned.
        var page = Add<T>(name, parent, active);
        Set(page, "TopPatch", Make("TopPatch", page.gameObject), "BottomPatch", Make("BottomPatch", page.gameObject),
            "CoinsText", Label("CoinsText", page.gameObject));
        return page;
    }

    /// <summary>
    /// Tagged Player so Program.Player finds it; Touch sets its Rigidbody's velocity and passes its
    /// collider.
    /// </summary>
    static GameObject Vehicle(string name)
    {
        var vehicle = Make(name);
        vehicle.tag = "Player";
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<BoxCollider>();
        return vehicle;
    }

    static CheckPointManager CheckPoints(string name, GameObject parent, int count, bool active)
    {
        // Point i sits at local z = 100 · i, so three points lie at 100, 200 and 300; all start
        // active under a manager made active or not by the caller.
        var manager = Add<CheckPointManager>(name, parent, active);
        for (int i = 1; i <= count; i++)
        {
            var point = Make("CheckPoint" + i, manager.gameObject, true, 100 * i).AddComponent<CheckPointObject>();
            // The collider goes into _collider directly and the Pipe renderer through Set by name.
            point._collider = point.gameObject.AddComponent<BoxCollider>();
            Set(point, "Pipe", Add<MeshRenderer>("Pipe", point.gameObject));
        }
        return manager;
    }

    static LevelTimeManager LevelTime()
    {
        var time = Add<LevelTimeManager>("LevelTime");
        // CheckpointsText sits one level down, inside CheckpointsPanel, while TimeText is a direct
        // child.
        time.CheckpointsText = Label("CheckpointsText", Make("CheckpointsPanel", time.gameObject));
        Set(time, "TimeText", Label("TimeText", time.gameObject));
        return time;
    }

    static void MobileButtons()
    {
        var buttons = Add<RCC_MobileButtons>("MobileButtons");
        buttons.PlayAreaCanvas = Add<Canvas>("PlayArea", buttons.gameObject);
        buttons.WrongWayImg = Add<Image>("WrongWay", buttons.gameObject, false);
    }

    static void Init()
    {
        // All the managers share one object, Managers; the Loader is a separate root.
        var managers = Make("Managers");
        managers.AddComponent<GameDataHandler>();
        managers.AddComponent<GlobalVariables>();
        managers.AddComponent<PluginManager>();
        managers.AddComponent<CrashlyticsHandler_CaltaVo>();
        managers.AddComponent<AnalyticsHandler_CaltaVo>();
        managers.AddComponent<GooglePlayGamesHandler>();
        managers.AddComponent<FacebookHandler_CaltaVo>();
        managers.AddComponent<BridgeManager_Caltavo>();
        managers.AddComponent<AchivementUnlocker>();
        // An index below 5 marks the five cash packs, cash_10000 to cash_100000, as consumable;
        // the other six products are non-consumable.
        managers.AddComponent<InappPurchaseHandler>().InAppProducts = ProductIds.Select((id, i) =>
            new InAppProduct { ProductID = id, Type = i < 5 ? ProductType.Consumable : ProductType.NonConsumable }).ToArray();
        Set(managers.AddComponent<ServerDataHandler>(), "ServerURL", ServerURL);
        var sound = managers.AddComponent<TruckRacingSoundmanager>();
        sound.CheckPointSource = Add<AudioSource>("CheckPointSound", managers);
        Set(sound, "MusicSource", Add<AudioSource>("Music", managers));
        Add<LoadingScreen>("Loader");
    }

    static void Loading()
    {
        // The Loading scene holds only a loader with a Loading... label.
        Label("LoadingText", Add<LoadingScreen>("Loader").gameObject, "Loading...");
    }

    static ShopPage Shop(GameObject parent)
    {
        var shop = Page<ShopPage>("ShopPage", parent);
        var buttons = Many("CashPack", 5, shop.gameObject);
        // Buttons has six entries, the five packs plus Video1000Button, while PriceText has five,
        // so index i names the same pack in both only for i below 5.
        Set(shop, "Buttons", buttons.Append(Make("Video1000Button", shop.gameObject)).ToArray(),
            "PriceText", buttons.Select(b => Label("Price", b)).ToArray());
        return shop;
    }

    static void Menu()
    {
        // Every menu page hangs under one Canvas; Page leaves them inactive, so MenuPage,
        // WelcomeBonus and DailyBonus are the ones on under it at load.
        var canvas = Make("Canvas");
        var menuPage = Make("MenuPage", canvas);
        Add<ButtonAnim>("PlayButton", menuPage);

        var store = Page<StorePage>("StorePage", canvas);
        // Four store buttons, each with a Price label; entries 1 to 3 are also passed under their
        // own field names.
        var storeButtons = new[] { "NoAdsButton", "AllLevelsButton", "AllLevelsAndVehiclesButton", "AllVehiclesButton" }
            .Select(n => Make(n, store.gameObject)).ToArray();
        Set(store, "Buttons", storeButtons, "StoreItemsText", storeButtons.Select(b => Label("Price", b)).ToArray(),
            "UnlockAllLevels", storeButtons[1], "VehiclesAndLevelsButton", storeButtons[2], "UnlockAllVehicles", storeButtons[3]);

        var settings = Page<SettingsPage>("SettingsPage", canvas);
        var promo = Add<Button>("PromoButton", settings.gameObject);
        // Buttons holds three SettingsButtons plus PromoButton, which is also PromoBtn; each
        // sprite pair has the off sprite at index 0 and the on sprite at 1.
        Set(settings, "Popup", Make("Popup", settings.gameObject),
            "Buttons", Many("SettingsButton", 3, settings.gameObject).Append(promo.gameObject).ToArray(), "PromoBtn", promo.gameObject,
            "SoundImage", Add<Image>("SoundIcon", settings.gameObject), "SoundSprites", Art("SoundOff", "SoundOn"),
            "MusicImage", Add<Image>("MusicIcon", settings.gameObject), "MusicSprites", Art("MusicOff", "MusicOn"));

        var mode = Page<SelectModePopup>("SelectModePage", canvas);
        Set(mode, "Modes", new[] { Make("OffroadMode", mode.gameObject), Make("RacingMode", mode.gameObject) });

        var seasons = Page<SelectSeasonPage>("SelectSeasonPage", canvas);
        var seasonObjects = Many("Season", 3, seasons.gameObject);
        // Locked is active only for seasons after the first, i > 0, so Season1 starts without its
        // lock shown.
        Set(seasons, "SeasonsObjects", seasonObjects, "Seasons", seasonObjects.Select((s, i) =>
            new Season { Locked = Make("Locked", s, i > 0), StarsCountText = Label("Stars", s) }).ToArray());

        var levels = Page<SelectLevelPage>("SelectLevelPage", canvas);
        var panel = Make("LevelsPanel", levels.gameObject);
        var levelObjects = Many("Level", 10, panel);
        // Four panel x positions step by -800, from 0 to -2400; the season image arrays hold three
        // sprites each.
        Set(levels, "LevelObjects", levelObjects, "LevelsPanal", panel.transform,
            "SeasonImagesLocked", Art("Season1Locked", "Season2Locked", "Season3Locked"),
            "SeasonImagesUnlocked", Art("Season1", "Season2", "Season3"),
            "PanalXPositions", new[] { 0f, -800f, -1600f, -2400f },
            "UnlockAllLevelsButton", Make("UnlockAllLevelsButton", levels.gameObject),
            "SelectLevelObjects", levelObjects.Select(l =>
            {
                // Each level gets an Image on itself, Locked and Unlocked children, and three star
                // Images inside Unlocked.
                var unlocked = Make("Unlocked", l);
                return new SelectLevel
                {
                    LevelImage = l.AddComponent<Image>(), LockedObjects = Make("Locked", l), UnlockedObjects = unlocked,
                    Stars = Many<Image>("Star", 3, unlocked)
                };
            }).ToArray());

        var racing = Page<RacingModeSelection>("RacingModePage", canvas);
        Set(racing, "Modes", new[] { Make("Race2500", racing.gameObject), Make("Race5000", racing.gameObject) });

        var shop = Shop(canvas);
        var handler = Add<TruckSimulatorMenuHandler>("MenuHandler");
        // StorePageRef takes the StorePage component directly; the other pages go in as
        // GameObjects by name.
        handler.StorePageRef = store;
        // The menu handler has its own CoinsText and a SignInText starting as "Sign In", both on
        // MenuPage.
        Set(handler, "MenuPage", menuPage, "ShopPage", shop.gameObject, "StorePage", store.gameObject,
            "SettingsPage", settings.gameObject, "SelectModePage", mode.gameObject, "SelectSeasonPage", seasons.gameObject,
            "SelectLevelPage", levels.gameObject, "RacingModePage", racing.gameObject,
            "CoinsText", Label("CoinsText", menuPage), "SignInText", Label("SignInText", menuPage, "Sign In"));

        Add<WelcomeBonusPage>("WelcomeBonus", canvas);
        // The only Page built active here.
        var daily = Page<DailyBonusPage>("DailyBonus", canvas, true);
        // Seven days, each with a Price label, a Claim button and a Day label, in day order.
        var days = Many("Day", 7, daily.gameObject);
        Set(daily, "DailyBonusObjects", days, "DailyBonusPriceText", days.Select(d => Label("Price", d)).ToArray(),
            "ClaimButtons", days.Select(d => Add<Button>("Claim", d)).ToArray(), "DayText", days.Select(d => Label("Day", d)).ToArray());
    }

    static void Garage()
    {
        var canvas = Make("Canvas");
        var garage = Add<UphillVehicleHandler>("Garage");
        // The timer, video and buy buttons start inactive; the start and unlock buttons are
        // active.
        var timer = Make("TimerButton", canvas, false);
        var video = Make("WatchVideoButton", canvas, false);
        var buy = Make("BuyButton", canvas, false);
        var bars = Make("Stats", canvas);
        // kinds[i] is the vehicleType of vehicle i, so Pickup is Cash and Dumper is Timer.
        var kinds = new[] { vehicleType.Cash, vehicleType.Timer, vehicleType.Cash, vehicleType.Videos,
                            vehicleType.VideoAndCash, vehicleType.Cash, vehicleType.Cash, vehicleType.Videos };
        var names = new[] { "Pickup", "Dumper", "Tipper", "Tanker", "Log Truck", "Monster", "Trailer", "Heavy Hauler" };
        // Stats change linearly with index i: Pickup, i = 0, has TopSpeed 0.3, Acceleration 0.4,
        // Handling 0.9 and price 0; Heavy Hauler, i = 7, has 0.86, 0.75, 0.41 and 17500.
        Set(garage, "ShopPage", Shop(canvas).gameObject, "CashText", Label("CashText", canvas),
            "StartButton", Make("StartButton", canvas), "TimerButton", timer, "TimerText", Label("TimerText", timer),
            "WatchVideoButton", video, "VideoText", Label("VideoText", video), "BuyButton", buy, "BuyCost", Label("BuyCost", buy),
            "VehicleLockedText", Make("VehicleLockedText", canvas, false), "UnlockVehiclesButton", Make("UnlockVehiclesButton", canvas),
            "VehicleNameText", Label("VehicleNameText", canvas), "VehicleDetailsBar", Many<Image>("Bar", 3, bars),
            "Vehicles", Many("Vehicle", 8, Make("Showroom")), "VehicleFallingPosition", Make("FallingPosition").transform,
            "vehicleDetails", names.Select((n, i) => new VehicleDetails
            {
                VehicleName = n, TopSpeed = 0.3f + 0.08f * i, Acceleration = 0.4f + 0.05f * i, Handling = 0.9f - 0.07f * i,
                VehiclePrice = 2500 * i, vehicleType = kinds[i]
            }).ToArray());
        Add<DiscountPopup>("DiscountPopup", canvas);
        var picker = Add<ColorPickerBySliders>("ColorPicker", canvas);
        var sliders = Many<Slider>("Slider", 3, picker.gameObject);
        // Red starts at 1 and green at 0.5; blue is left as created.
        sliders[0].value = 1;
        sliders[1].value = 0.5f;
        picker.redSlider = sliders[0];
        picker.greenSlider = sliders[1];
        picker.blueSlider = sliders[2];
    }

    static void Game()
    {
        // All eight trucks are tagged Player and start active.
        var vehicles = Enumerable.Range(1, 8).Select(i => Vehicle("Truck" + i)).ToArray();
        foreach (var vehicle in vehicles) vehicle.AddComponent<DummyCarPhysics>();
        Set(Add<OffroadGameManager>("GameManager"), "Vehicles", vehicles);
        var levels = Add<TruckLevelManager>("LevelManager");
        // Thirty levels, each with TargetTime 120 and three checkpoints under an inactive manager
        // named Level1 to Level30 inside LevelManager.
        levels.Levels = Enumerable.Range(1, 30).Select(i => new TruckLevelManager.Level
        {
            TargetTime = 120, CheckPoints = CheckPoints("Level" + i, levels.gameObject, 3, false)
        }).ToArray();
        LevelTime();
        Add<TruckNavigationBar>("NavigationArrow");
        MobileButtons();

        var zone = Add<ChangeCameraAngle>("CameraZone");
        zone.gameObject.AddComponent<BoxCollider>();
        // The camera zone's fields are set by name: height 5 and distance 12, with the RCC_Camera
        // on its own root.
        Set(zone, "rCC_Camera", Add<RCC_Camera>("Camera"), "WantedHeight", 5f, "WantedDistance", 12f);

        var traffic = Add<AiCollisionHandler>("TrafficCar");
        traffic.gameObject.AddComponent<Rigidbody>();
        traffic.gameObject.AddComponent<BoxCollider>();
        // moveOnStart is set on the traffic car's hoMove; four Wheel children fill its Wheels
        // array.
        traffic.gameObject.AddComponent<hoMove>().moveOnStart = true;
        traffic.Wheels = Many("Wheel", 4, traffic.gameObject).Select(w => w.transform).ToArray();

        var rock = Add<RockBlocker>("RockTrigger");
        rock.gameObject.AddComponent<BoxCollider>();
        rock.Rock = Add<Rigidbody>("Rock");
        // The rock is kinematic at load and carries an AudioSource.
        rock.Rock.isKinematic = true;
        rock.Rock.gameObject.AddComponent<AudioSource>();

        var train = Add<TrainTrigger>("TrainTrigger");
        train.gameObject.AddComponent<BoxCollider>();
        train.TargetObject = Add<hoMove>("Train");
        train.TargetObject.gameObject.AddComponent<AudioSource>();

        var waterFalls = Add<WaterFallManager>("WaterFalls");
        waterFalls.waterFallSource = Many<AudioSource>("WaterFall", 2, waterFalls.gameObject);

        var resume = Add<ResumePanalScript>("ResumePanel");
        resume.DiscriptionText = Label("DescriptionText", resume.gameObject);
        Set(resume, "CounterText", Label("CounterText", resume.gameObject), "watchVideoButton", Make("WatchVideoButton", resume.gameObject));
        Add<HomeButton>("HomeButton", Add<LevelFailScript>("LevelFailed").gameObject);
        Add<shortInAppPopup>("ShortInAppPopup", null, false);

        var complete = Add<Truck2019LevelComplete>("LevelComplete");
        Set(complete, "Stars", Many("Star", 3, complete.gameObject), "RewardText", Label("RewardText", complete.gameObject),
            "DoubleRewardButton", Make("DoubleRewardButton", complete.gameObject));
        Add<HomeButton>("HomeButton", complete.gameObject);

        var rate = Add<RatePopup>("RatePopup");
        rate.RateText = Label("RateText", rate.gameObject);
        var feedback = Add<FeedBackRatePopup>("FeedbackPopup");
        feedback.RateText = Label("RateText", feedback.gameObject, "Do you like the game?");
        var share = Add<SharePopup>("SharePopup");
        share.ShareText = Label("ShareText", share.gameObject);

        var terrain = Add<Terrain>("Terrain");
        terrain.gameObject.AddComponent<TerrainSurface>();
        terrain.terrainData = new TerrainData { size = new Vector3(1000, 100, 1000), alphamapResolution = 64 };
        // The map is 64 by 64 with two layers, indexed [y, x, layer]: every cell with x below 32
        // is all layer 0 and every other cell all layer 1, so the surface splits into a left and a
        // right half.
        var map = new float[64, 64, 2];
        for (int y = 0; y < 64; y++)
            for (int x = 0; x < 64; x++)
                map[y, x, x < 32 ? 0 : 1] = 1;
        terrain.terrainData.SetAlphamaps(0, 0, map);

        var timers = Add<TimedObjectActivator>("Timers");
        // ControlsHint is deactivated with delay 3 and StartBanner destroyed with delay 4, both
        // roots.
        timers.entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = Make("ControlsHint"), action = TimedObjectActivator.Action.Deactivate, delay = 3 },
            new TimedObjectActivator.Entry { target = Make("StartBanner"), action = TimedObjectActivator.Action.Destroy, delay = 4 }
        };
        var smoke = Add<TimedObjectDestructor>("Smoke");
        // The timeout and detach flag go in by name; Spark is the child.
        Set(smoke, "m_TimeOut", 5f, "m_DetachChildren", true);
        Make("Spark", smoke.gameObject);
        Add<RCC_ResetScene>("ResetScene");
    }

    static void Racing()
    {
        var controller = Add<RacingGameController>("RaceController");
        controller.carRankImages = Art("Rank1", "Rank2", "Rank3", "Rank4");
        LevelTime();
        MobileButtons();
        var container = Add<RCC_AIWaypointsContainer>("Waypoints");
        // Four waypoints around a loop: (0,0,100), (100,0,200), (0,0,300), (-100,0,200), as
        // Waypoint1 to Waypoint4.
        var points = new[] { new Vector3(0, 0, 100), new Vector3(100, 0, 200), new Vector3(0, 0, 300), new Vector3(-100, 0, 200) };
        container.waypoints = points.Select((p, i) =>
        {
            var waypoint = Make("Waypoint" + (i + 1), container.gameObject);
            waypoint.transform.localPosition = p;
            return waypoint.transform;
        }).ToList();
        var brakes = Add<RCC_AIBrakeZonesContainer>("BrakeZones");
        // Brake zones use points[1] and points[2], so they sit at (100,0,200) and (0,0,300), each
        // with a 20 by 5 by 20 box.
        brakes.brakeZones = Enumerable.Range(1, 2).Select(i =>
        {
            var zone = Add<RCC_AIBrakeZone>("BrakeZone" + i, brakes.gameObject);
            zone.transform.localPosition = points[i];
            zone.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 5, 20);
            return zone.transform;
        }).ToList();
        // Only PlayerCar gets the Player tag, a Rigidbody and a collider; the three AI cars are
        // bare objects.
        var cars = new[] { Vehicle("PlayerCar"), Make("AICar1"), Make("AICar2"), Make("AICar3") };
        // The arrow is a child of the player car and is each car's target.
        var arrow = Add<TruckNavigationBar>("NavigationArrow", cars[0]);
        for (int i = 0; i < cars.Length; i++)
        {
            // The cars line up at z = -100 with x 0, 10, 20 and 30.
            cars[i].transform.position = new Vector3(10 * i, 0, -100);
            var details = cars[i].AddComponent<CarDetails>();
            details.waypointsContainer = container;
            // IsPlayer is true only for index 0; each car gets its own RankMarker sprite renderer.
            Set(details, "IsPlayer", i == 0, "carRank_Sprite", Add<SpriteRenderer>("RankMarker", cars[i]), "target", arrow.transform);
        }

        var page = Page<RacingLevelComplete>("RaceComplete", null, true);
        Set(page, "Popup", Make("Popup", page.gameObject), "Buttons", Many("Button", 2, page.gameObject),
            "Stars", Many("Star", 3, page.gameObject));
        Add<HomeButton>("HomeButton", page.gameObject);
        // One lap: a checkpoint on each waypoint after the first, the last back on the first.
        var checkPoints = CheckPoints("RaceCheckPoints", null, points.Length, true);
        // Child i moves to point (i + 1) % 4, replacing the z spacing CheckPoints gave:
        // CheckPoint1 at (100,0,200), CheckPoint2 at (0,0,300), CheckPoint3 at (-100,0,200),
        // CheckPoint4 back at (0,0,100).
        for (int i = 0; i < points.Length; i++) checkPoints.transform.GetChild(i).localPosition = points[(i + 1) % points.Length];
        // The controller gets the checkpoint manager and the result page by name.
        Set(controller, "CheckPoints", checkPoints, "LevelCompletePage", page.gameObject);
    }
}
