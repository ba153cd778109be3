/*
 * Moves a projectile toward its assigned target, re-aiming each physics step at unit speed. It
 * destroys itself when the target is inactive or its MonsterAttribute reports AlreadyDead. On
 * touching a live "Enemy" it applies element-adjusted damage, refreshes the monster's health bar
 * and destroys itself.
 */
using UnityEngine;

public class EarthBullet : MonoBehaviour {

	public Transform target;
	private float BulletDamage, AdditionalDamage;
	public float getsetBulletDamage 
	{
		get
		{
			return BulletDamage;
		}
		set
		{
			BulletDamage = value;
		}
	}
	
	void FixedUpdate () {
		if(target.gameObject.activeInHierarchy == true)
		{
			Vector3 dir = target.position - transform.position;
			// The direction is recomputed every FixedUpdate, so the bullet follows a moving target
			// at a speed of exactly 1 whatever the distance.
			GetComponent<Rigidbody>().velocity = dir.normalized*1;
		}
		else
		{
			Destroy(this.gameObject);
		}

		if(target.gameObject.GetComponent<MonsterAttribute>().AlreadyDead)
		{
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Enemy" && !col.gameObject.GetComponent<MonsterAttribute>().AlreadyDead)
		{
			if(col.gameObject.GetComponent<MonsterAttribute>().MonsterElement == "Wind")
			{
				// Wind targets take 25% more and Fire targets 25% less, truncated toward zero:
				// BulletDamage 10 gives +2 (12 total) or -2 (8 total).
				AdditionalDamage = (int)(BulletDamage*0.25f);
			}
			else if(col.gameObject.GetComponent<MonsterAttribute>().MonsterElement == "Fire")
			{
				AdditionalDamage = (int)(BulletDamage*-0.25f);
			}
			col.gameObject.GetComponent<MonsterAttribute>().MonsterHealthRemaining -= (BulletDamage + AdditionalDamage);
			col.gameObject.GetComponent<MonsterAttribute>().UpdateMonsterHealthBar();
			Destroy(this.gameObject);
		}
	}


}
