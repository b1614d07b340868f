/*
 * Handles a failed level. On load it takes 50 from the saved cash and shows an ad, and its buttons
 * play a click and either go back through the Loading scene or return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelFailedManager : MonoBehaviour
{
    #region Variables
    int cash;    
    #endregion

    #region Start Function
    // Start is called before the first frame update
    void Start()
    {
        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 1;

        cash = PlayerPrefs.GetInt("CurrentAmount");
        // No lower bound is applied, so a balance below 50 becomes negative; for example, 30 turns
        // into -20.
        cash = cash - 50;
        PlayerPrefs.SetInt("CurrentAmount", cash);
        PlayerPrefs.Save();

        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();

        FindObjectOfType<AdsManager>().ShowAds();
    }
    #endregion

    #region Replay Button Pressed
    public void ReplayButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        // LevelSelected is left unchanged, so the stored selection still names the failed level.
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

    #region More Games Button Pressed
    public void MoreGamesButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }
    #endregion
}
