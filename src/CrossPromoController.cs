/*
 * Shows a cross-promotion banner at ToAddPosition once the ad library agrees to place one,
 * retrying until it does. Show caches success and returns false while there is no internet. Start
 * hides the banner through the animator and begins retries, CheckShowBanner polls every 3 s, and
 * OnEnable resets the canvas group before popping the banner in or starting the same polling.
 */
using DG.Tweening;
using KWCore;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoController : MonoBehaviour
{
    [SerializeField] private Transform ToAddPosition;
    [SerializeField] private CanvasGroup ToAlpha;
    [SerializeField] private Animator MainAnimator;
    private bool _isShow;

    private void Start()
    {
        if (!Show())
        {
            if (MainAnimator != null)
            {
                MainAnimator.SetTrigger("isClose");
            }
            // First retry comes after 2 seconds. CheckShowBanner then reschedules itself every 3
            // seconds until Show succeeds.
            Invoke(nameof(CheckShowBanner), 2f);
        }
    }

    private void CheckShowBanner()
    {
        if (Show())
        {
            if (ToAlpha != null)
            {
                ToAlpha.DOFade(1, 0.25f);
                ToAlpha.blocksRaycasts = true;
                ToAlpha.interactable = true;
            }
            else
            {
                // Without a canvas group, the animator reveals the banner. MainAnimator must then
                // be assigned.
                MainAnimator.SetTrigger("isShow");
            }
        }
        else
        {
            Invoke(nameof(CheckShowBanner), 3);
        }
    }

    private void OnEnable()
    {
        if (ToAlpha != null)
        {
            ToAlpha.alpha = 0;
            ToAlpha.blocksRaycasts = false;
            ToAlpha.interactable = false;

            if (Show())
            {
                ToAlpha.blocksRaycasts = true;
                ToAlpha.interactable = true;
                // Pop-in effect: the banner fades in over 0.25 s while scaling from 0.88 up to
                // 1.07 in 0.3 s, then settles to 1 in 0.2 s.
                ToAlpha.transform.localScale = new Vector3(0.88f, 0.88f, 1);
                ToAlpha.alpha = 0;
                ToAlpha.DOFade(1, 0.25f);
                DOTween.Sequence()
                    .Append(ToAlpha.transform.DOScale(1.07f, 0.3f))
                    .Append(ToAlpha.transform.DOScale(1, 0.2f));
            }
            else
            {
                CheckShowBanner();
            }
        }
    }

    private bool Show()
    {
        if (!AdRewardController.InternetConnection)
        {
            return false;
        }
        
        // After one success, the banner counts as shown and the library is not asked again.
        if (_isShow)
        {
            return true;
        }
        _isShow = Umbrella.Instance.CrossPromotion.TryShowCrossPromotionAmbient(ToAddPosition);
        Debug.Log("--- " + _isShow);
        return _isShow;
    }
}
