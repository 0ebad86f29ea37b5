/*
 * Service name constants assigned to PostData.Service to tag each request.
 */
using UnityEngine;

public class Services
{
	public const string Ranking = "ranking";
	public const string PurchaseHistory = "purchase_history";
	public const string Delivery = "delivery";
}
