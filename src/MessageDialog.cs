using UnityEngine;
using System;

public class MessageDialog : Panel
{
	public Action<DialogButtons> Callback;

	public tk2dTextMesh Message;
	public GameObject Yes;
	public GameObject No;
	public GameObject OK;

	public static MessageDialog Show(string message)
	{
		return Show(message, DialogButtons.OK);
	}

	public static MessageDialog Show(string message, DialogButtons button)
	{
		MessageDialog MessageDialog = ((GameObject)Instantiate(Resources.Load("MessageDialog"))).GetComponent<MessageDialog>();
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
	
	public MessageDialog ShowShared(string message, DialogButtons button)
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
}
