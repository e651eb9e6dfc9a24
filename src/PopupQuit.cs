/*
 * Quit confirmation: Yes calls Application.Quit, and No only hides the popup.
 */
using UnityEngine;
using DG.Tweening;
public class PopupQuit : PageBase
{
    public void OnButtonYesClick()
    {
        Application.Quit();
    }
    public void OnButtonNoClick()
    {
        Hide();
    }
}
