/*
 * Singleton that fades its canvas group out to 0 or in to 1 over 0.15 seconds.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class LeftButtonAlpha : MonoSingleton<LeftButtonAlpha>
{
    [SerializeField] private CanvasGroup ToAlpha;

    public void Hidden()
    {
        ToAlpha.DOFade(0, 0.15f);
    }

    public void Show()
    {
        ToAlpha.DOFade(1, 0.15f);
    }
}
