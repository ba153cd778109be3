/*
 * Homing projectile that steers at its target each physics step and deals flat BulletHeroDamage
 * with no element modifier, destroying itself on hitting a living Enemy or when the target is
 * gone.
 */
using UnityEngine;

public class HeroBullet : MonoBehaviour {
  public Transform target;
  public float BulletHeroDamage;
  public float speed = 1.0f;

  // Use this for initialization
  void Start () {
	}

  void FixedUpdate()
  {
    if(target.gameObject.activeInHierarchy == true)
    {
      Vector3 dir = target.position - this.transform.position;
      this.GetComponent<Rigidbody>().velocity = dir.normalized * speed;
    }else
    {
      Destroy(this.gameObject);
    }

    // Dead state is read from the target's parent, so the target is expected to be a child
    // transform of the monster.
    if(target.parent.gameObject.GetComponent<MonsterAttribute>().AlreadyDead == true)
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
        col.gameObject.GetComponent<MonsterAttribute>().MonsterHealthRemaining -= (BulletHeroDamage);
        col.gameObject.GetComponent<MonsterAttribute>().UpdateMonsterHealthBar();

        Destroy(this.gameObject);
        Debug.Log("hero bullet serang");
      }
    }
  }
}
