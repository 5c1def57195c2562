/*
 * Shows a one-time welcome bonus popup: the first run stores a PlayerPrefs flag and opens the
 * popup after two seconds, and later runs open the daily bonus page after four seconds instead.
 * Closing adds 1000 cash before hiding the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomeBonusPage : MonoBehaviour
{
    static WelcomeBonusPage _instance;

    public static WelcomeBonusPage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WelcomeBonusPage>();
            }
            return _instance;
        }
    }

    void Start () {

        _instance = this;
        // The page starts hidden until Open shows it.
        gameObject.SetActive(false);

        if (!PlayerPrefs.HasKey("WelcomeBonus"))
        {
            PlayerPrefs.SetInt("WelcomeBonus", 1);

            Invoke("Open", 2f);
        }
        else
        {
            DailyBonusPage.Instance.Invoke("Open", 4f);
        }
    }
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        GlobalVariables.Instance.AddCash(1000,true);
        // Progress is reported only when the Google Play handler exists and the internet is
        // available.
        if(GooglePlayGamesHandler.Instance)

            if (PluginManager.Instance.isInternetAvailable)
            {
                GooglePlayGamesHandler.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID", 100);

            }
                
        gameObject.SetActive(false);

    }
}
