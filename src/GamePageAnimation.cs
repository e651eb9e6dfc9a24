/*
 * Slides the video and shop buttons in each time the game page is enabled. Each button's laid-out
 * position is passed to RunInX with a 0.3 s delay and an OutBack ease, then the base intro runs
 * with the callback.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class GamePageAnimation : AnimationBase
{
    [SerializeField] private RectTransform _video;
    [SerializeField] private RectTransform _shop;
    [SerializeField] public int _sVideo;
    [SerializeField] public int _sShop;

    private Vector2 _pVideo;
    private Vector2 _pShop;

    private void Awake()
    {
        // Captured before any tween moves the buttons, so every replay ends at the layout
        // position.
        _pVideo = _video.anchoredPosition;
        _pShop = _shop.anchoredPosition;
    }

    private void OnEnable()
    {
        RunAnimationIn();
    }
    public override void RunAnimationIn(Action callBack = null)
    {
        RunInX(_video, _sVideo, _pVideo).SetDelay(0.3f).SetEase(Ease.OutBack);
        RunInX(_shop, _sShop, _pShop).SetDelay(0.3f).SetEase(Ease.OutBack);
        base.RunAnimationIn(callBack);
    }

    public override void RunAnimationOut(Action callBack = null)
    {
        base.RunAnimationOut(callBack);
    }
}
