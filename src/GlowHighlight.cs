/*
 * Fades this object's Image to 0.05 alpha over 5 seconds and back, looping forever with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GlowHighlight : MonoBehaviour
{
	private Image image;

	// Use this for initialization
	void Start () 
	{
		image = GetComponent<Image>();
		image.DOFade(0.05f, 5).SetLoops(-1, LoopType.Yoyo);
	}
}
