/*
 * Runs a ten-wave game. Start resets the counters, plays the game music and, on the first play,
 * pauses on the tutorial. Update drives the wave cycle: a countdown coroutine spawns each wave
 * through CreateMonster, kills counted in MonsterHasBeenKilled mark the wave as cleared, and once
 * MonsterInGame reaches zero the next wave begins. Clearing wave ten or losing the main tower ends
 * the run: a coin may drop, the result panel is filled, and the high-score table, coin and ticket
 * totals are saved to GameData. Other scripts reach this class through the static instance, which
 * is found on first use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WaveManager : MonoBehaviour {

	private static WaveManager _instance;
	
	/// <summary>
	/// Looks up the scene's WaveManager on first access and caches it. It returns null if the scene
	/// has none.
	/// </summary>
	public static WaveManager instance{
		get{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<WaveManager>();
			}
			return _instance;
		}
	}

	public enum GameState{
		ROTATINGSTONE, NOTROTATINGSTONE
	}

	public GameState gamestate;
	public int levelWave;
	private bool startCountdown;
	private int countdownDuration;
	/// <summary>
	/// This class only sets these two counters to zero and reads them.
	/// </summary>
	public int MonsterInGame;
	public int MonsterHasBeenKilled;
	public GameObject CreateMonster;

	public GameObject WinLosePanel;
	public GameObject ExitPanel;
	public GameObject CountdownPanel;
	public bool MainTowerDestroy;
	private bool goToNextWave;
	public int score; 
	public int coinForPuzzle;
	private int tempScore; 
	public Text MainScoreText;
	public Text MainWaveText;
	public Text WaveWinLosePanelText;
	public Text ScoreWinLosePanelText;
	public Text CoinWinLoseText;
	public Text WinOrLoseText;
	public Text CountdownText;
	public GameObject[] TutorialPage = new GameObject[7];
	
	// Use this for initialization
	void Start () 
	{
		levelWave = 1;
		countdownDuration = 4;
		startCountdown = true;

		MonsterInGame = 0;
		MonsterHasBeenKilled = 0;
		coinForPuzzle = 0;
		gamestate = GameState.NOTROTATINGSTONE;
		score = 0;

		SoundManager.soundmanager.MainGameSound.Play ();

		UpdateScoreText();
		UpdateWaveText();

		if (GameData.gamedata.DoneWithFirstMainTutorial == false) {
			TutorialPage[0].SetActive (true);
			// At a time scale of 0, the countdown coroutine still starts and spawns the wave, but
			// its one-second waits stall until ExitTutorialPage restores time.
			PauseGame();		
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		//start countdown -> wave 1
		if(startCountdown == true && MonsterInGame <= 0 && MonsterHasBeenKilled == 0)
		{
			// Runs once per wave, because the flag is cleared right away and set again only when a
			// wave is advanced.
			StartCoroutine(CountdownWave());
			startCountdown = false;
		}
		
		// Ordinary waves end after 20 kills and waves 5 and 10 after 4. The kill counter is then
		// reset so it counts the next wave.
		if(levelWave != 5 && levelWave != 10 && MonsterHasBeenKilled == 20)
		{
			MonsterHasBeenKilled = 0;
			goToNextWave = true;
		}
		else if (levelWave == 5 || levelWave == 10)
		{
			if (MonsterHasBeenKilled == 4)
			{
				MonsterHasBeenKilled = 0;
				goToNextWave = true;
			}
		}
		
		// Advancing waits until no monsters remain in play. Waves 1 to 9 move on with a fresh
		// four-step countdown, and finishing wave 10 is the win.
		if(goToNextWave == true && MonsterInGame <= 0)
		{
			if(levelWave < 10)
			{
				countdownDuration = 4;
				levelWave++;
				startCountdown = true;
			}
			
			else if (levelWave == 10)
			{
				DetermineDropCoin ();
				WinOrLoseText.text = "YOU    WIN";
				UpdateWinLosePanelText();
				InputHighScore();
				WinLosePanel.SetActive(true);
			}
			
			goToNextWave = false;
		}
		
		// The flag is cleared after handling, so the lose results are shown and saved only once.
		if(MainTowerDestroy == true)
		{
			DetermineDropCoin ();
			WinOrLoseText.text = "YOU    LOSE";
			UpdateWinLosePanelText();
			InputHighScore();
			WinLosePanel.SetActive(true);
			MainTowerDestroy = false;
		}
	}
	
	IEnumerator CountdownWave()
	{
		CountdownPanel.SetActive(true);
		CountdownText.text = "WAVE   " + levelWave.ToString();
		
		// Dropping the counter from 4 to 3 spawns the wave straight away. The text then shows 3,
		// 2, 1 and 0 at one-second steps, and monsters may activate only after the loop ends,
		// about four seconds later.
		while(countdownDuration > 0)
		{
			countdownDuration--;
			
			if(countdownDuration == 3)
			{
				CreateMonster.GetComponent<CreateMonster>().SpawnMonster(levelWave);
			}
			
			yield return new WaitForSeconds(1.0f);
			
			CountdownText.text = countdownDuration.ToString();
		}
		
		CreateMonster.GetComponent<CreateMonster>().CanActivatingMonster = true;
		
		CountdownPanel.SetActive(false);
		
		UpdateWaveText();
	}


	// Fungsi untuk menge trigger pause and unpause
	void PauseGame() {
		Time.timeScale = 0;
	}
	
	void ResumeGame() {
		Time.timeScale = 1;
	}

	//fungsi tutorialPage
	public void NextPageTutorialPage()
	{
		if(TutorialPage[0].activeInHierarchy == true)
		{
			TutorialPage[0].SetActive(false);
			TutorialPage[1].SetActive(true);
		}
		else if(TutorialPage[1].activeInHierarchy == true)
		{
			TutorialPage[1].SetActive(false);
			TutorialPage[2].SetActive(true);
		}
		else if(TutorialPage[2].activeInHierarchy == true)
		{
			TutorialPage[2].SetActive(false);
			TutorialPage[3].SetActive(true);
		}
		else if(TutorialPage[3].activeInHierarchy == true)
		{
			TutorialPage[3].SetActive(false);
			TutorialPage[4].SetActive(true);
		}
		else if(TutorialPage[4].activeInHierarchy == true)
		{
			TutorialPage[4].SetActive(false);
			TutorialPage[5].SetActive(true);
		}
		else if(TutorialPage[5].activeInHierarchy == true)
		{
			TutorialPage[5].SetActive(false);
			TutorialPage[6].SetActive(true);
		}
	}
	
	public void BackPageTutorialPage()
	{
		if(TutorialPage[6].activeInHierarchy == true)
		{
			TutorialPage[6].SetActive(false);
			TutorialPage[5].SetActive(true);
		}
		else if(TutorialPage[5].activeInHierarchy == true)
		{
			TutorialPage[5].SetActive(false);
			TutorialPage[4].SetActive(true);
		}
		else if(TutorialPage[4].activeInHierarchy == true)
		{
			TutorialPage[4].SetActive(false);
			TutorialPage[3].SetActive(true);
		}
		else if(TutorialPage[3].activeInHierarchy == true)
		{
			TutorialPage[3].SetActive(false);
			TutorialPage[2].SetActive(true);
		}
		else if(TutorialPage[2].activeInHierarchy == true)
		{
			TutorialPage[2].SetActive(false);
			TutorialPage[1].SetActive(true);
		}
		else if(TutorialPage[1].activeInHierarchy == true)
		{
			TutorialPage[1].SetActive(false);
			TutorialPage[0].SetActive(true);
		}
	}

	/// <summary>
	/// Only page 6 is hidden, so the tutorial is closed from its last page. The flag saved here
	/// keeps the tutorial from showing on later runs.
	/// </summary>
	public void ExitTutorialPage()
	{
		TutorialPage[6].SetActive (false);
		GameData.gamedata.DoneWithFirstMainTutorial = true;
		GameData.gamedata.SaveGame ();
		ResumeGame ();
	}

	public void GoToMainMenu(){
		SoundManager.soundmanager.MainGameSound.Stop ();
		SoundManager.soundmanager.MenuSound.Play ();
		// Time scale is restored before leaving, because it is a global setting that would
		// otherwise stay at 0 in the next scene.
		ResumeGame ();
		Application.LoadLevel ("MainMenu");
	}

	public void ExitGame()
	{
		// Pausing while the exit panel is up stops the game behind it, and NoExitGame resumes it.
		PauseGame();
		ExitPanel.SetActive (true);
	}

	public void NoExitGame()
	{
		ResumeGame ();
		ExitPanel.SetActive (false);
	}

	public void UpdateScoreText()
	{
		MainScoreText.text = score.ToString ();
	}

	public void UpdateWaveText()
	{
		MainWaveText.text = levelWave.ToString ();
	}

	public void clickSound(){
		SoundManager.soundmanager.ButtonSfx.Play ();
	}
	
	public void shootSound(){
		SoundManager.soundmanager.ShootSfx.Play ();
	}

	public void DetermineDropCoin()
	{
		// Random.Range with ints excludes the upper bound, giving 0 to 99, so "temp < 30" is a 30%
		// chance. The chance rises with the wave reached, from 30% at wave 1 to 90% at wave 9, and
		// wave 10 always drops a coin. coinForPuzzle is never more than 1.
		int temp = Random.Range (0, 100);
		if (levelWave == 1) 
		{
			if(temp < 30)
				coinForPuzzle = 1;
		}
		else if (levelWave == 2) 
		{
			if(temp < 35)
				coinForPuzzle = 1;
		}
		else if (levelWave == 3) 
		{
			if(temp < 40)
				coinForPuzzle = 1;
		}
		else if (levelWave == 4) 
		{
			if(temp < 50)
				coinForPuzzle = 1;
		}
		else if (levelWave == 5) 
		{
			if(temp < 55)
				coinForPuzzle = 1;
		}
		else if (levelWave == 6) 
		{
			if(temp < 60)
				coinForPuzzle = 1;
		}
		else if (levelWave == 7) 
		{
			if(temp < 70)
				coinForPuzzle = 1;
		}
		else if (levelWave == 8) 
		{
			if(temp < 80)
				coinForPuzzle = 1;
		}
		else if (levelWave == 9) 
		{
			if(temp < 90)
				coinForPuzzle = 1;
		}
		else if (levelWave == 10) 
		{
			coinForPuzzle = 1;
		}
	}

	private void UpdateWinLosePanelText()
	{
		WaveWinLosePanelText.text = levelWave.ToString ();
		ScoreWinLosePanelText.text = score.ToString ();
		CoinWinLoseText.text = coinForPuzzle.ToString ();
	}

	private void InputHighScore()
	{
		// Inserts the score into a five-entry table kept highest first. At the first entry the
		// score beats, the lower entries shift down one place and the last entry falls off. For
		// example, [100,80,60,40,20] with a score of 70 becomes [100,80,70,60,40]. A tie does not
		// go ahead of an equal score, and setting i to 5 ends the loop.
		for (int i = 0; i < 5; i++) {
			if (score > GameData.gamedata.HighScore [i]) {
				if(i == 0)
				{
					GameData.gamedata.HighScore [i + 4] = GameData.gamedata.HighScore [i + 3];
					GameData.gamedata.HighScore [i + 3] = GameData.gamedata.HighScore [i + 2];
					GameData.gamedata.HighScore [i + 2] = GameData.gamedata.HighScore [i + 1];
					GameData.gamedata.HighScore [i + 1] = GameData.gamedata.HighScore [i];
					GameData.gamedata.HighScore [i] = score;
					i = 5;
				}
				else if(i == 1)
				{
					GameData.gamedata.HighScore [i + 3] = GameData.gamedata.HighScore [i + 2];
					GameData.gamedata.HighScore [i + 2] = GameData.gamedata.HighScore [i + 1];
					GameData.gamedata.HighScore [i + 1] = GameData.gamedata.HighScore [i];
					GameData.gamedata.HighScore [i] = score;
					i = 5;
				}
				else if(i == 2){
					GameData.gamedata.HighScore [i + 2] = GameData.gamedata.HighScore [i + 1];
					GameData.gamedata.HighScore [i + 1] = GameData.gamedata.HighScore [i];
					GameData.gamedata.HighScore [i] = score;
					i = 5;
				}
				else if(i == 3)
				{
					GameData.gamedata.HighScore [i + 1] = GameData.gamedata.HighScore [i];
					GameData.gamedata.HighScore [i] = score;
					i = 5;
				}
				else if(i == 4)
				{
					GameData.gamedata.HighScore [i] = score;
					i = 5;
				}
			}
		}
		
		// Coin and ticket rewards are added whether or not the score entered the table, and
		// everything is saved together.
		GameData.gamedata.Coin += coinForPuzzle;
		GameData.gamedata.Ticket += score;
		GameData.gamedata.SaveGame();
	}


}
