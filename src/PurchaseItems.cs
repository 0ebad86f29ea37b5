/// <summary>
/// Purchasable identifiers: removeads plus seven coin entries.
/// </summary>
public enum PurchaseItems
{
	removeads,
	coin1,
	coin2,
	coin5,
	coin16,
	coin23,
	coin31,
	coin70,
}
