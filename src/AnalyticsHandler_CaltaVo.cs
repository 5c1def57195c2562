/*
 * Holds one instance in a static field, kept across scene loads, and forwards each reached page as
 * a custom event to another handler's instance when that exists.
 */
using UnityEngine;

public class AnalyticsHandler_CaltaVo : MonoBehaviour
{
    public static AnalyticsHandler_CaltaVo Instance;

    public enum Page
    {
        Menu_Page, Revive_Clicked, Revive_Success
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetReachedPage(Page page)
    {
        if (CrashlyticsHandler_CaltaVo.Instance)
        {
            CrashlyticsHandler_CaltaVo.Instance.TrackCustomEvent(page);
        }
    }
}
