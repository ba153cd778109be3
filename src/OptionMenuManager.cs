/*
 * Runs the option scene, which has a chooser panel and two tutorial viewers of seven pages each.
 * The tutorial buttons hide the chooser, open one viewer and reset it to its first page. Next and
 * back buttons step through pages by finding the page that is currently shown. The back button
 * either leaves for the main menu, saving GameData, or closes the open tutorial and shows the
 * chooser again. The sound button toggles music through SoundManager and swaps its sprite to match
 * GameData.Sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionMenuManager : MonoBehaviour {

	public GameObject ChoosingOptionPanel;
	public GameObject MainGameTutorialPanel;
	public GameObject PuzzleGameTutorialPanel;
	public Button SoundButton;
	public Sprite MuteMusicSprite;
	public Sprite PlayMusicSprite;
	public GameObject[] MainTutorialPage = new GameObject[7];
	public GameObject[] PuzzleTutorialPage = new GameObject[7];

	// Use this for initialization
	void Start () 
	{
		ChangeSoundButtonImage ();
	}
	
	//tekan tombol back
	public void BackButton()
	{
		//Menu Pilihan
		if(ChoosingOptionPanel.activeInHierarchy == true)
		{
			// When the chooser panel is showing, Back leaves the option scene and saves GameData
			// on the way out.
			Application.LoadLevel("MainMenu");
			GameData.gamedata.SaveGame ();
		}
		//Menu basic atas tutorial dan sound
		else
		{
			//tutorial Panel
			if(MainGameTutorialPanel.activeInHierarchy == true)
			{
				MainGameTutorialPanel.SetActive (false);
			}
			//puzzle Panel
			else if(PuzzleGameTutorialPanel.activeInHierarchy == true)
			{
				PuzzleGameTutorialPanel.SetActive(false);
			}
			
			// Otherwise the open tutorial panel is closed and the chooser comes back. If neither
			// tutorial panel is open, the chooser is simply reactivated.
			ChoosingOptionPanel.SetActive (true);
		}
	}
	
	public void MainGameTutorial()
	{		
		ChoosingOptionPanel.SetActive(false);
		MainGameTutorialPanel.SetActive (true);
		
		// All seven pages are hidden first, so reopening the tutorial always starts at page 0
		// wherever the player left off. Indices 0 to 6 must all be assigned.
		for (int i = 0; i < 7; i++) {
			MainTutorialPage[i].SetActive (false);		
		}
		
		MainTutorialPage [0].SetActive (true);
	}
	
	public void PuzzleGameTutorial()
	{
		ChoosingOptionPanel.SetActive(false);
		PuzzleGameTutorialPanel.SetActive(true);
		// Same reset for the puzzle tutorial: hide all seven pages, then show page 0.
		for (int i = 0; i < 7; i++) {
			PuzzleTutorialPage[i].SetActive (false);		
		}
		
		PuzzleTutorialPage [0].SetActive (true);
	}
	
	public void AdjustSoundVolume()
	{
		
		// Order matters here. The toggle runs first, then the sprite is picked from whatever Sound
		// value GameData holds after that call.
		SoundManager.soundmanager.MuteOrPlayMusic ();
		ChangeSoundButtonImage ();
	}

	public void clickSound(){
		SoundManager.soundmanager.ButtonSfx.Play ();
	}

	private void ChangeSoundButtonImage(){
		// A true Sound value shows the play sprite and false shows the mute sprite. Start calls
		// this, so the button matches the saved setting when the scene opens.
		if(GameData.gamedata.Sound)
		{
			SoundButton.GetComponent<Image>().sprite = PlayMusicSprite;
		}
		else{
			SoundButton.GetComponent<Image>().sprite = MuteMusicSprite;
		}
	}

	//_MainGameTutorialPage_
	
	public void NextPageMainTutorialPage()
	{
		// Moves forward by finding the first active page, scanning up from 0, and swapping it for
		// the next one. For example, with page 2 active, page 2 is hidden and page 3 is shown. On
		// page 6 no branch matches, so the last page stays put.
		if(MainTutorialPage[0].activeInHierarchy == true)
		{
			MainTutorialPage[0].SetActive(false);
			MainTutorialPage[1].SetActive(true);
		}
		else if(MainTutorialPage[1].activeInHierarchy == true)
		{
			MainTutorialPage[1].SetActive(false);
			MainTutorialPage[2].SetActive(true);
		}
		else if(MainTutorialPage[2].activeInHierarchy == true)
		{
			MainTutorialPage[2].SetActive(false);
			MainTutorialPage[3].SetActive(true);
		}
		else if(MainTutorialPage[3].activeInHierarchy == true)
		{
			MainTutorialPage[3].SetActive(false);
			MainTutorialPage[4].SetActive(true);
		}
		else if(MainTutorialPage[4].activeInHierarchy == true)
		{
			MainTutorialPage[4].SetActive(false);
			MainTutorialPage[5].SetActive(true);
		}
		else if(MainTutorialPage[5].activeInHierarchy == true)
		{
			MainTutorialPage[5].SetActive(false);
			MainTutorialPage[6].SetActive(true);
		}
	}
	
	public void BackPageMainTutorialPage()
	{
		// Mirror of the forward step, scanning down from page 6. On page 0 nothing changes.
		if(MainTutorialPage[6].activeInHierarchy == true)
		{
			MainTutorialPage[6].SetActive(false);
			MainTutorialPage[5].SetActive(true);
		}
		else if(MainTutorialPage[5].activeInHierarchy == true)
		{
			MainTutorialPage[5].SetActive(false);
			MainTutorialPage[4].SetActive(true);
		}
		else if(MainTutorialPage[4].activeInHierarchy == true)
		{
			MainTutorialPage[4].SetActive(false);
			MainTutorialPage[3].SetActive(true);
		}
		else if(MainTutorialPage[3].activeInHierarchy == true)
		{
			MainTutorialPage[3].SetActive(false);
			MainTutorialPage[2].SetActive(true);
		}
		else if(MainTutorialPage[2].activeInHierarchy == true)
		{
			MainTutorialPage[2].SetActive(false);
			MainTutorialPage[1].SetActive(true);
		}
		else if(MainTutorialPage[1].activeInHierarchy == true)
		{
			MainTutorialPage[1].SetActive(false);
			MainTutorialPage[0].SetActive(true);
		}
	}
	
	//_PuzzleGameTutorialPage_
	
	public void NextPagePuzzleTutorialPage()
	{
		// Same forward stepping for the puzzle tutorial pages, stopping at page 6.
		if(PuzzleTutorialPage[0].activeInHierarchy == true)
		{
			PuzzleTutorialPage[0].SetActive(false);
			PuzzleTutorialPage[1].SetActive(true);
		}
		else if(PuzzleTutorialPage[1].activeInHierarchy == true)
		{
			PuzzleTutorialPage[1].SetActive(false);
			PuzzleTutorialPage[2].SetActive(true);
		}
		else if(PuzzleTutorialPage[2].activeInHierarchy == true)
		{
			PuzzleTutorialPage[2].SetActive(false);
			PuzzleTutorialPage[3].SetActive(true);
		}
		else if(PuzzleTutorialPage[3].activeInHierarchy == true)
		{
			PuzzleTutorialPage[3].SetActive(false);
			PuzzleTutorialPage[4].SetActive(true);
		}
		else if(PuzzleTutorialPage[4].activeInHierarchy == true)
		{
			PuzzleTutorialPage[4].SetActive(false);
			PuzzleTutorialPage[5].SetActive(true);
		}
		else if(PuzzleTutorialPage[5].activeInHierarchy == true)
		{
			PuzzleTutorialPage[5].SetActive(false);
			PuzzleTutorialPage[6].SetActive(true);
		}
	}
	
	public void BackPagePuzzleTutorialPage()
	{
		// Same backward stepping for the puzzle tutorial pages, stopping at page 0.
		if(PuzzleTutorialPage[6].activeInHierarchy == true)
		{
			PuzzleTutorialPage[6].SetActive(false);
			PuzzleTutorialPage[5].SetActive(true);
		}
		else if(PuzzleTutorialPage[5].activeInHierarchy == true)
		{
			PuzzleTutorialPage[5].SetActive(false);
			PuzzleTutorialPage[4].SetActive(true);
		}
		else if(PuzzleTutorialPage[4].activeInHierarchy == true)
		{
			PuzzleTutorialPage[4].SetActive(false);
			PuzzleTutorialPage[3].SetActive(true);
		}
		else if(PuzzleTutorialPage[3].activeInHierarchy == true)
		{
			PuzzleTutorialPage[3].SetActive(false);
			PuzzleTutorialPage[2].SetActive(true);
		}
		else if(PuzzleTutorialPage[2].activeInHierarchy == true)
		{
			PuzzleTutorialPage[2].SetActive(false);
			PuzzleTutorialPage[1].SetActive(true);
		}
		else if(PuzzleTutorialPage[1].activeInHierarchy == true)
		{
			PuzzleTutorialPage[1].SetActive(false);
			PuzzleTutorialPage[0].SetActive(true);
		}
	}
}
