/*
 * Holds a tower's health and attack stats, which Start loads from GameData by object name, and
 * checks every frame whether the tower has died. A dead side tower spawns EnterStoneBox, shows its
 * DeadTower object and deactivates itself. A dead main tower tells WaveManager once and enables
 * its Animator. Checking is raised on death so TowerAttack can release its monsters.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerAttribute : MonoBehaviour {

	public float TowerHealthRemaining;
	public float MaxTowerHealth;
	/// <summary>
	/// Setting this fully heals the tower, because both the maximum and the remaining health take
	/// the new value. Reading it returns only the maximum.
	/// </summary>
	public float getsetTowerHealth{
		get{
			return MaxTowerHealth;
		}
		set{
			MaxTowerHealth = value;
			TowerHealthRemaining = value;
		}
	}
	public float AttackPointTower;
	public float AttackSpeed;
	public GameObject WinLosePanel;
	public GameObject AttackArea;
	public Image Healthbar;
	public GameObject EnterStoneBox;
	public GameObject DeadTower;
	public BoxCollider towerCollider;
	public bool Checking;
	private bool MainTowerDead;
	
	// Use this for initialization
	void Start () 
	{
		TowerInitialization();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// For a side tower, the activeInHierarchy check together with the deactivation below makes
		// this branch run once. The main tower stays active, so MainTowerDead is what keeps its
		// branch from repeating.
		if(TowerHealthRemaining <= 0 && this.gameObject.activeInHierarchy == true)
		{
			Checking = true;
			
			if (this.gameObject.name == "MainTower" && MainTowerDead == false) {
				WaveManager.instance.MainTowerDestroy = true;
				this.gameObject.GetComponent<Animator>().enabled = true;
				MainTowerDead = true;			
			}

			if (this.gameObject.name != "MainTower") 
			{
				Instantiate(EnterStoneBox);
				DeadTower.SetActive(true);
				
				this.gameObject.SetActive(false);
				
			}
		}
	}
	
	public void DeadMainTower()
	{
		this.gameObject.SetActive(false);
	}
	
	void TowerInitialization()
	{
		//Always change this script when adding FireTowerMonster/EarthMonster/WakaWakaMonster/WaterMonster
		if(this.gameObject.name == "EarthTower")
		{
			AttackPointTower = GameData.gamedata.EarthAttackPointTower;
			AttackSpeed = GameData.gamedata.EarthAttackSpeed;
			MaxTowerHealth = GameData.gamedata.EarthMaxTowerHealth;
		}
		else if (this.gameObject.name == "FireTower")
		{
			AttackPointTower = GameData.gamedata.FireAttackPointTower;
			AttackSpeed = GameData.gamedata.FireAttackSpeed;
			MaxTowerHealth = GameData.gamedata.FireMaxTowerHealth;
		}
		else if (this.gameObject.name == "WindTower")
		{
			AttackPointTower = GameData.gamedata.WindAttackPointTower;
			AttackSpeed = GameData.gamedata.WindAttackSpeed;
			MaxTowerHealth = GameData.gamedata.WindMaxTowerHealth;
		}
		else if (this.gameObject.name == "WaterTower")
		{
			AttackPointTower = GameData.gamedata.WaterAttackPointTower;
			AttackSpeed = GameData.gamedata.WaterAttackSpeed;
			MaxTowerHealth = GameData.gamedata.WaterMaxTowerHealth;
		}
		else if(this.gameObject.name == "MainTower")
		{
			MaxTowerHealth = GameData.gamedata.MainTowerMaxHealth;
		}
		
		// Remaining health starts at the maximum. A name that matches none of the five keeps the
		// values set in the Inspector, and the main tower takes only its health from GameData.
		TowerHealthRemaining = MaxTowerHealth;
	}
	
	public void UpdateHealthBar()
	{
		// The fill is the remaining fraction, so 30 of 120 gives 0.25. The same values are then
		// forwarded to the on-screen TowerHealthBar, which is searched for on every call and
		// updated by tower name.
		Healthbar.fillAmount = TowerHealthRemaining / MaxTowerHealth;

		TowerHealthBar screenBar = GameObject.FindObjectOfType<TowerHealthBar>();
		if(this.gameObject.name == "MainTower")
			screenBar.UpdateMainTowerHealthBar(TowerHealthRemaining, MaxTowerHealth);
		else if(this.gameObject.name == "FireTower")
			screenBar.UpdateFireTowerHealthBar(TowerHealthRemaining, MaxTowerHealth);
		else if(this.gameObject.name == "WaterTower")
			screenBar.UpdateWaterTowerHealthBar(TowerHealthRemaining, MaxTowerHealth);
		else if(this.gameObject.name == "EarthTower")
			screenBar.UpdateEarthTowerHealthBar(TowerHealthRemaining, MaxTowerHealth);
		else if(this.gameObject.name == "WindTower")
			screenBar.UpdateWindTowerHealthBar(TowerHealthRemaining, MaxTowerHealth);
	}

	public void SetActiveFalse(){
		this.gameObject.SetActive(false);
	}
}
