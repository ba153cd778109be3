/*
 * Homing projectile that steers at its target each physics step and removes itself once the target
 * is inactive or flagged dead. Hitting a living object tagged Enemy deducts element-adjusted
 * damage from that monster's health, refreshes its health bar and destroys the bullet.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour
{
    public Transform target;
    public float BulletDamage;
    private float AdditionalDamage;
    public float speed = 1.0f;

    void FixedUpdate()
    {
        if(target.gameObject.activeInHierarchy == true)
        {
            Vector3 dir = target.position - this.transform.position;
            // Velocity is reassigned every step, so the bullet follows a moving target at constant
            // speed.
            this.GetComponent<Rigidbody>().velocity = dir.normalized * speed;
        }else
        {
            Destroy(this.gameObject);
        }

        if(target.gameObject.GetComponent<MonsterAttribute>().AlreadyDead == true)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Enemy")
        {
            if(col.gameObject.GetComponent<MonsterAttribute>().AlreadyDead == false)
            {
                if(col.gameObject.GetComponent<MonsterAttribute>().MonsterElement == "Earth")
                {
                    // Earth takes a quarter more, truncated: damage 10 gives (int)2.5 = 2, so 12
                    // is dealt.
                    AdditionalDamage = (int)(BulletDamage * 0.25f);
                }else if(col.gameObject.GetComponent<MonsterAttribute>().MonsterElement == "Water")
                {
                    // Water takes a quarter less: damage 10 gives (int)-2.5 = -2, so 8 is dealt.
                    AdditionalDamage = (int)(BulletDamage * -0.25f);
                }

                col.gameObject.GetComponent<MonsterAttribute>().MonsterHealthRemaining -= (BulletDamage + AdditionalDamage);
                col.gameObject.GetComponent<MonsterAttribute>().UpdateMonsterHealthBar();

                Destroy(this.gameObject);
            }
        }
    }
    
}
