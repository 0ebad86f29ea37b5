/*
 * Purchase-history payload stamped with the local purchase time and the device model and
 * manufacturer; Product is left unset here.
 */
using UnityEngine;

public class PurchaseHistoryPostData : PostData
{
	public string PurchaseDate;
	public string Product;
	public string Model;
	public string Manufacturer;
	
	public PurchaseHistoryPostData()
	{
		PurchaseDate = System.DateTime.Now.ToString ("yyyy/MM/dd HH:mm:ss");
		Model = Native.GetModel();
		Manufacturer = Native.GetManufacturer();
		Service = Services.PurchaseHistory;
	}
}
