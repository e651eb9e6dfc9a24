/*
 * Base class for the pages and popups. Show activates the object, fades the CanvasGroup in and
 * animates the inner popup according to ShowMode. Hide plays the reverse and deactivates the
 * object when the fade completes. Awake must run first to record the resting position that the
 * PopIn slide returns to.
 */
using DG.Tweening;
using UnityEngine;

public class PageBase : MonoBehaviour
{
    [SerializeField] private CanvasGroup _canvasGroup;
    [SerializeField] private RectTransform _popup;
    [SerializeField] private ShowMode _showMode;
    private Vector2 _defaultPosition;

    public virtual void Awake()
    {
        _defaultPosition = _popup.anchoredPosition;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        _canvasGroup.alpha = 0f;
        // SetUpdate(true) runs the tweens on unscaled time, so pages still animate while
        // Time.timeScale is 0 during a pause.
        _canvasGroup.DOFade(1f, 0.3f).SetUpdate(true);
        // Killing the popup's running tweens keeps a half-finished Hide from fighting the new
        // animation.
        _popup.DOKill();
        if (_showMode == ShowMode.PopIn)
        {
            // Vector2.up * 100 also sets x to 0; only y slides back to the saved default.
            _popup.anchoredPosition = Vector2.up * 100f;
            _popup.DOAnchorPosY(_defaultPosition.y, 0.3f).SetUpdate(true);
        }
        else if (_showMode == ShowMode.ZoomOut)
        {
            _popup.localScale = Vector3.one * 0.5f;
            _popup.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
        }
    }

    public virtual void Hide()
    {
        _popup.DOKill();
        _canvasGroup.DOFade(0f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        if (_showMode == ShowMode.PopIn)
        {
            _popup.DOAnchorPosY(-100f, 0.3f).SetUpdate(true);
        }
        else if (_showMode == ShowMode.ZoomOut)
        {
            _popup.localScale = Vector3.one;
            _popup.DOScale(Vector3.one * 0.9f, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
        }
    }

    private void OnDrawGizmos()
    {
        // Editor wiring while gizmos draw: a CanvasGroup is added only if neither the field nor
        // the object has one, and an unset popup is taken from a child named Popup.
        if (_canvasGroup == null
            && GetComponent<CanvasGroup>() == null)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
        if (_popup == null)
        {
            _popup = transform.Find("Popup").GetComponent<RectTransform>();
        }
    }
}
