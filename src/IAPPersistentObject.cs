/*
 * Routes in-app purchases to a store chosen by the PlayerPrefs string "appstore" and credits coins
 * when a purchase succeeds. The object survives scene loads, initialises GoogleIAB with the key in
 * Start, and subscribes its handlers to the GoogleIABManager static events in OnEnable. When
 * billing is reported as supported, it sets a flag and queries the inventory for the Google
 * product IDs. The purchase and consume success handlers both pass the product ID to
 * DoPurchaseSuccessfulImplementation. That method maps the ID to a coin amount and broadcasts
 * AddCoins to the object tagged "CashScript".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Attach to an empty game object in a persistent scene
/// </summary>
public class IAPPersistentObject : MonoBehaviour
{
	/// <summary>
	/// The Google list is sent to GoogleIAB.queryInventory from billingSupportedEvent.
	/// </summary>
	public string[] googleIABProductIDs;
	public string[] iTunesProductIDs;
	public string[] amazonProductIDs;

/// <summary>
/// Passed to GoogleIAB.init in Start when the store is "google".
/// </summary>
public string googleBase64Key = string.Empty;


/// <summary>
/// Set by billingSupportedEvent and billingNotSupportedEvent; TryToPurchaseProduct returns early
/// while it is false.
/// </summary>
bool billingIsSupported;

	void Start()
	{
		// Keeps this object, and with it the event subscriptions made in OnEnable, alive when a
		// new scene loads.
		DontDestroyOnLoad(this.gameObject);
		// PlayerPrefs.GetString returns an empty string for an unset key, so an unset or unknown
		// store starts neither branch.
		if (PlayerPrefs.GetString("appstore") == "google")
		{
			GoogleIAB.init( googleBase64Key );
		}


		else if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			//getting an AmazonError : Process.stop : cant interrupt thread System.Threading.Thread when other key inits dont finish,
		// so need a delay before fetching SKU from amazon server
		Invoke("GetListOfSKUsFromAmazonServer",5f);
		}
	}
	
	
	#region MonoBehaviour
	/// <summary>
	/// The events are static, so each handler added here must be removed in OnDisable; otherwise
	/// the manager keeps calling into a disabled or destroyed component.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		

	}

	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		

	}
	#endregion


	/// <summary>
	/// Only logs the requested number, then returns early when billing is unsupported.
	/// </summary>
	void TryToPurchaseProduct(int productNumberIN)
	{
		Debug.Log("######################### TryToPurchaseProduct. Product to purchase = "+productNumberIN.ToString());
	





		if (!billingIsSupported)
			return;
	}

	/// <summary>
	/// For "google" this issues a purchase and then a consume for the same ID back to back. For
	/// "amazon" it only logs.
	/// </summary>
	void TryToConsumeProduct(string productIDIN)
	{

		Debug.Log ("############"+productIDIN);
		if(PlayerPrefs.GetString("appstore")== "amazon")
		{
			Debug.Log ("Amazon purchase");
		}


		else if(PlayerPrefs.GetString("appstore")== "google")
		{
			Debug.Log ("Google purchase");


			// The consume request follows straight after this call and does not wait for
			// purchaseSucceededEvent.
			GoogleIAB.purchaseProduct (productIDIN);

			GoogleIAB.consumeProduct (productIDIN);
		}
	}

	void TryToRestorePurchases()
	{
		Debug.Log ("TryToRestorePurchases() called");
	}


	#region Billing Event Handlers

	/// <summary>
	/// Reached after GoogleIAB.init reports that billing works; the inventory query runs only from
	/// here.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log("######################### billingSupportedEvent");
		billingIsSupported = true;
		GoogleIAB.queryInventory( googleIABProductIDs );
	}


	/// <summary>
	/// Clears the flag, so TryToPurchaseProduct stops before reaching any store call.
	/// </summary>
	void billingNotSupportedEvent( string error )
	{
		Debug.Log("######################## billingNotSupportedEvent: " + error);
		billingIsSupported = false;
	}


	/// <summary>
	/// Only logs the counts and contents of both lists; no coins are credited from inventory
	/// results.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format("################# queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}


	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}

	/// <summary>
	/// Credits coins from the purchased product's ID.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "########################## purchaseSucceededEvent: " + purchase );
		DoPurchaseSuccessfulImplementation(purchase.productId);
	}


	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
	}


	/// <summary>
	/// Also credits coins from the consumed product's ID through the same method.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		DoPurchaseSuccessfulImplementation(purchase.productId);
	}


	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}


	/// <summary>
	/// Amazon Store specific
	/// </summary>
	void GetListOfSKUsFromAmazonServer()
	{

	}


	void itemDataRequestFailedEvent()
	{

		Debug.Log("############# itemDataRequestFailedEvent() called");

	}

	/// <summary>
	/// Hands every Amazon failure reason to the shared unsuccessful-purchase method; the reason
	/// string itself is not used.
	/// </summary>
	void purchaseFailedEvent_amazon( string reason )
	{

		DoThingsWhenIAPUnsuccessfulOrCancelled();





	}



	/// <summary>
	/// method to do things that should be done when IAP successful
	/// 
	/// </summary>
	/// <param name="productIDIN">Product identifier.</param>
	void DoPurchaseSuccessfulImplementation(string productIDIN)
	{
		// Stored before the store check, so the flag is set even when the ID matches no product
		// below.
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);



		// Amazon uses short IDs. Google and iOS share one table of longer IDs with the same coin
		// amounts. The ifs are independent, and an ID matches at most one of them.
		if(PlayerPrefs.GetString("appstore")== "amazon")
		{
			
			if(productIDIN == "twoDollar")
			{
				
				// BroadcastMessage calls AddCoins on the tagged object and its children. If no
				// object carries the tag, FindGameObjectWithTag returns null and this line throws.
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",3000);
				
			}
			
			
			if(productIDIN == "fiveDollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",10000);
				
			}
			
			
			if(productIDIN == "tenDollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",30000);
				
			}	


			if(productIDIN == "twentyDollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",100000);
				
			}	

			if(productIDIN == "fiftyDollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",1000000);


				Debug.Log ("#####################player Made A Purchase On Amazon#############");
				
			}	

			if(productIDIN == "hundredDollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",5000000);
				
			}	
			
		}



		else if(PlayerPrefs.GetString("appstore")== "google")
		{
			
			// For example, "ragdollcityfivedollar" reaches the branch below and adds 10000 coins.
			if(productIDIN == "ragdollcitytwodollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",3000);
				
			}
			
			
			if(productIDIN == "ragdollcityfivedollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",10000);
				
			}
			
			
			if(productIDIN == "ragdollcitytendollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",30000);
				
			}	
			
			
			if(productIDIN == "ragdollcitytwentydollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",100000);
				
			}	
			
			if(productIDIN == "ragdollcityfiftydollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",1000000);

				Debug.Log ("#####################player Made A Purchase On Google or IOS #############");
				
			}	
			
			if(productIDIN == "ragdollcityhundreddollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",5000000);
				
			}	




		}
			else if(PlayerPrefs.GetString("appstore")== "ios")
		{
			
			// This table is identical to the Google one, so both stores credit the same amount for
			// the same ID.
			if(productIDIN == "ragdollcitytwodollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",3000);
				
			}
			
			
			if(productIDIN == "ragdollcityfivedollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",10000);
				
			}
			
			
			if(productIDIN == "ragdollcitytendollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",30000);
				
			}	
			
			
			if(productIDIN == "ragdollcitytwentydollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",100000);
				
			}	
			
			if(productIDIN == "ragdollcityfiftydollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",1000000);

				Debug.Log ("#####################player Made A Purchase On Google or IOS #############");
				
			}	
			
			if(productIDIN == "ragdollcityhundreddollar")
			{
				
				GameObject.FindGameObjectWithTag("CashScript").BroadcastMessage("AddCoins",5000000);
				
			}	
			
			
			
			
		}
		
	
	}

	void DoThingsWhenIAPUnsuccessfulOrCancelled()
	{



	}


	#endregion

}
