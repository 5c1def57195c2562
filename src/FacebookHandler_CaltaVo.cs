using System;
using Facebook.Unity;
using UnityEngine;

public class FacebookHandler_CaltaVo : MonoBehaviour
{
    public static FacebookHandler_CaltaVo Instance;

    /// <summary>
    /// Where the share was asked for: the garage or the share popup.
    /// </summary>
    public enum SignIn
    {
        SHARE, SHAREPOPUP
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Logs in first when needed, then shares the game's store page; the bridge hears which share
    /// went out.
    /// </summary>
    public void LoginAndShare(SignIn signIn)
    {
        if (FB.IsLoggedIn)
        {
            Share(signIn);
            return;
        }
        FB.LogInWithReadPermissions(new[] { "public_profile" }, result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                Share(signIn);
            }
        });
    }

    void Share(SignIn signIn)
    {
        FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=" + Application.identifier), result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                BridgeManager_Caltavo.Instance.OnFacebookShare(signIn);
            }
        });
    }
}
