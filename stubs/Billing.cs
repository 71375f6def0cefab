// Plain stand-in for the Google Play billing plugin (GoogleIAB, its events, Prime31.Utils): there is no
// store here. Billing is supported and answers unpaid: a purchase stays pending, as behind the store's
// own purchase screen, and nothing is bought. Only a test's own call to PayPending pays it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public override string ToString() => productId;
}

public class GoogleSkuInfo { }

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	internal static readonly List<string> pending = new List<string>(), owned = new List<string>();

	public static void init(string publicKey) => GoogleIABManager.billingSupportedEvent?.Invoke();

	/// <summary>Answers with the products owned; no product details are known here.</summary>
	public static void queryInventory(string[] skus) =>
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.Select(id => new GooglePurchase { productId = id }).ToList(), new List<GoogleSkuInfo>());

	public static void purchaseProduct(string sku)
	{
		if (!owned.Contains(sku) && !pending.Contains(sku))
			pending.Add(sku);
		Debug.Log("Google billing: " + sku + " waits for payment");
	}

	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku))
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke(sku + " is not owned");
	}

	/// <summary>Tests only: the buyer pays every pending purchase, which then succeeds.</summary>
	public static void PayPending()
	{
		foreach (var sku in pending.ToArray())
		{
			pending.Remove(sku);
			owned.Add(sku);
			GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		}
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) => Debug.Log(obj is IEnumerable list ? "[" + string.Join(", ", list.Cast<object>()) + "]" : obj);
	}
}
