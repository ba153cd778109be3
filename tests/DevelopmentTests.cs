/*
 * Drives the console host through the Main and Test scenes with scripted keys, button presses and
 * waits, then checks what the game's scripts leave behind: health-bar rotations and fills, the
 * test agent's path, the MoveUp object's rise and the lines written to the error stream.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DevelopmentTests : Play
{
    static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    [Fact]
    public void BarsTurnWithTheCameraAndTheScreenBarsFollowTheStruckTowers()
    {
        Engine.Load("MainMenu");
        GameData.gamedata.DoneWithFirstMainTutorial = true;
        Engine.Load("Main");
        Do("wait 45");
        var camera = Camera.main.transform;
        var towerBar = GameObject.Find("EarthTower").transform.FindChild("HealthBarCanvas");
        var before = towerBar.rotation;
        camera.rotation = Quaternion.Euler(60, 30, 0);
        Do("wait 0.02");
        var monsterBar = GameObject.Find("HealthBarBG").transform.parent;
        Assert.InRange(Distance(camera.forward, monsterBar.forward), 0, 1e-4f);
        Assert.True(towerBar.rotation != before);
        // The tower bar must instead face back at the camera, its forward being the camera's back
        // with the camera's up, the opposite of the monster bar's check above.
        Assert.True(towerBar.rotation == Quaternion.LookRotation(camera.rotation * Vector3.back, camera.rotation * Vector3.up));

        var hud = GameObject.Find("TowerHealthBar").transform;
        Image ScreenBar(string tower) => hud.FindChild(tower + "TowerBar").FindChild(tower + "TowerHealthBarPanel").GetComponent<Image>();
        foreach (var tower in new[] { "Fire", "Water", "Earth", "Wind" })
        {
            var own = GameObject.Find(tower + "Tower").GetComponent<TowerAttribute>().Healthbar.fillAmount;
            // After 45 seconds every side tower must be hurt but above half, and its screen bar
            // must show the same fill.
            Assert.InRange(own, 0.5f, 0.99f);
            Assert.Equal(own, ScreenBar(tower).fillAmount);
        }
        var main = GameObject.Find("MainTower").GetComponent<TowerAttribute>();
        main.TowerHealthRemaining = 150;
        main.UpdateHealthBar();
        // 150 remaining must read as a quarter on both bars, so UpdateHealthBar is expected to
        // refresh the screen bar as well.
        Assert.Equal(0.25f, main.Healthbar.fillAmount);
        Assert.Equal(0.25f, ScreenBar("Main").fillAmount);
        var dead = GameObject.Find("EarthTower").GetComponent<TowerAttribute>().DeadTower;
        dead.SetActive(true);
        Do("press Destroy");
        Assert.False(dead.activeInHierarchy);
    }

    [Fact]
    public void TheTestAgentGoesAndComesBackUntilTheTowerStopsItAndBStopsIt()
    {
        Engine.Load("Test");
        var agent = GameObject.Find("Agent").transform;
        Do("key V", "wait 4.1");
        Assert.InRange(Distance(agent.position, new Vector3(2, 0, -0.025f)), 0, 1e-4f);
        Do("key V", "wait 5");
        Assert.InRange(agent.position.x, -0.8f, -0.7f);

        Engine.Load("Test");
        agent = GameObject.Find("Agent").transform;
        Do("key V", "wait 1", "key B", "wait 1");
        Assert.InRange(agent.position.x, -1.05f, -0.95f);
    }

    [Fact]
    public void KRaisesMoveUpAndLogsTheMonstersInPlay()
    {
        var log = new StringWriter();
        var error = Console.Error;
        // Error output is captured here and put back in finally, so a failed assertion cannot
        // leave later tests writing into this log.
        Console.SetError(log);
        try
        {
            Engine.Load("Test");
            Do("key K", "wait 1");
            // The third argument is a precision of one decimal place, so any z that rounds to 1.0
            // passes.
            Assert.Equal(1, GameObject.Find("MoveUp").transform.position.z, 1);
            Do("wait 1.1");
            Assert.Equal(new Vector3(0, 1, 2), GameObject.Find("MoveUp").transform.position);
            Assert.Contains("Monster berhasil naik perlahan", log.ToString());

            Engine.Load("Main");
            Do("press ExitTutorialPage", "wait 6.5", "key K");
        }
        finally
        {
            Console.SetError(error);
        }
        // Checked after the stream is restored: the log must end with WaveManager's MonsterInGame
        // value and a newline.
        Assert.EndsWith(WaveManager.instance.MonsterInGame + Environment.NewLine, log.ToString());
    }
}
