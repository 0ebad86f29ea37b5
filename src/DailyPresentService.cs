/*
 * Grants a daily login present at most once per calendar day. The day comes from the Date header
 * of a web response, or from TestDate when that is set. GetDailyPresent picks the source.
 * ReceivedWebDate compares the day with the saved last-login day, notifies Receiver through
 * SendMessage, and persists the streak counter.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class DailyPresentService
{
	public string URL = "http://www.google.com/";
	public string TestDate;
	public int ContinuousLoginDays;
	public int ContinuousMaxDays = 7;
	public GameObject Receiver;
	public string Method;
	public bool PlayedOnce;

	public void GetDailyPresent()
	{
		// A non-empty TestDate skips both the network and the PlayedOnce guard, so it is checked
		// on every call.
		if (TestDate.Length > 0) {
			ReceivedWebDate(DateTime.Parse(TestDate));
		} else if (!PlayedOnce) {
			PlayedOnce = true;
			GetDate();
		}
	}

	private void GetDate()
	{
		Singleton<GameManager>.Instance.StartCoroutine(IE_GetDate());
	}

	private IEnumerator IE_GetDate()
	{
		WWW www = new WWW (URL);
		yield return www;
		if (www.isDone && www.responseHeaders.ContainsKey("DATE")) {
			ReceivedWebDate (DateTime.Parse (www.responseHeaders ["DATE"]));
		}
	}

	private void ReceivedWebDate(DateTime date)
	{
		string lastLoginDate = Persistence.GetValue (SaveKeys.LastLoginDate, string.Empty);
		if (lastLoginDate != date.ToString ("yyyy/MM/dd")) {
			Persistence.SetValue (SaveKeys.LastLoginDate, date.ToString ("yyyy/MM/dd"));
			// With a max of 7, a counter of 8 restarts at 1, sends a present and is saved as 2; so
			// does any counter when a day was missed since the saved day. A counter of 0 sends
			// nothing that day and becomes 1.
			if (ContinuousMaxDays < ContinuousLoginDays || (lastLoginDate.Length > 0 && lastLoginDate != date.AddDays (-1).ToString ("yyyy/MM/dd")))
				ContinuousLoginDays = 1;

			if (ContinuousLoginDays > 0) {
				Receiver.SendMessage (Method);
			}

			ContinuousLoginDays++;
			Persistence.SetValue (SaveKeys.ContinuousLoginDays, ContinuousLoginDays);
			Persistence.Save ();
		}
	}

}
