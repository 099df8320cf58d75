using System;
using System.Linq;
using STGandDragons.Script;
using STGandDragons.Script.Common.UI;
using STGandDragons.Script.MainGame;
using STGandDragons.Script.MainGame.EnemysSprite;
using STGandDragons.Script.MainGame.EnemysSprite.ShotPattern;
using STGandDragons.Script.MainGame.EnemysSprite.SpawnPattern;
using STGandDragons.Script.MainGame.PlayerScript;
using STGandDragons.Script.MainGame.PlayerScript.Shot;
using STGandDragons.Script.MainGame.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The five stage scenes share one shape; they differ in the spawn pattern, the shot patterns
    /// and the enemy prefabs. Enemies stand where they spawn (their paths were animations).
    /// </summary>
    public static partial class Scenes
    {
        private static readonly Type[] _spawnPatterns = { typeof(Stage1SpawnEnemyPattern), typeof(Stage2SpawnEnemyPattern), typeof(Stage3SpawnEnemyPattern), typeof(Stage4SpawnEnemyPattern), typeof(Stage5SpawnEnemyPattern) };
        private static readonly Type[] _zakoShots = { typeof(Stage1Zako_Shot), typeof(Stage2Zako_Shot), typeof(Stage2Zako_Shot), typeof(Stage4Zako_Shot), typeof(Stage4Zako_Shot) };
        private static readonly Type[] _miniBossShots = { typeof(Stage1MiniBoss_Shot), typeof(Stage2MiniBoss_Shot), typeof(Stage2MiniBoss_Shot), typeof(Stage2MiniBoss_Shot), typeof(Stage2MiniBoss_Shot) };
        private static readonly Type[] _bossShots = { typeof(Stage1Boss_Shot), typeof(Stage2Boss_Shot), typeof(Stage3Boss_Shot), typeof(Stage4Boss_Shot), typeof(Stage5Boss_Shot) };

        /// <summary>Enough for each boss to start in its first wave.</summary>
        private static readonly float[] _bossHitPoints = { 250, 250, 350, 450, 550 };

        public static void Stage(int stage)
        {
            CommonSE();
            Obj("GameStopper").AddComponent<GamePause>();
            SoundEffects();

            GameObject score = Obj("Score");
            score.AddComponent<TextMeshProUGUI>();
            score.AddComponent<Animator>();
            Add<Score>(score, "_scoreMagnificationJson", Game.ScoreMagnificationJson);

            GameObject effect = EffectPrefab();
            Add<PlayerSpawner>(Obj("PlayerSpawner"), "_player", Enumerable.Range(0, 25).Select(i => PlayerPrefab(i, effect)).ToArray());

            GameObject bullets = Obj("EnemyBullets");
            Add<EnemyBulletFactory>(Obj("EnemyBulletFactory"), "_bulletPrefab", Enumerable.Range(0, 12).Select(BulletPrefab).ToArray(), "_enemyBulletParent", bullets);

            GameObject warning = Obj("Warning");
            warning.AddComponent<AudioSource>();
            GameObject spawner = Obj("SpawnEnemys");
            Add<SpawnEnemys>(spawner, "enemysPrefab", EnemyPrefabs(stage, effect), "enemyBulletParent", bullets);
            Add(spawner, _spawnPatterns[stage - 1], "_warningAnime", warning.AddComponent<Animator>());

            GameObject hitPointBar = Obj("BossHitPointBer");
            hitPointBar.AddComponent<Slider>();
            hitPointBar.AddComponent<Animator>();
            hitPointBar.AddComponent<BossHitPointBer>();

            GameOverAndClear();
            PauseMenu();

            GameObject background = Obj("Background");
            background.AddComponent<SpriteRenderer>().sprite = new Sprite("Background");
            Add<BackgroundScroll>(background, "_scrollSpeed", 0.5f, "_imageSize", 5f);
            Obj("Debag_GibScore").AddComponent<Debag_GibScore>();
            Obj("TouchArea").AddComponent<EmptyImage>();
            Done();
        }

        private static void SoundEffects()
        {
            GameObject go = Obj("SEController");
            var se = go.AddComponent<SEController>();
            se.coin = go.AddComponent<AudioSource>();
            se.playerShoot = go.AddComponent<AudioSource>();
            se.playerLaserShoot = go.AddComponent<AudioSource>();
            se.playerMofuShoot = go.AddComponent<AudioSource>();
            se.playerCharging = go.AddComponent<AudioSource>();
            se.playerChargeShoot = go.AddComponent<AudioSource>();
            se.playerDestroyed = go.AddComponent<AudioSource>();
            se.enemyDamaged = go.AddComponent<AudioSource>();
            se.enemyDestroyed = go.AddComponent<AudioSource>();
            se.bossDestroyed = go.AddComponent<AudioSource>();
            se.enemyShoots = Enumerable.Range(0, 6).Select(_ => go.AddComponent<AudioSource>()).ToArray();
        }

        private static void GameOverAndClear()
        {
            GameObject gameOverObject = Obj("GameOver");
            GameObject panel = Obj("GameOverPanel", null, false);

            GameObject ad = Obj("AdButton", panel);
            GameObject adWindow = Obj("AdFailedWindow", panel, false);
            Button(ad, null);
            var adSense = Add<AdSense>(ad, "_windowPrefab", adWindow);
            Add<Adbutton>(ad, "_countDownText", Label(Obj("AdCountDown", ad)));
            ad.GetComponent<Button>().onClick.AddListener(adSense.OnContinueButton);
            Label(adWindow, "広告を再生できませんでした");
            Button(Obj("AdOKButton", adWindow), adSense.OnOKButton);

            GameObject clearPanel = Obj("ClearPanel", null, false);
            var clearMenu = Obj("ClearMenuButton", clearPanel).AddComponent<ClearMenuButton>();
            Button(clearMenu.gameObject, clearMenu.OnTapResetButton);

            Button continueButton = Button(Obj("Continue", panel), null);
            Button exitButton = Button(Obj("Exit", panel), null);
            var gameOver = Add<GameOver>(gameOverObject, "_adSense", adSense, "_gameOverPrefab", panel, "_ContinueButton", continueButton,
                "_exitButton", exitButton, "_gameClearPrefab", clearPanel);
            gameOverObject.AddComponent<STGAnalytics>();
            continueButton.onClick.AddListener(gameOver.Continue);
            exitButton.onClick.AddListener(gameOver.ExitButton);

            GameObject count = Obj("ContinueCount", panel);
            Add<ContinueCount>(count, "_continueButtonText", Label(count));
            GameObject price = Obj("ContinuePrice", panel);
            Add<ContinuePrice>(price, "_continuPriceText", Label(price));
            GameObject tickets = Obj("TicketCount", panel);
            Label(tickets);
            Add<TicketCount>(tickets, "_adSense", adSense);
        }

        private static void PauseMenu()
        {
            GameObject panel = Obj("PausePanel", null, false);
            GameObject menuButton = Obj("MainGameMenuButton");
            var menu = Add<MainGameMenuButton>(menuButton, "_pasueMenuPrefab", panel);
            Button(menuButton, menu.OnTapOpenMenuButton).gameObject.AddComponent<OKSoundButton>();
            Button(Obj("CloseButton", panel), menu.OnTapCloseMenuButton).gameObject.AddComponent<CancelSoundButton>();
            Button(Obj("ResetButton", panel), menu.OnTapResetButton).gameObject.AddComponent<OKSoundButton>();
            Button(Obj("BackHomeButton", panel), menu.OnBackHomeButton).gameObject.AddComponent<OKSoundButton>();
        }

        /// <summary>Index rule of PlayerSpawner: 0-9 the first character's levels, then 5 a character.</summary>
        private static GameObject PlayerPrefab(int index, GameObject effect)
        {
            int level = index < 10 ? index + 1 : (index - 10) % 5 + 1;
            GameObject player = WithSprite(EngineHost.Prefab(PlayerName(index)), Game.PlayerLayer, 0.05f);
            player.AddComponent<AudioSource>();
            Add<Player>(player, "_hitPoint", 2 + level / 2, "_effectPrefab", effect);
            player.AddComponent<PlayerController>();
            switch (index < 10 ? 0 : (index - 10) / 5 + 1)
            {
                case 0:
                    Add<CreateShot_Type0>(player, "_shotPrefab", ShotPrefab("Shot", level, effect), "_shotWayCount", level / 3 * 2 + 1);
                    break;
                case 1:
                    Add<CreateShot_Type1>(player, "_shotPrefab", ShotPrefab("Laser", level, effect, true), "_shotWayCount", level);
                    break;
                case 2:
                    GameObject shot = ShotPrefab("MofuShot", level, effect);
                    Add<PlayerShotType2>(shot, "_lifeTime", 600f);
                    Add<CreateShot_Type2>(player, "_shotPrefab", shot, "_shotWayCount", level + 2);
                    break;
                default:
                    GameObject charge = ShotPrefab("ChargeShot", level, effect);
                    Add<PlayerShotType3>(charge, "_shotMaxSize", 3f, "_shotMinPower", 0.5f);
                    Add<CreateShot_Type3>(player, "_mainShotPrefab", charge, "_subShotPrefab", ShotPrefab("SubShot", level, effect), "_shotWayCount", 3);
                    break;
            }
            return player;
        }

        private static GameObject ShotPrefab(string name, int power, GameObject effect, bool laser = false)
        {
            GameObject shot = WithSprite(EngineHost.Prefab(name), Game.PlayerShotLayer, 0.1f);
            shot.AddComponent<Rigidbody2D>();
            Add<PlayerShot>(shot, "_effectPrefab", effect, "_thermalPower", (float)power, "_razerMode", laser);
            return shot;
        }

        /// <summary>Bullets 4, 5, 10 and 11 fly the spiral of EnemyBullet_Close.</summary>
        private static GameObject BulletPrefab(int index)
        {
            GameObject bullet = WithSprite(EngineHost.Prefab("Bullet" + index), Game.EnemyBulletLayer, 0.04f);
            bullet.AddComponent<Rigidbody2D>();
            bullet.AddComponent<EnemyBullet>();
            if (index == 4 || index == 5 || index == 10 || index == 11)
            {
                bullet.AddComponent<EnemyBullet_Close>();
            }
            return bullet;
        }

        /// <summary>Types 0-2 are small fry, the last one the boss, those between mini bosses.</summary>
        private static GameObject[] EnemyPrefabs(int stage, GameObject effect)
        {
            int boss = stage <= 2 ? 4 : stage == 3 ? 5 : 6;
            GameObject item = ItemPrefab("PointItem");
            GameObject bossItem = ItemPrefab("BossPointItem");
            bossItem.AddComponent<BossPointItem>();
            var enemies = new GameObject[boss + 1];
            for (int type = 0; type <= boss; type++)
            {
                bool zako = type < 3;
                GameObject enemy = WithSprite(EngineHost.Prefab(type == boss ? "Boss" : zako ? "Zako" + type : "MiniBoss" + type), Game.EnemyLayer, type == boss ? 0.5f : 0.35f);
                Add<Enemy>(enemy, "_hitPoint", type == boss ? _bossHitPoints[stage - 1] : zako ? 3f : 30f, "_effectPlefab", effect,
                    "_score", type == boss ? 20 : zako ? 1 : 5, "_itemPlefab", type == boss ? bossItem : item);
                enemy.AddComponent((type == boss ? _bossShots : zako ? _zakoShots : _miniBossShots)[stage - 1]);
                if (type == boss)
                {
                    enemy.AddComponent<Boss>();
                }
                enemies[type] = enemy;
            }
            return enemies;
        }

        private static GameObject ItemPrefab(string name)
        {
            GameObject item = WithSprite(EngineHost.Prefab(name), Game.ItemLayer, 0.1f);
            Add<PointItem>(item, "_speed", 3f);
            return item;
        }

        private static GameObject EffectPrefab()
        {
            GameObject effect = EngineHost.Prefab("Effect");
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<EnemyDefeatEffect>();
            return effect;
        }

        private static GameObject WithSprite(GameObject go, int layer, float radius)
        {
            go.layer = layer;
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(go.name);
            go.AddComponent<CircleCollider2D>().radius = radius;
            return go;
        }
    }
}
