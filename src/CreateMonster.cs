/*
 * Builds each wave's enemies ahead of time, hidden, and then releases them on a timer.
 * SpawnMonster sets a count for each of the four roads through randomAmountMonsterPerLine, clones
 * the level's earth, fire, water and wind prefabs at the matching road spawners, stores the clones
 * in that level's arrays and deactivates them. When CanActivatingMonster becomes true, Update
 * starts SpawnMonsterInterval once for WaveManager.instance.levelWave, which reactivates one
 * stored enemy per unfinished road every 1.5 seconds and counts each one in
 * WaveManager.instance.MonsterInGame. The pools must therefore be built for that same level before
 * activation, and each run ends by zeroing the counts it used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CreateMonster : MonoBehaviour {

	/// <summary>
	/// Holds whichever prefab Resources.Load returned last; each road's loop in SpawnMonster
	/// reloads it before cloning, so its value only matters inside one loop.
	/// </summary>
	private GameObject MonsterPrefab;

	/// <summary>
	/// Cached once in Start; road 1 receives earth enemies, road 2 fire, road 3 water and road 4
	/// wind in every level.
	/// </summary>
	private Vector3 Spawner1Position , Spawner2Position , Spawner3Position , Spawner4Position;

	/// <summary>
	/// CanActivatingMonster is a one-shot trigger: Update starts one release run when it sees true
	/// and sets it back to false in the same frame.
	/// </summary>
	public bool CanSpawnMonster ,CanActivatingMonster;

	/// <summary>
	/// Pools for levels 1 to 4, one array per element; slot k of a road's array holds the k-th
	/// clone made for that road. Ten slots cover the largest possible road count, which is 10 (road
	/// 4 with 20 - 6 - 4).
	/// </summary>
	GameObject[] SlimeEarth1=new GameObject[10],SlimeFire1=new GameObject[10],SlimeWater1=new GameObject[10],SlimeWind1=new GameObject[10];
	GameObject[] SlimeEarth2=new GameObject[10],SlimeFire2=new GameObject[10],SlimeWater2=new GameObject[10],SlimeWind2=new GameObject[10];
	GameObject[] SlimeEarth3=new GameObject[10],SlimeFire3=new GameObject[10],SlimeWater3=new GameObject[10],SlimeWind3=new GameObject[10];
	GameObject[] SlimeEarth4=new GameObject[10],SlimeFire4=new GameObject[10],SlimeWater4=new GameObject[10],SlimeWind4=new GameObject[10];
	/// <summary>
	/// Level 5 uses a total of 4, which randomAmountMonsterPerLine splits as one per road, so a
	/// single slot per element is enough.
	/// </summary>
	GameObject[] SlimeEarth5=new GameObject[1],SlimeFire5=new GameObject[1],SlimeWater5=new GameObject[1],SlimeWind5=new GameObject[1];
	/// <summary>
	/// Levels 6 to 9 use the elemental prefabs but the same 20-enemy split and ten-slot capacity as
	/// levels 1 to 4.
	/// </summary>
	GameObject[] ElementalEarth6=new GameObject[10],ElementalFire6=new GameObject[10],ElementalWater6=new GameObject[10],ElementalWind6=new GameObject[10];
	GameObject[] ElementalEarth7=new GameObject[10],ElementalFire7=new GameObject[10],ElementalWater7=new GameObject[10],ElementalWind7=new GameObject[10];
	GameObject[] ElementalEarth8=new GameObject[10],ElementalFire8=new GameObject[10],ElementalWater8=new GameObject[10],ElementalWind8=new GameObject[10];
	GameObject[] ElementalEarth9=new GameObject[10],ElementalFire9=new GameObject[10],ElementalWater9=new GameObject[10],ElementalWind9=new GameObject[10];
	/// <summary>
	/// Like level 5, level 10 gets one enemy per road, so these arrays have one slot.
	/// </summary>
	GameObject[] ElementalEarth10=new GameObject[1],ElementalFire10=new GameObject[1],ElementalWater10=new GameObject[1],ElementalWind10=new GameObject[1];

	/// <summary>
	/// Tick counter of the current release run and also the slot read from every road's array on
	/// that tick; Update zeroes it before starting a run and the run zeroes it again at the end.
	/// </summary>
	int releaseIndex;
	/// <summary>
	/// Loop counter shared by all of SpawnMonster's loops; the sort in SpawnMonsterInterval
	/// declares its own local i, which hides this field there.
	/// </summary>
	int i;

	/// <summary>
	/// Per-road quotas for the pending wave, written by randomAmountMonsterPerLine and cleared at
	/// the end of every release run.
	/// </summary>
	int monsterPerLine1,monsterPerLine2,monsterPerLine3,monsterPerLine4;

	/// <summary>
	/// How many enemies each road has released in the current run; compared with the road's quota
	/// on every tick.
	/// </summary>
	int releasedLine1,releasedLine2,releasedLine3,releasedLine4;

	/// <summary>
	/// monsterPerLineArray is a scratch copy of the four quotas that gets sorted;
	/// biggestMonsterPerLine, its largest value, is the number of ticks a run lasts.
	/// </summary>
	int[] monsterPerLineArray=new int[4];int biggestMonsterPerLine;

	/// <summary>
	/// 20 for most levels and 4 for levels 5 and 10; it is the total that
	/// randomAmountMonsterPerLine divides among the roads.
	/// </summary>
	int totalMonsterSpawn;

	/// <summary>
	/// Swap slot for the sort in SpawnMonsterInterval.
	/// </summary>
	int tempMonsterPerLine;

	// Use this for initialization
	void Start () {

		// GameObject.Find only sees active objects and returns null otherwise, so the four
		// SpawnerRoad objects must be active in the scene when Start runs or reading transform
		// throws here.
		Spawner1Position = GameObject.Find ("SpawnerRoad1").transform.position;
		Spawner2Position = GameObject.Find ("SpawnerRoad2").transform.position;
		Spawner3Position = GameObject.Find ("SpawnerRoad3").transform.position;
		Spawner4Position = GameObject.Find ("SpawnerRoad4").transform.position;
		releaseIndex = 0;

	}

	// Update is called once per frame
	void Update () {

		// Checked every frame; whatever sets the flag must have called SpawnMonster for the
		// current levelWave first, because the run reads the quotas and arrays that call filled.
		if (CanActivatingMonster == true) {
			releaseIndex = 0;
			// The quotas and levelWave are passed by value, so the run keeps the numbers it
			// started with even though it zeroes the fields when it finishes.
			StartCoroutine (SpawnMonsterInterval (WaveManager.instance.levelWave, monsterPerLine1, monsterPerLine2, monsterPerLine3, monsterPerLine4));
			// Clearing the flag right after starting keeps one trigger from starting a coroutine
			// on every following frame; the run's counters are fields, so only one run should be
			// active at a time.
			CanActivatingMonster = false;
		}

		// Debug key: pressing K logs the current MonsterInGame count.
		if (Input.GetKeyDown (KeyCode.K)) {

			Debug.Log (WaveManager.instance.MonsterInGame);

		}
	}

	/// <summary>
	/// Splits amountMonster across the four roads by writing monsterPerLine1 to 4. Totals above 4
	/// get random counts that add up to the total; a total of exactly 4 gives one per road; any
	/// smaller total leaves the previous counts unchanged.
	/// </summary>
	public void randomAmountMonsterPerLine(int amountMonster){

		if (amountMonster > 4) {

			// The int overload of Random.Range excludes its upper bound, so roads 1 and 2 each get
			// 3 to 9 and together 6 to 18.
			monsterPerLine1 = Random.Range (3, 10);
			monsterPerLine2 = Random.Range (3, 10);

			if (monsterPerLine1 + monsterPerLine2 == 20) {
				monsterPerLine3 = 0;
				monsterPerLine4 = 0;
			} else if (monsterPerLine1 + monsterPerLine2 <= 10) {
				// When roads 1 and 2 hold 10 or fewer, road 3 gets 4 to 9 and road 4 takes the
				// rest. With a total of 20: 3 + 5 = 8, road 3 draws 7, road 4 gets 20 - 15 = 5.
				// Road 4 ends between 1 and 10.
				monsterPerLine3 = Random.Range (4, 10);
				monsterPerLine4 = amountMonster - (monsterPerLine1 + monsterPerLine2 + monsterPerLine3);

			} else if (monsterPerLine1 + monsterPerLine2 > 10) {
				// When roads 1 and 2 hold more than 10, road 3 draws from 2 up to, but not
				// including, what is left. With 9 + 5 = 14 of 20, 6 remain, road 3 gets 2 to 5 and
				// road 4 the remaining 1 to 4. At 18 the range is 2 to 2, which returns 2, leaving
				// road 4 with 0.
				monsterPerLine3 = Random.Range (2, amountMonster - (monsterPerLine1 + monsterPerLine2));
				monsterPerLine4 = amountMonster - (monsterPerLine1 + monsterPerLine2 + monsterPerLine3);

			}
		} else if (amountMonster == 4) {

			// One enemy per road matches the one-slot arrays of levels 5 and 10.
			monsterPerLine1 = monsterPerLine2 = monsterPerLine3 = monsterPerLine4 = 1;

		}
	}

	/// <summary>
	/// Builds the hidden pool for one wave level. Each branch sets the total, picks the road
	/// counts, then for each road loads that level's prefab and clones it count times at the road's
	/// spawner. Levels outside 1 to 10 match no branch, so neither counts nor pools change.
	/// </summary>
	public void SpawnMonster(int WaveLevel){

		if (WaveLevel == 1) {

			// Setting the total before the split means the counts read by the loops below always
			// come from this call.
			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			// The path is relative to a Resources folder; Resources.Load returns null if no asset
			// exists there, and Instantiate then throws.
			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/SlimeEarthLv1", typeof(GameObject)) as GameObject;

			i = 0;
			// Runs monsterPerLine1 times, filling slots 0 to monsterPerLine1 - 1; the release run
			// later reads exactly those slots.
			while (i < monsterPerLine1) {

				// Each clone is turned -90 degrees about the vertical axis so all roads' enemies
				// share the same facing.
				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				// Unity names a clone after its prefab plus "(Clone)". Find only returns active
				// objects, and every earlier clone of this name was deactivated on the next line,
				// so the new clone is the one found, as long as no other active object carries
				// this name.
				SlimeEarth1 [i] = GameObject.Find ("SlimeEarthLv1(Clone)");
				// Deactivating right away hides the enemy until its tick and also keeps it out of
				// the next iteration's Find.
				SlimeEarth1 [i].SetActive (false);

				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/SlimeFireLv1", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab , Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeFire1 [i] = GameObject.Find ("SlimeFireLv1(Clone)");
				SlimeFire1 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/SlimeWaterLv1", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWater1 [i] = GameObject.Find ("SlimeWaterLv1(Clone)");
				SlimeWater1[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/SlimeWindLv1", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab , Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWind1 [i] = GameObject.Find ("SlimeWindLv1(Clone)");
				SlimeWind1 [i].SetActive (false);
				i++;
			}

			// Leaves the shared counter at zero for the next call.
			i = 0;

		} else if (WaveLevel == 2) {

			// Levels 2 to 4 repeat level 1 step for step, only with their own Lv prefabs and
			// arrays.
			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/SlimeEarthLv2", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeEarth2 [i] = GameObject.Find ("SlimeEarthLv2(Clone)");
				SlimeEarth2 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/SlimeFireLv2", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeFire2 [i] = GameObject.Find ("SlimeFireLv2(Clone)");
				SlimeFire2 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/SlimeWaterLv2", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWater2 [i] = GameObject.Find ("SlimeWaterLv2(Clone)");
				SlimeWater2[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/SlimeWindLv2", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWind2 [i] = GameObject.Find ("SlimeWindLv2(Clone)");
				SlimeWind2 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 3) {

			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/SlimeEarthLv3", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeEarth3 [i] = GameObject.Find ("SlimeEarthLv3(Clone)");
				SlimeEarth3 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/SlimeFireLv3", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeFire3 [i] = GameObject.Find ("SlimeFireLv3(Clone)");
				SlimeFire3 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/SlimeWaterLv3", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWater3 [i] = GameObject.Find ("SlimeWaterLv3(Clone)");
				SlimeWater3[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/SlimeWindLv3", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWind3 [i] = GameObject.Find ("SlimeWindLv3(Clone)");
				SlimeWind3 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 4) {

			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/SlimeEarthLv4", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeEarth4 [i] = GameObject.Find ("SlimeEarthLv4(Clone)");
				SlimeEarth4 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/SlimeFireLv4", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeFire4 [i] = GameObject.Find ("SlimeFireLv4(Clone)");
				SlimeFire4 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/SlimeWaterLv4", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWater4 [i] = GameObject.Find ("SlimeWaterLv4(Clone)");
				SlimeWater4[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/SlimeWindLv4", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWind4 [i] = GameObject.Find ("SlimeWindLv4(Clone)");
				SlimeWind4 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 5) {

			// A total of 4 takes the one-per-road branch, so each road's loop runs once and fills
			// slot 0 of the one-slot arrays.
			totalMonsterSpawn = 4;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/SlimeEarthLv5", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeEarth5 [i] = GameObject.Find ("SlimeEarthLv5(Clone)");
				SlimeEarth5 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/SlimeFireLv5", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeFire5 [i] = GameObject.Find ("SlimeFireLv5(Clone)");
				SlimeFire5 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/SlimeWaterLv5", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWater5 [i] = GameObject.Find ("SlimeWaterLv5(Clone)");
				SlimeWater5[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/SlimeWindLv5", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				SlimeWind5 [i] = GameObject.Find ("SlimeWindLv5(Clone)");
				SlimeWind5 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 6) {

			// From level 6 on the elemental prefabs replace the slimes; the split and loops stay
			// the same as the 20-enemy slime levels.
			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/ElementalEarthLv6", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalEarth6 [i] = GameObject.Find ("ElementalEarthLv6(Clone)");
				ElementalEarth6 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/ElementalFireLv6", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalFire6 [i] = GameObject.Find ("ElementalFireLv6(Clone)");
				ElementalFire6 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/ElementalWaterLv6", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWater6 [i] = GameObject.Find ("ElementalWaterLv6(Clone)");
				ElementalWater6[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/ElementalWindLv6", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWind6 [i] = GameObject.Find ("ElementalWindLv6(Clone)");
				ElementalWind6 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 7) {

			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/ElementalEarthLv7", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalEarth7 [i] = GameObject.Find ("ElementalEarthLv7(Clone)");
				ElementalEarth7 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/ElementalFireLv7", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalFire7 [i] = GameObject.Find ("ElementalFireLv7(Clone)");
				ElementalFire7 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/ElementalWaterLv7", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWater7 [i] = GameObject.Find ("ElementalWaterLv7(Clone)");
				ElementalWater7[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/ElementalWindLv7", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWind7 [i] = GameObject.Find ("ElementalWindLv7(Clone)");
				ElementalWind7 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 8) {

			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);
			// Same sequence as levels 6 and 7, with the level 8 prefabs and arrays.
			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/ElementalEarthLv8", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalEarth8 [i] = GameObject.Find ("ElementalEarthLv8(Clone)");
				ElementalEarth8 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/ElementalFireLv8", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalFire8 [i] = GameObject.Find ("ElementalFireLv8(Clone)");
				ElementalFire8 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/ElementalWaterLv8", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWater8 [i] = GameObject.Find ("ElementalWaterLv8(Clone)");
				ElementalWater8[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/ElementalWindLv8", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWind8 [i] = GameObject.Find ("ElementalWindLv8(Clone)");
				ElementalWind8 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 9) {

			totalMonsterSpawn = 20;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			// Same sequence again for level 9.
			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/ElementalEarthLv9", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalEarth9 [i] = GameObject.Find ("ElementalEarthLv9(Clone)");
				ElementalEarth9 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/ElementalFireLv9", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalFire9 [i] = GameObject.Find ("ElementalFireLv9(Clone)");
				ElementalFire9 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/ElementalWaterLv9", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWater9 [i] = GameObject.Find ("ElementalWaterLv9(Clone)");
				ElementalWater9[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/ElementalWindLv9", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWind9 [i] = GameObject.Find ("ElementalWindLv9(Clone)");
				ElementalWind9 [i].SetActive (false);
				i++;
			}

			i = 0;

		} else if (WaveLevel == 10) {

			// Level 10 mirrors level 5: one elemental per road, stored in slot 0.
			totalMonsterSpawn = 4;
			randomAmountMonsterPerLine (totalMonsterSpawn);

			MonsterPrefab = Resources.Load ("Object/Monster/Earth Monster/ElementalEarthLv10", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine1) {

				Instantiate (MonsterPrefab, Spawner1Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalEarth10 [i] = GameObject.Find ("ElementalEarthLv10(Clone)");
				ElementalEarth10 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Fire Monster/ElementalFireLv10", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine2) {

				Instantiate (MonsterPrefab, Spawner2Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalFire10 [i] = GameObject.Find ("ElementalFireLv10(Clone)");
				ElementalFire10 [i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Water Monster/ElementalWaterLv10", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine3) {

				Instantiate (MonsterPrefab, Spawner3Position, Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWater10 [i] = GameObject.Find ("ElementalWaterLv10(Clone)");
				ElementalWater10[i].SetActive (false);
				i++;
			}

			MonsterPrefab = Resources.Load ("Object/Monster/Wind Monster/ElementalWindLv10", typeof(GameObject)) as GameObject;

			i = 0;
			while (i < monsterPerLine4) {

				Instantiate (MonsterPrefab, Spawner4Position , Quaternion.Euler (new Vector3 (0 , -90 , 0)));
				ElementalWind10 [i] = GameObject.Find ("ElementalWindLv10(Clone)");
				ElementalWind10 [i].SetActive (false);
				i++;
			}

			// Leaves the shared counter at zero for the next call.
			i = 0;

		}
	}

	/// <summary>
	/// Releases a pool built by SpawnMonster. It finds the largest road quota, then runs that many
	/// ticks; each tick waits 1.5 seconds and reactivates slot releaseIndex on every road still
	/// under its quota. Afterwards it zeroes the shared counters and quotas so the next wave starts
	/// fresh.
	/// </summary>
	public IEnumerator SpawnMonsterInterval(int WaveLevel , int amountMonsterLine1 , int amountMonsterLine2 , int amountMonsterLine3 ,int amountMonsterLine4){
		// The copy is sorted below, so the quota fields themselves keep their road order.
		monsterPerLineArray [0] = monsterPerLine1;
		monsterPerLineArray [1] = monsterPerLine2;
		monsterPerLineArray [2] = monsterPerLine3;
		monsterPerLineArray [3] = monsterPerLine4;

		// Four quotas of 1 (levels 5 and 10) set the run length to one tick straight away.
		if (monsterPerLine1 == 1 && monsterPerLine2 == 1 && monsterPerLine3 == 1 && monsterPerLine4 == 1) {
			biggestMonsterPerLine=monsterPerLine1;
		} else {

			// Swaps every out-of-order pair, leaving the copy in ascending order. Quotas 9, 4, 5,
			// 2 become 2, 4, 5, 9.
			for (int i = 0; i < 4; i++) {
				for (int j = i + 1; j < 4; j++) {
					if (monsterPerLineArray [i] > monsterPerLineArray [j]) {
						tempMonsterPerLine = monsterPerLineArray [i];
						monsterPerLineArray [i] = monsterPerLineArray [j];
						monsterPerLineArray [j] = tempMonsterPerLine;
					}
				}
			}

			// The last element is the largest quota, 9 in that example, so the run lasts 9 ticks,
			// about 13.5 seconds.
			biggestMonsterPerLine=monsterPerLineArray [3];
		}

		// The tick index is shared across roads. A road's enemy at index releaseIndex is used only
		// while that road's released count is below its quota, so shorter roads simply stop
		// releasing.
		while (releaseIndex < biggestMonsterPerLine) {
			// The wait comes before each tick, so the first enemies appear 1.5 seconds after the
			// run starts. WaitForSeconds uses scaled time, so a time scale of zero holds releases
			// back.
			yield return new WaitForSeconds (1.5f);
			if (WaveLevel == 1) {
				// While a road is under quota its released count rises in step with releaseIndex,
				// so the slot read here is always one SpawnMonster filled. With quotas 9, 4, 5, 2,
				// ticks 0 and 1 release on all four roads, ticks 2 and 3 on roads 1 to 3, tick 4
				// on roads 1 and 3, and ticks 5 to 8 on road 1 alone: 20 in total.
				if (releasedLine1 < amountMonsterLine1) {
					SlimeEarth1 [releaseIndex].SetActive (true);
					// Each activated enemy is counted once here.
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					SlimeFire1 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					SlimeWater1 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					SlimeWind1 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}

			} else if (WaveLevel == 2) {
				// Level 2 applies the same per-road check to its own arrays.
				if (releasedLine1 < amountMonsterLine1) {
					SlimeEarth2 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					SlimeFire2 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					SlimeWater2 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					SlimeWind2 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 3) {
				// Same per-road release for level 3.
				if (releasedLine1 < amountMonsterLine1) {
					SlimeEarth3 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					SlimeFire3 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					SlimeWater3 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					SlimeWind3 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 4) {
				// Same per-road release for level 4.
				if (releasedLine1 < amountMonsterLine1) {
					SlimeEarth4 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					SlimeFire4 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					SlimeWater4 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					SlimeWind4 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 5) {
				// Levels 5 and 10 run a single tick, so only slot 0 of each one-slot array is
				// read.
				if (releasedLine1 < amountMonsterLine1) {
					SlimeEarth5 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					SlimeFire5 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					SlimeWater5 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					SlimeWind5 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 6) {
				// Levels 6 to 9 release elementals with the same per-road checks as the slime
				// levels.
				if (releasedLine1 < amountMonsterLine1) {
					ElementalEarth6 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					ElementalFire6 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					ElementalWater6 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					ElementalWind6 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 7) {
				if (releasedLine1 < amountMonsterLine1) {
					ElementalEarth7 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					ElementalFire7 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					ElementalWater7 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					ElementalWind7 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 8) {
				// Same per-road release for level 8.
				if (releasedLine1 < amountMonsterLine1) {
					ElementalEarth8 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					ElementalFire8 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					ElementalWater8 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					ElementalWind8 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 9) {
				// Same per-road release for level 9.
				if (releasedLine1 < amountMonsterLine1) {
					ElementalEarth9 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					ElementalFire9 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					ElementalWater9 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					ElementalWind9 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			} else if (WaveLevel == 10) {
				// One elemental per road, all on the single tick.
				if (releasedLine1 < amountMonsterLine1) {
					ElementalEarth10 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine1++;
				}
				if (releasedLine2 < amountMonsterLine2) {
					ElementalFire10 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine2++;
				}
				if (releasedLine3 < amountMonsterLine3) {
					ElementalWater10 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine3++;
				}
				if (releasedLine4 < amountMonsterLine4) {
					ElementalWind10 [releaseIndex].SetActive (true);
					WaveManager.instance.MonsterInGame++;
					releasedLine4++;
				}
			}
			// Advances the shared tick; a level outside 1 to 10 still ticks through
			// biggestMonsterPerLine steps but activates nothing.
			releaseIndex++;
		}

		// Resetting the released counts here is what lets the next run's quota checks start from
		// zero.
		releaseIndex = 0;
		releasedLine1 = 0;
		releasedLine2 = 0;
		releasedLine3 = 0;
		releasedLine4 = 0;

		// With the quotas zeroed, starting another run without a new SpawnMonster call sorts four
		// zeros, gets 0 ticks and releases nothing.
		monsterPerLine1 = 0;
		monsterPerLine2 = 0;
		monsterPerLine3 = 0;
		monsterPerLine4 = 0;
	}

}
