/*
 * After delayTime seconds, uses DOTween to fade the first child Text and this object's Image to
 * finalColor over transitionTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class LogoTween : MonoBehaviour
{
	public float transitionTime = 1.5f;
	public float delayTime = 2.0f;
	public Color32 finalColor;

	Text _label;
	Image _logo;

	void Start ()
	{
		_label = GetComponentInChildren<Text> ();
		_label.DOColor (finalColor, transitionTime).SetDelay (delayTime);

		_logo = GetComponent<Image> ();
		_logo.DOColor (finalColor, transitionTime).SetDelay (delayTime);
	}
}
