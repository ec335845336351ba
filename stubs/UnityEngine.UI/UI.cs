// Stand-in for UnityEngine.UI: graphics with colours, and buttons and toggles that take clicks.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		/// <summary>
		/// Unlike Unity, a parent CanvasGroup that is not interactable does not block clicks here.
		/// </summary>
		protected bool Clickable => gameObject.activeInHierarchy && enabled && interactable;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		public void Click()
		{
			if (Clickable)
			{
				onClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField] bool _isOn;

		public ToggleEvent onValueChanged { get; } = new ToggleEvent();

		public bool isOn
		{
			get => _isOn;
			set
			{
				if (_isOn != value)
				{
					_isOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public void Click()
		{
			if (Clickable)
			{
				isOn = !isOn;
			}
		}
	}
}
