using System;
using UnityEngine;

// The host's part: loads the menu scene, then plays typed commands until the input ends.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Load("menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Commands.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }
}
