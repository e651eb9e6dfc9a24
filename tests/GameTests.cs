/*
 * Drives the game end to end through Scene's text commands, then checks the text Scene.Describe
 * returns, static game state and console output. Each test instance redirects the console, clears
 * PlayerPrefs and starts the scene, so every test begins at the home page with nothing saved.
 * Actions are strings run in order by Act: taps on a named handler or button, swipes given by two
 * points, waits and quit. Parallel runs are turned off for the assembly because every test shares
 * the console, PlayerPrefs, Time.timeScale and the game's static singletons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Tests show this swipe sets the spinner turning with positive angular velocity and raises the
    /// score, while SwipeBack pushes it the other way.
    /// </summary>
    private const string SwipeAround = "swipe 900 960 900 1400";
    private const string SwipeBack = "swipe 540 500 180 500";
    /// <summary>
    /// xUnit builds a new instance for each test, so each test reads only its own console output
    /// through this writer.
    /// </summary>
    private readonly StringWriter _console = new StringWriter();

    /// <summary>
    /// The console is redirected before Scene.Start so output written during start, such as the
    /// analytics open event, is captured, and PlayerPrefs are cleared first so no earlier test's
    /// coins or level load.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(_console);
        PlayerPrefs.DeleteAll();
        Scene.Start();
    }

    /// <summary>
    /// Runs the actions in the given order and describes the scene once, after the last one, so
    /// screens in between are never returned.
    /// </summary>
    private static string Act(params string[] actions)
    {
        foreach (var action in actions)
        {
            Scene.Act(action);
        }
        return Scene.Describe();
    }

    /// <summary>
    /// Tests check only the sign: positive after SwipeAround, negative after two SwipeBack swipes.
    /// </summary>
    private static float SpinnerVelocity
    {
        get { return GameController.Instance._spinner.Rigid.angularVelocity; }
    }

    [Fact]
    public void StartOpensHomeWithTheCoinTotalThenOffersATrySpin()
    {
        // M1 is saved before a second Scene.Start, so the restart must load it into the home
        // page's coin text.
        PlayerPrefs.SetInt("M1", 42);
        PlayerPrefs.Save();
        Scene.Start();
        var screen = Scene.Describe();
        Assert.StartsWith("[HomePage]", screen);
        Assert.Contains("[PopupTrySpin] Spin a2", screen);
        Assert.Equal("42", PageManager.Instance.TotalCoin.text);
        Assert.Contains("Analytics: Open game", _console.ToString());
    }

    [Fact]
    public void TimedSpinEndsInTheFinishPopupAndKeepsTheHighScore()
    {
        // A timed game starts with a 20:0 countdown, and waiting 21 passes it. The finish popup
        // shows the score cut to an int, so a score of 1234.7 shows as 1234.
        Assert.Contains("Time \"20:0\"", Act("tap HomePage.OnButtonTimedClick"));
        Act(SwipeAround);
        Assert.True(GameController.Score > 0);
        var screen = Act("wait 21");
        var best = (int)GameController.Score;
        Assert.Contains($"[FinishPopup] Score \"{best}\" Word", screen);
        Assert.Contains(PageManager.Instance.FinishPopup.Words, word => screen.Contains(word));
        // Share and rate leave nothing on screen, so the console output is checked instead.
        Act("tap FinishPopup.OnButtonShareClick", "tap FinishPopup.OnButtonRateClick");
        Assert.Contains("Share:", _console.ToString());
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=" + Application.identifier, _console.ToString());
        // Replay resets the countdown and shows the kept best score as HighScore.
        screen = Act("tap FinishPopup.OnButtonReplayClick");
        Assert.Contains($"Time \"20:0\" HighScore \"{best}\"", screen);
        Assert.StartsWith("[HomePage]", Act("tap GamePage.OnButtonBackClick"));
    }

    [Fact]
    public void SwipeDirectionAroundTheSpinnerSetsWhichWayItTurns()
    {
        Act("tap HomePage.OnButtonTimedClick", SwipeAround);
        Assert.True(SpinnerVelocity > 0);
        Act(SwipeBack, SwipeBack);
        Assert.True(SpinnerVelocity < 0);
    }

    [Fact]
    public void TimeoutIgnoresSwipesAndFinishesOnceTheSpinnerStops()
    {
        // After 19 waited seconds, a further swipe finds the game in Timeout. From there a back
        // swipe leaves the velocity positive, and the finish popup comes only after a longer wait.
        Act("tap HomePage.OnButtonTimedClick", SwipeAround, "wait 19", SwipeAround);
        Assert.Equal(GameState.Timeout, GameController.State);
        Assert.DoesNotContain("[FinishPopup]", Act(SwipeBack));
        Assert.True(SpinnerVelocity > 0);
        Assert.Contains("[FinishPopup]", Act("wait 20"));
        Assert.Equal(GameState.Finish, GameController.State);
    }

    [Fact]
    public void BackWhileSpinningPausesUntilResumeAndMenuGoesHome()
    {
        Act("tap HomePage.OnButtonTimedClick", SwipeAround);
        // Back during play opens the pause popup and sets Time.timeScale to 0, so a one-second
        // wait leaves the score unchanged until resume.
        Assert.Contains("[PausePopup]", Act("tap GamePage.OnButtonBackClick"));
        var score = GameController.Score;
        Act("wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(score, GameController.Score);
        Act("tap PausePopup.OnButtonResumeClick");
        Assert.True(GameController.Score > score);
        // Menu from the pause popup returns home and restores a time scale of 1.
        Assert.StartsWith("[HomePage]", Act("tap GamePage.OnButtonBackClick", "tap PausePopup.OnButtonMenuClick"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FreeSpinRaisesProgressAndCoinsWithoutACountdown()
    {
        var screen = Act("tap HomePage.OnButtonFreeClick", SwipeAround);
        Assert.DoesNotContain("Time", screen);
        Assert.Contains("Progress 0.6", screen);
        Act("wait 2");
        // Coins follow the score at one per thousand, truncated, so a score of 2500 gives 2.
        Assert.Equal((int)(GameController.Score / 1000), GameData.TotalCoin);
        Assert.True(GameData.TotalCoin > 0);
    }

    [Fact]
    public void LevelUpToFivePausesWithThePopupThatLeadsToTheShop()
    {
        // M3 holds the saved level, so 4 here reaches LV.5 after one swipe and a one-second wait.
        PlayerPrefs.SetInt("M3", 4);
        var screen = Act("tap HomePage.OnButtonFreeClick", SwipeAround, "wait 1");
        Assert.Contains("Level \"LV.5\"", screen);
        Assert.Contains("[PopupLevelUp]", screen);
        Assert.Equal(0, Time.timeScale);
        // The level-up raises TargetAngle above 1000, and its popup keeps time stopped until the
        // shop button restores the scale.
        Assert.True(GameController.TargetAngle > 1000);
        Assert.Contains("[PopupSpinnerShop]", Act("tap PopupLevelUp.OnButtonGoToShop"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelUpPopupShowsAtLevelFiveAndAtUnlockLevelsOnly()
    {
        // Setting Level alone must pause at 5 and 10 but not at 6 or 11, and PlayGame after each
        // check lets the next level start unpaused.
        foreach (var level in new[] { 5, 6, 10, 11 })
        {
            GameController.Level = level;
            Assert.Equal(level == 5 || level == 10, Time.timeScale == 0);
            GameController.Instance.PlayGame();
        }
    }

    [Fact]
    public void TossShowsTheGamePageWithNoSpinnerAndNoCounters()
    {
        var screen = Act("tap HomePage.OnButtonTossClick");
        // Toss shows only Back and the video-coins button on the game page.
        Assert.Contains("[GamePage] Back back VideoCoins", screen);
        Assert.DoesNotContain("Spinner", screen);
        Assert.StartsWith("[HomePage]", Act("tap GamePage.OnButtonBackClick"));
    }

    [Fact]
    public void QuitFromThePopupSavesProgressForTheNextRun()
    {
        // Two swipes, then back and menu, leave coins, level and progress above zero before
        // quitting.
        Act("tap HomePage.OnButtonTimedClick", SwipeAround, SwipeAround, "tap GamePage.OnButtonBackClick", "tap PausePopup.OnButtonMenuClick");
        // No closes the quit popup. Yes sets Player.HasQuit, and the five values read next must
        // load unchanged after the restart.
        Assert.DoesNotContain("[PopupQuit]", Act("tap HomePageAnimation.OnBtnQuitClick", "tap PopupQuit.OnButtonNoClick"));
        Act("tap HomePageAnimation.OnBtnQuitClick", "tap PopupQuit.OnButtonYesClick");
        Assert.True(Player.HasQuit);
        var saved = new[] { GameData.TotalCoin, GameController.Level, GameController.HighScore, GameController.AngleProgress, GameController.TargetAngle };
        Scene.Start();
        Assert.Equal(saved, new[] { GameData.TotalCoin, GameController.Level, GameController.HighScore, GameController.AngleProgress, GameController.TargetAngle });
        Assert.True(GameData.TotalCoin > 0 && GameController.Level > 0 && GameController.AngleProgress > 0);
        // After DeleteAllPlayerPref a fresh start loads zero coins, level, high score and
        // progress, and TargetAngle is left out of that sum.
        GameController.Instance.DeleteAllPlayerPref();
        Scene.Start();
        Assert.Equal(0, GameData.TotalCoin + GameController.Level + GameController.HighScore + GameController.AngleProgress);
    }

    [Fact]
    public void BoughtSpinnerIsSavedAndPlayedInTheNextGame()
    {
        // At level 5 with 600 coins the second spinner, a2, is bought, and the 100 left shows it
        // cost 500. After quit and restart its price reads 0, marking it owned, and a timed game
        // plays it.
        PlayerPrefs.SetInt("M3", 5);
        GameData.TotalCoin = 600;
        Assert.Contains("Spin a2 Price \"Selected\"", Act("tap HomePage.OnButtonShopClick", "tap Next", "tap Buy"));
        Act("quit");
        Scene.Start();
        Assert.Equal(100, GameData.TotalCoin);
        Assert.Equal(0, GameData.Instance.ListSpins[1].CoinsPrice);
        Assert.Contains("Spinner a2", Act("tap HomePage.OnButtonTimedClick"));
    }

    [Fact]
    public void BuyButtonSelectsOwnedAndAsksForLevelOrCoinsOtherwise()
    {
        // At level 10 with 600 coins the second spinner is bought and selected. The third costs
        // more than the 100 left and the fourth needs level 15, so each Buy gives a different
        // popup.
        PlayerPrefs.SetInt("M3", 10);
        GameData.TotalCoin = 600;
        Act("tap HomePage.OnButtonShopClick", "tap Next", "tap Buy");
        Assert.Equal(1, GameData.CurrentSpinSelected);
        Assert.Contains("[PopupNotEnoughCoin]", Act("tap Next", "tap Buy"));
        Assert.Contains("[PopupNotEnoughLevel]", Act("tap Next", "tap Buy"));
        Assert.Equal(3, PopupNotEnoughLevel.LevelSelected);
        Assert.Contains("[PopupCoinShop]", Act("tap PopupNotEnoughLevel.OnButtonUnlockCoinClick"));
        Assert.Equal(15, GameData.Instance.ListSpins[3].LevelUnlock);
        // Going back to the first spinner and pressing Buy only selects it, leaving the coins at
        // 100.
        Act("tap Previous", "tap Previous", "tap Previous", "tap Buy");
        Assert.Equal(0, GameData.CurrentSpinSelected);
        Assert.Equal(100, GameData.TotalCoin);
    }

    [Fact]
    public void TrySpinPlaysOneTimedGameThenOffersNothingOnceAllAreOwned()
    {
        // Trying the offered spinner plays one timed game with a2, and once it finishes the game
        // is back to a1.
        Assert.Contains("Spinner a2", Act("tap PopupTrySpin.OnButtonTryClick"));
        Assert.Contains("Spinner a1", Act(SwipeAround, "wait 21"));
        // With every spinner free and unlocked there is nothing left to try, so the popup no
        // longer shows on returning home.
        foreach (var spin in GameData.Instance.ListSpins)
        {
            spin.CoinsPrice = 0;
            spin.LevelUnlock = 0;
        }
        Assert.DoesNotContain("[PopupTrySpin]", Act("tap FinishPopup.OnButtonHomeMenuClick", "wait 1"));
    }

    [Fact]
    public void OrderSpinSortsTheSpritesByTheirNumber()
    {
        // Names are sorted by their number, not as text: text order puts a10 before a2, number
        // order gives a1, a2, a10.
        GameData.Instance.SpritesSpine = new[] { "a10", "a2", "a1" }.Select(n => new Sprite { name = n }).ToList();
        GameData.Instance.OrderSpin();
        Assert.Equal(new[] { "a1", "a2", "a10" }, GameData.Instance.SpritesSpine.Select(s => s.name));
    }

    [Fact]
    public void CoinPurchaseAddsCoinsOnlyOnceTheStoreCompletesIt()
    {
        // The 5000-coin button asks the store for CoinsKey[1]. Coins stay at 0 until the test
        // invokes the completion callback with that key, which then adds 5000.
        Act("tap PageManager.OnButtonMorecoinClick", "tap Coins5000");
        Assert.Contains(UnityIapKey.CoinsKey[1] + " unpaid", _console.ToString());
        Assert.Equal(0, GameData.TotalCoin);
        UnityIap.Instance.OnPurchasingComplete(UnityIapKey.CoinsKey[1]);
        Assert.Equal(5000, GameData.TotalCoin);
    }

    [Fact]
    public void RemoveAdsPurchaseDisablesItsButton()
    {
        // Tapping RemoveAds alone sets nothing. Only the completion callback with the remove-ads
        // product id sets the flag and disables the button.
        Act("tap RemoveAds");
        Assert.False(AdmobManager.IsRemoveAds);
        UnityIap.Instance.OnPurchasingComplete("com.fidgetspinner.figet.spinnyfidget.figetspinner.fingerspinner.removeads");
        Assert.True(AdmobManager.IsRemoveAds);
        Assert.Contains("RemoveAds (can't be pressed)", Scene.Describe());
    }

    [Fact]
    public void VideoButtonOffersMoreCoinsEveryFiveLevels()
    {
        // The video reward is 200 coins at level 0 and 220 at level 5. Tapping it prints the
        // stub's no-ad message.
        Assert.Contains("VideoCoins \"200\"", Scene.Describe());
        GameController.Level = 5;
        Assert.Contains("VideoCoins \"220\"", Scene.Describe());
        Act("tap Video");
        Assert.Contains("no ad", _console.ToString());
    }

    [Fact]
    public void SettingsAndMoreGamesOpenAndClose()
    {
        // The settings and more-games pages each close through their own Hide handler.
        Assert.Contains("[SettingPopup]", Act("tap HomePage.OnButtonSettingClick"));
        Assert.DoesNotContain("[SettingPopup]", Act("tap SettingPopup.Hide"));
        Assert.Contains("[MoreGamePage]", Act("tap HomePage.OnButtonMoregameClick"));
        Assert.DoesNotContain("[MoreGamePage]", Act("tap MoreGamePage.Hide"));
    }
}
