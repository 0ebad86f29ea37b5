/*
 * Payload for a delivery request, stamped with the local request time, plus the reply type holding
 * item IDs.
 */
using UnityEngine;

public class DeliveryPostData : PostData
{
	public string RequestDate;
	
	public DeliveryPostData()
	{
		RequestDate = System.DateTime.Now.ToString ("yyyy/MM/dd HH:mm:ss");
		Service = Services.Delivery;
	}
}

public class Deliveryman
{
	public string[] Items;
}
