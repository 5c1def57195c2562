using UnityEngine;
using UnityEngine.Advertisements;

public enum RewardType_CaltaVo { Revive, DoubleReward, Get500Cash, Unlock, shopPack }

/// <summary>
/// The game's door to the device and its services: toasts, dialogs, ads, store links and sign-ins.
/// </summary>
public class PluginManager : MonoBehaviour
{
    public static PluginManager Instance;

    /// <summary>
    /// The reward of the video being shown; BridgeManager_Caltavo pays it when the video finishes.
    /// </summary>
    [HideInInspector] public RewardType_CaltaVo RewardPlacement;

    [SerializeField] string[] RewardedPlacements = { "rewardedVideo" };
    [SerializeField] string MoreGamesURL = "market://search?q=pub:studio.example";

    public bool isInternetAvailable
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowToast(string message)
    {
        Debug.Log("Toast: " + message);
    }

    public void ShowPromoPage(string message, string okText, string cancelText)
    {
        Debug.Log("Dialog: " + message + " [" + okText + "] [" + cancelText + "]");
    }

    public void SetReachedPage(AnalyticsHandler_CaltaVo.Page page)
    {
        if (AnalyticsHandler_CaltaVo.Instance)
        {
            AnalyticsHandler_CaltaVo.Instance.SetReachedPage(page);
        }
    }

    /// <summary>
    /// index picks the ad placement. A finished Unlock video counts for the garage's vehicle first;
    /// every finished video then pays its reward through the bridge.
    /// </summary>
    public void ShowRewardedVideoAd(int index, RewardType_CaltaVo rewardType)
    {
        RewardPlacement = rewardType;
        Advertisement.Show(RewardedPlacements[index], new ShowOptions
        {
            resultCallback = result =>
            {
                if (result != ShowResult.Finished)
                {
                    return;
                }
                if (rewardType == RewardType_CaltaVo.Unlock && UphillVehicleHandler.Instance)
                {
                    UphillVehicleHandler.Instance.WatchVideoSuccess();
                }
                BridgeManager_Caltavo.Instance.MainThreadOnRewardedFinished();
            }
        });
    }

    public void RateUS()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void MoreGames()
    {
        Application.OpenURL(MoreGamesURL);
    }

    public void FacebookLogin(FacebookHandler_CaltaVo.SignIn signIn)
    {
        FacebookHandler_CaltaVo.Instance.LoginAndShare(signIn);
    }

    /// <summary>
    /// Signs in, or out when already signed in.
    /// </summary>
    public void GoogleSignIn()
    {
        if (GooglePlayGamesHandler.Instance.isSignIn)
        {
            GooglePlayGamesHandler.Instance.SignOut();
        }
        else
        {
            GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.SIGNIN);
        }
    }
}
