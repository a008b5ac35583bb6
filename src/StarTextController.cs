/*
 * Fades a canvas group and its outline together. On show, the outline waits 0.05 seconds, so both
 * fades end at 0.15 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StarTextController : MonoSingleton<StarTextController>
{
	[SerializeField] private CanvasGroup ToAlpha;
	[SerializeField] private Outline ToAlphaOutline;

	public void Hidden()
	{
		ToAlpha.DOFade(0f, 0.15f);
		ToAlphaOutline.DOFade(0f, 0.1f);
	}

	public void Show()
	{
		ToAlpha.DOFade(1f, 0.15f);
		DOTween.Sequence()
			.AppendInterval(0.05f)
			.Append(ToAlphaOutline.DOFade(1f, 0.1f));
	}
}
