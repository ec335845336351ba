/*
 * Shows and hides UI states found by GameObject name in states, reached through Instance;
 * ShowConfirmationState casts the state it finds and fills it before showing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class InterfaceStateMachine : MonoBehaviour
{
	public static InterfaceStateMachine Instance;

	public List<BaseState> states;

	void Awake()
	{
		Instance = this;
	}

	BaseState GetState(string stateName)
	{
		// An unknown name gives null, and the callers then throw.
		return states.Find(s => s.gameObject.name == stateName);
	}

	public void ShowConfirmationState(string title, string message, System.Action onConfirm, System.Action onClose)
	{
		ConfirmationState state = (ConfirmationState)GetState(StructureNames.CONFIRMATION_STATE);
		state.Setup(title, message, onConfirm, onClose);
		state.Show();
	}

	public void ShowFacebookOverlayState()
	{
		GetState(StructureNames.FACEBOOK_OVERLAY_STATE).Show();
	}

	public void CloseState(string stateName)
	{
		GetState(stateName).Hide();
	}
}
