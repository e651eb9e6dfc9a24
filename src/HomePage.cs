/*
 * Home menu. Each mode button plays the click sound, stores the chosen PlayMode on GameController
 * and switches to the game page; Toss starts through StartToss instead of StartGame. The shared
 * coin counter is hidden while this page is shown and shown again when it hides.
 */
using UnityEngine;
using DG.Tweening;

public class HomePage : PageBase
{

    public override void Show()
    {
        base.Show();
        PageManager.Instance.ObjTotalCoin.SetActive(false);
    }
    public override void Hide()
    {
        base.Hide();
        PageManager.Instance.ObjTotalCoin.SetActive(true);
    }
    public void OnButtonTimedClick()
    {
        SoundController.Instance.SoundButtonClick();
        GameController.PlayMode = PlayMode.Survival;
        Play();
    }
    public void OnButtonFreeClick()
    {
        SoundController.Instance.SoundButtonClick();
        GameController.PlayMode = PlayMode.FreeSpin;
        Play();
    }
    public void OnButtonTossClick()
    {
        SoundController.Instance.SoundButtonClick();
        GameController.PlayMode = PlayMode.Toss;
        PlayTossMode();
    }
    public void OnButtonMoregameClick()
    {
        SoundController.Instance.SoundButtonClick();
        PageManager.Instance.MoreGamePage.Show();
    }
    /// <summary>
    /// PlayMode must be set before GamePage.Show, because Show reads it to choose the mode layout;
    /// the page switch runs before StartGame.
    /// </summary>
    public void Play()
    {
        Hide();
        PageManager.Instance.GamePage.Show();
        GameController.Instance.StartGame();
    }

    public void OnButtonShopClick()
    {
        PageManager.Instance.SpinnerShopPopup.IsShowFull = true;
        PageManager.Instance.SpinnerShopPopup.Show();
    }
    public void PlayTossMode()
    {
        Hide();
        PageManager.Instance.GamePage.Show();
        GameController.Instance.StartToss();
    }

    public void OnButtonSettingClick()
    {
        SoundController.Instance.SoundButtonClick();
        PageManager.Instance.SettingPopup.Show();
    }
}
