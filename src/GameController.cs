/*
 * Holds the shared static game state (mode, state, score, high score, level and angle progress),
 * and each of these raises an Action when set. The Spinner adds turned degrees to Score and
 * AngleProgress every frame. Once AngleProgress passes TargetAngle, it resets, Level rises, and a
 * larger target is set. The instance configures the spinner from the shop entry, runs the survival
 * countdown, and starts, stops and pauses rounds.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public static float TimePlay;
    public static bool IsPlaying;
    public static Action OnGameStateChanged;

    private static GameState _state;
    public static PlayMode PlayMode;

    [SerializeField]
    public Spinner _spinner;
    private TimeSpan _timeSpan;
    [SerializeField] private int _duration = 20;

    public static GameState State
    {
        get { return _state; }
        // Raises OnGameStateChanged on every assignment, even when the value is unchanged.
        set
        {
            _state = value;
            if (OnGameStateChanged != null)
            {
                OnGameStateChanged();
            }
        }
    }

    public static Action OnScoreChanged;
    public static Action OnHighScoreChanged;
    static float _score = 0;

    public static float Score
    {
        get { return _score; }
        set
        {
            _score = value;
            if (OnScoreChanged != null)
            {
                OnScoreChanged();
            }

            // The high score only follows the score in Survival; other modes never raise it.
            if (value > HighScore && PlayMode == PlayMode.Survival)
            {
                HighScore = value;

                if (OnHighScoreChanged != null)
                {
                    OnHighScoreChanged();
                }
            }
        }
    }

    public static float HighScore
    {
        get { return PlayerPrefs.GetFloat("HighScore"); }
        set { PlayerPrefs.SetFloat("HighScore", value); }
    }


    private static int _level = 1;
    public static float StarTargetAngle = 2000;
    /// <summary>
    /// Starts at StarTargetAngle, but LoadData replaces it with the saved value or 1000.
    /// </summary>
    static float _target = StarTargetAngle;

    public static int Level
    {
        get
        {
            // Persisted level; PlayerPrefs returns 0 for a key that was never set.
            return PlayerPrefs.GetInt("M3");
        }
        set
        {
            PlayerPrefs.SetInt("M3", value);
            if (OnLevelChanged != null)
            {
                OnLevelChanged();
            }
            
            // Below 10, only level 5 shows the level-up popup. From 10 upward, the popup shows
            // whenever some spin in ListSpins unlocks at exactly the new level.
            if (value < 10)
            {
                if (value == 5)
                {
                    PageManager.Instance.PopupLevelUp.Show();
                }
            }
            else if (GameData.Instance.ListSpins.Find(s => s.LevelUnlock == value) != null)
            {
                PageManager.Instance.PopupLevelUp.Show();
            }
        }
    }

    public static float TargetAngle
    {
        get { return _target; }
        set { _target = value; }
    }
    public static Action OnLevelChanged;
    public static Action OnAngleProgressChanged;
    static float _angleProgress;
    private static bool isLoadedAds;

    public static float AngleProgress
    {
        get { return _angleProgress; }
        set
        {
            _angleProgress = value;
            if (OnAngleProgressChanged != null)
            {
                OnAngleProgressChanged();
            }

            
            // Requests a full-screen ad once, when progress comes within five times the spinner's
            // MaxVelocity of the target. For example, target 22000 with MaxVelocity 800 triggers
            // above 18000. This class only ever sets the flag to true.
            if (!isLoadedAds && AngleProgress > TargetAngle - Instance._spinner.MaxVelocity * 5)
            {
                isLoadedAds = true;
                AdmobManager.Instance.FullRequest(3);
            }
            
            // On passing the target, the overshoot is discarded by a nested set to 0, which raises
            // OnAngleProgressChanged again. Level++ then persists the level and fires
            // OnLevelChanged. The target grows by 5000 per level: reaching level 4 sets 2000 + 4 ×
            // 5000 = 22000.
            if (AngleProgress > TargetAngle)
            {
                AngleProgress = 0;
                Level++;
               
                TargetAngle = StarTargetAngle + Level * 5000;
            }
        }
    }

    void Start()
    {
        // Instance must be assigned before LoadData, because setting AngleProgress reads
        // Instance._spinner.
        Instance = this;
        LoadData();
        _spinner.gameObject.SetActive(false);
        _spinner.MaxVelocity = PageManager.Instance.SpinnerShopPopup.ListData[GameData.CurrentSpinSelected].MaxVelocity;
        _spinner.Coin = PageManager.Instance.SpinnerShopPopup.ListData[GameData.CurrentSpinSelected].Coin;

        UpdateMode();
        
        // When the shop scroll moves to entry i, speed and coin come from that entry, while
        // UpdateMode keeps reading the stored selection.
        PageManager.Instance.SpinnerShopPopup._scrollSnap.OnScrollValueChanged += i =>
        {
            UpdateMode();
            _spinner.MaxVelocity = PageManager.Instance.SpinnerShopPopup.ListData[i].MaxVelocity;
            _spinner.Coin = PageManager.Instance.SpinnerShopPopup.ListData[i].Coin;
        };

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Survival uses the selected spin's TimeSkip and MaxAddVelocity as they are. Other modes
    /// double the skip window and halve the drag, so 3 and 0.4 become 6 and 0.2.
    /// </summary>
    public void UpdateMode()
    {
        if (PlayMode == PlayMode.Survival)
        {
            _spinner.MaxSkip = PageManager.Instance.SpinnerShopPopup.ListData[GameData.CurrentSpinSelected].TimeSkip;
            _spinner.Friction = PageManager.Instance.SpinnerShopPopup.ListData[GameData.CurrentSpinSelected].MaxAddVelocity;
        }
        else
        {
            _spinner.MaxSkip = PageManager.Instance.SpinnerShopPopup.ListData[GameData.CurrentSpinSelected].TimeSkip * 2;
            _spinner.Friction = PageManager.Instance.SpinnerShopPopup.ListData[GameData.CurrentSpinSelected].MaxAddVelocity * 0.5f;
        }
    }

    void Update()
    {
        if (PlayMode == PlayMode.Survival && State == GameState.Running)
        {
            // Counts down only while Running. At zero it clamps to 0 and switches to Timeout, and
            // Spinner ends the round once the spin slows below 0.1.
            TimePlay -= Time.deltaTime;
            if (TimePlay < 0)
            {
                TimePlay = 0;
                State = GameState.Timeout;
            }

            IsPlaying = false;
            UpdateTimeUi();
        }
    }

    public void StartGame()
    {
        UpdateMode();
        
        if (!_spinner.gameObject.activeInHierarchy)
        {
            _spinner.gameObject.SetActive(true);
        }

        // Setting State to Stoped holds the timer; Spinner switches it to Running on the first
        // drag frame with nonzero velocity.
        ResetSpinner();
        Score = 0;
        TimePlay = _duration;
        State = GameState.Stoped;
        UpdateTimeUi();
        _spinner.transform.eulerAngles = Vector3.zero;
        _spinner.ChangeSprite(GameData.Instance.SpritesSpine[GameData.CurrentSpinSelected]);
        _spinner.SkipTime = 0;
        if (PlayMode == PlayMode.FreeSpin)
        {
            PageManager.Instance.StartShowAutoAds();
        }
        SoundController.Instance.PlaySpinSound();
    }
    
    
    public void StartToss()
    {
        if (_spinner.gameObject.activeInHierarchy)
        {
            _spinner.gameObject.SetActive(false);
        }
        Score = 0;
       
        // Spinner's input handling ignores Waitting, so the hidden spinner takes no drags in this
        // mode.
        State = GameState.Waitting;
        UpdateTimeUi();
        SoundController.Instance.PlaySpinSound();
    }

    void ResetSpinner()
    {
        _spinner.ResetSpinner();
    }

    public void HideSpinner()
    {
        _spinner.gameObject.SetActive(false);
    }

    public void StopGame()
    {
        State = GameState.Finish;
        IsPlaying = false;
        if (PlayMode == PlayMode.FreeSpin)
        {
            PageManager.Instance.StopAutoShowAds();
        }
    }

    public void UpdateTimeUi()
    {
        if (PlayMode == PlayMode.Survival)
        {
            // Shows seconds with two digits, then tenths: 7.46 s becomes 7 s 460 ms and the text
            // 07:4.
            _timeSpan = TimeSpan.FromSeconds(TimePlay);
            GamePage.Instance.UpdateTime(string.Format("{0:00}:{1:D1}", _timeSpan.Seconds,
                _timeSpan.Milliseconds / 100));
        }
    }

    void OnApplicationQuit()
    {
        SaveData();
    }

    public void LoadData()
    {
        // With nothing saved, the target is 1000 degrees and progress is zero; both values are
        // written back only by SaveData on quit.
        TargetAngle = PlayerPrefs.GetFloat("TargetAngle", 1000f);
        AngleProgress = PlayerPrefs.GetFloat("AngleProgress");
    }
    
    public void SaveData()
    {
        PlayerPrefs.SetFloat("TargetAngle", TargetAngle);
        PlayerPrefs.SetFloat("AngleProgress", AngleProgress);
    }

    [ContextMenu("DeleteAllPlayerPref")]
    public void DeleteAllPlayerPref()
    {
        PlayerPrefs.DeleteAll();
    }

    public void PauseGame()
    {
        SoundController.Instance.UpdateSpinnerSound(0, 0);
        Time.timeScale = 0;
    }

    public void PlayGame()
    {
        Time.timeScale = 1;
    }
}
