// Stand-in for the Firebase analytics manager: each event is said on the console.
using System;
using UnityEngine;

public class FirebaseAnalytiaManager : MonoBehaviour
{
    public static FirebaseAnalytiaManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void LogOpen(string eventName)
    {
        Console.WriteLine("Analytics: " + eventName);
    }
}
