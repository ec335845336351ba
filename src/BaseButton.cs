/*
 * Base for button scripts: Awake caches the Button and, as label, the first Text found on this
 * object or its children.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BaseButton : MonoBehaviour
{
	protected Button _button;
	public Text label;

	protected virtual void Awake()
	{
		_button = GetComponent<Button>();
		label = GetComponentInChildren<Text>();
	}
}
