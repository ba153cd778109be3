/*
 * Holds the player's progress in a GameData object that survives scene loads and is reached
 * through the static gamedata field. The object reads a save file in Awake and writes it again
 * whenever another script calls SaveGame. Saving copies every field into a flat PlayerData and
 * writes it with BinaryFormatter, followed by a FireTower, into playerData.dat under the
 * persistent data path. Loading reads both back in that same order through PlayerDataBinder and
 * copies the values back. If the file is missing, or can't be deserialized, first-run values are
 * set instead. Other scripts change the public fields directly and then call SaveGame.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// A flat, serializable copy of GameData's fields, each with a "Saved" suffix. BinaryFormatter
/// stores members by name, so adding or renaming a field makes older files fail with a
/// SerializationException. LoadGame then deletes such a file and starts over from first-run values.
/// </summary>
[System.Serializable]
public class PlayerData
{
    //Bomber Stat
    public int EarthAttSpeedDiamondCostSaved;
    public int EarthAttSpeedLevelSaved;
    public int EarthAttackDiamondCostSaved;
    public int EarthAttackLevelSaved;
    public int EarthHealthDiamondCostSaved;
    public int EarthHealthLevelSaved;
    public float EarthAttackSpeedSaved;
    public float EarthAttackPointTowerSaved;
    public float EarthTowerHealthRemainingSaved;
    public float EarthMaxTowerHealthSaved;

    //Freeze Stat
    public int FireAttSpeedDiamondCostSaved;
    public int FireAttSpeedLevelSaved;
    public int FireAttackDiamondCostSaved;
    public int FireAttackLevelSaved;
    public int FireHealthDiamondCostSaved;
    public int FireHealthLevelSaved;
    public float FireAttackSpeedSaved;
    public float FireAttackPointTowerSaved;
    public float FireTowerHealthRemainingSaved;
    public float FireMaxTowerHealthSaved;

    //Poison Stat
    public int WaterAttSpeedDiamondCostSaved;
    public int WaterAttSpeedLevelSaved;
    public int WaterAttackDiamondCostSaved;
    public int WaterAttackLevelSaved;
    public int WaterHealthDiamondCostSaved;
    public int WaterHealthLevelSaved;
    public float WaterAttackSpeedSaved;
    public float WaterAttackPointTowerSaved;
    public float WaterTowerHealthRemainingSaved;
    public float WaterMaxTowerHealthSaved;

    //Thunder Stat
    public int WindAttSpeedDiamondCostSaved;
    public int WindAttSpeedLevelSaved;
    public int WindAttackDiamondCostSaved;
    public int WindAttackLevelSaved;
    public int WindHealthDiamondCostSaved;
    public int WindHealthLevelSaved;
    public float WindAttackSpeedSaved;
    public float WindAttackPointTowerSaved;
    public float WindTowerHealthRemainingSaved;
    public float WindMaxTowerHealthSaved;

    //Main Tower
    public int MainTowerHealthDiamondCostSaved;
    public int MainTowerHealthLevelSaved;
    public float MainTowerMaxHealthSaved;
    public float MainTowerHealthRemainingSaved;

    //Hero's Stat
    public int AttackHeroDiamondCostSaved, AttackHeroLevelSaved;
    public int AttackSpeedHeroDiamondCostSaved, AttackSpeedHeroLevelSaved;
    public float AttackHeroSaved;
    public float AttackSpeedHeroSaved;

    public int CoinSaved;
    public int CrystalSaved;
    public int TicketSaved;

    public bool SoundSaved;

    //High Score
    public int HighScoreSaved1;
    public int HighScoreSaved2;
    public int HighScoreSaved3;
    public int HighScoreSaved4;
    public int HighScoreSaved5;

    public bool DoneWithFirstMainTutorialSaved;
    public bool DoneWithFirstPuzzleTutorialSaved;

    
}

/// <summary>
/// Written second, right after PlayerData, in the same file. LoadGame must read the two objects in
/// that order, or the casts fail.
/// </summary>
[System.Serializable]
public class FireTower //karena uda ada AttackHeroSaved dan AttackSpeedHeroSaved di playerdata saya menambah class untuk nyimpen tower FireTower
{
   //Fire Tower Stat
    public int Fire1;
    public int Fire2;
}

/// <summary>
/// Limits deserialization to the two save types. The type is matched by full name only, and the
/// assembly name is ignored.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(PlayerData).FullName)
        {
            return typeof(PlayerData);
        }
        if (typeName == typeof(FireTower).FullName)
        {
            return typeof(FireTower);
        }
        // Any other type name throws a SerializationException. LoadGame handles that like an
        // unreadable file, deleting it and using first-run values.
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

/// <summary>
/// The single instance kept across scenes. Its public fields are the live values that other scripts
/// read and change, and SaveGame copies them to disk.
/// </summary>
public class GameData : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake. Later copies leave it alone and destroy themselves, so
    /// every script reads the same object.
    /// </summary>
    public static GameData gamedata;
    public int EarthAttSpeedDiamondCost;
    public int EarthAttSpeedLevel;
    public int EarthAttackDiamondCost;
    public int EarthAttackLevel;
    public int EarthHealthDiamondCost;
    public int EarthHealthLevel;

    public float EarthAttackSpeed;
    public float EarthAttackPointTower;
    public float EarthTowerHealthRemaining;
    public float EarthMaxTowerHealth;

    public int FireAttSpeedDiamondCost;
    public int FireAttSpeedLevel;
    public int FireAttackDiamondCost;
    public int FireAttackLevel;
    public int FireHealthDiamondCost;
    public int FireHealthLevel;

    public float FireAttackSpeed;
    public float FireAttackPointTower;
    public float FireTowerHealthRemaining;
    public float FireMaxTowerHealth;

    public int WaterAttSpeedDiamondCost;
    public int WaterAttSpeedLevel;
    public int WaterAttackDiamondCost;
    public int WaterAttackLevel;
    public int WaterHealthDiamondCost;
    public int WaterHealthLevel;

    public float WaterAttackSpeed;
    public float WaterAttackPointTower;
    public float WaterTowerHealthRemaining;
    public float WaterMaxTowerHealth;

    public int WindAttSpeedDiamondCost;
    public int WindAttSpeedLevel;
    public int WindAttackDiamondCost;
    public int WindAttackLevel;
    public int WindHealthDiamondCost;
    public int WindHealthLevel;

    public float WindAttackSpeed;
    public float WindAttackPointTower;
    public float WindTowerHealthRemaining;
    public float WindMaxTowerHealth;

    public int MainTowerHealthDiamondCost;
    public int MainTowerHealthLevel;
    public float MainTowerMaxHealth;
    public float MainTowerHealthRemaining;

    public int AttackHeroDiamondCost, AttackHeroLevel;
    public int AttackSpeedHeroDiamondCost, AttackSpeedHeroLevel;
    public float AttackHero;
    public float AttackSpeedHero;

    public int Coin;
    public int Crystal;
    public int Ticket;

    public bool Sound;

    /// <summary>
    /// Always five entries after LoadGame, whether loaded or fresh. SaveGame and RankMenuManager
    /// index 0 to 4 directly.
    /// </summary>
    public int[] HighScore;
    public bool DoneWithFirstMainTutorial;
    public bool DoneWithFirstPuzzleTutorial;

	/// <summary>
	/// Unity calls Awake before any Start in the scene, so values are loaded before scripts such as
	/// CardManager read them in Start.
	/// </summary>
	void Awake ()
    {
        if (gamedata == null)
        {
            DontDestroyOnLoad(gameObject);
            gamedata = this;
        }
        else if(gamedata != this)
        {
            Destroy(gameObject);
        }
        LoadGame();
	}

	void Start ()
    {
	}

    //Save Method
    public void SaveGame()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any earlier save, so each call replaces the whole file with the
        // current values.
        FileStream file = File.Create(Application.persistentDataPath + "/playerData.dat");                                                                           
        
        // A new FireTower is written with its field defaults, which keeps the file's two-object
        // layout that LoadGame expects.
        PlayerData data = new PlayerData();
        FireTower fire = new FireTower();

        //Bomber Stat
        data.EarthAttSpeedDiamondCostSaved = EarthAttSpeedDiamondCost;
        data.EarthAttackLevelSaved = EarthAttackLevel;
        data.EarthAttackDiamondCostSaved = EarthAttackDiamondCost;
        data.EarthAttSpeedLevelSaved = EarthAttSpeedLevel;
        data.EarthHealthDiamondCostSaved = EarthHealthDiamondCost;
        data.EarthHealthLevelSaved = EarthHealthLevel;
        data.EarthAttackSpeedSaved = EarthAttackSpeed;
        data.EarthAttackPointTowerSaved = EarthAttackPointTower;
        data.EarthTowerHealthRemainingSaved = EarthTowerHealthRemaining;
        data.EarthMaxTowerHealthSaved = EarthMaxTowerHealth;

        //Ice Stat
        data.FireAttSpeedDiamondCostSaved = FireAttSpeedDiamondCost;
        data.FireAttackLevelSaved = FireAttackLevel;
        data.FireAttackDiamondCostSaved = FireAttackDiamondCost;
        data.FireAttSpeedLevelSaved = FireAttSpeedLevel;
        data.FireHealthDiamondCostSaved = FireHealthDiamondCost;
        data.FireHealthLevelSaved = FireHealthLevel;
        data.FireAttackSpeedSaved = FireAttackSpeed;
        data.FireAttackPointTowerSaved = FireAttackPointTower;
        data.FireTowerHealthRemainingSaved = FireTowerHealthRemaining;
        data.FireMaxTowerHealthSaved = FireMaxTowerHealth;

        //Poison Stat
        data.WaterAttSpeedDiamondCostSaved = WaterAttSpeedDiamondCost;
        data.WaterAttackLevelSaved = WaterAttackLevel;
        data.WaterAttackDiamondCostSaved = WaterAttackDiamondCost;
        data.WaterAttSpeedLevelSaved = WaterAttSpeedLevel;
        data.WaterHealthDiamondCostSaved = WaterHealthDiamondCost;
        data.WaterHealthLevelSaved = WaterHealthLevel;
        data.WaterAttackSpeedSaved = WaterAttackSpeed;
        data.WaterAttackPointTowerSaved = WaterAttackPointTower;
        data.WaterTowerHealthRemainingSaved = WaterTowerHealthRemaining;
        data.WaterMaxTowerHealthSaved = WaterMaxTowerHealth;

        //Thunder Stat
        data.WindAttSpeedDiamondCostSaved = WindAttSpeedDiamondCost;
        data.WindAttackLevelSaved = WindAttackLevel;
        data.WindAttackDiamondCostSaved = WindAttackDiamondCost;
        data.WindAttSpeedLevelSaved = WindAttSpeedLevel;
        data.WindHealthDiamondCostSaved = WindHealthDiamondCost;
        data.WindHealthLevelSaved = WindHealthLevel;
        data.WindAttackSpeedSaved = WindAttackSpeed;
        data.WindAttackPointTowerSaved = WindAttackPointTower;
        data.WindTowerHealthRemainingSaved = WindTowerHealthRemaining;
        data.WindMaxTowerHealthSaved = WindMaxTowerHealth;

        //Main Tower Stat
        data.MainTowerHealthDiamondCostSaved = MainTowerHealthDiamondCost;
        data.MainTowerHealthLevelSaved = MainTowerHealthLevel;
        data.MainTowerMaxHealthSaved = MainTowerMaxHealth;
        data.MainTowerHealthRemainingSaved = MainTowerHealthRemaining;

        //Hero's Stat
        data.AttackHeroDiamondCostSaved = AttackHeroDiamondCost;
        data.AttackHeroLevelSaved = AttackHeroLevel;
        data.AttackSpeedHeroDiamondCostSaved = AttackSpeedHeroDiamondCost;
        data.AttackSpeedHeroLevelSaved = AttackSpeedHeroLevel;
        data.AttackHeroSaved = AttackHero;
        data.AttackSpeedHeroSaved = AttackSpeedHero;

        //Currency
        data.CoinSaved = Coin;
        data.CrystalSaved = Crystal;
        data.TicketSaved = Ticket;

        //Sound
        data.SoundSaved = Sound;

        //High Score
        data.HighScoreSaved1 = HighScore[0];
        data.HighScoreSaved2 = HighScore[1];
        data.HighScoreSaved3 = HighScore[2];
        data.HighScoreSaved4 = HighScore[3];
        data.HighScoreSaved5 = HighScore[4];

        //Tutorial
        data.DoneWithFirstMainTutorialSaved = DoneWithFirstMainTutorial;
        data.DoneWithFirstPuzzleTutorialSaved = DoneWithFirstPuzzleTutorial;

        // Order matters: PlayerData first, then FireTower, matching the two Deserialize calls in
        // LoadGame.
        bf.Serialize(file, data);
        bf.Serialize(file, fire);
        file.Close();
    }

    //Load Method
    public void LoadGame()
    {
        // The path is built the same way in each place it appears. Changing the file name in one
        // place but not the others would split saving from loading.
        if (File.Exists(Application.persistentDataPath + "/playerData.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder is set only for loading, which is where stream contents decide which
            // types get built.
            bf.Binder = new PlayerDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/playerData.dat", FileMode.Open);
            
            PlayerData data;
            FireTower fire;
            try
            {
                // Only a SerializationException is handled below. Any other exception from reading
                // or casting passes up to the caller.
                data = (PlayerData)bf.Deserialize(file);
                fire = (FireTower)bf.Deserialize(file);
            }
            catch (SerializationException)
            {
                // A file that can't be read, such as one cut short by a killed save, is removed so
                // the first-run values below are used.
                file.Close();
                File.Delete(Application.persistentDataPath + "/playerData.dat");
                // The recursive call now finds no file and takes the first-run branch. For
                // example, a save from an older PlayerData layout ends here, and Crystal resets to
                // 5.
                LoadGame();
                return;
            }
            finally
            {
                file.Close();
            }

            // A straight copy of every saved field back into the live fields. Any new field must
            // be added here and in SaveGame, or it will not persist.
            EarthAttSpeedDiamondCost = data.EarthAttSpeedDiamondCostSaved;
            EarthAttSpeedLevel = data.EarthAttSpeedLevelSaved;
            EarthAttackDiamondCost = data.EarthAttackDiamondCostSaved;
            EarthAttackLevel = data.EarthAttackLevelSaved;
            EarthHealthDiamondCost = data.EarthHealthDiamondCostSaved;
            EarthHealthLevel = data.EarthHealthLevelSaved;
            EarthAttackSpeed = data.EarthAttackSpeedSaved;
            EarthAttackPointTower = data.EarthAttackPointTowerSaved;
            EarthTowerHealthRemaining = data.EarthTowerHealthRemainingSaved;
            EarthMaxTowerHealth = data.EarthMaxTowerHealthSaved;

            FireAttSpeedDiamondCost = data.FireAttSpeedDiamondCostSaved;
            FireAttSpeedLevel = data.FireAttSpeedLevelSaved;
            FireAttackDiamondCost = data.FireAttackDiamondCostSaved;
            FireAttackLevel = data.FireAttackLevelSaved;
            FireHealthDiamondCost = data.FireHealthDiamondCostSaved;
            FireHealthLevel = data.FireHealthLevelSaved;
            FireAttackSpeed = data.FireAttackSpeedSaved;
            FireAttackPointTower = data.FireAttackPointTowerSaved;
            FireTowerHealthRemaining = data.FireTowerHealthRemainingSaved;
            FireMaxTowerHealth = data.FireMaxTowerHealthSaved;

            WaterAttSpeedDiamondCost = data.WaterAttSpeedDiamondCostSaved;
            WaterAttSpeedLevel = data.WaterAttSpeedLevelSaved;
            WaterAttackDiamondCost = data.WaterAttackDiamondCostSaved;
            WaterAttackLevel = data.WaterAttackLevelSaved;
            WaterHealthDiamondCost = data.WaterHealthDiamondCostSaved;
            WaterHealthLevel = data.WaterHealthLevelSaved;
            WaterAttackSpeed = data.WaterAttackSpeedSaved;
            WaterAttackPointTower = data.WaterAttackPointTowerSaved;
            WaterTowerHealthRemaining = data.WaterTowerHealthRemainingSaved;
            WaterMaxTowerHealth = data.WaterMaxTowerHealthSaved;

            WindAttSpeedDiamondCost = data.WindAttSpeedDiamondCostSaved;
            WindAttSpeedLevel = data.WindAttSpeedLevelSaved;
            WindAttackDiamondCost = data.WindAttackDiamondCostSaved;
            WindAttackLevel = data.WindAttackLevelSaved;
            WindHealthDiamondCost = data.WindHealthDiamondCostSaved;
            WindHealthLevel = data.WindHealthLevelSaved;
            WindAttackSpeed = data.WindAttackSpeedSaved;
            WindAttackPointTower = data.WindAttackPointTowerSaved;
            WindTowerHealthRemaining = data.WindTowerHealthRemainingSaved;
            WindMaxTowerHealth = data.WindMaxTowerHealthSaved;

            MainTowerHealthDiamondCost = data.MainTowerHealthDiamondCostSaved;
            MainTowerHealthLevel = data.MainTowerHealthLevelSaved;
            MainTowerMaxHealth = data.MainTowerMaxHealthSaved;
            MainTowerHealthRemaining = data.MainTowerHealthRemainingSaved;

            AttackHeroDiamondCost = data.AttackHeroDiamondCostSaved;
            AttackHeroLevel = data.AttackHeroLevelSaved;
            AttackSpeedHeroDiamondCost = data.AttackSpeedHeroDiamondCostSaved;
            AttackSpeedHeroLevel = data.AttackSpeedHeroLevelSaved;
            AttackHero = data.AttackHeroSaved;
            AttackSpeedHero = data.AttackSpeedHeroSaved;

            Coin = data.CoinSaved;
            Crystal = data.CrystalSaved;
            Ticket = data.TicketSaved;

            // A fresh array replaces the old one, so HighScore always has exactly five entries
            // after a load.
            HighScore = new int[5];
            HighScore[0] = data.HighScoreSaved1;
            HighScore[1] = data.HighScoreSaved2;
            HighScore[2] = data.HighScoreSaved3;
            HighScore[3] = data.HighScoreSaved4;
            HighScore[4] = data.HighScoreSaved5;

            Sound = data.SoundSaved;
            DoneWithFirstMainTutorial = data.DoneWithFirstMainTutorialSaved;
            DoneWithFirstPuzzleTutorial = data.DoneWithFirstPuzzleTutorialSaved;
        }

        else if(!File.Exists(Application.persistentDataPath + "/playerData.dat"))
        {

            //Bomber Stat
            EarthAttackPointTower = 40;
            EarthAttackSpeed = 1;
            EarthMaxTowerHealth = 400;

            EarthAttSpeedDiamondCost = 10;
            EarthAttSpeedLevel = 1;
            EarthAttackDiamondCost = 5;
            EarthAttackLevel = 1;
            EarthHealthDiamondCost = 5;
            EarthHealthLevel = 1;

            //Poison Stat
            WaterAttackPointTower = 40;
            WaterAttackSpeed = 1;
            WaterMaxTowerHealth = 400;

            WaterAttSpeedDiamondCost = 10;
            WaterAttSpeedLevel = 1;
            WaterAttackDiamondCost = 5;
            WaterAttackLevel = 1;
            WaterHealthDiamondCost = 5;
            WaterHealthLevel = 1;

            //Ice Stat
            FireAttackPointTower = 40;
            FireAttackSpeed = 1;
            FireMaxTowerHealth = 400;

            FireAttSpeedDiamondCost = 10;
            FireAttSpeedLevel = 1;
            FireAttackDiamondCost = 5;
            FireAttackLevel = 1;
            FireHealthDiamondCost = 5;
            FireHealthLevel = 1;

            //Thunder Stat
            WindAttackPointTower = 40;
            WindAttackSpeed = 1;
            WindMaxTowerHealth = 400;

            WindAttSpeedDiamondCost = 10;
            WindAttSpeedLevel = 1;
            WindAttackDiamondCost = 5;
            WindAttackLevel = 1;
            WindHealthDiamondCost = 5;
            WindHealthLevel = 1;

            //Main Tower
            MainTowerMaxHealth = 600;
            // The main tower starts at full health, 600 of 600.
            MainTowerHealthRemaining = MainTowerMaxHealth;

            MainTowerHealthDiamondCost = 15;
            MainTowerHealthLevel = 1;

            //Hero's Stat
            AttackHero = 25;
            AttackSpeedHero = 1;

            AttackHeroDiamondCost = 10;
            AttackHeroLevel = 1;
            AttackSpeedHeroDiamondCost = 20;
            AttackSpeedHeroLevel = 1;

            //Currency
            Crystal = 5;
            Coin = 2;
            Ticket = 0;

            //High Score
            HighScore = new int[5];
            HighScore[0] = 0;
            HighScore[1] = 0;
            HighScore[2] = 0;
            HighScore[3] = 0;
            HighScore[4] = 0;

            //Sound
            Sound = true;

            // Both tutorials show on first play. Each one's scene sets its flag and saves once it
            // is finished.
            DoneWithFirstMainTutorial = false;
            DoneWithFirstPuzzleTutorial = false;
        }
    }
}
