/*
 * Moves UI RectTransforms with DOTween anchored-position tweens for page transitions. The
 * in-animations snap the element to a start position on one or both axes and then tween it to a
 * target. The out-animations tween from wherever the element stands to a point with one axis
 * replaced. Every helper writes into the shared _tempAnchor scratch vector before it starts its
 * tween, and most of them return the Tweener so callers can chain or kill it. RunAnimationIn and
 * RunAnimationOut are empty here and virtual, so derived pages supply their own sequences.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimationBase : MonoBehaviour
{
    /// <summary>
    /// Tween length in seconds, used by the helpers that pass Duration to DOAnchorPos.
    /// </summary>
    public float Duration = 0.5f;

    [HideInInspector] public bool IsRunning;

    public virtual void RunAnimationOut(Action callBack = null)
    {
    }


    public virtual void RunAnimationIn(Action callBack = null)
    {
    }

    /// <summary>
    /// Scratch position reused by every helper. Vector2 is a struct, so DOAnchorPos receives a
    /// copy, and a later call cannot alter a tween that has already started.
    /// </summary>
    private Vector2 _tempAnchor;

    /// <summary>
    /// Keeps the element's current x, jumps it to the given y, then tweens to target after delay.
    /// For example, an element at (120, 50) with y = -800 starts from (120, -800). The callback
    /// runs on completion only if it is non-null.
    /// </summary>
    public Tweener RunInY(RectTransform obj, int y, Vector2 target, float delay = 0,
        Action callBack = null)
    {
        _tempAnchor.y = y;
        _tempAnchor.x = obj.anchoredPosition.x;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration).SetDelay(delay).OnComplete(() =>
        {
            if (callBack != null) callBack();
        });
    }

    public Tweener RunInY(RectTransform obj, int y, Vector2 target, float delay = 0)
    {
        _tempAnchor.y = y;
        _tempAnchor.x = obj.anchoredPosition.x;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration).SetDelay(delay);
    }

    public Tweener RunInY(RectTransform obj, int y, Vector2 target)
    {
        _tempAnchor.y = y;
        _tempAnchor.x = obj.anchoredPosition.x;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration);
    }


    /// <summary>
    /// Same as RunInY on the horizontal axis: y is kept and x is overwritten before the tween.
    /// </summary>
    public Tweener RunInX(RectTransform obj, int x, Vector2 target, float delay = 0,
        Action callBack = null)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = obj.anchoredPosition.y;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration).SetDelay(delay).OnComplete(() =>
        {
            if (callBack != null) callBack();
        });
    }

    public Tweener RunInX(RectTransform obj, int x, Vector2 target, float delay = 0)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = obj.anchoredPosition.y;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration).SetDelay(delay);
    }

    public Tweener RunInX(RectTransform obj, int x, Vector2 target)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = obj.anchoredPosition.y;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration);
    }

    /// <summary>
    /// Tweens from the current position to the same x with the given y, without snapping first, and
    /// calls callBack on completion when one is given.
    /// </summary>
    public Tweener RunOutY(RectTransform obj, int y, float delay = 0, Action callBack = null)
    {
        _tempAnchor.y = y;
        _tempAnchor.x = obj.anchoredPosition.x;

        return obj.DOAnchorPos(_tempAnchor, Duration).SetDelay(delay).OnComplete(() =>
            {
                if (callBack != null) callBack();
            }
        );
    }

    public Tweener RunOutY(RectTransform obj, int y, float delay = 0)
    {
        _tempAnchor.y = y;
        _tempAnchor.x = obj.anchoredPosition.x;

        return obj.DOAnchorPos(_tempAnchor, Duration).SetDelay(delay);
    }

    /// <summary>
    /// Starts the same tween but returns nothing, so the caller cannot chain or kill it.
    /// </summary>
    public void RunOutY(RectTransform obj, int y)
    {
        _tempAnchor.y = y;
        _tempAnchor.x = obj.anchoredPosition.x;

        obj.DOAnchorPos(_tempAnchor, Duration);
    }


    public Tweener RunOutX(RectTransform obj, int x, float delay = 0, Action callBack = null)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = obj.anchoredPosition.y;

        return obj.DOAnchorPos(_tempAnchor, 0.3f).SetDelay(delay).OnComplete(() =>
        {
            if (callBack != null) callBack();
        });
    }

    public Tweener RunOutX(RectTransform obj, int x, float delay = 0)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = obj.anchoredPosition.y;

        return obj.DOAnchorPos(_tempAnchor, Duration).SetDelay(delay);
    }

    public Tweener RunOutX(RectTransform obj, int x)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = obj.anchoredPosition.y;

        return obj.DOAnchorPos(_tempAnchor, Duration);
    }


    /// <summary>
    /// Places the element at (x, y) on both axes before tweening to target, so any previous
    /// position is discarded.
    /// </summary>
    public Tweener Run(RectTransform obj, int x, int y, Vector2 target, float delay = 0,
        Action callBack = null)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = y;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration).SetDelay(delay).OnComplete(() =>
        {
            if (callBack != null) callBack();
        });
    }

    public Tweener Run(RectTransform obj, int x, int y, Vector2 target, float delay = 0)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = y;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration).SetDelay(delay);
    }

    public Tweener Run(RectTransform obj, int x, int y, Vector2 target)
    {
        _tempAnchor.x = x;
        _tempAnchor.y = y;

        obj.anchoredPosition = _tempAnchor;

        return obj.DOAnchorPos(target, Duration);
    }
}
