using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Opens the Title scene, then reads one command a line from standard input and prints what it
    /// did; Debug.Log lines are printed as they come.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Game.Setup();
            SceneManager.LoadScene("Title");
            EngineHost.Step();
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    Console.WriteLine(Commands.Run(line));
                }
            }
        }
    }
}
