/*
 * Shows the coin reward for watching a rewarded ad and, when IsAdd is set, opens that ad on click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonVideo : MonoBehaviour
{
    public Text TxtCoinValue;

    public int _coinValue;

    public bool IsAdd = true;

    private void OnEnable()
    {
        UpdateCoinValue();
    }

    void Start()
    {
        if (IsAdd)
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                AdmobManager.Instance.ShowRewardedAds();
            });
        }
        GameController.OnLevelChanged += UpdateCoinValue;
    }

    public void BtnAdsCoin()
    {
        AdmobManager.Instance.ShowRewardedAds();
    }

    void UpdateCoinValue()
    {
        // Integer division raises the reward every five levels: level 12 gives 12 / 5 = 2, so 200
        // + 40 = 240.
        _coinValue = 200 + GameController.Level / 5 * 20;

        TxtCoinValue.text = _coinValue.ToString();
    }
}
