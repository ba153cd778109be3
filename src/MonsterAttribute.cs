/*
 * Holds a monster's health, element and score reward, and drives its movement and animation. On
 * its first Update the NavMeshAgent is sent once toward the object named "MainTower". Outside code
 * lowers MonsterHealthRemaining and then calls UpdateMonsterHealthBar. That method redraws the bar
 * and, at zero health or below, marks the monster dead, halts it, credits WaveManager, and removes
 * it from the tower area named by attackBy. Trigger contacts with towers stop the monster and
 * switch it to attacking. Attack then applies element-adjusted damage to the remembered tower.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterAttribute : MonoBehaviour {
	private Image HealthBar;
	public float MonsterHealthRemaining,MaxMonsterHealth,AttackPointMonster;
	private float AdditionalAttack;
	public string MonsterElement;
	public int GiveScore;
	private bool toDestination;
	public string attackBy;
	/// <summary>
	/// These are found by exact scene name in Start; attackBy must hold one of the same names for
	/// the kill cleanup to find its area.
	/// </summary>
	private GameObject EarthTowerAttackArea;
	private GameObject FireTowerAttackArea;
	private GameObject WindTowerAttackArea;
	private GameObject WaterTowerAttackArea;
	private GameObject TowerthatAttack;
	private GameObject destination,stone;
	private GameObject ToweryangDiserang;
	public Animator anim;
	public NavMeshAgent agent;
	private bool StatusBox;
	private bool CheckMovement;
	public bool AlreadyDead;
	// Use this for initialization
	void Start () {

		agent = GetComponent<NavMeshAgent>();
		toDestination = true;
		destination = GameObject.Find("MainTower");
		stone = GameObject.Find("Stone");
		anim = GetComponent<Animator>();
		anim.SetBool("WalkIdle",true);
		anim.SetBool("Attack",false);

		EarthTowerAttackArea = GameObject.Find("EarthTowerAttackArea");
		FireTowerAttackArea = GameObject.Find("FireTowerAttackArea");
		WindTowerAttackArea = GameObject.Find("WindTowerAttackArea");
		WaterTowerAttackArea = GameObject.Find("WaterTowerAttackArea");
	}
	
	// Update is called once per frame
	void Update () {

		if(toDestination)
		{
			// The destination is set once only; afterwards only Attack re-aims the agent, when its
			// tower has gone inactive.
			agent.destination = destination.transform.position;
			toDestination = false;
		}
		// This sets only AlreadyDead and the animator. Score and wave counters change in
		// UpdateMonsterHealthBar.
		if(MonsterHealthRemaining <= 0 && gameObject.activeInHierarchy)
		{
			AlreadyDead = true;
			anim.SetBool("Dead",true);
			anim.SetBool("WalkIdle",false);
			anim.SetBool("Attack",false);
		}
	}

	public void UpdateMonsterHealthBar ()
	{
		// The child path depends on the root's name: a name containing "Earth" uses child
		// "EarthMonster", and so on. Earth is tested first, so a name containing both Earth and
		// Fire takes the Earth branch.
		if(gameObject.name.Contains("Earth"))
		{
			HealthBar = transform.FindChild("EarthMonster").FindChild("HealthBarCanvas").FindChild("HealthBarBG").FindChild("HealthBar").GetComponent<Image>();
		}
		else if(gameObject.name.Contains("Fire"))
		{
			HealthBar = transform.FindChild("FireMonster").FindChild("HealthBarCanvas").FindChild("HealthBarBG").FindChild("HealthBar").GetComponent<Image>();
		}
		else if(gameObject.name.Contains("Water"))
		{
			HealthBar = transform.FindChild("WaterMonster").FindChild("HealthBarCanvas").FindChild("HealthBarBG").FindChild("HealthBar").GetComponent<Image>();
		}
		else if(gameObject.name.Contains("Wind"))
		{
			HealthBar = transform.FindChild("WindMonster").FindChild("HealthBarCanvas").FindChild("HealthBarBG").FindChild("HealthBar").GetComponent<Image>();
		}

		// Example: 30 of 120 health gives a fill of 0.25. Image.fillAmount clamps to 0..1, so
		// negative health shows as empty.
		HealthBar.fillAmount = MonsterHealthRemaining/MaxMonsterHealth;

		// This block does its work on every call while health is at or below zero; the EarthBullet
		// shown checks AlreadyDead before calling.
		if(MonsterHealthRemaining <= 0)
		{
			anim.SetBool("WalkIdle",false);
			anim.SetBool("Attack",false);
			anim.SetBool("Dead",true);
			AlreadyDead = true;
			agent.speed = 0;
			WaveManager.instance.score += GiveScore;
			WaveManager.instance.UpdateScoreText();
			WaveManager.instance.MonsterInGame -=1;
			WaveManager.instance.MonsterHasBeenKilled+=1;
			// Clearing happens only while the area's MotherTower is active. The loop scans the ten
			// monstersCounter slots and nulls the first one that holds this monster; setting j to
			// 10 ends the scan.
			if(attackBy == "EarthTowerAttackArea")
			{
				if(EarthTowerAttackArea.GetComponent<TowerAttack>().MotherTower.activeInHierarchy == true)
				{
					for(int j=0; j < 10; j++)
					{
						if(gameObject == EarthTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j])
						{
							EarthTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j] = null;
							j = 10;
						}
					}
				}
			}
			else if(attackBy == "FireTowerAttackArea")
			{
				if(FireTowerAttackArea.GetComponent<TowerAttack>().MotherTower.activeInHierarchy == true)
				{
					for(int j=0; j < 10; j++)
					{
						if(gameObject == FireTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j])
						{
							FireTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j] = null;
							j = 10;
						}
					}
				}
			}
			else if(attackBy == "WindTowerAttackArea")
			{
				if(WindTowerAttackArea.GetComponent<TowerAttack>().MotherTower.activeInHierarchy == true)
				{
					for(int j=0; j < 10; j++)
					{
						if(gameObject == WindTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j])
						{
							WindTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j] = null;
							j = 10;
						}
					}
				}
			}
			else if(attackBy == "WaterTowerAttackArea")
			{
				if(WaterTowerAttackArea.GetComponent<TowerAttack>().MotherTower.activeInHierarchy == true)
				{
					for(int j=0; j < 10; j++)
					{
						if(gameObject == WaterTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j])
						{
							WaterTowerAttackArea.GetComponent<TowerAttack>().monstersCounter[j] = null;
							j = 10;
						}
					}
				}
			}
		}
	}

	void OnTriggerEnter (Collider col)
	{
		// The touched tower is remembered for Attack. Stopping the agent here keeps the monster at
		// the tower while the attack animation plays.
		if(col.gameObject.tag == "Tower" && MonsterHealthRemaining > 0)
		{
			ToweryangDiserang = col.gameObject;
			agent.speed = 0;
			anim.SetBool("WalkIdle",false);
			anim.SetBool("Attack",true);
			anim.SetBool("Dead",false);
		}

		if(col.gameObject.tag == "TowerAttackArea" && !AlreadyDead)
		{
			// Entering a tower's attack area slows the agent to 0.5.
			agent.speed = 0.5f;
			anim.SetBool("WalkIdle",true);
			anim.SetBool("Attack",false);
			anim.SetBool("Dead",false);
		}
		if(col.gameObject.tag == "EnterStone")
		{
			// Reparenting under Stone makes the monster follow Stone's transform from then on.
			gameObject.transform.parent = stone.transform;
		}
	}

	void OnTriggerExit (Collider col)
	{
		if(col.gameObject.tag == "Tower" && !AlreadyDead)
		{
			anim.SetBool("WalkIdle",true);
			anim.SetBool("Attack",false);
			anim.SetBool("Dead",false);
		}
	}
	void Attack ()
	{	
		// AdditionalAttack is refreshed for this tower's name before damage is applied. Once the
		// tower is inactive, the monster resumes walking to the main tower at speed 0.5.
		DetermineAttackPoint(ToweryangDiserang.name);
		if(ToweryangDiserang.activeInHierarchy == true)
		{
			ToweryangDiserang.GetComponent<TowerAttribute>().TowerHealthRemaining -= (AttackPointMonster + AdditionalAttack);
			ToweryangDiserang.GetComponent<TowerAttribute>().UpdateHealthBar();
		}
		else
		{
			agent.speed = 0.5f;
			agent.destination = destination.transform.position;
			anim.SetBool("WalkIdle",true);
			anim.SetBool("Attack",false);
			anim.SetBool("Dead",false);
		}
	}

	void Dead ()
	{
		// Deactivation is what makes homing bullets aimed at this monster destroy themselves.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// AdditionalAttack is reset to 0 and then set to plus or minus 25% of AttackPointMonster,
	/// truncated toward zero. Attack 10 gives +2 or -2. The pairs form a cycle. Earth is strong
	/// against WindTower, Wind against WaterTower, Water against FireTower and Fire against
	/// EarthTower. Each element is weak against the reverse pairing. Any other tower name adds
	/// nothing.
	/// </summary>
	void DetermineAttackPoint (string TowerName)
	{
		AdditionalAttack = 0;
		if(MonsterElement == "Earth")
		{
			if(TowerName == "WindTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*0.25f);
			}
			else if (TowerName == "FireTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*-0.25f);
			}
			else 
			{
				// An unmatched tower gets no bonus.
				return;
			}
		}
		else if (MonsterElement == "Water")
		{
			if(TowerName == "FireTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*0.25f);
			}
			else if (TowerName == "WindTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*-0.25f);
			}
		}
		else if (MonsterElement == "Fire")
		{
			if(TowerName == "EarthTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*0.25f);
			}
			else if (TowerName == "WaterTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*-0.25f);
			}
		}
		else if (MonsterElement == "Wind")
		{
			if(TowerName == "WaterTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*0.25f);
			}
			else if (TowerName == "EarthTower")
			{
				AdditionalAttack = (int)(AttackPointMonster*-0.25f);
			}
		}
	}
}
