/*
 * Drives the menu scenes through host commands and checks what is shown, which scene loads, and
 * what GameData holds or has saved. Each test starts from a fresh engine and save folder, so 5
 * crystals and 2 coins are the default save. Saved() builds a second GameData component, so a test
 * can compare it with the live GameData.gamedata that the scene edited.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// GameObject.Find returns only active objects, so false means the object is hidden or absent.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// A new GameData on a new object named Reader, so asserts read that component's own values
    /// instead of the live GameData.gamedata instance.
    /// </summary>
    static GameData Saved() => new GameObject("Reader").AddComponent<GameData>();

    [Fact]
    public void SplashOffersTheButtonOnlyAfterTwoSeconds()
    {
        Engine.Load("Splash");
        // Hidden at 1.9 s and shown 0.1 s later, which pins the delay to two seconds.
        Do("wait 1.9");
        Assert.False(Shown("TapToContinueButton"));
        Do("wait 0.1");
        Assert.True(Shown("TapToContinueButton"));
        Do("press GoToMainMenu");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void MainMenuShowsTheMoneyOpensEachSceneAndSellsAPuzzleRoundForACoin()
    {
        Engine.Load("MainMenu");
        Assert.Equal(("5", "2"), (Text("Crystal"), Text("Coin")));
        // Each pair is a menu button and the scene it must load. The menu is reloaded on every
        // pass because each press leaves MainMenu.
        foreach (var (button, scene) in new[] { ("OptionMenu", "Option"), ("Rank", "Rank"), ("UpgradeMenu", "UpgradeMenu"), ("Shop", "Shop"), ("SurvivalMode", "Main") })
        {
            Engine.Load("MainMenu");
            Do("press " + button);
            Assert.Equal(scene, Engine.Scene);
        }
        // The last pass ends in Main, where the menu music must have stopped.
        Assert.False(SoundManager.soundmanager.MenuSound.isPlaying);

        Engine.Load("MainMenu");
        Do("press CardGameMode", "press YESConfirmationPanelFunction");
        Assert.Equal("Puzzle", Engine.Scene);
        // The round costs one of the two starting coins, which leaves 1 in the saved data.
        Assert.Equal(1, Saved().Coin);
    }

    [Fact]
    public void WithoutACoinThePuzzleIsRefused()
    {
        Engine.Load("MainMenu");
        // With no coin, confirming keeps the menu, closes the confirmation panel and opens the
        // lack-of-coin panel instead.
        GameData.gamedata.Coin = 0;
        Do("press CardGameMode", "press YESConfirmationPanelFunction");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.True(Shown("LackOfCoinPanel"));
        Assert.False(Shown("ConfirmationPanel"));
        Do("press OkButtonLackOfCoinpanel");
        Assert.False(Shown("LackOfCoinPanel"));
    }

    [Fact]
    public void EscapeAsksToQuitButNotOverThePuzzleQuestion()
    {
        Engine.Load("MainMenu");
        // While the puzzle confirmation panel is open, Escape must not open the quit panel. It
        // works again once NO closes that panel.
        Do("press CardGameMode", "key Escape");
        Assert.False(Shown("QuitGamePanel"));
        Do("press NOConfirmationPanelFunction", "key Escape");
        Assert.True(Shown("QuitGamePanel"));
        Do("press NoQuitGame");
        Assert.False(Shown("QuitGamePanel"));
        Do("key Escape", "press QuitGameConfrimation");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SoundFollowsTheSavedSettingAndEachSceneSwitchesItsMusic()
    {
        Engine.Load("MainMenu");
        // The mute is saved and the engine reset, so the reloaded menu must take the mute from the
        // save.
        GameData.gamedata.Sound = false;
        GameData.gamedata.SaveGame();
        Engine.Reset();
        Engine.Load("MainMenu");
        var sound = SoundManager.soundmanager;
        var all = new[] { sound.MenuSound, sound.PuzzleSound, sound.MainGameSound, sound.ButtonSfx, sound.ShootSfx, sound.FlipCardSfx };
        // Every music and effect source is silent, yet the menu music still plays.
        Assert.All(all, source => Assert.Equal(0, source.volume));
        Assert.True(sound.MenuSound.isPlaying);
        Do("press SurvivalMode");
        Assert.False(sound.MenuSound.isPlaying);
        Assert.True(sound.MainGameSound.isPlaying);
        // The tutorial page is closed first, then GoToMainMenu must swap the game music back to
        // the menu music.
        Do("press ExitTutorialPage", "press GoToMainMenu");
        Assert.True(sound.MenuSound.isPlaying);
        Assert.False(sound.MainGameSound.isPlaying);
    }

    [Fact]
    public void OptionsMuteAndPageThroughTheTutorialsThenSaveOnLeaving()
    {
        Engine.Load("Option");
        // One press mutes: an effect source drops to zero and the button sprite changes to the
        // mute sprite.
        Do("press AdjustSoundVolume");
        Assert.Equal(0, SoundManager.soundmanager.FlipCardSfx.volume);
        Assert.Equal("MuteMusicSprite", Find<UnityEngine.UI.Image>("SoundButton").sprite.name);
        Do("press MainGameTutorial");
        Assert.True(Shown("MainTutorialPage1"));
        // Seven presses from page 1 are expected to stop at page 7, and one back press shows page
        // 6.
        for (int i = 0; i < 7; i++) Do("press NextPageMainTutorialPage");
        Assert.True(Shown("MainTutorialPage7"));
        Do("press BackPageMainTutorialPage");
        Assert.True(Shown("MainTutorialPage6"));
        Do("press BackButton", "press PuzzleGameTutorial", "press NextPagePuzzleTutorialPage", "press BackPagePuzzleTutorialPage");
        Assert.True(Shown("PuzzleTutorialPage1"));
        // BackButton first closes the open tutorial back to the choosing panel. A second press
        // returns to MainMenu, by which time the mute must be saved.
        Do("press BackButton");
        Assert.True(Shown("ChoosingOptionPanel"));
        Assert.False(Shown("PuzzleGameTutorialPanel"));
        Do("press BackButton");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.False(Saved().Sound);
    }

    [Fact]
    public void RankListsTheFiveHighScores()
    {
        Engine.Load("MainMenu");
        GameData.gamedata.HighScore = new[] { 90, 80, 70, 60, 50 };
        Do("press Rank");
        Assert.Equal(new[] { "90", "80", "70", "60", "50" }, new[] { Text("Score1"), Text("Score2"), Text("Score3"), Text("Score4"), Text("Score5") });
    }

    [Fact]
    public void AnUpgradePaysItsCrystalsAndRaisesStatCostAndLevel()
    {
        Engine.Load("UpgradeMenu");
        // Earth attack costs all 5 starting crystals and raises level 1 to 2 and the cost to 10.
        // The saved attack becomes 46.
        Do("press ChooseUpgradePanel EarthTower", "press UpgradeTowerHero AttEarth", "press YesUpgrade");
        Assert.Equal(("0", "2", "10"), (Text("AmountCrystal"), Text("LvAttack"), Text("CostAttack")));
        var saved = Saved();
        Assert.Equal((0, 46f, 2, 10), (saved.Crystal, saved.EarthAttackPointTower, saved.EarthAttackLevel, saved.EarthAttackDiamondCost));
        Do("press BackButton");
        Assert.True(Shown("ChoosingUpgradePanel"));
        Do("press BackButton");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void EachUpgradeHasItsOwnStatAndCostStep()
    {
        Engine.Load("UpgradeMenu");
        var data = GameData.gamedata;
        data.Crystal = 1000;
        // Each upgrade is bought once. Its new cost shows that upgrade's step, for example main
        // tower health paid 15 and now costs 25.
        foreach (var key in new[] { "AttFire", "AttSpeedWater", "HealthWind", "HealthMainTower", "AttHero", "AttSpeedHero" })
            Do("press UpgradeTowerHero " + key, "press YesUpgrade");
        Assert.Equal((46f, 10), (data.FireAttackPointTower, data.FireAttackDiamondCost));
        Assert.Equal((0.95f, 20), (data.WaterAttackSpeed, data.WaterAttSpeedDiamondCost));
        Assert.Equal((460f, 10), (data.WindMaxTowerHealth, data.WindHealthDiamondCost));
        Assert.Equal((690f, 25, 2), (data.MainTowerMaxHealth, data.MainTowerHealthDiamondCost, data.MainTowerHealthLevel));
        Assert.Equal((29f, 20), (data.AttackHero, data.AttackHeroDiamondCost));
        Assert.Equal((0.95f, 40), (data.AttackSpeedHero, data.AttackSpeedHeroDiamondCost));
        // What was paid: 1000 - 5 - 10 - 5 - 15 - 10 - 20 leaves 935 crystals.
        Assert.Equal(1000 - 5 - 10 - 5 - 15 - 10 - 20, data.Crystal);
    }

    [Fact]
    public void TooFewCrystalsOrTheMaxLevelPayNothing()
    {
        Engine.Load("UpgradeMenu");
        var data = GameData.gamedata;
        // Earth attack speed costs more than the 5 starting crystals, so the purchase is refused
        // and level and speed stay at 1.
        Do("press UpgradeTowerHero AttSpeedEarth", "press YesUpgrade");
        Assert.True(Shown("LackOfCrystalPanel"));
        Assert.Equal((5, 1, 1f), (data.Crystal, data.EarthAttSpeedLevel, data.EarthAttackSpeed));
        Do("press OKButtonLackOfCrystal");
        Assert.False(Shown("LackOfCrystalPanel"));

        // There are crystals to spare, but Wind attack is already at level 10, so the max-level
        // panel opens and nothing changes.
        data.Crystal = 500;
        data.WindAttackLevel = 10;
        Do("press UpgradeTowerHero AttWind", "press YesUpgrade");
        Assert.True(Shown("MaxLevelUpgradePanel"));
        Assert.Equal((500, 10, 40f), (data.Crystal, data.WindAttackLevel, data.WindAttackPointTower));
    }

    [Fact]
    public void TheShopSellsCoinsAndCrystalsForTickets()
    {
        Engine.Load("MainMenu");
        GameData.gamedata.Ticket = 50000;
        // 40000 tickets buy one coin: 2 coins become 3, and 50000 tickets become 10000.
        Do("press Shop", "press Buy 40000", "press YesBuyItem");
        Assert.Equal(("3", "10000"), (Text("CoinAmount"), Text("TicketAmount")));
        Assert.Equal((3, 10000), (Saved().Coin, Saved().Ticket));
        Do("press MainMenu");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void EachPriceGivesItsRewardAndTooFewTicketsGiveNothing()
    {
        Engine.Load("Shop");
        var data = GameData.gamedata;
        data.Ticket = 575000;
        // The six prices add up to exactly 575000, so every purchase succeeds and leaves zero
        // tickets. Together they add 16 coins and 16 crystals to the starting 2 and 5.
        foreach (var price in new[] { 40000, 175000, 300000, 5000, 20000, 35000 }) Do("press Buy " + price, "press YesBuyItem");
        Assert.Equal((0, 2 + 16, 5 + 16), (data.Ticket, data.Coin, data.Crystal));

        // With no tickets left even the cheapest item is refused, and tickets and crystals stay at
        // 0 and 21.
        Do("press Buy 5000", "press YesBuyItem");
        Assert.True(Shown("LackOfTicketPanel"));
        Assert.Equal((0, 21), (data.Ticket, data.Crystal));
        Do("press NonActiveLackOfTicketPanel");
        Assert.False(Shown("LackOfTicketPanel"));
    }
}
