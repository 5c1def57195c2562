using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class InAppProduct
{
    public string ProductID;
    public ProductType Type;

    /// <summary>
    /// The store's price text, filled once the store has initialised.
    /// </summary>
    [HideInInspector] public string price;
    [HideInInspector] public Product product;
}

public class InappPurchaseHandler : MonoBehaviour
{
    public static InappPurchaseHandler Instance;

    /// <summary>
    /// In the order of BridgeManager_Caltavo.RestorePurchases: 0–4 cash packs, 5 no ads, 6 second
    /// vehicle, 7 all levels, 8 all vehicles, 9 and 10 both.
    /// </summary>
    public InAppProduct[] InAppProducts;

    /// <summary>
    /// The products the store knows, by ProductID; empty until it has initialised.
    /// </summary>
    public Dictionary<string, InAppProduct> products = new Dictionary<string, InAppProduct>();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        foreach (Product storeProduct in UnityPurchasing.Initialize(InAppProducts.Select(p => (p.ProductID, p.Type))))
        {
            InAppProduct item = InAppProducts.First(p => p.ProductID == storeProduct.definition.id);
            item.price = storeProduct.metadata.localizedPriceString;
            item.product = storeProduct;
            products[item.ProductID] = item;
        }
    }

    /// <summary>
    /// A paid purchase is granted by its index in InAppProducts; an unpaid one only tells the
    /// player.
    /// </summary>
    public void PurchaseProduct(string productID)
    {
        InAppProduct item = products[productID];
        UnityPurchasing.Purchase(item.product, paid =>
        {
            if (paid)
            {
                BridgeManager_Caltavo.Instance.RestorePurchases(Array.IndexOf(InAppProducts, item));
                CrashlyticsHandler_CaltaVo.Instance.TrackPurchase(item.product);
            }
            else
            {
                PluginManager.Instance.ShowToast("Purchase failed!");
            }
        });
    }
}
