/*
 * Runs the main menu scene: shows the player's crystal and coin counts from GameData, sends
 * buttons to other scenes and opens or closes three popups. Entering puzzle mode goes through a
 * confirmation panel that spends one coin, and Escape opens the quit panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

	public Text Crystal;
	public Text Coin;
	public GameObject LackOfCoinPanel;
	public GameObject ConfirmationPanel;
	public GameObject QuitGamePanel;

	// Use this for initialization
	void Start () 
	{
		UpdateCrystalCoinText();
	}

	//Keluar dari game
	void Update() {
		// Escape is ignored while the puzzle confirmation panel is open, so the quit popup never
		// opens on top of it.
		if (Input.GetKeyDown (KeyCode.Escape) && ConfirmationPanel.activeInHierarchy == false) {
			QuitGamePanel.SetActive (true);
		}
	}
	
	//Mode game normal
	public void SurvivalMode()
	{
		SoundManager.soundmanager.MenuSound.Stop ();
		Application.LoadLevel ("Main");
	}
	
	//Mode Game FREE PUZZLE
	public void CardGameMode()
	{
		ConfirmationPanel.SetActive (true);
	}

	public void QuitGameConfrimation()
	{
		Application.Quit ();
	}

	public void NoQuitGame()
	{
		QuitGamePanel.SetActive (false);
	}

	public void YESConfirmationPanelFunction()
	{
		// Each puzzle entry spends one coin and saves GameData at once. With zero coins, the
		// confirmation panel is swapped for the lack-of-coin notice instead.
		if(GameData.gamedata.Coin > 0)
		{
			Application.LoadLevel ("Puzzle");
			GameData.gamedata.Coin--;
			GameData.gamedata.SaveGame();
			SoundManager.soundmanager.MenuSound.Stop ();
		}
		else
		{
			ConfirmationPanel.SetActive (false);
			LackOfCoinPanel.SetActive (true);
		}
		
		// The counters are refreshed in both branches, so a spent coin shows immediately.
		UpdateCrystalCoinText();
	}
	
	public void NOConfirmationPanelFunction()
	{
		ConfirmationPanel.SetActive (false);
	}
	
	//Menuju menu pilihan/option
	public void OptionMenu()
	{
		Application.LoadLevel ("Option");
	}
	
	//Melihat High Score
	public void Rank()
	{
		Application.LoadLevel ("Rank");
	}
	
	//Melihat opsi Upgrade
	public void UpgradeMenu()
	{
		Application.LoadLevel ("UpgradeMenu");
	}
	
	//Melihat menu belanja / Shop
	public void Shop()
	{
		Application.LoadLevel ("Shop");
	}

	public void OkButtonLackOfCoinpanel(){
		LackOfCoinPanel.SetActive (false);
	}

	private void UpdateCrystalCoinText(){
		Crystal.text = GameData.gamedata.Crystal.ToString ();
		Coin.text = GameData.gamedata.Coin.ToString ();
	}

	public void clickSound(){
		SoundManager.soundmanager.ButtonSfx.Play ();
	}
	

}
