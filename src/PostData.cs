/*
 * Base payload for server posts; every instance records the device's unique ID.
 */
using UnityEngine;

public class PostData
{
	public string UserID;
	public string UniqueID;
	public string Service;
	public string AppID = Properties.BundleID;
	
	public PostData()
	{
		UniqueID = Native.GetUniqueID();
	}
}
