/*
 * Shows messages in the first Text on this object or its children; stopping hides the label
 * without clearing its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TOnMessages : MonoBehaviour
{
	Text _label;

	void Awake()
	{
		_label = GetComponentInChildren<Text>();
	}

	public void SetMessage(string message)
	{
		_label.text = message;
		_label.enabled = true;
	}

	public void StopMessages()
	{
		_label.enabled = false;
	}

	public void StartMessages()
	{
		_label.enabled = true;
	}
}
