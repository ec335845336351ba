/*
 * Base for toggle scripts: Awake hooks OnToggleValueChanged, empty here, to the Toggle, so
 * subclasses only override it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseToggle : MonoBehaviour
{
	protected Toggle _toggle;

	protected virtual void Awake()
	{
		_toggle = GetComponent<Toggle>();
		_toggle.onValueChanged.AddListener(OnToggleValueChanged);
	}

	protected virtual void OnToggleValueChanged(bool isOn)
	{
	}
}
