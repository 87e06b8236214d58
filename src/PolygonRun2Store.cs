/*
 * Describes the store catalog for the Soomla store library: one lifetime item bought through the
 * market at 1.99, in a single General category, with no currencies or currency packs.
 */
using System.Collections.Generic;
using Soomla.Store;

public class PolygonRun2Store : IStoreAssets 
{
	/// <summary>
	/// This one ID serves as item ID, market product ID and category entry, and other code looks
	/// the item up by it, so all uses must stay the same string.
	/// </summary>
	public const string NO_ADS_UNLOCK_ALL_PRODUCT_ID = "noadsunlockall";
	
	public static VirtualGood NO_ADS_UNLOCK_ALL_LTVG = new LifetimeVG(
		"no ads and unlock all levels",
		"no ads and unlock all levels",
		NO_ADS_UNLOCK_ALL_PRODUCT_ID, 
		new PurchaseWithMarket(NO_ADS_UNLOCK_ALL_PRODUCT_ID, 1.99)
	);
	
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>{NO_ADS_UNLOCK_ALL_PRODUCT_ID}
	);
	
	public int GetVersion() 
	{
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() 
	{
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() 
	{
		return new VirtualGood[] 
		{
			NO_ADS_UNLOCK_ALL_LTVG
		};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() 
	{
		return new VirtualCurrencyPack[]{};
	}

	public VirtualCategory[] GetCategories() 
	{
		return new VirtualCategory[] 
		{
			GENERAL_CATEGORY
		};
	}

}
