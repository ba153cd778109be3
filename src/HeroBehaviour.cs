/*
 * Handles the hero's tap-to-target attack. When a touch begins, a ray from the main camera is
 * tested against layer 8 only; a "PickEnemy" hit turns the hero toward that collider and makes it
 * the target. The HeroAttacking coroutine is started only when no target was held. A tap while it
 * runs just swaps TargetedMonster, which the running loop reads on its next pass. StopHeroAttack
 * can halt the coroutine because it was started by its string name. Once WaveManager reports the
 * main tower destroyed, the animator is set to Dead.
 */
using UnityEngine;
using System.Collections;

public class HeroBehaviour : MonoBehaviour {	
	private Ray ray;
	private RaycastHit hit;
	public GameObject TargetedMonster;
	public GameObject BulletHero;
	private Animator anim;
	public float HeroAttack,HeroAttackSpeed;
	public GameObject MainTower;
	private float bulletDegree;
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent <Animator>();
		HeroAttack = GameData.gamedata.AttackHero;
		HeroAttackSpeed = GameData.gamedata.AttackSpeedHero;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << 8))
			{
				if (hit.collider.tag == "PickEnemy")
				{
					anim.SetBool("Attack",true);
					anim.SetBool("Dead",false);
					// The picked collider's yaw is kept for bullet spawning; the hero itself faces
					// the opposite way (yaw + 180) and is tilted -90 on x.
					bulletDegree = hit.collider.gameObject.transform.eulerAngles.y;
					gameObject.transform.eulerAngles = new Vector3(-90,hit.collider.gameObject.transform.eulerAngles.y+180,0);
					if(TargetedMonster == null)
					{
						TargetedMonster = hit.collider.gameObject;
						StartCoroutine("HeroAttacking");
						Debug.Log(TargetedMonster.name);
					}
					else if (TargetedMonster != null)
					{
						TargetedMonster = hit.collider.gameObject;
						Debug.Log("masuk ke yang ga null");
					}
					Debug.Log(TargetedMonster.name + " diserang tower");
				}
			}
		}

		if (WaveManager.instance.MainTowerDestroy == true) 
		{
			anim.SetBool("Attack",false);
			anim.SetBool("Dead",true);
		}
	}

	IEnumerator HeroAttacking ()
	{
		// The check reads the parent's MonsterAttribute, so the picked collider is expected on a
		// child of the monster root. TargetedMonster is re-read on each pass, so retargeting takes
		// effect on the next shot.
		while (TargetedMonster.activeInHierarchy && ! TargetedMonster.transform.parent.gameObject.GetComponent<MonsterAttribute>().AlreadyDead)
		{
			WaveManager.instance.shootSound();
			GameObject heroBullet = (GameObject) Instantiate(BulletHero,gameObject.transform.position,Quaternion.Euler(new Vector3(0,bulletDegree+90,0)));
			heroBullet.GetComponent<HeroBullet>().BulletHeroDamage = HeroAttack;
			heroBullet.GetComponent<HeroBullet>().target = TargetedMonster.transform;
			// HeroAttackSpeed is the pause in seconds between shots, so a larger value fires more
			// slowly.
			yield return new WaitForSeconds (HeroAttackSpeed);
		}
		// Clearing the target lets the next tap start a fresh coroutine.
		TargetedMonster = null;
		anim.SetBool("Attack",false);
		Debug.Log("hero beres");
	}
	public void StopHeroAttack()
	{
		StopCoroutine("HeroAttacking");
	}


}
