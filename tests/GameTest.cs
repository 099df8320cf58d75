using System;
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from no save and the Title scene, built by the example's scene builders, and
    /// plays through the example's commands.
    /// </summary>
    public abstract class GameTest
    {
        static GameTest()
        {
            Game.Setup();
        }

        protected GameTest()
        {
            EngineHost.Reset();
            PlayerPrefs.DeleteAll();
            UnityEngine.Random.InitState(1);
            Run("scene Title");
        }

        protected static string Run(params string[] commands)
        {
            return string.Join("\n", commands.Select(Commands.Run));
        }

        protected static GameObject Find(string name)
        {
            return Commands.Find(name);
        }

        protected static T Get<T>(string name)
        {
            return Find(name).GetComponent<T>();
        }

        /// <summary>The Text or TMP text an object shows.</summary>
        protected static string Label(string name)
        {
            GameObject go = Find(name);
            return go.GetComponent<Text>()?.text ?? go.GetComponent<TextMeshProUGUI>().text;
        }

        protected static int Count(string name)
        {
            return EngineHost.Objects.Count(go => go.name == name);
        }

        /// <summary>What was logged, standard output and error, while the action ran.</summary>
        protected static string Logged(Action action)
        {
            TextWriter output = Console.Out;
            TextWriter error = Console.Error;
            var log = new StringWriter();
            Console.SetOut(log);
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
                Console.SetError(error);
            }
            return log.ToString();
        }
    }
}
