/*
 * A UI state that is shown and hidden by switching its GameObject on and off.
 */
using UnityEngine;

public class BaseState : MonoBehaviour
{
	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
