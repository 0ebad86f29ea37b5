using UnityEngine;
using System;

public class MessageGiftDialog : Panel
{
	public Action<DialogButtons> Callback;

	public tk2dTextMesh Message;
	public GameObject Yes;
	public GameObject No;
	public GameObject OK;

	public static MessageGiftDialog Show(string message)
	{
		return Show(message, DialogButtons.OK);
	}

	public static MessageGiftDialog Show(string message, DialogButtons button)
	{
		MessageGiftDialog MessageDialog = ((GameObject)Instantiate(Resources.Load("MessageGiftDialog"))).GetComponent<MessageGiftDialog>();
		MessageDialog.OK.SetActive(true);
		MessageDialog.Yes.SetActive(true);
		MessageDialog.No.SetActive(true);

		if (button == DialogButtons.OK)
		{
			MessageDialog.OK.SetActive(true);
			MessageDialog.Yes.SetActive(false);
			MessageDialog.No.SetActive(false);
		}
		else
		{
			MessageDialog.OK.SetActive(false);
		}

		MessageDialog.Message.text = message;

		MessageDialog.transform.SetParent(Singleton<GUIGroup>.Instance.DialogParent);
		MessageDialog.transform.localPosition = Vector3.zero;

		return MessageDialog;
	}
	
	public MessageGiftDialog ShowShared(string message, DialogButtons button)
	{
		OK.SetActive(true);
		Yes.SetActive(true);
		No.SetActive(true);

		if (button == DialogButtons.OK)
		{
			OK.SetActive(true);
			Yes.SetActive(false);
			No.SetActive(false);
		}
		else
		{
			OK.SetActive(false);
		}

		Message.text = message;

		Callback = null;
		
		Show();
		
		return this;
	}

	public void OnButtonClick(Button btn)
	{
		string name = btn.name;
		DialogButtons response = DialogButtons.None;

		if (name == Yes.name)
		{
			response = DialogButtons.Yes;
		}
		else if (name == No.name)
		{
			response = DialogButtons.No;
		}
		else if (name == OK.name)
		{
			response = DialogButtons.OK;
		}
		else if (name == Background.name)
		{
			response = DialogButtons.Panel;
		}

		switch (response)
		{
			case DialogButtons.Yes:
			case DialogButtons.No:
			case DialogButtons.OK:
				if (Callback != null)
				{
					Callback(response);
				}

				Hide();
				break;
		}
	}

	protected override void OnPanelHided()
	{
		base.OnPanelHided();

		Destroy(gameObject);
	}

	protected override void OnEscape()
	{
	}

	public void Share()
	{
		ShareService.Instance.ShowShareView(Localize.Format(Strings.LK_CHRISTMAS_GIFT_SHARE), Convert.ToBase64String(Resources.Load<Texture2D>("share_image").EncodeToJPG()));
	}
}
