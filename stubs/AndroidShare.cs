// Stand-in for the phone's share sheet: says on the console what would be shared.
using System;
using UnityEngine;

public class AndroidShare : MonoBehaviour
{
    public static AndroidShare Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void Share()
    {
        Console.WriteLine("Share: https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
}
