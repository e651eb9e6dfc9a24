using UnityEngine;

/// <summary>
/// Uses PageBase show and hide unchanged. Start and Update are empty.
/// </summary>
public class PopupBonus : PageBase
{
 
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
