// Stand-in for the Fabric Answers analytics service: prints each event it is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fabric.Answers
{
    public class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes) =>
            Debug.Log("Answers custom event " + eventName + " {" + string.Join(", ", customAttributes.Select(a => a.Key + ": " + a.Value)) + "}");

        public static void LogPurchase(decimal? price, string currency, bool? success, string itemName, string itemType, string itemId) =>
            Debug.Log("Answers purchase " + itemId + " (" + itemName + ", " + itemType + ") " + price + " " + currency + " success: " + success);
    }
}
