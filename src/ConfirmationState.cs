/*
 * A dialog state: Setup fills the labels and stores both callbacks, then Show displays it. Each
 * button hides the dialog before running its callback. Awake wires the buttons, so both must be
 * assigned before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationState : BaseState
{
	public Text titleLabel;
	public Text messageLabel;
	public Button confirmButton;
	public Button closeButton;

	System.Action _onConfirm;
	System.Action _onClose;

	void Awake()
	{
		confirmButton.onClick.AddListener(OnConfirm);
		closeButton.onClick.AddListener(OnClose);
	}

	public void Setup(string title, string message, System.Action onConfirm, System.Action onClose)
	{
		titleLabel.text = title;
		messageLabel.text = message;
		_onConfirm = onConfirm;
		_onClose = onClose;
		// With nothing to confirm (a plain notice) only the close button shows.
		confirmButton.gameObject.SetActive(onConfirm != null);
	}

	void OnConfirm()
	{
		Hide();
		_onConfirm();
	}

	void OnClose()
	{
		Hide();
		if (_onClose != null)
			_onClose();
	}
}
