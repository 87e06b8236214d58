/*
 * Keeps one store integration object across scenes, initializes the store with the catalog, and
 * keeps GlobalProperties.unlockAll in step with the owned balance of the single product.
 * Purchases, refunds and finished restores each refresh that flag. A finished restore also copies
 * the product's market price text into GlobalProperties.unlockAllPrice, and a purchase sends an
 * analytics event.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine.Cloud.Analytics;

public class SoomlaStoreIntegration : MonoBehaviour 
{
	private static Object instance;

	void Awake() 
	{
		// A later copy destroys itself at once in Awake, so its Start never runs and only the
		// first copy subscribes to store events.
		if (instance) 
		{
			DestroyImmediate(gameObject);
		} 
		else 
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	void Start () 
	{
		SoomlaStore.Initialize(new PolygonRun2Store());
		StoreEvents.OnRestoreTransactionsFinished += this.onRestoreTransactionsFinished;
		StoreEvents.OnMarketRefund += this.onMarketRefund;
		StoreEvents.OnItemPurchased += this.onItemPurchased;
	}
	
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload) 
	{
		UpdatePurchaseInfo();
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("product", PolygonRun2Store.NO_ADS_UNLOCK_ALL_PRODUCT_ID);
		UnityAnalytics.CustomEvent("purchase", eventData);
	}
	
	public void onRestoreTransactionsFinished(bool success) 
	{
		UpdatePurchaseInfo();
		PurchasableVirtualItem pvi = StoreInfo.GetPurchasableItemWithProductId(PolygonRun2Store.NO_ADS_UNLOCK_ALL_PRODUCT_ID); 
		GlobalProperties.unlockAllPrice = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.MarketPriceAndCurrency;
	}

	public void onMarketRefund(PurchasableVirtualItem pvi) 
	{
		UpdatePurchaseInfo();
	}

	public void BuyUnlockAll()
	{
		StoreInventory.BuyItem(PolygonRun2Store.NO_ADS_UNLOCK_ALL_PRODUCT_ID);
		// The balance is read as soon as BuyItem returns, and onItemPurchased refreshes it again
		// when the purchase event arrives.
		UpdatePurchaseInfo();
	}

	public void RestorePurchases() 
	{
		SoomlaStore.RestoreTransactions();
	}

	void UpdatePurchaseInfo()
	{
		// Any nonzero balance counts as owned.
		GlobalProperties.unlockAll = (StoreInventory.GetItemBalance(PolygonRun2Store.NO_ADS_UNLOCK_ALL_PRODUCT_ID) != 0) ? true : false;
	}
	
}
