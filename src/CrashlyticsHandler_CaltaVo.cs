/*
 * Sends analytics to Fabric Answers: page events become custom events, optionally with a level
 * number, and store products become purchase events. Awake publishes the component through the
 * static Instance.
 */
using Fabric;
using Fabric.Answers;
using System.Collections.Generic;
using UnityEngine;

public class CrashlyticsHandler_CaltaVo : MonoBehaviour
{
    public static CrashlyticsHandler_CaltaVo Instance;

    public void Awake()
    {
        Instance = this;
    }

    public void TrackCustomEvent(AnalyticsHandler_CaltaVo.Page page)
    {
        // This overload sends one fixed attribute entry along with the page name.
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("samba", "samba");
        Answers.LogCustom(page.ToString(), dict);
    }

    public void TrackCustomEvent(AnalyticsHandler_CaltaVo.Page page, int levelNo)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        // The page name is both the event name and the attribute key, so page P at level 3 logs
        // event "P" with P = 3.
        dict.Add(page.ToString(), levelNo);
        Answers.LogCustom(page.ToString(), dict);
    }

    public void TrackPurchase(UnityEngine.Purchasing.Product product)
    {
        // The third argument, true, marks the purchase as successful. Price, currency and title
        // come from the store metadata; the type name and id come from the product definition.
        Answers.LogPurchase(
        product.metadata.localizedPrice,
        product.metadata.isoCurrencyCode,
        true,
        product.metadata.localizedTitle,
        product.definition.type.ToString(),
        product.definition.id
    );
    }
}
