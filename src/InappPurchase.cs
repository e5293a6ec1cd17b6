/*
 * Sells coin packs through Google in-app billing. Start initialises billing with key and
 * subscribes the handlers; a billing-supported event queries product_ids, and a successful
 * purchase adds coins to the shared TotalCoins preference. The object survives scene loads and is
 * reached through instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class InappPurchase : MonoBehaviour {
	public string key;
	public string[] product_ids;
	public int[] coin_quantity;
	public static InappPurchase instance;
	// Use this for initialization
	void Start () {
		instance=this;
		GoogleIAB.init(key);
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		DontDestroyOnLoad (gameObject);
	}

	private void billingSupportedEvent()
	{
		GoogleIAB.queryInventory( product_ids );
	}


	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
	}


	private void queryInventoryFailedEvent( string error )
	{
	}

	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// product_ids and coin_quantity are parallel arrays: a match at index i adds
		// coin_quantity[i] and consumes the product so it can be bought again.
		for (int i = 0; i < product_ids.Length; i++) {
			if (purchase.productId == product_ids [i]) {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + coin_quantity [i]);
				GoogleIAB.consumeProduct(purchase.productId);
			}
		}
	}

	private void purchaseFailedEvent( string error,int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error +", response: " +response);
	}

	#region Button functions
	public void purchaseProduct(int index){
		GoogleIAB.purchaseProduct (product_ids [index]);
	}
	#endregion
}
