/*
 * Holds remote settings: the rate and share popup texts, the promo, the timer vehicle's unlock
 * hours and whether a discount is on. Built-in defaults serve until Start fetches JSON from
 * ServerURL and replaces them once. JsonUtility matches fields by name, so the response needs
 * top-level BaseData and CommonData objects shaped like the serializable classes here.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class PopUpData
{
    public string message;
}

[Serializable]
public class PromoData
{
    public bool isEnabled;
    public int PromoCoins;
}

[Serializable]
public class BaseData
{
    public PopUpData RatePopUp = new PopUpData { message = "Enjoying the game? Rate us!" };
    public PopUpData SharePopUp = new PopUpData { message = "Share the game with your friends!" };
    public PromoData Promo = new PromoData();

    /// <summary>
    /// Hours until the timer vehicle unlocks.
    /// </summary>
    public int Vehicle2UnlockTime = 24;
}

[Serializable]
public class DiscountData
{
    public bool isAvailable;
}

[Serializable]
public class CommonData
{
    public DiscountData Discount = new DiscountData();
}

public class ServerDataHandler : MonoBehaviour
{
    public static ServerDataHandler Instance;

    [SerializeField] string ServerURL;

    /// <summary>
    /// Defaults until the server answers.
    /// </summary>
    public BaseData BaseData = new BaseData();
    public CommonData CommonData = new CommonData();

    [Serializable]
    class ServerData
    {
        public BaseData BaseData;
        public CommonData CommonData;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    IEnumerator Start()
    {
        UnityWebRequest request = UnityWebRequest.Get(ServerURL);
        // Until this request completes, and for good if it fails, readers of Instance see the
        // default objects.
        yield return request.SendWebRequest();
        if (request.isNetworkError)
        {
            Debug.Log("Server data not loaded: " + request.error);
            yield break;
        }
        ServerData data = JsonUtility.FromJson<ServerData>(request.downloadHandler.text);
        // Both objects are replaced, not filled in, so code that kept a reference to the old
        // defaults never sees the server values.
        BaseData = data.BaseData;
        CommonData = data.CommonData;
    }
}
