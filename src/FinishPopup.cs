/*
 * End-of-round popup that shows the truncated score and a random word, then requests a full-screen
 * ad. Its buttons route back into the current mode or to the home page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FinishPopup : PageBase
{
    [SerializeField] private Text _txtResultScore;
    [SerializeField] private Text txtWord;
    public List<string> Words;

    public override void Show()
    {
        _txtResultScore.text = ((int)GameController.Score).ToString();
        base.Show();
        // Random.Range with ints excludes the upper bound, so any index of Words can be picked;
        // the list must not be empty.
        txtWord.text = Words[Random.Range(0, Words.Count)];
        AdmobManager.Instance.ShowFull(2);
    }

    public void OnButtonBackClick()
    {
        Hide();
        // Replay restarts whichever mode was being played: Toss mode goes through StartToss, and
        // every other mode through StartGame.
        if (GameController.PlayMode == PlayMode.Toss)
        {
            GameController.Instance.StartToss();
        }
        else
        {
            GameController.Instance.StartGame();
        }
    }
    
    public void OnButtonShareClick()
    {
        AndroidShare.Instance.Share();
    }
    
    public void OnButtonRateClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    
    public void OnButtonFacebookClick()
    {
        
    }
    
    public void OnButtonReplayClick()
    {
        OnButtonBackClick();
    }

    public void OnButtonHomeMenuClick()
    {
        PageManager.Instance.HomePage.Show();
        PageManager.Instance.GamePage.Hide();
        Hide();
    }
}
