/*
 * Runs the upgrade menu. A chooser panel opens one of six upgrade panels (four element towers, the
 * main tower and the hero), and each panel shows level and crystal-cost labels filled from the
 * shared GameData.gamedata. A purchase takes two calls in order: UpgradeTowerHero stores a key
 * string in UpgradeIndicator and opens the confirmation panel, then YesUpgrade switches on that
 * key. It asks CheckingCrystal to spend crystals, and on success raises the stat, the level and
 * the next cost, refreshes the labels and saves. SoundManager.soundmanager supplies the click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenuManager : MonoBehaviour {

    /// <summary>
    /// Top-level list of upgrade targets; while it is active, BackButton leaves the scene instead
    /// of closing a sub-panel.
    /// </summary>
    public GameObject ChoosingUpgradePanel;

    /// <summary>
    /// One panel per target; each needs child Text objects named LvAttack, CostAttack, LvAttSpeed,
    /// CostAttSpeed, LvHealth and CostHealth for the rows it shows, because the label helpers look
    /// them up by exact name.
    /// </summary>
    public GameObject FireUpgradePanel;
    public GameObject WaterUpgradePanel;
    public GameObject WindUpgradePanel;
    public GameObject EarthUpgradePanel;
    public GameObject MainTUpgradePanel;
    public GameObject HeroUpgradePanel;

    /// <summary>
    /// Popups for too few crystals, purchase confirmation and a stat already at maximum; each is
    /// closed by its own method, and the confirmation also by YesUpgrade and NoUpgradeTowerHero.
    /// </summary>
    public GameObject LackOfCrystalPanel;
    public GameObject ConfirmationPanel;
    public GameObject MaxLevelUpgradePanel;

    /// <summary>
    /// Crystal balance label, written at Start and again after every successful spend.
    /// </summary>
    public Text AmountCrystal;

    /// <summary>
    /// Result of the last CheckingCrystal call that compared a cost. A max-level call leaves it
    /// unchanged, so it can still be true from an earlier purchase, which is why YesUpgrade also
    /// tests the max flag before applying anything.
    /// </summary>
    bool CanUpgrade;

    /// <summary>
    /// Key of the stat awaiting confirmation, set by UpgradeTowerHero and set to null whenever the
    /// confirmation closes. YesUpgrade matches it against case labels such as "AttEarth" or
    /// "HealthMainTower", so button arguments must use exactly those spellings.
    /// </summary>
    public string UpgradeIndicator;
    //max level berapa
    private bool MaxAttEarth;
    /// <summary>
    /// Each flag starts false and is set true by YesUpgrade when the matching level is found at 10.
    /// Nothing here clears them, so while this component lives, a set flag keeps sending that stat
    /// to the max-level popup.
    /// </summary>
    private bool MaxAttSpeedEarth;
    private bool MaxHealthEarth;

    private bool MaxAttFire;
    private bool MaxAttSpeedFire;
    private bool MaxHealthFire;

    private bool MaxAttWater;
    private bool MaxAttSpeedWater;
    private bool MaxHealthWater;

    private bool MaxAttWind;
    private bool MaxAttSpeedWind;
    private bool MaxHealthWind;

    private bool MaxHealthMainTower;

    private bool MaxAttHero;
    private bool MaxAttSpeedHero;

    // Use this for initialization
    void Start()
    {
        //isi crystal dari data player
        AmountCrystal.text = GameData.gamedata.Crystal.ToString();
        //Earth
        IncrementAttackPointLevel(EarthUpgradePanel, GameData.gamedata.EarthAttackLevel, GameData.gamedata.EarthAttackDiamondCost);
        // Despite the Increment names, these calls change no level: they only copy the saved level
        // and cost into each panel's labels, so a panel shows current values as soon as it is
        // opened.
        IncrementAttackSpeedLevel(EarthUpgradePanel, GameData.gamedata.EarthAttSpeedLevel, GameData.gamedata.EarthAttSpeedDiamondCost);
        IncrementHealthLevel(EarthUpgradePanel, GameData.gamedata.EarthHealthLevel, GameData.gamedata.EarthHealthDiamondCost);
        //Fire
        IncrementAttackPointLevel(FireUpgradePanel, GameData.gamedata.FireAttackLevel, GameData.gamedata.FireAttackDiamondCost);
        IncrementAttackSpeedLevel(FireUpgradePanel, GameData.gamedata.FireAttSpeedLevel, GameData.gamedata.FireAttSpeedDiamondCost);
        IncrementHealthLevel(FireUpgradePanel, GameData.gamedata.FireHealthLevel, GameData.gamedata.FireHealthDiamondCost);
        //Water
        IncrementAttackPointLevel(WaterUpgradePanel, GameData.gamedata.WaterAttackLevel, GameData.gamedata.WaterAttackDiamondCost);
        IncrementAttackSpeedLevel(WaterUpgradePanel, GameData.gamedata.WaterAttSpeedLevel, GameData.gamedata.WaterAttSpeedDiamondCost);
        IncrementHealthLevel(WaterUpgradePanel, GameData.gamedata.WaterHealthLevel, GameData.gamedata.WaterHealthDiamondCost);
        //Wind
        IncrementAttackPointLevel(WindUpgradePanel, GameData.gamedata.WindAttackLevel, GameData.gamedata.WindAttackDiamondCost);
        IncrementAttackSpeedLevel(WindUpgradePanel, GameData.gamedata.WindAttSpeedLevel, GameData.gamedata.WindAttSpeedDiamondCost);
        IncrementHealthLevel(WindUpgradePanel, GameData.gamedata.WindHealthLevel, GameData.gamedata.WindHealthDiamondCost);
        //Main Tower
        IncrementHealthLevel(MainTUpgradePanel, GameData.gamedata.MainTowerHealthLevel, GameData.gamedata.MainTowerHealthDiamondCost);
        //Hero
        IncrementAttackPointLevel(HeroUpgradePanel, GameData.gamedata.AttackHeroLevel, GameData.gamedata.AttackHeroDiamondCost);
        // The hero panel gets only attack rows and the main tower panel only a health row, so
        // those panels need only the matching child labels.
        IncrementAttackSpeedLevel(HeroUpgradePanel, GameData.gamedata.AttackSpeedHeroLevel, GameData.gamedata.AttackSpeedHeroDiamondCost);
    }

    //back to main menu
    void BackToMainMenu()
    {
        // Loading another scene discards this menu and its flags; SoundManager survives because it
        // was marked DontDestroyOnLoad.
        Application.LoadLevel("MainMenu");
    }
    //Back Button
    public void BackButton()
    {
        // At the top level, Back leaves the scene. Otherwise it closes only the first active
        // sub-panel, checked in the order fire, water, wind, earth, main tower, hero, and then
        // shows the chooser again.
        if (ChoosingUpgradePanel.activeInHierarchy == true)
        {
            BackToMainMenu();
        }
        else
        {
            if (FireUpgradePanel.activeInHierarchy == true)
            {
                FireUpgradePanel.SetActive(false);
            }
            else if (WaterUpgradePanel.activeInHierarchy == true)
            {
                WaterUpgradePanel.SetActive(false);
            }
            else if (WindUpgradePanel.activeInHierarchy == true)
            {
                WindUpgradePanel.SetActive(false);
            }
            else if (EarthUpgradePanel.activeInHierarchy == true)
            {
                EarthUpgradePanel.SetActive(false);
            }
            else if (MainTUpgradePanel.activeInHierarchy == true)
            {
                MainTUpgradePanel.SetActive(false);
            }
            else if (HeroUpgradePanel.activeInHierarchy == true)
            {
                HeroUpgradePanel.SetActive(false);
            }
            // This runs even when no sub-panel was active, so Back always brings the chooser back
            // whenever it is hidden.
            ChoosingUpgradePanel.SetActive(true);
        }
    }
    //Ok Button Lack Of Crystal Panel
    public void OKButtonLackOfCrystal()
    {
        // Only the popup needs hiding here, because CheckingCrystal already closed the
        // confirmation and cleared the key before showing it.
        LackOfCrystalPanel.SetActive(false);
    }
    //choose tower/hero for upgrade panel
    public void ChooseUpgradePanel(string ButtonName)
    {
        //disable Choosing upgrade
        ChoosingUpgradePanel.SetActive(false);
        //using switch case, then depend of the gameobject name, the corresponding panel will be active
        switch (ButtonName)
        {
            // The chooser is hidden before this switch. A name that matches no case therefore
            // leaves every panel hidden, and BackButton then restores the chooser through its
            // fallback branch.
            case "EarthTower":
                EarthUpgradePanel.SetActive(true);
                break;
            case "FireTower":
                FireUpgradePanel.SetActive(true);
                break;
            case "WindTower":
                WindUpgradePanel.SetActive(true);
                break;
            case "WaterTower":
                WaterUpgradePanel.SetActive(true);
                break;
            case "MainTower":
                MainTUpgradePanel.SetActive(true);
                break;
            case "Hero":
                HeroUpgradePanel.SetActive(true);
                break;
        }
    }
    //cek crystal apakah cukup atau tidak(crystal pembelanjaan)
    void CheckingCrystal(int DiamondNeeded, bool MaxLevel )
    {
        //jika tidak max level maka lakukan perhitungan biasa
        if (MaxLevel == false)
        {
            // A cost equal to the balance is allowed. For example, a cost of 20 with 20 crystals
            // leaves 0 and succeeds, while 19 crystals fails. Both branches close the confirmation
            // and clear the pending key.
            if (DiamondNeeded <= GameData.gamedata.Crystal)
            {
                // Crystals are taken here, before the caller changes any stat. YesUpgrade
                // therefore has to apply the upgrade whenever CanUpgrade comes back true, or the
                // spend would be lost.
                GameData.gamedata.Crystal -= DiamondNeeded;
                AmountCrystal.text = GameData.gamedata.Crystal.ToString();
                CanUpgrade = true;
                ConfirmationPanel.SetActive(false);
                UpgradeIndicator = null;
            }
            else
            {
                // On a shortfall nothing is deducted and CanUpgrade is false, so YesUpgrade skips
                // the stat change and saves nothing.
                LackOfCrystalPanel.SetActive(true);
                CanUpgrade = false;
                ConfirmationPanel.SetActive(false);
                UpgradeIndicator = null;
            }
        }//jika level sudah max
        else if (MaxLevel == true)
        {
            // At max level no balance is checked and nothing is spent, and CanUpgrade and the
            // confirmation panel are left as they were. The caller's own max-flag test blocks the
            // upgrade, and YesUpgrade closes the confirmation afterwards.
            MaxLevelUpgradePanel.SetActive(true);
        }
    }
    //menambah attack point level dan update level di panel upgrade
    void IncrementAttackPointLevel(GameObject TowerPanel, int Level, int CrystalCost)
    {
        // FindChild returns null when the panel has no child with this exact name, and calling
        // GetComponent on that null throws. The same rule holds for every label lookup in these
        // three helpers.
        TowerPanel.transform.FindChild("LvAttack").GetComponent<Text>().text = Level.ToString();
        TowerPanel.transform.FindChild("CostAttack").GetComponent<Text>().text = CrystalCost.ToString();
    }
    //menambah att speed level dan update level di panel upgrade
    void IncrementAttackSpeedLevel(GameObject TowerPanel, int Level, int CrystalCost)
    {
        // Writes the attack-speed row; it is used for tower and hero panels alike.
        TowerPanel.transform.FindChild("LvAttSpeed").GetComponent<Text>().text = Level.ToString();
        TowerPanel.transform.FindChild("CostAttSpeed").GetComponent<Text>().text = CrystalCost.ToString();
    }
    //menambah health level dan update level di panel ugrade
    void IncrementHealthLevel(GameObject TowerPanel, int Level, int CrystalCost)
    {
        // Writes the health row; it is used for the four towers and the main tower, never the
        // hero.
        TowerPanel.transform.FindChild("LvHealth").GetComponent<Text>().text = Level.ToString();
        TowerPanel.transform.FindChild("CostHealth").GetComponent<Text>().text = CrystalCost.ToString();
    }

    //Ok Max Level Upgrade Panel
    public void OKFromMaxLevelUpgradePanel()
    {
        MaxLevelUpgradePanel.SetActive(false);
    }
    //Confirmation to Upgrade
    public void UpgradeTowerHero(string Data)
    {
        // First step of a purchase: the key is only remembered here, and nothing is checked or
        // spent until YesUpgrade runs.
        ConfirmationPanel.SetActive(true);
        UpgradeIndicator = Data;
    }
    //no Upgrade
    public void NoUpgradeTowerHero()
    {
        // Cancel path. Because the key is cleared, a later YesUpgrade without a new
        // UpgradeTowerHero matches no case and only closes the panel.
        ConfirmationPanel.SetActive(false);
        UpgradeIndicator = null;
    }
    //buttonclick
    public void clickSound()
    {
        // Depends on SoundManager.Awake having already set the static instance in this scene or an
        // earlier one; if it is still null, this line throws.
        SoundManager.soundmanager.ButtonSfx.Play();
    }
    //Yes Upgrade
    public void YesUpgrade()
    {
        //switch case sesuai button yang dipencet untuk upgrade
        switch (UpgradeIndicator)
        {
            //Earth Att
            case "AttEarth":
                // Every case follows the same steps. First it marks the max flag if the level is
                // already 10. Then CheckingCrystal pays or shows a popup, and the upgrade is
                // applied only if the payment went through and the flag is clear. With levels
                // rising one at a time, the purchase at level 9 succeeds and brings the level to
                // 10, and the next attempt shows the max-level popup without charging.
                if (GameData.gamedata.EarthAttackLevel == 10)
                {
                    MaxAttEarth = true;
                }
                CheckingCrystal(GameData.gamedata.EarthAttackDiamondCost, MaxAttEarth);
                if (CanUpgrade == true && MaxAttEarth == false)
                {
                    // The stat grows by 15% and is rounded to a whole number. For example, 33
                    // becomes 33 + 4.95 = 37.95, which rounds to 38. Rounding each time means
                    // small values can grow slightly faster or slower than a pure 15%.
                    GameData.gamedata.EarthAttackPointTower = GameData.gamedata.EarthAttackPointTower + ((GameData.gamedata.EarthAttackPointTower * 15) / 100);
                    GameData.gamedata.EarthAttackPointTower = Mathf.Round(GameData.gamedata.EarthAttackPointTower);
                    // Attack and health costs rise by a flat 5 per purchase. A cost of 20 becomes
                    // 25, then 30. The new value is both shown on the panel and charged on the
                    // next purchase.
                    GameData.gamedata.EarthAttackDiamondCost = GameData.gamedata.EarthAttackDiamondCost + 5;
                    // The level is raised after the stat change so the label refresh below shows
                    // the new level and price together.
                    GameData.gamedata.EarthAttackLevel += 1;
                    IncrementAttackPointLevel(EarthUpgradePanel, GameData.gamedata.EarthAttackLevel, GameData.gamedata.EarthAttackDiamondCost);
                    // Saving right after each purchase stores the crystal deduction made in
                    // CheckingCrystal together with the new stat, level and cost.
                    GameData.gamedata.SaveGame();
                }
                break;
            //Earth Att Speed
            case "AttSpeedEarth":
                if (GameData.gamedata.EarthAttSpeedLevel == 10)
                {
                    MaxAttSpeedEarth = true;
                }
                CheckingCrystal(GameData.gamedata.EarthAttSpeedDiamondCost, MaxAttSpeedEarth);
                if (CanUpgrade == true && MaxAttSpeedEarth == false)
                {
                    // This value drops by a flat 0.05 per purchase without rounding: 1.0 becomes
                    // 0.95, then 0.90. Going from level L to the cap of 10 removes (10 - L) × 0.05
                    // in total.
                    GameData.gamedata.EarthAttackSpeed = GameData.gamedata.EarthAttackSpeed - 0.05f;

                    // Attack-speed upgrades get 10 dearer each time, twice the step of attack and
                    // health.
                    GameData.gamedata.EarthAttSpeedDiamondCost = GameData.gamedata.EarthAttSpeedDiamondCost + 10;
                    GameData.gamedata.EarthAttSpeedLevel += 1;
                    IncrementAttackSpeedLevel(EarthUpgradePanel, GameData.gamedata.EarthAttSpeedLevel, GameData.gamedata.EarthAttSpeedDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Earth Health
            case "HealthEarth":
                if (GameData.gamedata.EarthHealthLevel == 10)
                {
                    MaxHealthEarth = true;
                }
                CheckingCrystal(GameData.gamedata.EarthHealthDiamondCost, MaxHealthEarth);
                if (CanUpgrade == true && MaxHealthEarth == false)
                {
                    // Health follows the same 15%-then-round rule as attack. For example, 200
                    // becomes 200 + 30 = 230.
                    GameData.gamedata.EarthMaxTowerHealth = GameData.gamedata.EarthMaxTowerHealth + ((GameData.gamedata.EarthMaxTowerHealth * 15) / 100);
                    GameData.gamedata.EarthMaxTowerHealth = Mathf.Round(GameData.gamedata.EarthMaxTowerHealth);
                    GameData.gamedata.EarthHealthDiamondCost = GameData.gamedata.EarthHealthDiamondCost + 5;
                    GameData.gamedata.EarthHealthLevel += 1;
                    IncrementHealthLevel(EarthUpgradePanel, GameData.gamedata.EarthHealthLevel, GameData.gamedata.EarthHealthDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Water Att
            case "AttWater":
                // The water, fire and wind cases repeat the earth steps with their own fields:
                // +15% and rounding for attack and health, -0.05 for attack speed, and cost steps
                // of 5, 10 and 5.
                if (GameData.gamedata.WaterAttackLevel == 10)
                {
                    MaxAttWater = true;
                }
                CheckingCrystal(GameData.gamedata.WaterAttackDiamondCost, MaxAttWater);
                if (CanUpgrade == true && MaxAttWater == false)
                {
                    GameData.gamedata.WaterAttackPointTower = GameData.gamedata.WaterAttackPointTower + ((GameData.gamedata.WaterAttackPointTower * 15) / 100);
                    GameData.gamedata.WaterAttackPointTower = Mathf.Round(GameData.gamedata.WaterAttackPointTower);
                    GameData.gamedata.WaterAttackDiamondCost = GameData.gamedata.WaterAttackDiamondCost + 5;
                    GameData.gamedata.WaterAttackLevel += 1;
                    IncrementAttackPointLevel(WaterUpgradePanel, GameData.gamedata.WaterAttackLevel, GameData.gamedata.WaterAttackDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Water Att Speed
            case "AttSpeedWater":
                if (GameData.gamedata.WaterAttSpeedLevel == 10)
                {
                    MaxAttSpeedWater = true;
                }
                CheckingCrystal(GameData.gamedata.WaterAttSpeedDiamondCost, MaxAttSpeedWater);
                if (CanUpgrade == true && MaxAttSpeedWater == false)
                {
                    GameData.gamedata.WaterAttackSpeed = GameData.gamedata.WaterAttackSpeed - 0.05f;

                    GameData.gamedata.WaterAttSpeedDiamondCost = GameData.gamedata.WaterAttSpeedDiamondCost + 10;
                    GameData.gamedata.WaterAttSpeedLevel += 1;
                    IncrementAttackSpeedLevel(WaterUpgradePanel, GameData.gamedata.WaterAttSpeedLevel, GameData.gamedata.WaterAttSpeedDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Water Health
            case "HealthWater":
                if (GameData.gamedata.WaterHealthLevel == 10)
                {
                    MaxHealthWater = true;
                }
                CheckingCrystal(GameData.gamedata.WaterHealthDiamondCost, MaxHealthWater);
                if (CanUpgrade == true && MaxHealthWater == false)
                {
                    GameData.gamedata.WaterMaxTowerHealth = GameData.gamedata.WaterMaxTowerHealth + ((GameData.gamedata.WaterMaxTowerHealth * 15) / 100);
                    GameData.gamedata.WaterMaxTowerHealth = Mathf.Round(GameData.gamedata.WaterMaxTowerHealth);
                    GameData.gamedata.WaterHealthDiamondCost = GameData.gamedata.WaterHealthDiamondCost + 5;
                    GameData.gamedata.WaterHealthLevel += 1;
                    IncrementHealthLevel(WaterUpgradePanel, GameData.gamedata.WaterHealthLevel, GameData.gamedata.WaterHealthDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Fire Attack
            case "AttFire":
                if (GameData.gamedata.FireAttackLevel == 10)
                {
                    MaxAttFire = true;
                }
                CheckingCrystal(GameData.gamedata.FireAttackDiamondCost, MaxAttFire);
                if (CanUpgrade == true && MaxAttFire == false)
                {
                    GameData.gamedata.FireAttackPointTower = GameData.gamedata.FireAttackPointTower + ((GameData.gamedata.FireAttackPointTower * 15) / 100);
                    GameData.gamedata.FireAttackPointTower = Mathf.Round(GameData.gamedata.FireAttackPointTower);
                    GameData.gamedata.FireAttackDiamondCost = GameData.gamedata.FireAttackDiamondCost + 5;
                    GameData.gamedata.FireAttackLevel += 1;
                    IncrementAttackPointLevel(FireUpgradePanel, GameData.gamedata.FireAttackLevel, GameData.gamedata.FireAttackDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Fire Att Speed
            case "AttSpeedFire":
                if (GameData.gamedata.FireAttSpeedLevel == 10)
                {
                    MaxAttSpeedFire = true;
                }
                CheckingCrystal(GameData.gamedata.FireAttSpeedDiamondCost, MaxAttSpeedFire);
                if (CanUpgrade == true && MaxAttSpeedFire == false)
                {
                    GameData.gamedata.FireAttackSpeed = GameData.gamedata.FireAttackSpeed - 0.05f;

                    GameData.gamedata.FireAttSpeedDiamondCost = GameData.gamedata.FireAttSpeedDiamondCost + 10;
                    GameData.gamedata.FireAttSpeedLevel += 1;
                    IncrementAttackSpeedLevel(FireUpgradePanel, GameData.gamedata.FireAttSpeedLevel, GameData.gamedata.FireAttSpeedDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Fire Health
            case "HealthFire":
                if (GameData.gamedata.FireHealthLevel == 10)
                {
                    MaxHealthFire = true;
                }
                CheckingCrystal(GameData.gamedata.FireHealthDiamondCost, MaxHealthFire);
                if (CanUpgrade == true && MaxHealthFire == false)
                {
                    GameData.gamedata.FireMaxTowerHealth = GameData.gamedata.FireMaxTowerHealth + ((GameData.gamedata.FireMaxTowerHealth * 15) / 100);
                    GameData.gamedata.FireMaxTowerHealth = Mathf.Round(GameData.gamedata.FireMaxTowerHealth);
                    GameData.gamedata.FireHealthDiamondCost = GameData.gamedata.FireHealthDiamondCost + 5;
                    GameData.gamedata.FireHealthLevel += 1;
                    IncrementHealthLevel(FireUpgradePanel, GameData.gamedata.FireHealthLevel, GameData.gamedata.FireHealthDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Wind Att
            case "AttWind":
                if (GameData.gamedata.WindAttackLevel == 10)
                {
                    MaxAttWind = true;
                }
                CheckingCrystal(GameData.gamedata.WindAttackDiamondCost, MaxAttWind);
                if (CanUpgrade == true && MaxAttWind == false)
                {
                    GameData.gamedata.WindAttackPointTower = GameData.gamedata.WindAttackPointTower + ((GameData.gamedata.WindAttackPointTower * 15) / 100);
                    GameData.gamedata.WindAttackPointTower = Mathf.Round(GameData.gamedata.WindAttackPointTower);
                    GameData.gamedata.WindAttackDiamondCost = GameData.gamedata.WindAttackDiamondCost + 5;
                    GameData.gamedata.WindAttackLevel += 1;
                    IncrementAttackPointLevel(WindUpgradePanel, GameData.gamedata.WindAttackLevel, GameData.gamedata.WindAttackDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Wind Att Speed
            case "AttSpeedWind":
                if(GameData.gamedata.WindAttSpeedLevel == 10)
                {
                    MaxAttSpeedWind = true;
                }
                CheckingCrystal(GameData.gamedata.WindAttSpeedDiamondCost, MaxAttSpeedWind);
                if (CanUpgrade == true && MaxAttSpeedWind == false)
                {
                    GameData.gamedata.WindAttackSpeed = GameData.gamedata.WindAttackSpeed - 0.05f;

                    GameData.gamedata.WindAttSpeedDiamondCost = GameData.gamedata.WindAttSpeedDiamondCost + 10;
                    GameData.gamedata.WindAttSpeedLevel += 1;
                    IncrementAttackSpeedLevel(WindUpgradePanel, GameData.gamedata.WindAttSpeedLevel, GameData.gamedata.WindAttSpeedDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Wind Health
            case "HealthWind":
                if (GameData.gamedata.WindHealthLevel == 10)
                {
                    MaxHealthWind = true;
                }
                CheckingCrystal(GameData.gamedata.WindHealthDiamondCost, MaxHealthWind);
                if (CanUpgrade == true && MaxHealthWind == false)
                {
                    GameData.gamedata.WindMaxTowerHealth = GameData.gamedata.WindMaxTowerHealth + ((GameData.gamedata.WindMaxTowerHealth * 15) / 100);
                    GameData.gamedata.WindMaxTowerHealth = Mathf.Round(GameData.gamedata.WindMaxTowerHealth);
                    GameData.gamedata.WindHealthDiamondCost = GameData.gamedata.WindHealthDiamondCost + 5;
                    GameData.gamedata.WindHealthLevel += 1;
                    IncrementHealthLevel(WindUpgradePanel, GameData.gamedata.WindHealthLevel, GameData.gamedata.WindHealthDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Main Tower Health
            case "HealthMainTower":
                if (GameData.gamedata.MainTowerHealthLevel == 10)
                {
                    MaxHealthMainTower = true;
                }
                CheckingCrystal(GameData.gamedata.MainTowerHealthDiamondCost, MaxHealthMainTower);
                if (CanUpgrade == true && MaxHealthMainTower == false)
                {
                    GameData.gamedata.MainTowerMaxHealth = GameData.gamedata.MainTowerMaxHealth + ((GameData.gamedata.MainTowerMaxHealth * 15) / 100);
                    GameData.gamedata.MainTowerMaxHealth = Mathf.Round(GameData.gamedata.MainTowerMaxHealth);
                    // The main tower's health cost climbs by 10 per level rather than the towers'
                    // 5.
                    GameData.gamedata.MainTowerHealthDiamondCost = GameData.gamedata.MainTowerHealthDiamondCost + 10;
                    GameData.gamedata.MainTowerHealthLevel += 1;
                    IncrementHealthLevel(MainTUpgradePanel, GameData.gamedata.MainTowerHealthLevel, GameData.gamedata.MainTowerHealthDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Hero Att
            case "AttHero":
                if (GameData.gamedata.AttackHeroLevel == 10)
                {
                    MaxAttHero = true;
                }
                CheckingCrystal(GameData.gamedata.AttackHeroDiamondCost, MaxAttHero);
                if (CanUpgrade == true && MaxAttHero == false)
                {
                    // The hero's attack uses the same 15%-then-round growth, for example 40
                    // becomes 46, but its cost rises by 10 per level instead of 5.
                    GameData.gamedata.AttackHero = GameData.gamedata.AttackHero + ((GameData.gamedata.AttackHero * 15) / 100);
                    GameData.gamedata.AttackHero = Mathf.Round(GameData.gamedata.AttackHero);
                    GameData.gamedata.AttackHeroDiamondCost = GameData.gamedata.AttackHeroDiamondCost + 10;
                    GameData.gamedata.AttackHeroLevel += 1;
                    IncrementAttackPointLevel(HeroUpgradePanel, GameData.gamedata.AttackHeroLevel, GameData.gamedata.AttackHeroDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
            //Hero Att Speed
            case "AttSpeedHero":
                if (GameData.gamedata.AttackSpeedHeroLevel == 10)
                {
                    MaxAttSpeedHero = true;
                }
                CheckingCrystal(GameData.gamedata.AttackSpeedHeroDiamondCost, MaxAttSpeedHero);
                if (CanUpgrade == true && MaxAttSpeedHero == false)
                {
                    // The hero's attack-speed value drops 0.05 per level like the towers', but the
                    // next price jumps by 20, the largest step here.
                    GameData.gamedata.AttackSpeedHero = GameData.gamedata.AttackSpeedHero - 0.05f;
                    GameData.gamedata.AttackSpeedHeroDiamondCost = GameData.gamedata.AttackSpeedHeroDiamondCost + 20;
                    GameData.gamedata.AttackSpeedHeroLevel += 1;
                    IncrementAttackSpeedLevel(HeroUpgradePanel, GameData.gamedata.AttackSpeedHeroLevel, GameData.gamedata.AttackSpeedHeroDiamondCost);
                    GameData.gamedata.SaveGame();
                }
                break;
        }
        // This runs after every case, including a null or unmatched key, so the confirmation
        // always ends closed and the key cleared. On the max-level path it is the only place where
        // that happens.
        ConfirmationPanel.SetActive(false);
        UpgradeIndicator = null;
    }
}
