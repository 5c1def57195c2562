using UnityEngine;

public class GooglePlayGamesHandler : MonoBehaviour
{
    public static GooglePlayGamesHandler Instance;

    [HideInInspector] public bool isSignIn;

    /// <summary>
    /// What to open once signed in: nothing, the achievements or the leaderboard.
    /// </summary>
    public enum SignInType
    {
        SIGNIN, ACHEIVMENTS, LEADERBOARD
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Authenticates only when not signed in yet; the menu's sign-in text follows the result.
    /// </summary>
    public void SignIn(SignInType type)
    {
        if (isSignIn)
        {
            ShowScreen(type);
            return;
        }
        Social.localUser.Authenticate(success =>
        {
            isSignIn = success;
            BridgeManager_Caltavo.Instance.OnSignInEvent(success);
            if (success)
            {
                ShowScreen(type);
            }
        });
    }

    public void SignOut()
    {
        isSignIn = false;
        BridgeManager_Caltavo.Instance.OnSignInEvent(false);
    }

    void ShowScreen(SignInType type)
    {
        if (type == SignInType.ACHEIVMENTS)
        {
            Social.ShowAchievementsUI();
        }
        else if (type == SignInType.LEADERBOARD)
        {
            Social.ShowLeaderboardUI();
        }
    }

    /// <summary>
    /// Reports only while signed in.
    /// </summary>
    public void ReportProgress(string achievementID, double progress)
    {
        if (isSignIn)
        {
            Social.ReportProgress(achievementID, progress, success => { });
        }
    }
}
