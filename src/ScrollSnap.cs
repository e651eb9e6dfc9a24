/*
 * Keeps the spinner shop's current page within ListData's range and reports every move to
 * OnScrollValueChanged, even one clamped at an end, e.g. Next on the last page.
 */
using System;
using UnityEngine;

public class ScrollSnap : MonoBehaviour
{
    public Action<int> OnScrollValueChanged;
    public int CurrentPage;

    public void NextScreen()
    {
        GoToScreen(CurrentPage + 1);
    }

    public void PreviousScreen()
    {
        GoToScreen(CurrentPage - 1);
    }

    public void GoToScreen(int page)
    {
        CurrentPage = Mathf.Clamp(page, 0, PageManager.Instance.SpinnerShopPopup.ListData.Count - 1);
        if (OnScrollValueChanged != null) OnScrollValueChanged(CurrentPage);
    }
}
