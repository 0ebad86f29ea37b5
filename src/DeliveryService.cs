/*
 * Posts an encrypted delivery request on a GameManager coroutine and routes the reply by its first
 * character. A leading asterisk gives the callback null. A leading hash opens a prefilled mail
 * instead of calling back. Anything else is decrypted and parsed into a Deliveryman for the
 * callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[Serializable]
public class DeliveryService
{
	public string MailSubject = "MailSubject";
	public string MailBody = "MailBody";
	public string URL = "http://services.example";

	public string CreateMailBody(string uid)
	{
		string result = Localize.TryFormat(this.MailBody, new object[]
		{
			uid
		});
		// Falls back to the bare uid when the localized format returns null.
		return (result != null) ? result : uid;
	}

	public string CreateMailSubject()
	{
		string result = Localize.TryFormat(this.MailSubject, new object[0]);
		return (result != null) ? result : "Contact";
	}

	public void RequestDelivery(Action<Deliveryman> callback)
	{
		Singleton<GameManager>.Instance.StartCoroutine(this.RequestDeliveryCoroutine(callback));
	}

	private IEnumerator RequestDeliveryCoroutine(Action<Deliveryman> callback)
	{
		WWWForm form = new WWWForm();
		DeliveryPostData data = new DeliveryPostData();
		form.AddField("data", ObjectExtends.Encrypt(JsonMapper.ToJson(data)));
		WWW request = new WWW(this.URL, form);
		yield return request;
		// A null callback skips all reply handling, including the mail fallback.
		if (request.isDone && callback != null)
		{
			if (!request.text.StartsWith("*"))
			{
				if (request.text.StartsWith("#"))
				{
					Dictionary<string, string> parameters = CommonMethod.GetURLParameter(request.text);
					Native.MailTo(parameters.GetValue("address"), parameters.GetValue("cc"), parameters.GetValue("bcc"), this.CreateMailSubject(), this.CreateMailBody(Native.GetUniqueID()));
				}
				else
				{
					callback(JsonMapper.ToObject<Deliveryman>(request.text.Decrypt()));
				}
			}
			else
			{
				callback(null);
			}
		}
		yield break;
	}
}
