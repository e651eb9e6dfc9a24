/*
 * Popup whose close handler only plays the button click sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class PopupAGiftForYou : PageBase
{
    public void OnButtonCloseClick()
    {
        SoundController.Instance.SoundButtonClick();
    }
}
