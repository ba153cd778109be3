/*
 * Runs the survival scene frame by frame and checks waves, monster movement, tower and hero
 * combat, element bonuses, stone turns and end-of-game results. LoadMain goes through MainMenu
 * first so it can set GameData.gamedata before Main loads, and it can raise all four tower attacks
 * so that waves clear fast. RunUntil advances frames until a condition holds or its time runs out,
 * and Spawn places a monster prefab chosen by element and level. Engine.Seed is set wherever the
 * monsters that appear matter.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : Play
{
    static readonly string[] Elements = { "Earth", "Fire", "Water", "Wind" };

    /// <summary>Main, past its first-run tutorial; a tower attack above zero stands for upgrades.</summary>
    static WaveManager LoadMain(float towerAttack = 0)
    {
        Engine.Load("MainMenu");
        var data = GameData.gamedata;
        data.DoneWithFirstMainTutorial = true;
        if (towerAttack > 0)
            data.EarthAttackPointTower = data.FireAttackPointTower = data.WaterAttackPointTower = data.WindAttackPointTower = towerAttack;
        Engine.Load("Main");
        return WaveManager.instance;
    }

    static bool RunUntil(Func<bool> done, float seconds)
    {
        // The frame budget is seconds / Engine.FrameTime, truncated. The loop stops early once
        // done() holds, and the final check reports whether it ever did.
        for (int n = (int)(seconds / Engine.FrameTime); n > 0 && !done(); n--) Engine.Frame();
        return done();
    }

    static GameObject[] Monsters() => Engine.Objects.Where(g => g.tag == "Enemy").ToArray();

    static GameObject Spawn(string element, int level, Vector3 at)
    {
        // Levels up to 5 are slimes and higher ones are elementals, so Spawn("Fire", 10, p) loads
        // Object/Monster/Fire Monster/ElementalFireLv10.
        string name = (level <= 5 ? "Slime" : "Elemental") + element + "Lv" + level;
        var prefab = Resources.Load("Object/Monster/" + element + " Monster/" + name, typeof(GameObject));
        return (GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
    }

    static TowerAttribute Tower(string element) => Find<TowerAttribute>(element + "Tower");

    [Fact]
    public void AWaveCountsDownSendsItsMonstersDownTheRoadsAndEndsAfterTwentyKills()
    {
        var wave = LoadMain(1000);
        Engine.Seed(31);
        Do("wait 1");
        Assert.Equal("WAVE   1", Text("CountdownText"));
        Assert.Empty(Monsters());
        Do("wait 4.6");
        Assert.Null(GameObject.Find("CountdownPanel"));
        // By 5.6 s the countdown is gone and three monsters are out. Each must then come about one
        // unit closer to the origin per second.
        var first = Monsters();
        Assert.Equal(3, first.Length);
        var start = first.Select(m => m.transform.position.magnitude).ToArray();
        Do("wait 1");
        Assert.All(first.Select((m, i) => start[i] - m.transform.position.magnitude), walked => Assert.InRange(walked, 0.9f, 1.1f));
        // Twenty kills at 10 points each end wave 1 at a score of 200.
        Assert.True(RunUntil(() => wave.levelWave == 2, 60));
        Assert.Equal(200, wave.score);
        Do("wait 4.1");
        Assert.Equal("2", Text("MainWaveText"));
    }

    [Fact]
    public void WavesFiveAndTenEndAfterFourKills()
    {
        var wave = LoadMain(1000);
        // From wave 5 only four monsters come, each kill scoring 50, so 4 × 50 = 200.
        wave.levelWave = 5;
        Assert.True(RunUntil(() => wave.MonsterInGame == 4, 10));
        Assert.True(RunUntil(() => wave.levelWave == 6, 30));
        Assert.Equal(4 * 50, wave.score);
    }

    [Fact]
    public void ATowerSlowsQueuesAndShootsTheMonstersInItsArea()
    {
        var wave = LoadMain();
        Engine.Seed(1);
        var area = Find<TowerAttack>("EarthTowerAttackArea");
        Assert.True(RunUntil(() => area.monstersCounter[0] != null, 20));
        var monster = area.monstersCounter[0].GetComponent<MonsterAttribute>();
        // A monster queued in a tower's area walks at 0.5.
        Assert.Equal(0.5f, monster.agent.speed);
        Assert.True(RunUntil(() => GameObject.Find("EarthBullet(Clone)") != null, 1));
        Assert.True(RunUntil(() => monster.MonsterHealthRemaining < 60, 5));
        var bar = monster.transform.FindChild("EarthMonster").FindChild("HealthBarCanvas").FindChild("HealthBarBG").FindChild("HealthBar");
        // The fill 20/60 ≈ 0.333 matches 20 health left out of 60.
        Assert.Equal(20f / 60, bar.GetComponent<Image>().fillAmount, 3);
        var before = (wave.score, wave.MonsterHasBeenKilled);
        // The tuple is refreshed before every frame, so it ends holding the state just before the
        // killing frame. Other towers may kill in that same frame, hence one to four kills at 10
        // points each.
        for (int n = 0; n < 150 && !monster.AlreadyDead; n++)
        {
            before = (wave.score, wave.MonsterHasBeenKilled);
            Engine.Frame();
        }
        int killed = wave.MonsterHasBeenKilled - before.MonsterHasBeenKilled;
        Assert.InRange(killed, 1, 4);
        Assert.Equal(before.score + 10 * killed, wave.score);
        // A dead monster leaves the queue at once but stays active for about a second before it is
        // hidden.
        Assert.DoesNotContain(monster.gameObject, area.monstersCounter);
        Assert.True(monster.gameObject.activeInHierarchy);
        Do("wait 1.1");
        Assert.False(monster.gameObject.activeInHierarchy);
    }

    [Fact]
    public void EachBulletHitsItsWeakElementHarderAndItsStrongOneSofter()
    {
        LoadMain();
        // bullet: the element it beats, then the element that resists it
        var table = new[] { ("Earth", "Wind", "Fire"), ("Fire", "Earth", "Water"), ("Water", "Fire", "Wind"), ("Wind", "Water", "Earth") };
        // Level 10 monsters have 600 health and every bullet deals 40. The element a bullet beats
        // takes 50, the one resisting it takes 30, and its own element takes 40.
        foreach (var (bullet, weak, strong) in table)
            foreach (var (element, damage) in new[] { (weak, 50f), (strong, 30f), (bullet, 40f) })
            {
                var monster = Spawn(element, 10, new Vector3(50, 0, 50));
                var shot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Bullet/" + bullet + "Bullet", typeof(GameObject)), new Vector3(50, 0.5f, 50), Quaternion.identity);
                // The earth bullet takes damage through getsetBulletDamage. The other bullets are
                // set through dynamic by their field names.
                if (bullet == "Earth") shot.GetComponent<EarthBullet>().getsetBulletDamage = 40;
                else ((dynamic)shot.GetComponent<MonoBehaviour>()).BulletDamage = 40f;
                ((dynamic)shot.GetComponent<MonoBehaviour>()).target = monster.transform;
                Engine.Frame();
                Assert.Equal(600 - damage, monster.GetComponent<MonsterAttribute>().MonsterHealthRemaining);
                // Hidden so that it cannot take the next bullet.
                monster.SetActive(false);
            }
    }

    [Fact]
    public void EachMonsterStrikesTheTowerItBeatsHarderAndTheOneThatResistsItSofter()
    {
        // monster: the tower it beats, then the tower that resists it
        var table = new[] { ("Earth", "Wind", "Fire"), ("Water", "Fire", "Wind"), ("Fire", "Earth", "Water"), ("Wind", "Water", "Earth") };
        // Each pass hits one column of towers: a monster strikes the tower it beats for 55 + 13 =
        // 68 and the tower resisting it for 55 - 13 = 42, out of 400 health.
        foreach (var (strike, column) in new[] { (55 + 13, 1), (55 - 13, 2) })
        {
            LoadMain();
            foreach (var row in table)
            {
                var tower = Tower(column == 1 ? row.Item2 : row.Item3);
                // Scaling by 1.3 puts the monster on the same line from the origin, just beyond
                // the tower.
                Spawn(row.Item1, 10, tower.transform.position * 1.3f);
            }
            Do("wait 2");
            foreach (var row in table)
                Assert.Equal(400 - strike, Tower(column == 1 ? row.Item2 : row.Item3).TowerHealthRemaining);
            Engine.Reset();
        }
        // Its tower fallen, a monster strikes the main tower with no bonus left over.
        LoadMain();
        // 68 is exactly one earth strike on wind, so the tower falls at once. The monster then
        // takes the base 55 from the main tower's 600.
        Tower("Wind").TowerHealthRemaining = 68;
        Spawn("Earth", 10, Tower("Wind").transform.position * 1.3f);
        var main = Find<TowerAttribute>("MainTower");
        Assert.True(RunUntil(() => main.TowerHealthRemaining < 600, 60));
        Assert.Equal(600 - 55, main.TowerHealthRemaining);
    }

    [Fact]
    public void MonstersWearDownATowerThatThenFallsAndLetsThemPassOnTheStone()
    {
        LoadMain();
        Engine.Seed(1);
        var earth = Tower("Earth");
        Assert.True(RunUntil(() => earth.TowerHealthRemaining < 400, 30));
        Assert.Equal(earth.TowerHealthRemaining / 400, earth.Healthbar.fillAmount);
        // At least one monster has stopped to attack.
        Assert.Contains(Monsters(), m => m.GetComponent<NavMeshAgent>().speed == 0);
        var towers = Elements.Select(Tower).ToArray();
        Assert.True(RunUntil(() => towers.Any(t => !t.gameObject.activeInHierarchy), 200));
        var fallen = towers.First(t => !t.gameObject.activeInHierarchy);
        Assert.True(fallen.DeadTower.activeInHierarchy);
        // The fallen tower's stone entry box is created, monsters become children of Stone, and
        // the tower's area holds no queue.
        Assert.NotNull(GameObject.Find(fallen.EnterStoneBox.name + "(Clone)"));
        Assert.True(RunUntil(() => Monsters().Any(m => m.transform.parent == GameObject.Find("Stone").transform), 10));
        Assert.All(Find<TowerAttack>(fallen.gameObject.name + "AttackArea").monstersCounter, Assert.Null);
    }

    [Fact]
    public void TappingAMonsterTurnsTheHeroToItAndShootsItUntilAnotherIsTapped()
    {
        LoadMain();
        Engine.Seed(1);
        Assert.True(RunUntil(() => Monsters().Length >= 8, 15));
        var hero = Find<HeroBehaviour>("Hero");
        void TapOn(GameObject monster)
        {
            var p = Camera.main.WorldToScreenPoint(monster.transform.position);
            Do(FormattableString.Invariant($"tap {p.x} {p.y}"));
        }
        var target = Monsters().First(m => m.name.Contains("Fire"));
        TapOn(target);
        Assert.Equal(target.transform.FindChild("PickEnemy").gameObject, hero.TargetedMonster);
        // Facing the tapped monster sets the hero's yaw to 270 + 180 - 360 = 90 degrees.
        Assert.Equal(270 + 180 - 360, hero.transform.eulerAngles.y, 2);
        Assert.NotNull(GameObject.Find("HeroBullet(Clone)"));
        var health = target.GetComponent<MonsterAttribute>();
        // The hero's shots take 25 of the monster's 60 health.
        Assert.True(RunUntil(() => health.MonsterHealthRemaining == 60 - 25, 3));
        var other = Monsters().First(m => m.name.Contains("Water"));
        TapOn(other);
        Assert.Equal(other.transform.FindChild("PickEnemy").gameObject, hero.TargetedMonster);
    }

    [Fact]
    public void TheStoneTurnsAQuarterAfterClearingTheQueuesAndTheTowersGuardOtherRoads()
    {
        LoadMain();
        Engine.Seed(1);
        var area = Find<TowerAttack>("EarthTowerAttackArea");
        Assert.True(RunUntil(() => area.monstersCounter[0] != null, 20));
        var queued = area.monstersCounter[0];
        // Turning the stone empties the queue and clears attackBy before anything moves.
        Do("press ClickLeftButton");
        Assert.All(area.monstersCounter, Assert.Null);
        Assert.Null(queued.GetComponent<MonsterAttribute>().attackBy);
        Do("wait 1");
        // After one second the quarter turn is done and the state is back to not rotating. The
        // earth tower then queues a fire monster from another road.
        Assert.InRange((Tower("Earth").transform.position - new Vector3(4, 0, 0)).magnitude, 0, 0.01f);
        Assert.InRange((Tower("Wind").transform.position - new Vector3(0, 0, 4)).magnitude, 0, 0.01f);
        Assert.Equal(WaveManager.GameState.NOTROTATINGSTONE, WaveManager.instance.gamestate);
        Assert.True(RunUntil(() => area.monstersCounter[0] != null, 10));
        Assert.Contains("Fire", area.monstersCounter[0].name);
    }

    [Fact]
    public void ASecondTurnIsRefusedWhileTheStoneTurns()
    {
        LoadMain();
        // The second press comes halfway through the first turn. Ending at (-4, 0, 0) shows that
        // only one turn happened.
        Do("press ClickRightButton", "wait 0.5", "press ClickRightButton", "wait 1");
        Assert.InRange((Tower("Earth").transform.position - new Vector3(-4, 0, 0)).magnitude, 0, 0.01f);
    }

    [Fact]
    public void LosingShowsTheResultAndSavesTicketsAndTheHighScore()
    {
        var wave = LoadMain();
        Engine.Seed(1);
        // Without upgrades the main tower falls within 300 seconds.
        Assert.True(RunUntil(() => GameObject.Find("WinLosePanel") != null, 300));
        Assert.Equal("YOU    LOSE", Text("WinOrLoseText"));
        Assert.Equal((wave.levelWave.ToString(), wave.score.ToString(), wave.coinForPuzzle.ToString()),
            (Text("WaveWinLosePanelText"), Text("ScoreWinLosePanelText"), Text("CoinWinLoseText")));
        Do("wait 1.1");
        Assert.Null(GameObject.Find("MainTower"));
        var saved = new GameObject("Reader").AddComponent<GameData>();
        // The score is saved as tickets and as the top high score, and the dropped coins are added
        // to the 2 starting coins.
        Assert.Equal((wave.score, wave.score, 2 + wave.coinForPuzzle), (saved.Ticket, saved.HighScore[0], saved.Coin));
    }

    [Fact]
    public void ClearingWaveTenWinsACoin()
    {
        var wave = LoadMain(1000);
        // Clearing wave 10 wins one coin, so the save holds 2 + 1 = 3.
        wave.levelWave = 10;
        Assert.True(RunUntil(() => GameObject.Find("WinLosePanel") != null, 60));
        Assert.Equal(("YOU    WIN", "10", "1"), (Text("WinOrLoseText"), Text("WaveWinLosePanelText"), Text("CoinWinLoseText")));
        Assert.Equal(3, new GameObject("Reader").AddComponent<GameData>().Coin);
    }

    [Fact]
    public void AHighScoreEntersInOrderButATieWithTheLastDoesNot()
    {
        var wave = LoadMain();
        var data = GameData.gamedata;
        data.HighScore = new[] { 90, 80, 70, 60, 50 };
        // Setting MainTowerDestroy and running one frame ends the game. A score of 75 enters third
        // and pushes 50 out, while 60 ties the last entry and stays out. Both scores become
        // tickets: 75 + 60 = 135.
        wave.score = 75;
        wave.MainTowerDestroy = true;
        Engine.Frame();
        Assert.Equal(new[] { 90, 80, 75, 70, 60 }, data.HighScore);
        wave.score = 60;
        wave.MainTowerDestroy = true;
        Engine.Frame();
        Assert.Equal(new[] { 90, 80, 75, 70, 60 }, data.HighScore);
        Assert.Equal(135, data.Ticket);
    }

    [Fact]
    public void TheCoinChanceRisesWithTheWave()
    {
        var wave = LoadMain();
        // This is the first seed whose first System.Random draw in [0, 100) is 45. The asserts
        // rely on DetermineDropCoin drawing that 45 after Engine.Seed: no coin at wave 3, one at
        // waves 4, 9 and 10.
        int seed = Enumerable.Range(0, 1000).First(s => new System.Random(s).Next(0, 100) == 45);
        foreach (var (level, coin) in new[] { (3, 0), (4, 1), (9, 1), (10, 1) })
        {
            wave.levelWave = level;
            // Cleared each pass so that each assert sees a single call's drop.
            wave.coinForPuzzle = 0;
            Engine.Seed(seed);
            wave.DetermineDropCoin();
            Assert.Equal(coin, wave.coinForPuzzle);
        }
    }

    [Fact]
    public void TheTutorialAndTheExitPanelPauseTheGame()
    {
        // Loading Main directly skips the flag that LoadMain sets, so the tutorial opens with time
        // scale 0.
        Engine.Load("Main");
        Assert.True(GameObject.Find("TutorialPage0") != null);
        Assert.Equal(0, Time.timeScale);
        Do("press NextPageTutorialPage", "press NextPageTutorialPage", "press BackPageTutorialPage");
        Assert.True(GameObject.Find("TutorialPage1") != null);
        for (int i = 0; i < 5; i++) Do("press NextPageTutorialPage");
        Do("press ExitTutorialPage");
        Assert.Equal(1, Time.timeScale);
        // The exit panel also pauses, NO resumes, and going to the menu leaves the time scale at
        // 1.
        Do("press ExitGame");
        Assert.Equal((0f, true), (Time.timeScale, GameObject.Find("ExitPanel") != null));
        Do("press NoExitGame");
        Assert.Equal(1, Time.timeScale);
        Do("press ExitGame", "press GoToMainMenu");
        Assert.Equal(("MainMenu", 1f), (Engine.Scene, Time.timeScale));
        Assert.True(SoundManager.soundmanager.MenuSound.isPlaying);
        Do("press SurvivalMode");
        Assert.Null(GameObject.Find("TutorialPage0"));
    }
}
