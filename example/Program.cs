/*
 * Builds and starts the scene, then runs one console action per input line and prints the screen
 * after each; input ending without quit still calls Application.Quit.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Start();
        Console.WriteLine(Scene.Describe());
        string action;
        while (!Player.HasQuit && (action = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + action);
            }
            Scene.Act(action);
            Console.WriteLine(Scene.Describe());
        }
        if (!Player.HasQuit)
        {
            Application.Quit();
        }
    }
}
