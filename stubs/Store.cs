// Stand-in for Soomla.Store (SOOMLA in-app billing SDK): keeps the catalogue the game hands over and
// answers unpaid. No purchase is ever raised by the stand-in, balances stay 0, and a restore finds
// nothing; only a test's own call may give a balance or raise an event.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemID = itemId;
        }

        public string Name { get; }
        public string Description { get; }
        public string ItemID { get; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }

        public PurchaseType PurchaseType { get; }
    }

    public abstract class VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
        : PurchasableVirtualItem(name, description, itemId, purchaseType);

    /// <summary>A good bought once and kept for good.</summary>
    public class LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
        : VirtualGood(name, description, itemId, purchaseType);

    public class VirtualCurrency(string name, string description, string itemId)
        : VirtualItem(name, description, itemId);

    public class VirtualCurrencyPack(string name, string description, string itemId)
        : VirtualItem(name, description, itemId);

    public class VirtualCategory
    {
        public VirtualCategory(string name, List<string> goodItemIds)
        {
            Name = name;
            GoodItemIds = goodItemIds;
        }

        public string Name { get; }
        public List<string> GoodItemIds { get; }
    }

    public abstract class PurchaseType
    {
    }

    /// <summary>Bought with real money through the platform's market.</summary>
    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem(productId, price);
        }

        public MarketItem MarketItem { get; }
    }

    public class MarketItem
    {
        public MarketItem(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }

        public string ProductId { get; }
        public double Price { get; }

        /// <summary>Price text formed from the catalogue price, e.g. "$1.99" (no market to ask here).</summary>
        public string MarketPriceAndCurrency
        {
            get { return "$" + Price.ToString("0.00", CultureInfo.InvariantCulture); }
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }

    public static class SoomlaStore
    {
        internal static readonly List<VirtualGood> Goods = new List<VirtualGood>();

        public static void Initialize(IStoreAssets storeAssets)
        {
            Goods.Clear();
            VirtualGood[] goods = storeAssets.GetGoods();
            if (goods != null)
            {
                Goods.AddRange(goods);
            }
            UnityEngine.Host.Log("billing: store initialized, " + Goods.Count + " goods");
        }

        /// <summary>Asks for past purchases: there are none here, so balances stay as they are.</summary>
        public static void RestoreTransactions()
        {
            UnityEngine.Host.Log("billing: restore transactions -> no purchases found");
            StoreEvents.OnRestoreTransactionsFinished(true);
        }

        /// <summary>Clears the catalogue, balances and event handlers (the host calls this between tests).</summary>
        internal static void Reset()
        {
            Goods.Clear();
            StoreInventory.Balances.Clear();
            StoreEvents.OnItemPurchased = delegate { };
            StoreEvents.OnMarketRefund = delegate { };
            StoreEvents.OnRestoreTransactionsFinished = delegate { };
        }
    }

    public static class StoreInfo
    {
        public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
        {
            foreach (VirtualGood good in SoomlaStore.Goods)
            {
                if (good.PurchaseType is PurchaseWithMarket market && market.MarketItem.ProductId == productId)
                {
                    return good;
                }
            }
            throw new KeyNotFoundException("Soomla store: no purchasable item with product id '" + productId + "' in the catalogue");
        }
    }

    public static class StoreInventory
    {
        internal static readonly Dictionary<string, int> Balances = new Dictionary<string, int>();

        /// <summary>Starts a purchase; nobody pays here, so no purchase event follows.</summary>
        public static void BuyItem(string itemId)
        {
            UnityEngine.Host.Log("billing: buy " + itemId + " -> not paid");
        }

        public static int GetItemBalance(string itemId)
        {
            return Balances.TryGetValue(itemId, out int balance) ? balance : 0;
        }

        /// <summary>Test hook: the balance GetItemBalance reports for itemId.</summary>
        public static void SetBalanceForTests(string itemId, int balance)
        {
            Balances[itemId] = balance;
        }
    }
}
