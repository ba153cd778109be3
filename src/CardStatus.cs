using UnityEngine;

/// <summary>
/// Holds whether a card is face up, so a second tap on an open card does not flip it again.
/// </summary>
public class CardStatus : MonoBehaviour {
	
	public bool FrontImage;
	
	// Use this for initialization
	void Start () {
		FrontImage = false;
	}
	

}
