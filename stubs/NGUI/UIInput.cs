// Stand-in for NGUI's UIInput: a text field. Submit, which the host calls as a player would press
// enter, sends functionName with the text to eventReceiver.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string text;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	public void Submit()
	{
		(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, text);
	}
}
