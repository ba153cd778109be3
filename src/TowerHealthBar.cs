/*
 * Sets the fill of five tower health images, each under a named child bar of this object. Each
 * update call looks its image up again by path and stores it in the matching field. It then sets
 * fillAmount to remaining health over max health.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerHealthBar : MonoBehaviour 
{
	/// <summary>
	/// These fields only keep the last image looked up, and each method reads its own field
	/// straight after setting it.
	/// </summary>
	private Image MainTowerHealthBar;
	private Image FireTowerHealthBar;
	private Image EarthTowerHealthBar;
	private Image WindTowerHealthBar;
	private Image WaterTowerHealthBar;

	
	public void UpdateMainTowerHealthBar(float RemainingHealth, float MaxHealth)
	{
		MainTowerHealthBar = transform.FindChild("MainTowerBar").FindChild("MainTowerHealthBarPanel").GetComponent<Image>();
		
		// For example, 30 remaining of 120 max gives fillAmount 0.25, and Image clamps fill to the
		// range 0 to 1.
		MainTowerHealthBar.fillAmount = RemainingHealth / MaxHealth;
	}
	
	public void UpdateFireTowerHealthBar(float RemainingHealth, float MaxHealth)
	{
		FireTowerHealthBar = transform.FindChild("FireTowerBar").FindChild("FireTowerHealthBarPanel").GetComponent<Image>();
		
		FireTowerHealthBar.fillAmount = RemainingHealth / MaxHealth;		
	}
	
	public void UpdateWaterTowerHealthBar(float RemainingHealth, float MaxHealth)
	{
		WaterTowerHealthBar = transform.FindChild("WaterTowerBar").FindChild("WaterTowerHealthBarPanel").GetComponent<Image>();
		
		WaterTowerHealthBar.fillAmount = RemainingHealth / MaxHealth;		
	}
	
	public void UpdateEarthTowerHealthBar(float RemainingHealth, float MaxHealth)
	{
		EarthTowerHealthBar = transform.FindChild("EarthTowerBar").FindChild("EarthTowerHealthBarPanel").GetComponent<Image>();
		
		EarthTowerHealthBar.fillAmount = RemainingHealth / MaxHealth;		
	}
	
	public void UpdateWindTowerHealthBar(float RemainingHealth, float MaxHealth)
	{
		WindTowerHealthBar = transform.FindChild("WindTowerBar").FindChild("WindTowerHealthBarPanel").GetComponent<Image>();
		
		WindTowerHealthBar.fillAmount = RemainingHealth / MaxHealth;		
	}
}
