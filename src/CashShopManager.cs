/*
 * Runs a ticket exchange screen. Buy stores a pack's ticket price and opens the confirmation
 * panel. YesBuyItem then either trades tickets for coins or crystals in the shared GameData and
 * saves, or shows the shortage panel, while NoBuyItem cancels. The balance labels refresh at start
 * and after each purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashShopManager : MonoBehaviour 
{
	public Text CrystalAmount;
	public Text CoinAmount;
	public Text TicketAmount;
	public GameObject LackOfTicketPanel;
	public GameObject ConfirmationPanel;
	/// <summary>
	/// Holds the price between Buy and the yes or no answer, and is reset to 0 after either answer.
	/// </summary>
	public int TicketNeeded;

	// Use this for initialization
	void Start () 
	{
		UpdateResourceText();
	}
	
	public void MainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	
	void UpdateResourceText()
	{
		CrystalAmount.text = GameData.gamedata.Crystal.ToString();
		CoinAmount.text = GameData.gamedata.Coin.ToString();
		TicketAmount.text = GameData.gamedata.Ticket.ToString();
	}
	
	public void Buy(int Ticket)
	{
		ConfirmationPanel.SetActive(true);
		TicketNeeded = Ticket;
	}
	
	public void NoBuyItem()
	{
		ConfirmationPanel.SetActive(false);
		TicketNeeded = 0;
	}
	
	public void clickSound()
	{
		SoundManager.soundmanager.ButtonSfx.Play();
	}
	public void YesBuyItem()
	{
		// A shortage changes no balance and swaps the confirmation panel for LackOfTicketPanel.
		if(GameData.gamedata.Ticket >= TicketNeeded)
		{
			// Prices 40000, 175000 and 300000 give 1, 5 and 10 coins, while 5000, 20000 and 35000
			// give 1, 5 and 10 crystals. A price matching no case changes no balance.
			switch(TicketNeeded)
			{
			case 40000:
				GameData.gamedata.Ticket = (GameData.gamedata.Ticket - TicketNeeded);
				GameData.gamedata.Coin = (GameData.gamedata.Coin + 1);
				break;
			case 175000:
				GameData.gamedata.Ticket = (GameData.gamedata.Ticket - TicketNeeded);
				GameData.gamedata.Coin = (GameData.gamedata.Coin + 5);
				break;
			case 300000:
				GameData.gamedata.Ticket = (GameData.gamedata.Ticket - TicketNeeded);
				GameData.gamedata.Coin = (GameData.gamedata.Coin + 10);
				break;
			case 5000:
				GameData.gamedata.Ticket = (GameData.gamedata.Ticket - TicketNeeded);
				GameData.gamedata.Crystal = (GameData.gamedata.Crystal + 1);
				break;
			case 20000:
				GameData.gamedata.Ticket = (GameData.gamedata.Ticket - TicketNeeded);
				GameData.gamedata.Crystal = (GameData.gamedata.Crystal + 5);
				break;
			case 35000:
				GameData.gamedata.Ticket = (GameData.gamedata.Ticket - TicketNeeded);
				GameData.gamedata.Crystal = (GameData.gamedata.Crystal + 10);
				break;
			}
			
			UpdateResourceText();
			GameData.gamedata.SaveGame();
			ConfirmationPanel.SetActive(false);
			TicketNeeded = 0;
		}
		else
		{
			TicketNeeded = 0;
			LackOfTicketPanel.SetActive(true);
			ConfirmationPanel.SetActive(false);
		}
	}
	
	public void NonActiveLackOfTicketPanel()
	{
		LackOfTicketPanel.SetActive(false);
	}
}
