/*
 * Plays the home menu intro on every enable and, once the intro ends, asks PopupTrySpin to show
 * its popup. Awake records where the setting and video buttons sit so that RunInX can slide them
 * back there.
 */
using DG.Tweening;
using UnityEngine;
using System;

public class HomePageAnimation : AnimationBase
{
    [SerializeField] private RectTransform _timed;
    [SerializeField] private RectTransform _free;
    [SerializeField] private RectTransform _toss;
    [SerializeField] private RectTransform _more;
    [SerializeField] private RectTransform _setting;
    [SerializeField] private RectTransform _btnVideo;
    [SerializeField] public int _sSetting;
    [SerializeField] public int _sVideo;

    private Vector2 _pSetting;
    private Vector2 _pVideo;

    private void Awake()
    {
            
        _pSetting = _setting.anchoredPosition;
        _pVideo = _btnVideo.anchoredPosition;
    }

    private void OnEnable()
    {
        RunAnimationIn(() =>
        {
            PageManager.Instance.PopupTrySpin.ShowPopup();
        });
    }
    public override void RunAnimationIn(Action callBack = null)
    {
        // Each mode button is reset to zero scale and then grows over 0.3 s. The delays step 0.1 s
        // apart, so the buttons pop in one after another from 0.1 s to 0.4 s.
        _timed.localScale = Vector2.zero;
        _timed.DOScale(Vector3.one, 0.3f).SetDelay(0.1f);
        _free.localScale = Vector2.zero;
        _free.DOScale(Vector3.one, 0.3f).SetDelay(0.2f);
        _toss.localScale = Vector2.zero;
        _toss.DOScale(Vector3.one, 0.3f).SetDelay(0.3f);
        _more.localScale = Vector2.zero;
        _more.DOScale(Vector3.one, 0.3f).SetDelay(0.4f);

        RunInX(_setting, _sSetting, _pSetting).SetDelay(0.5f).SetEase(Ease.OutBack);
        // The callback is tied to the video button's tween, which starts at 0.5 s, so it fires
        // after the last slide; the same callback is also handed to the base intro.
        RunInX(_btnVideo, _sVideo, _pVideo).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            if (callBack != null)
                callBack();
        });
        base.RunAnimationIn(callBack);
    }
 
    public override void RunAnimationOut(Action callBack = null)
    {
        base.RunAnimationOut(callBack);
    }
    public void OnBtnQuitClick()
    {
        // An interstitial is requested for slot 0 before the quit confirmation opens.
        AdmobManager.Instance.ShowFull(0);
        PageManager.Instance.PopupQuit.Show();
    }
}
