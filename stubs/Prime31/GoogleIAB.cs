// Stand-in for Prime31's Google billing plug-in: every purchase answers unpaid unless a test set the next one paid.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GooglePurchase
{
	public string productId, orderId, purchaseToken, originalJson, signature;
}

public class GoogleSkuInfo
{
}

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		// The key is ignored and no Google Play billing service is bound, which the Prime31
		// plug-in does here.
		Debug.Log("GoogleIAB.init");
	}

	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.Store.Purchase(sku);
	}

	public static void consumeProduct(string sku)
	{
		GoogleIABManager.Store.Consume(sku);
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.Store.Query(skus);
	}

	// For tests only: the next purchase (only that one) answers paid.
	public static void SetNextPurchasePaid()
	{
		GoogleIABManager.Store.nextPaid = true;
	}
}

// Holds the store's state (owned, not yet consumed purchases) and delivers every answer on a later frame.
public class GoogleIABManager : MonoBehaviour
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;

	static GoogleIABManager store;
	internal bool nextPaid;
	int orders;
	readonly List<GooglePurchase> owned = new List<GooglePurchase>();
	readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

	internal static GoogleIABManager Store
	{
		get
		{
			if (store == null)
			{
				GameObject go = new GameObject("GoogleIABManager");
				DontDestroyOnLoad(go);
				store = go.AddComponent<GoogleIABManager>();
			}
			return store;
		}
	}

	internal void Purchase(string sku)
	{
		if (owned.Exists(p => p.productId == sku))
		{
			Later(() => purchaseFailedEvent?.Invoke("Unable to buy item (response: 7:Item Already Owned)"));
		}
		else if (nextPaid)
		{
			nextPaid = false;
			GooglePurchase p = new GooglePurchase();
			p.productId = sku;
			p.orderId = "GPA.STANDIN-" + (++orders);
			p.purchaseToken = Guid.NewGuid().ToString("N");
			p.originalJson = "{\"orderId\":\"" + p.orderId + "\",\"productId\":\"" + sku + "\",\"purchaseTime\":"
				+ DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ",\"purchaseState\":0,\"purchaseToken\":\"" + p.purchaseToken + "\"}";
			// This is not a signature made with Google's key, so checking it against the app's
			// public key fails.
			p.signature = Convert.ToBase64String(Encoding.UTF8.GetBytes("stand-in:" + p.purchaseToken));
			owned.Add(p);
			Later(() => purchaseSucceededEvent?.Invoke(p));
		}
		else
		{
			Later(() => purchaseFailedEvent?.Invoke("Purchase not paid (billing stand-in)"));
		}
	}

	internal void Consume(string sku)
	{
		GooglePurchase p = owned.Find(o => o.productId == sku);
		if (p != null)
		{
			owned.Remove(p);
			Later(() => consumePurchaseSucceededEvent?.Invoke(p));
		}
		else
		{
			Later(() => consumePurchaseFailedEvent?.Invoke("Item not owned"));
		}
	}

	internal void Query(string[] skus)
	{
		List<GooglePurchase> list = owned.FindAll(p => Array.IndexOf(skus, p.productId) > -1);
		// SKU details always come back empty. The plug-in returns details for each queried SKU
		// that Google Play knows.
		Later(() => queryInventorySucceededEvent?.Invoke(list, new List<GoogleSkuInfo>()));
	}

	void Later(Action answer)
	{
		pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
	}

	void Update()
	{
		List<KeyValuePair<int, Action>> due = pending.FindAll(a => a.Key < Time.frameCount);
		pending.RemoveAll(a => a.Key < Time.frameCount);
		foreach (KeyValuePair<int, Action> a in due)
			a.Value();
	}
}
