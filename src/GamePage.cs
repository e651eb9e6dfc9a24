/*
 * Drives the in-game HUD. It binds score, high score, level and the progress bar to GameController
 * change events, shows the control groups that fit the current play mode, and routes the back
 * button either to pausing or to leaving for the home page. Awake registers the static Instance
 * and the pause-button icon. Start fills the texts and subscribes to the events. Show runs on each
 * entry to pick the mode layout, and outside code pushes speed and countdown text through
 * UpdateSpeed and UpdateTime.
 */
using com.cyborgAssets.inspectorButtonPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GamePage : PageBase
{
    /// <summary>
    /// Assigned in Awake; holds the most recently awoken GamePage.
    /// </summary>
    public static GamePage Instance;
    [SerializeField] private GameObject _timedGroup;
    [SerializeField] private GameObject _freeGroup;

    [SerializeField] private Text _txtSpineSpeed;
    [SerializeField] private Text _txtTimeCountDown;

    [SerializeField] private Text _txtScore;
    [SerializeField] private Text _txtLevel;
    [SerializeField] private Text _txtHighScore;
    [SerializeField] private Image _progressBar;
    [SerializeField] private Image _btnPauseImg;
    [SerializeField] private Sprite _spritePause;
    [SerializeField] private Sprite _spriteBack;

    public override void Awake()
    {
        Instance = this;
        base.Awake();
        // Shows the pause icon while the game is running and the back icon in any other state; the
        // subscribed handler keeps it matched to later state changes.
        _btnPauseImg.sprite = GameController.State == GameState.Running ? _spritePause : _spriteBack;
        GameController.OnGameStateChanged += () =>
        {
            _btnPauseImg.sprite = GameController.State == GameState.Running ? _spritePause : _spriteBack;
        };
    }

    private void Start()
    {
        // The int cast drops any fractional part of the score before it is shown.
        _txtScore.text = ((int)GameController.Score).ToString();
        _txtHighScore.text = ((int)GameController.HighScore).ToString();
        GameController.OnScoreChanged += () =>
        {
            _txtScore.text = ((int)GameController.Score).ToString();
        };
        GameController.OnHighScoreChanged += () =>
        {
            _txtHighScore.text = ((int)GameController.HighScore).ToString();
        };
        // The fill is the share of TargetAngle reached so far; Image.fillAmount clamps it to 0..1.
        _progressBar.fillAmount = GameController.AngleProgress / GameController.TargetAngle;
        GameController.OnAngleProgressChanged += () =>
        {
            _progressBar.fillAmount = GameController.AngleProgress / GameController.TargetAngle;
        };
        _txtLevel.text = $"LV.{GameController.Level}";
        GameController.OnLevelChanged += () =>
        {
            _txtLevel.text = $"LV.{GameController.Level}";
        };
    }

    public override void Show()
    {
        base.Show();
        // Survival shows both groups, FreeSpin shows only the free group, and any other mode, such
        // as Toss, shows neither.
        if (GameController.PlayMode == PlayMode.Survival)
        {
            SetTimmedMode();
        }
        else if (GameController.PlayMode == PlayMode.FreeSpin)
        {
            SetFreeMode();
        }
        else
        {
            SetTossMode();
        }

    }
    public override void Hide()
    {
        base.Hide();
        GameController.Instance.HideSpinner();
    }

    private void SetTimmedMode()
    {
        if (!_timedGroup.activeInHierarchy)
        {
            _timedGroup.SetActive(true);
        }
        _freeGroup.gameObject.SetActive(true);
    }

    private void SetFreeMode()
    {
        if (_timedGroup.activeInHierarchy)
        {
            _timedGroup.SetActive(false);
        }
        _freeGroup.gameObject.SetActive(true);
    }

    private void SetTossMode()
    {
        _timedGroup.SetActive(false);
        _freeGroup.gameObject.SetActive(false);
    }

    public void OnButtonSpinShopClick()
    {
        SoundController.Instance.SoundButtonClick();
        PageManager.Instance.SpinnerShopPopup.Show();
    }
    public void OnButtonBackClick()
    {
        SoundController.Instance.SoundButtonClick();
        // While running, back means pause: an interstitial is requested for slot 1, time is frozen
        // and the pause popup is shown. In any other state, back leaves for the home page, stops
        // the game and silences the spinner sound.
        if (GameController.State == GameState.Running)
        {
            AdmobManager.Instance.ShowFull(1);
            Time.timeScale = 0;
            GameController.State = GameState.Pause;
            PageManager.Instance.PausePopup.Show();
        }
        else
        {
            this.Hide();
            PageManager.Instance.HomePage.Show();
            GameController.Instance.StopGame();
            SoundController.Instance.SpinnerSound.Stop();
        }
    }
    /// <summary>
    /// Same as OnButtonBackClick without the interstitial. PausePopup's menu button calls it while
    /// the state is still Pause, so it takes the leave-for-home branch.
    /// </summary>
    public void OnButtonBackClick2()
    {
        SoundController.Instance.SoundButtonClick();
        if (GameController.State == GameState.Running)
        {
            GameController.State = GameState.Pause;
            Time.timeScale = 0;
            PageManager.Instance.PausePopup.Show();
        }
        else
        {
            this.Hide();
            PageManager.Instance.HomePage.Show();
            GameController.Instance.StopGame();
            SoundController.Instance.SpinnerSound.Stop();
        }
    }

    public void UpdateSpeed(int speed)
    {
        // Mathf.Abs drops the sign, so a speed of -15 reads "15/Second".
        _txtSpineSpeed.text = $"{Mathf.Abs(speed)}/Second";
    }

    public void UpdateTime(string strTime)
    {
        _txtTimeCountDown.text = strTime;
    }
}
