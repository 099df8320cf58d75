using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// What the Unity project holds besides its scenes: the layer matrix, the data assets and the
    /// scenes in the build.
    /// </summary>
    public static class Game
    {
        public const int PlayerLayer = 8;
        public const int PlayerShotLayer = 9;
        public const int EnemyLayer = 10;
        public const int EnemyBulletLayer = 11;
        public const int ItemLayer = 12;

        public static TextAsset CharactersJson { get; private set; }

        public static TextAsset ScoreMagnificationJson { get; private set; }

        public static void Setup()
        {
            int[] layers = { 0, PlayerLayer, PlayerShotLayer, EnemyLayer, EnemyBulletLayer, ItemLayer };
            foreach (int a in layers)
            {
                foreach (int b in layers)
                {
                    Physics2D.IgnoreLayerCollision(a, b, !Collide(a, b) && !Collide(b, a));
                }
            }

            string data = Path.Combine(AppContext.BaseDirectory, "Data");
            CharactersJson = new TextAsset(File.ReadAllText(Path.Combine(data, "CharactersData.json")));
            ScoreMagnificationJson = new TextAsset(File.ReadAllText(Path.Combine(data, "ScoreMagnification.json")));

            EngineHost.AddScene("Title", Scenes.Title);
            EngineHost.AddScene("HomeScene", Scenes.Home);
            EngineHost.AddScene("CharacterSelectScene", Scenes.CharacterSelect);
            EngineHost.AddScene("StageSelectScene", Scenes.StageSelect);
            EngineHost.AddScene("TicketScene", Scenes.Ticket);
            EngineHost.AddScene("SettingScene", Scenes.Setting);
            EngineHost.AddScene("Development", Scenes.Development);
            EngineHost.AddScene("CharactersDataTestScene", Scenes.CharactersDataTest);
            for (int stage = 1; stage <= 5; stage++)
            {
                int number = stage;
                EngineHost.AddScene("Stage" + number + "Scene", () => Scenes.Stage(number));
            }
        }

        private static bool Collide(int a, int b)
        {
            return (a == PlayerLayer && (b == EnemyBulletLayer || b == ItemLayer)) || (a == PlayerShotLayer && b == EnemyLayer);
        }
    }
}
