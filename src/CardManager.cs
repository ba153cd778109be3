/*
 * Runs one round of a memory card game. It shuffles eighteen scene cards by swapping their
 * positions, turns them all face up for five seconds, then turns them face down and counts down
 * the play time. While the countdown runs, the TouchCard on the same object reads canPlay, adds to
 * crystal, and calls UpdateScoreText and UpdateDurationText. When all pairs are found, TouchCard
 * sets DoneEarlier, and Update turns that into a zero timer. When the countdown ends, the round's
 * crystals are added to GameData and saved, and the reward panel opens. On a first visit, a
 * seven-page tutorial is shown with time paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CardManager : MonoBehaviour {

	/// <summary>
	/// Scratch values for RandomCardPositionFunction: one and two are the slots being swapped, and
	/// temp holds a position mid-swap.
	/// </summary>
	private Vector3 temp;
	
	private int one;
	private int two;
	
	/// <summary>
	/// Seconds left to play. It is public, so its starting value comes from the Inspector.
	/// TouchCard takes 2 off for each mismatch, and Update zeroes it when every pair is found.
	/// </summary>
	public int cardGameDuration;
	private int openCardDuration;
	
	/// <summary>
	/// CardPosition[i] always holds the position Card[i] currently sits at. Slot i holds the object
	/// named "Card" + (i+1), so slot 0 is Card1.
	/// </summary>
	private Vector3[] CardPosition = new Vector3[18];
	private GameObject[] Card = new GameObject[18];
	public GameObject scoreText;

	public GameObject durationText;
    public GameObject RewardPanel;
    public GameObject ExitPanel;

    public Text RewardPanelDescription;
    public Text CrystalText;

    public GameObject PuzzelTutorialPage1;
    public GameObject PuzzelTutorialPage2;
    public GameObject PuzzelTutorialPage3;
    public GameObject PuzzelTutorialPage4;
    public GameObject PuzzelTutorialPage5;
    public GameObject PuzzelTutorialPage6;
    public GameObject PuzzelTutorialPage7;

    /// <summary>
    /// Crystals earned this round. TouchCard adds to it, and CardGameDuration adds it to GameData
    /// once the timer ends.
    /// </summary>
    public int crystal;

	public bool canPlay;
	public bool DoneEarlier;

	// Use this for initialization
	void Start () {
		// The scene must contain objects named Card1 to Card18. If one is missing, Find returns
		// null and reading its transform throws.
		for(int a=1; a<19; a++)
		{
			Card[a-1] = GameObject.Find("Card"+a);
			CardPosition[a-1] = Card[a-1].transform.position; 
		}
        
        SoundManager.soundmanager.PuzzleSound.Play();

        if (!GameData.gamedata.DoneWithFirstPuzzleTutorial)
        {
            PuzzelTutorialPage1.SetActive(true);
            // A time scale of 0 also stalls the preview, because WaitForSeconds and Time.deltaTime
            // both follow scaled time. Cards neither flip nor count their five open seconds until
            // ExitTutorialPage resumes.
            PauseGame();
        }

		RandomCardPositionFunction();
		StartCoroutine(CardOpenDuration());
	}
	
	void Update()
	{
		// The flag is cleared so this runs once. A zero timer makes the CardGameDuration loop stop
		// after its current one-second wait, and the reward is then paid.
		if(DoneEarlier == true)
		{
			cardGameDuration = 0;
            RewardPanelDescription.text = "CONGRATULATION,   YOU   GET";
			DoneEarlier = false;
		}
	}

    void PauseGame()
    {
        Time.timeScale = 0;
    }

    void ResumeGame()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Moves from whichever page is active to the next one. On page 7, or with no page active, it
    /// does nothing.
    /// </summary>
    public void NextPageTutorialPage()
    {
        if (PuzzelTutorialPage1.activeInHierarchy)
        {
            PuzzelTutorialPage1.SetActive(false);
            PuzzelTutorialPage2.SetActive(true);
        }
        else if (PuzzelTutorialPage2.activeInHierarchy)
        {
            PuzzelTutorialPage2.SetActive(false);
            PuzzelTutorialPage3.SetActive(true);
        }
        else if (PuzzelTutorialPage3.activeInHierarchy)
        {
            PuzzelTutorialPage3.SetActive(false);
            PuzzelTutorialPage4.SetActive(true);
        }
        else if (PuzzelTutorialPage4.activeInHierarchy)
        {
            PuzzelTutorialPage4.SetActive(false);
            PuzzelTutorialPage5.SetActive(true);
        }
        else if (PuzzelTutorialPage5.activeInHierarchy)
        {
            PuzzelTutorialPage5.SetActive(false);
            PuzzelTutorialPage6.SetActive(true);
        }
        else if (PuzzelTutorialPage6.activeInHierarchy)
        {
            PuzzelTutorialPage6.SetActive(false);
            PuzzelTutorialPage7.SetActive(true);
        }
    }

    public void BackPageTutorialPage()
    {
        if (PuzzelTutorialPage7.activeInHierarchy)
        {
            PuzzelTutorialPage7.SetActive(false);
            PuzzelTutorialPage6.SetActive(true);
        }
        else if (PuzzelTutorialPage6.activeInHierarchy)
        {
            PuzzelTutorialPage6.SetActive(false);
            PuzzelTutorialPage5.SetActive(true);
        }
        else if (PuzzelTutorialPage5.activeInHierarchy)
        {
            PuzzelTutorialPage5.SetActive(false);
            PuzzelTutorialPage4.SetActive(true);
        }
        else if (PuzzelTutorialPage4.activeInHierarchy)
        {
            PuzzelTutorialPage4.SetActive(false);
            PuzzelTutorialPage3.SetActive(true);
        }
        else if (PuzzelTutorialPage3.activeInHierarchy)
        {
            PuzzelTutorialPage3.SetActive(false);
            PuzzelTutorialPage2.SetActive(true);
        }
        else if (PuzzelTutorialPage2.activeInHierarchy)
        {
            PuzzelTutorialPage2.SetActive(false);
            PuzzelTutorialPage1.SetActive(true);
        }
    }

    /// <summary>
    /// Hides only page 7, records the tutorial as done and saves it so Start skips it next time,
    /// then restores normal time.
    /// </summary>
    public void ExitTutorialPage()
    {
        PuzzelTutorialPage7.SetActive(false);
        GameData.gamedata.DoneWithFirstPuzzleTutorial = true;
        GameData.gamedata.SaveGame();
        ResumeGame();
    }

    public void ExitGameButton()
    {
        ExitPanel.SetActive(true);
    }

    public void NoButton()
    {
        ExitPanel.SetActive(false);
    }

    public void clickSound()
    {
        SoundManager.soundmanager.ButtonSfx.Play();
    }

    public void flipCardSound()
    {
        SoundManager.soundmanager.FlipCardSfx.Play();
    }

	public void BackToMainMenu()
	{
        SoundManager.soundmanager.PuzzleSound.Stop();
        SoundManager.soundmanager.MenuSound.Play();
		Application.LoadLevel("MainMenu");
	}

	public void RandomCardPositionFunction()
	{
		for(int a=0; a<18; a++)
		{
	  		// The int form of Random.Range excludes its maximum, so slots run 0 to 17. Slots are
	  		// redrawn until they differ. Eighteen swaps are made, and only positions move; the
	  		// Card array keeps its order.
	  		one = Random.Range(0,18);
	  		two = Random.Range(0,18);
  
  			while(one==two)
  			{
	 			one = Random.Range(0,18);
	 			two = Random.Range(0,18);
  			}
  
 			 temp = CardPosition[one]; 
  			CardPosition[one] = CardPosition[two];
  			CardPosition[two] = temp;
  
  			Card[one].transform.position = CardPosition[one];
  			Card[two].transform.position = CardPosition[two];
		}
	}

	IEnumerator CardOpenDuration()
	{
		Debug.Log("Open");
		GetComponent<TouchCard>().OpenAllCard(Card);
	
		// Counts from 0 to 5 with one-second waits, so the cards stay face up for about five
		// seconds.
		while(openCardDuration<5)
		{
			yield return new WaitForSeconds(1);
			openCardDuration++;
		}

		GetComponent<TouchCard>().CloseAllCard(Card);
		// Chained here, so canPlay and the play timer start only after the cards have been turned
		// back.
		StartCoroutine(CardGameDuration());

	}

	IEnumerator CardGameDuration()
	{
		canPlay = true;
		// For example, a start of 60 ticks down once a second for sixty seconds unless mismatches
		// or DoneEarlier cut it short.
		while(cardGameDuration>0)
		{  
			yield return new WaitForSeconds(1);
			cardGameDuration--;
			UpdateDurationText();
		}
		canPlay = false;
		Debug.Log("false can playnya");
        // The reward is added to the saved crystal total and written to disk here, once per round.
        GameData.gamedata.Crystal += crystal;
        CrystalText.text = crystal.ToString();
        GameData.gamedata.SaveGame();
        RewardPanel.SetActive(true);
	}

	public void UpdateDurationText()
	{
		// Clamps the value because a mismatch can push it below zero: 1 minus 2 gives -1, which is
		// shown and stored as 0.
		if(cardGameDuration<=0)
		{
			cardGameDuration=0;
		}
	durationText.GetComponent<Text>().text = cardGameDuration.ToString();
	}

	public void UpdateScoreText()
	{
        scoreText.GetComponent<Text>().text = crystal.ToString();
	}

}
