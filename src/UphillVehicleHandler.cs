/*
 * Drives the vehicle selection screen: one index walks through the vehicle objects, and each move
 * redraws the chosen vehicle, its stat bars and the buttons that match its unlock state. Unlock
 * state lives in the shared game data array, one entry per vehicle, where 1 means unlocked. Buying
 * with coins, rewarded videos, the share path and the countdown timer each set that entry and then
 * redraw. The timer path reads a stored deadline, counts it down every frame and unlocks the
 * vehicle when it reaches zero. Selecting a vehicle stores its 1-based number, sets the next scene
 * name and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Stores;
using System;
using System.Globalization;
using Facebook.Unity;

public class UphillVehicleHandler : MonoBehaviour
{
    static UphillVehicleHandler _instance;

    /// <summary>
    /// Returns the cached instance, searching the scene on first use or after the cached object was
    /// destroyed; it can still return null when no such component exists.
    /// </summary>
    public static UphillVehicleHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UphillVehicleHandler>();
            }
            return _instance;
        }
    }

    [SerializeField] GameObject ShopPage;

    [SerializeField] Text CashText;
    [Header("Vehicle Selection Buttons")]

    [SerializeField] GameObject StartButton;
    [SerializeField] GameObject TimerButton;
    [SerializeField] GameObject WatchVideoButton;
    [SerializeField] Text VideoText;
    [SerializeField] GameObject BuyButton;
    [SerializeField] Text BuyCost;
    [SerializeField] GameObject VehicleLockedText;
    [SerializeField] Text TimerText;

    [SerializeField] GameObject UnlockVehiclesButton;


    [Header("Vehicles")]

    [SerializeField] VehicleDetails[] vehicleDetails;

    [SerializeField] GameObject[] Vehicles;

    [SerializeField] Transform VehicleFallingPosition;

    [SerializeField] Text VehicleNameText;
    [SerializeField] Image[] VehicleDetailsBar;

    /// <summary>
    /// Shared index into Vehicles, vehicleDetails and the unlock array; the next and previous
    /// buttons keep it between 0 and Vehicles.Length - 1.
    /// </summary>
    int VehicleIndex;

    DateTime lasttime;

    /// <summary>
    /// Seconds left on the timer unlock, counted down in Update while startTimer is set.
    /// </summary>
    private float targetTimevalue;

    private bool startTimer;

    TimeSpan timeSpan;
    void Start()
    {
        // The discount check runs two seconds later, and only when server data exists and reports
        // a discount.
        if (ServerDataHandler.Instance && ServerDataHandler.Instance.CommonData.Discount.isAvailable)
            Invoke("CheckForDiscount", 2f);

        if (AchivementUnlocker.Instance)
        {
            AchivementUnlocker.Instance.CheckAchivement();
        }

        ShowVehiclesAvailability();

        UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);

        SetDefaultTimerValues();
    }

    void SetDefaultTimerValues()
    {
        // Seeds the timer-unlock deadline only once, while nothing is stored. For example, an
        // unlock time of 2 hours gives a deadline of now plus 2 hours. The value is stored as text
        // in the invariant culture and read back with DateTime.Parse in the same culture.
        if (GameDataHandler.Instance.GameData.TimerVehicleUnlock == string.Empty)
        {
            lasttime = DateTime.Now;

            lasttime = lasttime.AddHours(ServerDataHandler.Instance.BaseData.Vehicle2UnlockTime);

            GameDataHandler.Instance.GameData.TimerVehicleUnlock = lasttime.ToString(CultureInfo.InvariantCulture);
        }
    }

    void Update()
    {
        if (startTimer)
        {
            targetTimevalue -= Time.deltaTime;

            // Once the countdown passes zero the vehicle is marked unlocked; the redraw then takes
            // the unlocked branch, which clears startTimer, so this block runs once.
            if (targetTimevalue <= 0f)
            {
                GameDataHandler.Instance.GameData.VehicleUnlockSystem[VehicleIndex] = 1;
                ShowVehiclesAvailability();
            }
            // Shows the hours, minutes and seconds parts of the remaining time, for example 3725
            // seconds as 01:02:05.
            timeSpan = TimeSpan.FromSeconds(targetTimevalue);
            TimerText.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
    }

    void OnEnable()
    {
        // Subscribes only while enabled so coin changes reach the label; OnDisable removes the
        // same handler.
        GlobalVariables.CoinsAddedEvent += UpdateCashText;
    }

    void OnDisable()
    {
        GlobalVariables.CoinsAddedEvent -= UpdateCashText;
    }

    void UpdateCashText(int cashAmount)
    {
        // Counts the label up from 0 to the new total over half a second; iTween calls AnimateCash
        // by name with each intermediate value.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", 0.5f, "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
    }

    void AnimateCash(int value)
    {
        CashText.text = value.ToString();
    }

    void ShowVehiclesAvailability()
    {
        // Hides every vehicle first so only the selected one is shown, placed at the falling
        // position.
        for (int i = 0; i < Vehicles.Length; i++)
        {
            Vehicles[i].SetActive(false);
        }

        Vehicles[VehicleIndex].transform.position = VehicleFallingPosition.position;
        Vehicles[VehicleIndex].SetActive(true);
        VehicleNameText.text = vehicleDetails[VehicleIndex].VehicleName;
        // The stats go straight into Image fill amounts, which use a 0 to 1 range.
        VehicleDetailsBar[0].fillAmount = vehicleDetails[VehicleIndex].TopSpeed;
        VehicleDetailsBar[1].fillAmount = vehicleDetails[VehicleIndex].Acceleration;
        VehicleDetailsBar[2].fillAmount = vehicleDetails[VehicleIndex].Handling;

        // Any value other than 1 counts as locked; all action buttons are hidden, then only those
        // for this vehicle's unlock type are shown again.
        if(GameDataHandler.Instance.GameData.VehicleUnlockSystem[VehicleIndex] != 1)
        {
            Debug.Log("Vehicle Index "+VehicleIndex);
            TimerButton.SetActive(false);
            WatchVideoButton.SetActive(false);
            BuyButton.SetActive(false);
            StartButton.SetActive(false);



            switch (vehicleDetails[VehicleIndex].vehicleType)
            {
                case vehicleType.Cash:
                    BuyButton.SetActive(true);
                    BuyCost.text = vehicleDetails[VehicleIndex].VehiclePrice.ToString();
                    startTimer = false;
                    break;

                case vehicleType.Timer:

                    TimerButton.SetActive(true);

                // Remaining time is the stored deadline minus now; a deadline already passed gives
                // a negative value, which Update turns into an unlock on its next frame.
                lasttime = DateTime.Parse(GameDataHandler.Instance.GameData.TimerVehicleUnlock, CultureInfo.InvariantCulture);

                TimeSpan endtimevalue = lasttime-DateTime.Now;

                targetTimevalue = (float)endtimevalue.TotalSeconds;

                startTimer = true;
                break;

                case vehicleType.Videos:

                    WatchVideoButton.SetActive(true);
                    // Shows the videos still needed: the required count minus the watched count
                    // kept in PlayerPrefs under this vehicle's key, for example 3 required and 1
                    // watched shows 2.
                    VideoText.text = "" + (GlobalVariables.Instance.VideoCounts[VehicleIndex] - PlayerPrefs.GetInt(GlobalVariables.Instance.VideoKeys[VehicleIndex], 0));
                    startTimer = false;
                    break;

                case vehicleType.VideoAndCash:
                    WatchVideoButton.SetActive(true);
                    VideoText.text = "" + (GlobalVariables.Instance.VideoCounts[VehicleIndex] - PlayerPrefs.GetInt(GlobalVariables.Instance.VideoKeys[VehicleIndex], 0));
                    BuyCost.text = vehicleDetails[VehicleIndex].VehiclePrice.ToString();
                    BuyButton.SetActive(true);
                    startTimer = false;
                    break;
            }
        }
        else
        {
            StartButton.SetActive(true);
            TimerButton.SetActive(false);
            WatchVideoButton.SetActive(false);
            BuyButton.SetActive(false);
            startTimer = false;
        }
    }

    public void NextButtonClick()
    {
        // The index stops at the last vehicle, so a click there does nothing.
        if (VehicleIndex < Vehicles.Length - 1)
        {
            VehicleIndex++;
            ShowVehiclesAvailability();
        }
    }

    public void PrevButtonClick()
    {
        if (VehicleIndex > 0)
        {
            VehicleIndex--;
            ShowVehiclesAvailability();
        }
    }

    void CheckForDiscount()
    {
        // The popup opens when the count is 0 or 3; at 3 the count resets to 0 before the
        // increment, so the count runs 0, 1, 2, 3, 1, 2, 3 and the popup opens on the first call
        // and every third call after.
        if (GlobalVariables.Instance.DiscountCount == 0)
        {
            DiscountPopup.Instance.Open();
        }
        else if (GlobalVariables.Instance.DiscountCount == 3)
        {
            DiscountPopup.Instance.Open();
            GlobalVariables.Instance.DiscountCount = 0;
        }
        GlobalVariables.Instance.DiscountCount++;
    }

    public void WatchVideoToGet500()
    {
        PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.Get500Cash);
    }

    public void CheckUnlockButtonVisibility()
    {
        if (!GlobalVariables.Instance.IsAllVehiclesUnlocked)
        {
            UnlockVehiclesButton.SetActive(true);
        }
        else
        {
            UnlockVehiclesButton.SetActive(false);
            BuyButton.SetActive(false);
        }
    }

    public void UnlockAllVehicles()
    {
        // Only starts the store purchase for product index 8; no unlock happens here.
        InappPurchaseHandler.Instance.PurchaseProduct(InappPurchaseHandler.Instance.InAppProducts[8].ProductID);
    }

    public void DisableButtons()
    {
        StartButton.SetActive(false);
        TimerButton.SetActive(false);
        WatchVideoButton.SetActive(false);
        BuyButton.SetActive(false);
        VehicleLockedText.SetActive(false);
    }

    public void BuyOrWatchVideo(bool purchasewithCoins = false)
    {
        if (purchasewithCoins)
        {
            // Unlocks only when the price is covered: a price of 500 passes with 600 coins, while
            // 400 coins opens the shop instead.
            if (vehicleDetails[VehicleIndex].VehiclePrice <= GameDataHandler.Instance.GameData.GameCoins)
            {
                GlobalVariables.Instance.DeductCash(vehicleDetails[VehicleIndex].VehiclePrice);

                GameDataHandler.Instance.GameData.VehicleUnlockSystem[VehicleIndex] = 1;
                ShowVehiclesAvailability();
            }
            else
            {
                Debug.Log("low Balance");
                ShowShopPage();
            }
        }
        else
        {
            // No unlock is applied here; the rewarded video is requested with the Unlock reward
            // type.
            PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.Unlock);
        }
    }

    public void FshareToUnlock()
    {
        // Applies the share unlock after two seconds through ShareUnlockSuccess, which uses
        // whatever VehicleIndex is current when it fires.
        Invoke("ShareUnlockSuccess",2f);

        if (AchivementUnlocker.Instance)
        {
            AchivementUnlocker.Instance.CheckAchivement();
        }
    }

    public void ShareUnlockSuccess()
    {
        GameDataHandler.Instance.GameData.VehicleUnlockSystem[VehicleIndex] = 1;
        ShowVehiclesAvailability();

        if (AchivementUnlocker.Instance)
        {
            AchivementUnlocker.Instance.CheckAchivement();
        }
    }

    public void SelectVehicle()
    {
        if (AchivementUnlocker.Instance)
        {
            AchivementUnlocker.Instance.CheckAchivement();
        }

        // Stored as a 1-based number, so index 0 becomes vehicle 1.
        GlobalVariables.Instance.SelectedVehicle = VehicleIndex + 1;
    
        if (!GlobalVariables.Instance.RaceModeIsActivated)
        {
            GlobalVariables.Instance.NextSceneToLoad = SceneNames.Ingame;

            SceneManager.LoadScene(SceneNames.Loading);
        }
        else
        {
            // Race mode is cleared on use, so the next selection goes to the normal game scene
            // unless the mode is turned on again.
            GlobalVariables.Instance.RaceModeIsActivated = false;

            GlobalVariables.Instance.NextSceneToLoad = "RacingLevel1";

            SceneManager.LoadScene(SceneNames.Loading);
        }
    }

    public void WatchVideoSuccess()
    {
        Debug.Log(VehicleIndex);
        // Adds one to this vehicle's watched count, then unlocks it once the count reaches the
        // required number; the redraw refreshes the remaining-count text either way.
        PlayerPrefs.SetInt(GlobalVariables.Instance.VideoKeys[VehicleIndex], PlayerPrefs.GetInt(GlobalVariables.Instance.VideoKeys[VehicleIndex], 0) + 1);

        if (PlayerPrefs.GetInt(GlobalVariables.Instance.VideoKeys[VehicleIndex]) >= GlobalVariables.Instance.VideoCounts[VehicleIndex])
        {
            GameDataHandler.Instance.GameData.VehicleUnlockSystem[VehicleIndex] = 1;
        }
        ShowVehiclesAvailability();
        if (AchivementUnlocker.Instance)
        {
            AchivementUnlocker.Instance.CheckAchivement();
        }


    }


    public void Buy2ndVehicle()
    {
        // Only starts the store purchase for product index 6.
        InappPurchaseHandler.Instance.PurchaseProduct(InappPurchaseHandler.Instance.InAppProducts[6].ProductID);
    }

    public void BackToHome()
    {
        if (!GlobalVariables.Instance.OpenLevelSelectionPageInMenu)
        {
            GlobalVariables.Instance.OpenLevelSelectionPageInMenu = true;
        }
        // The menu scene is reached through the loading scene, with the level selection flag left
        // set to true.
        GlobalVariables.Instance.NextSceneToLoad = SceneNames.Menu;
        SceneManager.LoadScene(SceneNames.Loading);
    }

    public void ShowShopPage()
    {
        ShopPage.SetActive(true);
    }

    public void CloseShopPage()
    {
        ShopPage.SetActive(false);
    }

    public void ShowMoreGames()
    {
        PluginManager.Instance.MoreGames();
    }
}
