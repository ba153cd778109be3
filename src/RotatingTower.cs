/*
 * Turns this object by 90 degrees per left or right button press. Each press is accepted only
 * while WaveManager is in NOTROTATINGSTONE, so presses during a turn are ignored. Rotate first
 * halts all four TowerAttack areas and the hero, then switches the state to ROTATINGSTONE. It
 * empties each area's ten monster slots, clears those monsters' attackBy, and zeroes the entry
 * counts. It then starts RotateObject and shifts every area's bulletDirection yaw by 90 in the
 * matching direction. RotateObject turns smoothly and restores NOTROTATINGSTONE when done.
 */
using UnityEngine;
using System.Collections;

public class RotatingTower : MonoBehaviour {

	public GameObject EarthTowerArea, FireTowerArea, WindTowerArea, WaterTowerArea, Hero;
	int a;
	Vector3 UpPosition = new Vector3(0,.5f,0);
	Vector3 DownPosition = new Vector3(0,.08f,0);
	public void ClickLeftButton ()
	{
		if(WaveManager.instance.gamestate == WaveManager.GameState.NOTROTATINGSTONE)
		{
			StartCoroutine( Rotate (true));
		}
	}
	public void ClickRightButton ()
	{
		if(WaveManager.instance.gamestate == WaveManager.GameState.NOTROTATINGSTONE)
		{
			StartCoroutine(Rotate (false));
		}
	}

	IEnumerator Rotate (bool Left)
	{
		EarthTowerArea.GetComponent<TowerAttack>().StopTowerAttack();
		FireTowerArea.GetComponent<TowerAttack>().StopTowerAttack();
		WaterTowerArea.GetComponent<TowerAttack>().StopTowerAttack();
		WindTowerArea.GetComponent<TowerAttack>().StopTowerAttack();

		Hero.GetComponent<HeroBehaviour>().StopHeroAttack();
		Hero.GetComponent<HeroBehaviour>().TargetedMonster = null;
		// The state is switched before any yield, so further clicks fail the gate until
		// RotateObject finishes.
		WaveManager.instance.gamestate = WaveManager.GameState.ROTATINGSTONE;
		for(int i=0;i<10;i++)
		{
			if(EarthTowerArea.GetComponent<TowerAttack>().monstersCounter[i] != null)
			{
				// With attackBy cleared, a monster that dies later matches no area name, so
				// UpdateMonsterHealthBar does not search a slot array that has just been emptied.
				EarthTowerArea.GetComponent<TowerAttack>().monstersCounter[i].GetComponent<MonsterAttribute>().attackBy = null;
			}

			if(FireTowerArea.GetComponent<TowerAttack>().monstersCounter[i] != null)
			{
				FireTowerArea.GetComponent<TowerAttack>().monstersCounter[i].GetComponent<MonsterAttribute>().attackBy = null;
			}

			if(WaterTowerArea.GetComponent<TowerAttack>().monstersCounter[i] != null)
			{
				WaterTowerArea.GetComponent<TowerAttack>().monstersCounter[i].GetComponent<MonsterAttribute>().attackBy = null;
			}

			if(WindTowerArea.GetComponent<TowerAttack>().monstersCounter[i] != null)
			{
				WindTowerArea.GetComponent<TowerAttack>().monstersCounter[i].GetComponent<MonsterAttribute>().attackBy = null;
			}

			EarthTowerArea.GetComponent<TowerAttack>().monstersCounter[i] = null;
			FireTowerArea.GetComponent<TowerAttack>().monstersCounter[i] = null;
			WaterTowerArea.GetComponent<TowerAttack>().monstersCounter[i] = null;
			WindTowerArea.GetComponent<TowerAttack>().monstersCounter[i] = null;
		}
		EarthTowerArea.GetComponent<TowerAttack>().totalMonstersGoIn = 0;
		FireTowerArea.GetComponent<TowerAttack>().totalMonstersGoIn = 0;
		WaterTowerArea.GetComponent<TowerAttack>().totalMonstersGoIn = 0;
		WindTowerArea.GetComponent<TowerAttack>().totalMonstersGoIn = 0;
		
		while (a != 0)
		{
			yield return null;
		}

		if (Left == true)
		{
			// A left press turns 90 degrees about the local z axis. bulletDirection's y rises by
			// 90 to stay aligned: (0,0,0) becomes (0,90,0), and a right press brings it back.
			StartCoroutine(RotateObject(transform.rotation * Quaternion.Euler(0f, 0, 90)));
			EarthTowerArea.GetComponent<TowerAttack>().bulletDirection += new Vector3(0,90,0);
			FireTowerArea.GetComponent<TowerAttack>().bulletDirection += new Vector3(0,90,0);
			WaterTowerArea.GetComponent<TowerAttack>().bulletDirection += new Vector3(0,90,0);
			WindTowerArea.GetComponent<TowerAttack>().bulletDirection += new Vector3(0,90,0);
		}

		else if (Left == false)
		{
			StartCoroutine(RotateObject(transform.rotation * Quaternion.Euler(0f, 0, -90)));
			EarthTowerArea.GetComponent<TowerAttack>().bulletDirection -= new Vector3(0,90,0);
			FireTowerArea.GetComponent<TowerAttack>().bulletDirection -= new Vector3(0,90,0);
			WaterTowerArea.GetComponent<TowerAttack>().bulletDirection -= new Vector3(0,90,0);
			WindTowerArea.GetComponent<TowerAttack>().bulletDirection -= new Vector3(0,90,0);
		}
	}
	IEnumerator RotateObject(Quaternion end)
	{
		float speed = 90;
		// Each frame advances at most 90 × deltaTime degrees, for example 1.5 degrees at 60 fps,
		// so a quarter turn takes about one second. RotateTowards clamps the final step onto end,
		// which lets the loop exit.
		while(transform.rotation != end)
		{
			transform.rotation = Quaternion.RotateTowards(transform.rotation, end, speed * Time.deltaTime);
			yield return null;
		}
		WaveManager.instance.gamestate = WaveManager.GameState.NOTROTATINGSTONE;
	}
}
