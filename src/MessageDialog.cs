/*
 * Modal text dialog with either an OK button or Yes and No buttons, reporting the choice through
 * Callback. The static Show loads the MessageDialog prefab from Resources, sets which buttons are
 * visible, and parents it at the origin under the GUI group's dialog parent. ShowShared
 * reconfigures an existing instance, clears Callback and opens it through the panel's own Show. A
 * Yes, No or OK click calls Callback, then hides the panel, and hiding destroys the object.
 */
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
		MessageDialog dialog = ((GameObject)Instantiate(Resources.Load("MessageDialog"))).GetComponent<MessageDialog>();
		// Every button is enabled first, then only OK is kept for DialogButtons.OK; any other
		// value shows Yes and No.
		dialog.OK.SetActive(true);
		dialog.Yes.SetActive(true);
		dialog.No.SetActive(true);

		if (button == DialogButtons.OK)
		{
			dialog.OK.SetActive(true);
			dialog.Yes.SetActive(false);
			dialog.No.SetActive(false);
		}
		else
		{
			dialog.OK.SetActive(false);
		}

		dialog.Message.text = message;

		dialog.transform.SetParent(Singleton<GUIGroup>.Instance.DialogParent);
		dialog.transform.localPosition = Vector3.zero;

		return dialog;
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

		// Clears any handler left from earlier use, so Callback must be set after this call.
		Callback = null;
		
		Show();
		
		return this;
	}

	public void OnButtonClick(Button btn)
	{
		string name = btn.name;
		DialogButtons response = DialogButtons.None;

		// Buttons are matched by object name, so Yes, No, OK and the background need distinct
		// names.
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

		// A background tap yields Panel and other names yield None; neither closes the dialog.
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

		// Each hide destroys the dialog, including one reopened through ShowShared.
		Destroy(gameObject);
	}

	/// <summary>
	/// Left empty so the escape key does not close the dialog.
	/// </summary>
	protected override void OnEscape()
	{
	}
}
