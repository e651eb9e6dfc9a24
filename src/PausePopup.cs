/*
 * Pause popup that mutes all audio through AudioListener.pause while shown. Resume restores
 * timeScale and the Running state. Menu restores timeScale first, then calls
 * GamePage.OnButtonBackClick2, which finds the state still Pause and returns to the home page.
 */
using UnityEngine;
using DG.Tweening;
public class PausePopup : PageBase
{
    public override void Show()
    {
        AudioListener.pause = true;
        base.Show();
    }
    public override void Hide()
    {
        AudioListener.pause = false;
        base.Hide();
    }
    public void OnButtonResumeClick()
    {
        SoundController.Instance.SoundButtonClick();
        Hide();
        Time.timeScale = 1;
        GameController.State = GameState.Running;
    }

    public void OnButtonMenuClick()
    {
        SoundController.Instance.SoundButtonClick();
        Time.timeScale = 1;
        Hide();
        PageManager.Instance.GamePage.OnButtonBackClick2();
    }
}
