/*
 * Sits on a tower's attack-area trigger. Living Enemy-tagged monsters that enter are stored in a
 * ten-slot array and tagged with this area's name. The first arrival starts a coroutine that fires
 * a bullet every AttackSpeed seconds while the parent tower stays active, aimed at the first live
 * stored monster. When the parent's TowerAttribute raises Checking, Update sends the stored
 * monsters toward the main tower and empties every slot.
 */
using UnityEngine;
using System.Collections;

public class TowerAttack : MonoBehaviour {

	public GameObject bulletPrefab;
	public GameObject bulletGenerator;
	/// <summary>
	/// Ten slots, each new monster going into the first null slot.
	/// </summary>
	public GameObject[] monstersCounter = new GameObject[10];
	public GameObject TowerAttribute;
	public int totalMonstersGoIn;
	public Vector3 bulletDirection;
	private GameObject MonsterBeingAttack;
	public GameObject MotherTower;
	public GameObject MainTower;
	
	// Use this for initialization
	void Start ()
	{
		totalMonstersGoIn = 0;
	}
	
	void Update ()
	{
		// Checking works as a one-shot signal. TowerAttribute sets it when the tower's health
		// reaches zero, and this block clears it at the end, so the release runs once.
		if(MotherTower.GetComponent<TowerAttribute>().Checking == true)
		{
			// Redirects each stored monster toward MainTower at speed 0.5 with the walking
			// animation. The scan stops at the first empty slot.
			for (int i = 0; i < 10; i++) 
			{
				if(monstersCounter[i] != null)
				{
					monstersCounter[i].GetComponent<MonsterAttribute>().agent.speed = 0.5f;
					if(monstersCounter[i].activeInHierarchy == true)
					{
						monstersCounter[i].GetComponent<MonsterAttribute>().agent.destination = MainTower.transform.position;
						monstersCounter[i].GetComponent<MonsterAttribute>().anim.SetBool("WalkIdle",true);
						monstersCounter[i].GetComponent<MonsterAttribute>().anim.SetBool("Attack",false);
						monstersCounter[i].GetComponent<MonsterAttribute>().anim.SetBool("Dead",false);
					}
				}
				
				else
				{
					i = 10;
				}
			}
			
			// A second pass clears every slot and each monster's attackBy mark.
			for (int i = 0; i < 10; i++) 
			{
				if(monstersCounter[i] != null)
				{
					if (monstersCounter[i].GetComponent<MonsterAttribute>().attackBy != null)
					{
						monstersCounter[i].GetComponent<MonsterAttribute>().attackBy = null;
					}
					monstersCounter[i] = null;
				}
			}
			
			MotherTower.GetComponent<TowerAttribute>().Checking = false;
		}
	}
	
	void OnTriggerEnter (Collider col){
		
		// Only living Enemy-tagged objects count, and only while the parent tower is active. When
		// all ten slots are full, the monster is not stored and the count stays the same.
		if(col.gameObject.tag == "Enemy" && col.gameObject.GetComponent<MonsterAttribute>().AlreadyDead == false && MotherTower.activeInHierarchy == true){
			
			for (int i = 0; i < 10; i++) 
			{
				if (monstersCounter[i] == null){
					monstersCounter[i] = col.gameObject;
					monstersCounter[i].GetComponent<MonsterAttribute>().attackBy = gameObject.name;
					totalMonstersGoIn++;
					i = 10;
				}
			}
			// The count reaching exactly 1 marks the first stored monster. Monsters that arrive
			// later are picked up by the loop that is already running.
			if (totalMonstersGoIn == 1){
				StartCoroutine("TowerAttackInterval");
			}
		}
		
	}
	
	
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Enemy")
		{
		}
	}
	
	public void StopTowerAttack()
	{
		// Stopping by name matches the string form used by StartCoroutine. StopCoroutine(string)
		// only halts coroutines that were started by name.
		StopCoroutine("TowerAttackInterval");
	}
	
	IEnumerator TowerAttackInterval()
	{
		while (MotherTower.activeInHierarchy == true)
		{
			// The target is the first slot holding a monster that is active and not already dead.
			for (int i = 0; i < 10; i++) 
			{
				if (monstersCounter[i] != null && monstersCounter[i].activeInHierarchy == true
				    && monstersCounter[i].GetComponent<MonsterAttribute>().AlreadyDead == false)
				{
					MonsterBeingAttack = monstersCounter[i];
					i = 10;
				}
			}
			
			if (MonsterBeingAttack.GetComponent<MonsterAttribute>().AlreadyDead == false)
			{
				// play sound
				WaveManager.instance.shootSound();
				// play
				GameObject bullet = (GameObject)Instantiate(bulletPrefab, bulletGenerator.transform.position,Quaternion.Euler(bulletDirection));

				// The bullet's component is chosen from this attack area's object name, and its
				// damage comes from AttackPointTower on the linked TowerAttribute.
				if(gameObject.name == "EarthTowerAttackArea")
				{
					bullet.GetComponent<EarthBullet>().getsetBulletDamage = TowerAttribute.GetComponent<TowerAttribute>().AttackPointTower;
					bullet.GetComponent<EarthBullet>().target = MonsterBeingAttack.transform;
				}
				if(gameObject.name == "FireTowerAttackArea")
				{
					bullet.GetComponent<FireBullet>().BulletDamage = TowerAttribute.GetComponent<TowerAttribute>().AttackPointTower;
					bullet.GetComponent<FireBullet>().target = MonsterBeingAttack.transform;
				}
				if(gameObject.name == "WaterTowerAttackArea")
				{
					bullet.GetComponent<WaterBullet>().BulletDamage = TowerAttribute.GetComponent<TowerAttribute>().AttackPointTower;
					bullet.GetComponent<WaterBullet>().target = MonsterBeingAttack.transform;
				}
				if(gameObject.name == "WindTowerAttackArea")
				{
					bullet.GetComponent<WindBullet>().BulletDamage = TowerAttribute.GetComponent<TowerAttribute>().AttackPointTower;
					bullet.GetComponent<WindBullet>().target = MonsterBeingAttack.transform;
				}
			}
			
			// AttackSpeed is read again on every cycle, so a changed value applies from the next
			// shot. The wait uses scaled time, so a paused game also stops firing.
			yield return new WaitForSeconds(TowerAttribute.GetComponent<TowerAttribute>().AttackSpeed);
		}
	}
	
}
