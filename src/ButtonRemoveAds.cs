/*
 * Keeps a Button disabled while ads are removed and enabled otherwise. The rule is applied once at
 * Start and again on every AdmobManager remove-ads change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonRemoveAds : MonoBehaviour {
    void Start () 
    {
        var button = GetComponent<Button>();
        if (AdmobManager.IsRemoveAds)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
        
        AdmobManager.OnRemoveAdsChanged += () =>
        {
            if (AdmobManager.IsRemoveAds)
            {
                button.interactable = false;              
            }
            else
            {
                button.interactable = true;               
            }
        };
    }
}
