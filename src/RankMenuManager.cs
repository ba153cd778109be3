/*
 * Shows the five saved high scores from GameData in the Text slots assigned in the Inspector, and
 * offers a return to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankMenuManager : MonoBehaviour {

    public static RankMenuManager rankmenumanager;

    public Text[] ScoreText = new Text[5];


	// Use this for initialization
	void Start () {
        ConvertScoreDataToText();
	}

    public void MainMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    void ConvertScoreDataToText()
    {
        // ScoreText needs five assigned entries, and GameData must already be loaded.
        ScoreText[0].text = GameData.gamedata.HighScore[0].ToString();
        ScoreText[1].text = GameData.gamedata.HighScore[1].ToString();
        ScoreText[2].text = GameData.gamedata.HighScore[2].ToString();
        ScoreText[3].text = GameData.gamedata.HighScore[3].ToString();
        ScoreText[4].text = GameData.gamedata.HighScore[4].ToString();
    }

    public void clickSound()
    {
        SoundManager.soundmanager.ButtonSfx.Play();
    }
}
