/*
 * Shows a text message by setting its label and activating its object; Hide deactivates it.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
	public tk2dTextMesh Message;

	public void Show(string message)
	{
		Message.text = message;

		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
