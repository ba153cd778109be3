// The scenes and prefabs, built in code where the engine would load them from assets. Objects are
// named as the scripts find them; values an asset would hold are plain numbers; art is left blank.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes its objects directly while Engine.Load has building set, so no Awake runs
/// until the builder returns; only then do all new objects get Awake, Start and the first end of
/// frame together.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Register has to run before the first Engine.Load, since Load looks names up here and an
        // unknown name leaves the current scene in place. AddScene overwrites by name, so calling
        // Register twice is harmless. The name "Main" runs MainGame.
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Option", Option);
        Engine.AddScene("Rank", Rank);
        Engine.AddScene("UpgradeMenu", UpgradeMenu);
        Engine.AddScene("Shop", Shop);
        Engine.AddScene("Puzzle", Puzzle);
        Engine.AddScene("Main", MainGame);
        Engine.AddScene("Test", Test);
    }

    /// <summary>
    /// The local position is zeroed after parenting, so a child starts exactly at its parent's
    /// position. Activity is set last, after the object is placed in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
            g.transform.localPosition = Vector3.zero;
        }
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Sets the world position, so it overrides the zero local offset that Make gives a child. It
    /// returns the same object, so calls can chain as Make(...).At(...).AddComponent.
    /// </summary>
    static GameObject At(this GameObject g, Vector3 position)
    {
        g.transform.position = position;
        return g;
    }

    /// <summary>
    /// Panels start inactive, so Engine.Active skips them and their children. They are left out of
    /// Objects and show, and their scripts get no Awake, Start or Update until something activates
    /// them.
    /// </summary>
    static GameObject Panel(string name, GameObject parent) => Make(name, parent, false);

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The box centre is raised by centerY; monsters use 0.5 with a height of 1. Engine.Overlaps
    /// pairs two boxes only when at least one of them is a trigger.
    /// </summary>
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger, float centerY = 0)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        box.center = new Vector3(0, centerY, 0);
        return box;
    }

    static Camera MainCamera(Vector3 position, Quaternion rotation)
    {
        var g = Make("Main Camera").At(position);
        // The MainCamera tag is what Camera.main looks for, and Show needs that camera to print
        // screen points for colliders.
        g.tag = "MainCamera";
        g.transform.rotation = rotation;
        return g.AddComponent<Camera>();
    }

    /// <summary>The GameData and SoundManager that every scene holds; the scripts destroy the copies.</summary>
    static void Common()
    {
        // Every scene builder calls this first, so each load creates fresh copies alongside any
        // kept ones.
        Make("GameData").AddComponent<GameData>();
        var sound = Make("SoundManager");
        var manager = sound.AddComponent<SoundManager>();
        AudioSource Source(string name) => Make(name, sound).AddComponent<AudioSource>();
        manager.MenuSound = Source("MenuSound");
        // Only MenuSound plays by itself: Engine.Awake calls Play on an AudioSource with
        // playOnAwake, once the builder has returned. The other sources stay silent until a script
        // plays them.
        manager.MenuSound.playOnAwake = true;
        manager.PuzzleSound = Source("PuzzleSound");
        manager.MainGameSound = Source("MainGameSound");
        manager.ButtonSfx = Source("ButtonSfx");
        manager.ShootSfx = Source("ShootSfx");
        manager.FlipCardSfx = Source("FlipCardSfx");
    }

    static void Splash()
    {
        Common();
        var manager = Make("SplashScreenManager").AddComponent<SplashScreenManager>();
        // The button is an inactive child of the manager, so it stays hidden until activated.
        manager.TapToContinueButton = Panel("TapToContinueButton", manager.gameObject);
    }

    static void MainMenu()
    {
        Common();
        var manager = Make("MainMenuManager").AddComponent<MainMenuManager>();
        var g = manager.gameObject;
        manager.Crystal = Label("Crystal", g);
        manager.Coin = Label("Coin", g);
        manager.LackOfCoinPanel = Panel("LackOfCoinPanel", g);
        manager.ConfirmationPanel = Panel("ConfirmationPanel", g);
        manager.QuitGamePanel = Panel("QuitGamePanel", g);
    }

    static void Option()
    {
        Common();
        var manager = Make("OptionMenuManager").AddComponent<OptionMenuManager>();
        var g = manager.gameObject;
        manager.ChoosingOptionPanel = Make("ChoosingOptionPanel", g);
        manager.SoundButton = Make("SoundButton", manager.ChoosingOptionPanel).AddComponent<Button>();
        // The Image gives the button a sprite slot, and show prints the sprite's name there; that
        // is why both sprites are given names.
        manager.SoundButton.gameObject.AddComponent<Image>();
        manager.MuteMusicSprite = new Sprite { name = "MuteMusicSprite" };
        manager.PlayMusicSprite = new Sprite { name = "PlayMusicSprite" };
        manager.MainGameTutorialPanel = Panel("MainGameTutorialPanel", g);
        manager.PuzzleGameTutorialPanel = Panel("PuzzleGameTutorialPanel", g);
        // Pages numbered 1 to 7 go into indexes 0 to 6 of arrays the manager already holds. Each
        // page is an inactive child of its own tutorial panel.
        for (int i = 0; i < 7; i++)
        {
            manager.MainTutorialPage[i] = Panel("MainTutorialPage" + (i + 1), manager.MainGameTutorialPanel);
            manager.PuzzleTutorialPage[i] = Panel("PuzzleTutorialPage" + (i + 1), manager.PuzzleGameTutorialPanel);
        }
    }

    static void Rank()
    {
        Common();
        var manager = Make("RankMenuManager").AddComponent<RankMenuManager>();
        // Labels Score1 to Score5 fill indexes 0 to 4.
        for (int i = 0; i < 5; i++) manager.ScoreText[i] = Label("Score" + (i + 1), manager.gameObject);
    }

    static void UpgradeMenu()
    {
        Common();
        var manager = Make("UpgradeMenuManager").AddComponent<UpgradeMenuManager>();
        var g = manager.gameObject;
        // Builds an inactive panel holding a Lv label and a Cost label for each stat. For example,
        // "Health" alone gives LvHealth and CostHealth.
        GameObject Stats(string name, params string[] stats)
        {
            var panel = Panel(name, g);
            foreach (var stat in stats)
            {
                Label("Lv" + stat, panel);
                Label("Cost" + stat, panel);
            }
            return panel;
        }
        // Unlike the other panels, this one is made active, so it shows when the scene loads.
        manager.ChoosingUpgradePanel = Make("ChoosingUpgradePanel", g);
        manager.EarthUpgradePanel = Stats("EarthUpgradePanel", "Attack", "AttSpeed", "Health");
        manager.FireUpgradePanel = Stats("FireUpgradePanel", "Attack", "AttSpeed", "Health");
        manager.WaterUpgradePanel = Stats("WaterUpgradePanel", "Attack", "AttSpeed", "Health");
        manager.WindUpgradePanel = Stats("WindUpgradePanel", "Attack", "AttSpeed", "Health");
        manager.MainTUpgradePanel = Stats("MainTUpgradePanel", "Health");
        manager.HeroUpgradePanel = Stats("HeroUpgradePanel", "Attack", "AttSpeed");
        manager.LackOfCrystalPanel = Panel("LackOfCrystalPanel", g);
        manager.ConfirmationPanel = Panel("ConfirmationPanel", g);
        manager.MaxLevelUpgradePanel = Panel("MaxLevelUpgradePanel", g);
        manager.AmountCrystal = Label("AmountCrystal", g);
    }

    static void Shop()
    {
        Common();
        var manager = Make("CashShopManager").AddComponent<CashShopManager>();
        var g = manager.gameObject;
        manager.CrystalAmount = Label("CrystalAmount", g);
        manager.CoinAmount = Label("CoinAmount", g);
        manager.TicketAmount = Label("TicketAmount", g);
        manager.LackOfTicketPanel = Panel("LackOfTicketPanel", g);
        manager.ConfirmationPanel = Panel("ConfirmationPanel", g);
    }

    /// <summary>Eighteen face-down cards in three rows of six before a camera looking along z; each
    /// pair of cards, Card1 and Card2 and so on, shares a material name.</summary>
    static void Puzzle()
    {
        Common();
        MainCamera(new Vector3(0, 0, -10), Quaternion.identity);
        for (int i = 0; i < 18; i++)
        {
            // The column is i % 6 and the row is i / 6. Card1 (i=0) lands at (-3.75, 2, 0) and
            // Card18 (i=17) at (3.75, -2, 0), so columns sit 1.5 apart and rows 2 apart, centred
            // on the origin.
            var card = Make("Card" + (i + 1)).At(new Vector3((i % 6 - 2.5f) * 1.5f, (1 - i / 6) * 2f, 0));
            card.tag = "Card";
            card.transform.rotation = Quaternion.Euler(0, 270, 0);
            // A solid box gives each card a collider, so show prints its screen point for the tap
            // command. Because no card is a trigger, cards never raise trigger events with each
            // other.
            Box(card, new Vector3(1, 1.5f, 0.1f), false);
            card.AddComponent<CardStatus>();
            // i / 2 + 1 pairs neighbours: Card1 and Card2 get CardFace1, and Card17 and Card18 get
            // CardFace9.
            card.AddComponent<Renderer>().material = new Material { name = "CardFace" + (i / 2 + 1) };
        }
        var g = Make("CardManager");
        var manager = g.AddComponent<CardManager>();
        g.AddComponent<TouchCard>();
        // The duration of 60 matches the "60" the DurationText label starts with.
        manager.cardGameDuration = 60;
        manager.scoreText = Label("ScoreText", g, "0").gameObject;
        manager.durationText = Label("DurationText", g, "60").gameObject;
        manager.RewardPanel = Panel("RewardPanel", g);
        manager.RewardPanelDescription = Label("RewardPanelDescription", manager.RewardPanel, "TIME   UP,   YOU   GET");
        manager.CrystalText = Label("CrystalText", manager.RewardPanel);
        manager.ExitPanel = Panel("ExitPanel", g);
        manager.PuzzelTutorialPage1 = Panel("PuzzelTutorialPage1", g);
        manager.PuzzelTutorialPage2 = Panel("PuzzelTutorialPage2", g);
        manager.PuzzelTutorialPage3 = Panel("PuzzelTutorialPage3", g);
        manager.PuzzelTutorialPage4 = Panel("PuzzelTutorialPage4", g);
        manager.PuzzelTutorialPage5 = Panel("PuzzelTutorialPage5", g);
        manager.PuzzelTutorialPage6 = Panel("PuzzelTutorialPage6", g);
        manager.PuzzelTutorialPage7 = Panel("PuzzelTutorialPage7", g);
    }

    /// <summary>
    /// The order here ties together roads[i], bullets[i] and the spawner number i + 1 in MainGame.
    /// </summary>
    static readonly string[] Elements = { "Earth", "Fire", "Water", "Wind" };

    /// <summary>A camera looks down on the MainTower at the centre. Four roads, 90 degrees apart,
    /// run from their spawners 12 units out straight to it; road n brings the nth element's
    /// monsters. The Stone, whose local z axis points up, holds the four towers 4 units out, one on
    /// each road, with their attack areas, dead models and bullet generators.</summary>
    static void MainGame()
    {
        Common();
        // The camera sits 20 units up and is turned 90 degrees about x, so it looks straight down.
        var camera = MainCamera(new Vector3(0, 20, 0), Quaternion.Euler(90, 0, 0));
        var mainTower = Make("MainTower");
        mainTower.tag = "Tower";
        var main = mainTower.AddComponent<TowerAttribute>();
        main.towerCollider = Box(mainTower, new Vector3(2, 2, 2), true);
        main.Healthbar = Bar(mainTower, camera);
        var destruction = mainTower.AddComponent<Animator>();
        destruction.enabled = false;
        destruction.AddClip(null, 1, "DeadMainTower", false);

        var hero = Make("Hero").At(new Vector3(0, 2, 0)).AddComponent<HeroBehaviour>();
        hero.gameObject.AddComponent<Animator>();
        hero.MainTower = mainTower;
        // The bullet is registered at "Bullet/HeroBullet" and detached from the scene. Its speed
        // is set on the prefab itself.
        hero.BulletHero = Bullet("HeroBullet", typeof(HeroBullet));
        hero.BulletHero.GetComponent<HeroBullet>().speed = 5;

        var stone = Make("Stone");
        stone.transform.rotation = Quaternion.Euler(-90, 0, 0);
        var rotating = stone.AddComponent<RotatingTower>();
        rotating.Hero = hero.gameObject;
        // Road i points Earth along +z, Fire along +x, Water along -z and Wind along -x. Earth's
        // tower is therefore at (0,0,4) and its spawner at (0,0,12).
        Vector3[] roads = { Vector3.forward, Vector3.right, Vector3.back, -Vector3.right };
        System.Type[] bullets = { typeof(EarthBullet), typeof(FireBullet), typeof(WaterBullet), typeof(WindBullet) };
        for (int i = 0; i < 4; i++)
        {
            string element = Elements[i];
            var at = roads[i] * 4;
            // At sets the world position, so each tower lands on its road whatever the Stone's
            // rotation.
            var tower = Make(element + "Tower", stone).At(at);
            tower.tag = "Tower";
            var attribute = tower.AddComponent<TowerAttribute>();
            attribute.towerCollider = Box(tower, new Vector3(1, 2, 1), true);
            attribute.Healthbar = Bar(tower, camera);
            // The dead model is an inactive child of the Stone, in the same spot as the live
            // tower.
            attribute.DeadTower = Make("Dead" + element + "Tower", stone, false).At(at);
            attribute.DeadTower.AddComponent<DestroyTower>();
            attribute.EnterStoneBox = Make(element + "EnterStoneBox").At(at);
            attribute.EnterStoneBox.tag = "EnterStone";
            Box(attribute.EnterStoneBox, new Vector3(2, 2, 2), true);
            // AddPrefab detaches the box, so it exists only as a prefab at paths such as
            // "EnterStoneBox/Fire". The tower still keeps its reference to it.
            Engine.AddPrefab("EnterStoneBox/" + element, attribute.EnterStoneBox);

            var area = Make(element + "TowerAttackArea", stone).At(at);
            area.tag = "TowerAttackArea";
            // This trigger spans 4 by 4 around the tower, so monsters on that road enter it before
            // they reach the tower's own 1 by 1 box.
            Box(area, new Vector3(4, 2, 4), true);
            var attack = area.AddComponent<TowerAttack>();
            attack.bulletPrefab = Bullet(element + "Bullet", bullets[i]);
            // The generator is a child of the area, placed 2 units above the tower.
            attack.bulletGenerator = Make(element + "BulletGenerator", area).At(at + Vector3.up * 2);
            // The chained assignment points both TowerAttribute and MotherTower at the same tower
            // object.
            attack.TowerAttribute = attack.MotherTower = tower;
            attack.MainTower = mainTower;
            attribute.AttackArea = area;
            // Sets RotatingTower's public field named, for example, EarthTowerArea. If no such
            // public instance field exists, GetField returns null and the build throws.
            typeof(RotatingTower).GetField(element + "TowerArea").SetValue(rotating, area);

            Make("SpawnerRoad" + (i + 1)).At(roads[i] * 12);
            // Each element gets ten prefabs, levels 1 to 10, for forty monsters in all.
            for (int level = 1; level <= 10; level++) Monster(element, level);
        }

        var wave = Make("WaveManager").AddComponent<WaveManager>();
        var w = wave.gameObject;
        wave.MainScoreText = Label("MainScoreText", w);
        wave.MainWaveText = Label("MainWaveText", w);
        wave.CountdownPanel = Panel("CountdownPanel", w);
        wave.CountdownText = Label("CountdownText", wave.CountdownPanel);
        wave.ExitPanel = Panel("ExitPanel", w);
        wave.WinLosePanel = Panel("WinLosePanel", w);
        wave.WinOrLoseText = Label("WinOrLoseText", wave.WinLosePanel);
        wave.WaveWinLosePanelText = Label("WaveWinLosePanelText", wave.WinLosePanel);
        wave.ScoreWinLosePanelText = Label("ScoreWinLosePanelText", wave.WinLosePanel);
        wave.CoinWinLoseText = Label("CoinWinLoseText", wave.WinLosePanel);
        // These names count from TutorialPage0, unlike the 1-based pages in the other scenes.
        for (int i = 0; i < 7; i++) wave.TutorialPage[i] = Panel("TutorialPage" + i, w);
        wave.CreateMonster = Make("CreateMonster");
        wave.CreateMonster.AddComponent<CreateMonster>();

        var hud = Make("TowerHealthBar");
        hud.AddComponent<TowerHealthBar>();
        // Each bar is a TowerBar holding a panel with an Image, made in the order Main, Fire,
        // Water, Earth, Wind.
        foreach (var tower in new[] { "Main", "Fire", "Water", "Earth", "Wind" })
            Make(tower + "TowerHealthBarPanel", Make(tower + "TowerBar", hud)).AddComponent<Image>();
    }

    /// <summary>A tower's health bar, above it, turning with the camera.</summary>
    static Image Bar(GameObject tower, Camera camera)
    {
        // The tower's position is read at call time. For the Stone's towers, which are placed
        // first, the canvas lands at (x, 2, z) above each one.
        var canvas = Make("HealthBarCanvas", tower).At(tower.transform.position + Vector3.up * 2);
        canvas.AddComponent<FollowingCamera>().MainCamera = camera;
        return Make("HealthBar", canvas).AddComponent<Image>();
    }

    static GameObject Bullet(string name, System.Type script)
    {
        var bullet = Make(name);
        // Engine.Step moves each Rigidbody by velocity × 0.02 every physics step. Its small
        // trigger box reports hits through OnTriggerEnter.
        bullet.AddComponent<Rigidbody>();
        Box(bullet, new Vector3(0.3f, 0.3f, 0.3f), true);
        bullet.AddComponent(script);
        Engine.AddPrefab("Bullet/" + name, bullet);
        return bullet;
    }

    /// <summary>A monster prefab at the path CreateMonster loads; health, attack and score rise
    /// with the level.</summary>
    static void Monster(string element, int level)
    {
        // For example, Earth at level 3 becomes SlimeEarthLv3, loaded from "Object/Monster/Earth
        // Monster/SlimeEarthLv3"; at level 7 it is ElementalEarthLv7.
        string name = (level <= 5 ? "Slime" : "Elemental") + element + "Lv" + level;
        var monster = Make(name);
        monster.tag = "Enemy";
        Box(monster, new Vector3(0.6f, 1, 0.6f), false, 0.5f);
        monster.AddComponent<NavMeshAgent>().speed = 1;
        var animator = monster.AddComponent<Animator>();
        animator.AddClip("Attack", 1, "Attack", true);
        animator.AddClip("Dead", 1, "Dead", false);
        var attribute = monster.AddComponent<MonsterAttribute>();
        attribute.MonsterElement = element;
        // Level 1 gives 60 health, 10 attack and 10 score; level 10 gives 600, 55 and 100.
        attribute.MaxMonsterHealth = attribute.MonsterHealthRemaining = 60 * level;
        attribute.AttackPointMonster = 5 + 5 * level;
        attribute.GiveScore = 10 * level;
        // The canvas sits under an inner child named for the element, 1.5 units up. At uses world
        // space, and the monster still sits where Make put it.
        var canvas = Make("HealthBarCanvas", Make(element + "Monster", monster)).At(Vector3.up * 1.5f);
        canvas.AddComponent<HealthBar>();
        Make("HealthBar", Make("HealthBarBG", canvas)).AddComponent<Image>();
        var pick = Make("PickEnemy", monster);
        pick.tag = "PickEnemy";
        // PickEnemy uses layer 8 and a solid unit box, separate from the body collider.
        pick.layer = 8;
        Box(pick, Vector3.one, false, 0.5f);
        // Registering last detaches the finished hierarchy from the scene, with all its children.
        Engine.AddPrefab("Object/Monster/" + element + " Monster/" + name, monster);
    }

    /// <summary>An agent that TestJalan drives along x, starting inside a trigger tagged Tower that
    /// stops it when it comes back; and an object that MoveUp raises.</summary>
    static void Test()
    {
        Common();
        // The agent's 0.5 box spans x from -2.25 to -1.75, and the tower's unit box spans -2 to
        // -1. They overlap at load, so Load records them as touching and no OnTriggerEnter is
        // sent.
        var agent = Make("Agent").At(new Vector3(-2, 0, -0.025f));
        agent.AddComponent<NavMeshAgent>().speed = 1;
        Box(agent, new Vector3(0.5f, 0.5f, 0.5f), false);
        agent.AddComponent<TestJalan>();
        var tower = Make("Tower").At(new Vector3(-1.5f, 0, -0.025f));
        tower.tag = "Tower";
        Box(tower, Vector3.one, true);
        // MoveUp starts one unit above the origin.
        Make("MoveUp").At(new Vector3(0, 1, 0)).AddComponent<MoveUp>();
    }
}
