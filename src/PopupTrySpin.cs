/*
 * Offers a trial of the first spinner not owned: ShowPopup picks it and shows its sprite, or does
 * nothing when all are owned; Try hides the popup and starts a timed game with that sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTrySpin : PageBase
{
    [SerializeField] private Image _imgSpin;
    private int _index;

    public void ShowPopup()
    {
        _index = GameData.Instance.ListSpins.FindIndex(s => !PopupSpinnerShop.IsOwned(s));
        if (_index < 0)
        {
            return;
        }
        _imgSpin.sprite = GameData.Instance.SpritesSpine[_index];
        Show();
    }

    public void OnButtonTryClick()
    {
        Hide();
        GameData.IsTryNewSpin = true;
        PageManager.Instance.HomePage.OnButtonTimedClick();
        GameController.Instance._spinner.ChangeSprite(GameData.Instance.SpritesSpine[_index]);
    }
}
