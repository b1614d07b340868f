/*
 * Rewards a finished level and sends the player onward. On load it adds 50 to the saved cash,
 * unlocks the level after the selected one and shows an ad. Its buttons play a click and fade to
 * another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelCompleteManager : MonoBehaviour
{
    #region Variables
    int cash, LevelPlus;
    #endregion

    #region Start Function
    // Start is called before the first frame update
    void Start()
    {
        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 1;

        cash = PlayerPrefs.GetInt("CurrentAmount");
        cash = cash + 50;
        PlayerPrefs.SetInt("CurrentAmount", cash);
        // Writing 0 to the next level's lock key unlocks it; with LevelSelected 3 this writes
        // Level4Locked = 0.
        PlayerPrefs.SetInt("Level" + (PlayerPrefs.GetInt("LevelSelected") + 1) + "Locked", 0);
        PlayerPrefs.Save();

        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();

        FindObjectOfType<AdsManager>().ShowAds();
    }
    #endregion

    #region Play Next Level Button Pressed
    public void PlayNextLevelButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();


        // LevelSelected is advanced and saved before the fade, so the stored selection already
        // points at the next level when Loading takes over.
        LevelPlus = PlayerPrefs.GetInt("LevelSelected");
        LevelPlus++;
        PlayerPrefs.SetInt("LevelSelected", LevelPlus);
        PlayerPrefs.Save();

        Initiate.Fade("Loading", Color.black, 2f);
    }
    #endregion

    #region Replay Button Pressed
    public void ReplayButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        // Replay leaves LevelSelected as it is, unlike the next-level button.
        Initiate.Fade("Loading", Color.black, 2f);
    }
    #endregion

    #region Main Menu Button Pressed
    public void MainMenuButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("Menu", Color.black, 2f);
    }
    #endregion
}
