using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
    [Serializable]
    public class Other { public int CrystalSaved = 99; }

    [Fact]
    public void FirstRunValuesThenSavedValuesAndAnotherTypeRefused()
    {
        // The fresh folder holds no save, so first-run values apply.
        var first = new GameObject("GameData").AddComponent<GameData>();
        Assert.Equal((5, 2, 0, 600f, true), (first.Crystal, first.Coin, first.Ticket, first.MainTowerMaxHealth, first.Sound));
        first.Crystal = 42;
        first.HighScore[0] = 7;
        first.SaveGame();

        var second = new GameObject("Copy").AddComponent<GameData>();
        Assert.Equal((42, 7), (second.Crystal, second.HighScore[0]));

        var path = Path.Combine(Engine.DataPath, "playerData.dat");
        using (var file = File.Create(path))
            new BinaryFormatter().Serialize(file, new Other());
        // A file holding another type is rejected: first-run values return and the file is
        // deleted.
        second.LoadGame();
        Assert.Equal((5, false), (second.Crystal, File.Exists(path)));

        first.SaveGame();
        File.WriteAllBytes(path, File.ReadAllBytes(path)[..300]); // a save cut short
        var third = new GameObject("Third").AddComponent<GameData>();
        // A cut-short save likewise loads first-run values.
        Assert.Equal((5, 0), (third.Crystal, third.HighScore[0]));
    }
}
