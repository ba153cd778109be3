/*
 * Keeps one persistent set of six audio sources for music and effects across scene loads, and
 * turns them all on or off together. Other scripts reach it through the static soundmanager field,
 * which Awake sets on the first instance. Start applies the on/off state saved in
 * GameData.gamedata.Sound, and MuteOrPlayMusic flips that state along with the volumes.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    //tentuin instance nya
    public static SoundManager soundmanager;
    //soundnya
    public AudioSource MenuSound;
    public AudioSource PuzzleSound;
    public AudioSource MainGameSound;
    public AudioSource ButtonSfx;
    public AudioSource ShootSfx;
    public AudioSource FlipCardSfx;
    void Awake()
    {
        // The first instance claims the static slot and is kept alive across scene loads; any
        // later copy, such as one in a scene that is loaded again, destroys its own GameObject.
        if(soundmanager == null)
        {
            DontDestroyOnLoad(gameObject);
            soundmanager = this;
        }
        else if(soundmanager !=this)
        {
            Destroy(gameObject);
        }
    }

	// Use this for initialization
	void Start () {
        // Volumes are all-or-nothing, 0 or 1, taken from the saved flag, so GameData.gamedata must
        // already exist when Start runs.
        if(GameData.gamedata.Sound == false)
        {
            MenuSound.volume = 0; 
            PuzzleSound.volume = 0;
            MainGameSound.volume = 0;
            ButtonSfx.volume = 0;
            ShootSfx.volume = 0;
            FlipCardSfx.volume = 0;
        }
        else
        {
            MenuSound.volume = 1;
            PuzzleSound.volume = 1;
            MainGameSound.volume = 1;
            ButtonSfx.volume = 1;
            ShootSfx.volume = 1;
            FlipCardSfx.volume = 1;
        }
	}
    //kalau music di mute
    public void MuteOrPlayMusic()
    {
        if (GameData.gamedata.Sound == true)
        {
            MenuSound.volume = 0;
            PuzzleSound.volume = 0;
            MainGameSound.volume = 0;
            ButtonSfx.volume = 0;
            ShootSfx.volume = 0;
            FlipCardSfx.volume = 0;
            // The flag is flipped together with the volumes so it keeps matching what is heard.
            GameData.gamedata.Sound = false;
        }
        else
        {
            MenuSound.volume = 1;
            PuzzleSound.volume = 1;
            MainGameSound.volume = 1;
            ButtonSfx.volume = 1;
            ShootSfx.volume = 1;
            FlipCardSfx.volume = 1;
            GameData.gamedata.Sound = true;
        }
    }

}
