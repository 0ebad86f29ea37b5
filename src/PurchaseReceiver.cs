/*
 * Relays purchase and review completions to purchaseManager, parsing string item names into
 * PurchaseItems first.
 */
using System;
using UnityEngine;

public class PurchaseReceiver : Singleton<PurchaseReceiver>
{
	public PurchaseManager purchaseManager;
	
	public void OnPurchaseCompleted(string item)
	{
		// A name matching no member makes Enum.Parse throw.
		Purchased((PurchaseItems)Enum.Parse(typeof(PurchaseItems), item));
	}
	
	public void Purchased(PurchaseItems item)
	{
		purchaseManager.OnPurchaseCompleted(item);
	}
	
	public void OnReviewCompleted()
	{
		purchaseManager.OnReviewCompleted();
	}
}
