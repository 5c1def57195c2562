// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service. Products are priced from
// a catalogue that the host fills, as the store's console would; a purchase answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string isoCurrencyCode, localizedTitle, localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Product id to price text, amount then currency code, e.g. "0.99 USD".
        /// </summary>
        public static readonly Dictionary<string, string> Catalogue = new Dictionary<string, string>();

        /// <summary>
        /// Only a test's own call sets this; otherwise every purchase fails.
        /// </summary>
        public static bool PaysPurchases;

        /// <summary>
        /// The catalogue's products among the ids asked for.
        /// </summary>
        public static Product[] Initialize(IEnumerable<(string id, ProductType type)> products) =>
            products.Where(p => Catalogue.ContainsKey(p.id)).Select(p =>
            {
                var price = Catalogue[p.id].Split(' ');
                return new Product
                {
                    definition = new ProductDefinition { id = p.id, type = p.type },
                    metadata = new ProductMetadata
                    {
                        localizedPrice = decimal.Parse(price[0], CultureInfo.InvariantCulture),
                        isoCurrencyCode = price[1],
                        localizedTitle = p.id,
                        localizedPriceString = Catalogue[p.id]
                    }
                };
            }).ToArray();

        public static void Purchase(Product product, Action<bool> onResult)
        {
            Debug.Log("Store: purchase of " + product.definition.id + (PaysPurchases ? " paid" : " failed: not paid"));
            onResult(PaysPurchases);
        }
    }
}
