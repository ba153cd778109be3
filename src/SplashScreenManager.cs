using UnityEngine;
using System.Collections;

public class SplashScreenManager : MonoBehaviour {

    public GameObject TapToContinueButton;

	// Use this for initialization
	void Start () {
        StartCoroutine(ShowTapToContinue());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The tap button appears only after a two second wait, so the splash cannot be skipped before
    /// then.
    /// </summary>
    IEnumerator ShowTapToContinue()
    {
        yield return new WaitForSeconds(2);
        TapToContinueButton.SetActive(true);
    }

    public void GoToMainMenu()
    {
        // Loads by scene name, so the scene must be named MainMenu in the build settings.
        Application.LoadLevel("MainMenu");
    }
}
