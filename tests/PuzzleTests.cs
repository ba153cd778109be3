/*
 * Plays the card puzzle through host commands and screen taps, checking card turns, the clock, the
 * score and the crystals paid out. Tap turns a card's world position into a screen point before
 * tapping it. StartRound buys a round with the tutorial marked done, then waits six seconds past
 * the preview, so tests begin with the cards face down and the clock at 59.
 */
using System;
using UnityEngine;
using Xunit;

public class PuzzleTests : Play
{
    /// <summary>Taps a card at the screen point that show gives it, then by default waits out its flip.</summary>
    static void Tap(int card, string then = "wait 0.6")
    {
        // The invariant format keeps a decimal point in the coordinates under any culture, so the
        // host can parse the tap.
        var p = Camera.main.WorldToScreenPoint(GameObject.Find("Card" + card).transform.position);
        Do(FormattableString.Invariant($"tap {p.x} {p.y}"), then);
    }

    static void StartRound()
    {
        Engine.Load("MainMenu");
        GameData.gamedata.DoneWithFirstPuzzleTutorial = true;
        Do("press CardGameMode", "press YESConfirmationPanelFunction", "wait 6");
    }

    [Fact]
    public void ARoundAfterTheTutorialPaysTheCrystalsItWon()
    {
        Engine.Load("MainMenu");
        // The first round opens its tutorial, and the cards stay face down until it closes.
        Do("press CardGameMode", "press YESConfirmationPanelFunction", "wait 3");
        Assert.True(GameObject.Find("PuzzelTutorialPage1") != null);
        Assert.True(SoundManager.soundmanager.PuzzleSound.isPlaying);
        Assert.Equal(Quaternion.Euler(0, 270, 0), GameObject.Find("Card1").transform.rotation);
        Do("press NextPageTutorialPage", "press NextPageTutorialPage", "press BackPageTutorialPage");
        Assert.True(GameObject.Find("PuzzelTutorialPage2") != null);
        for (int i = 0; i < 6; i++) Do("press NextPageTutorialPage");
        Do("press ExitTutorialPage", "wait 1");
        // One second after the tutorial closes the cards face up, and five seconds later they are
        // face down again with the clock at 59.
        Assert.Equal(Quaternion.Euler(0, 90, 0), GameObject.Find("Card1").transform.rotation);
        Do("wait 5");
        Assert.Equal(Quaternion.Euler(0, 270, 0), GameObject.Find("Card1").transform.rotation);
        Assert.Equal("59", Text("DurationText"));

        Tap(1);
        Tap(2);
        Assert.Equal("2", Text("ScoreText"));
        Assert.Null(GameObject.Find("Card1"));
        // Declining the exit and waiting 60 seconds runs the clock out. The 2 points become 2
        // crystals, so the menu shows 5 + 2 = 7 crystals and 1 coin.
        Do("press ExitGameButton", "press NoButton", "wait 60");
        Assert.Equal("2", Text("CrystalText"));
        Do("press BackToMainMenu");
        Assert.Equal(("7", "1"), (Text("Crystal"), Text("Coin")));
        Assert.Equal((true, false), (SoundManager.soundmanager.MenuSound.isPlaying, SoundManager.soundmanager.PuzzleSound.isPlaying));

        // The next round skips the tutorial and runs at normal time.
        Do("press CardGameMode", "press YESConfirmationPanelFunction");
        Assert.Null(GameObject.Find("PuzzelTutorialPage1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PairsPayTwoThenOneMoreEachAndNinePairsEndTheRoundEarly()
    {
        StartRound();
        var scores = new string[9];
        for (int pair = 0; pair < 9; pair++)
        {
            // Cards 2k+1 and 2k+2 form pair k. The totals rise by 2, 1, 2, 3 and so on up to 8,
            // ending at 38, which is added to the 5 starting crystals.
            Tap(2 * pair + 1);
            Tap(2 * pair + 2);
            scores[pair] = Text("ScoreText");
        }
        Assert.Equal(new[] { "2", "3", "5", "8", "12", "17", "23", "30", "38" }, scores);
        Do("wait 1.1");
        Assert.Equal("CONGRATULATION,   YOU   GET", Text("RewardPanelDescription"));
        Assert.Equal(5 + 38, GameData.gamedata.Crystal);
    }

    [Fact]
    public void ATapBesideTheCardsFlipsNoneAndAMissTurnsBothBackForTwoSeconds()
    {
        StartRound();
        Tap(1);
        Assert.Equal("59", Text("DurationText"));
        Tap(3);
        Tap(1, "wait 0.5"); // ignored: card 1 is still turning back
        Assert.Equal("56", Text("DurationText")); // a tick of the clock, then the miss's two seconds
        Assert.False(GameObject.Find("Card1").GetComponent<CardStatus>().FrontImage);
        Assert.Equal(Quaternion.Euler(0, 270, 0), GameObject.Find("Card1").transform.rotation);
        Assert.Equal(Quaternion.Euler(0, 270, 0), GameObject.Find("Card3").transform.rotation);
        Assert.Equal("0", Text("ScoreText"));
        // A tap at (30, 30) hits no card, so no card may be face up.
        Do("tap 30 30", "wait 0.6");
        Assert.DoesNotContain(Engine.Objects, g => g.tag == "Card" && g.GetComponent<CardStatus>().FrontImage);
    }
}
