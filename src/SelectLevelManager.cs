/*
 * Drives the level select screen. Start shows or hides one lock icon per level from the saved lock
 * flags. A level button either stores the choice and fades to the Modify scene or, for a locked
 * level, shows a popup. Back and Escape both return to the menu and show an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelManager : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Entry i is the icon for level i + 1, so LockIcon[0] covers Level1Locked.
    /// </summary>
    [SerializeField] private GameObject[] LockIcon;
    #endregion

    #region Start Function
    void Start()
    {
        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 1;

        LevelLockIcon();
    }
    #endregion

    #region Update Function
    private void Update()
    {
        EscapeButtonPressed();
    }
    #endregion

    #region Select Level Button Pressed
    public void SelectLevelButtonPressed(int LevelNumber)
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        // A flag of 0 means unlocked. GetInt returns 0 for a key that was never written, so a
        // level with no saved flag is treated as unlocked. Values other than 0 and 1 only play the
        // click.
        if (PlayerPrefs.GetInt("Level" + LevelNumber + "Locked") == 0)
        {
            PlayerPrefs.SetInt("LevelSelected", LevelNumber);
            PlayerPrefs.Save();
            Initiate.Fade("Modify", Color.black, 2f);

            FindObjectOfType<AdsManager>().ShowAds();
        }
        else if (PlayerPrefs.GetInt("Level" + LevelNumber + "Locked") == 1)
        {
            Debug.Log("Level Locked");
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Level Locked";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Please clear previous levels to unlock this one.";
        }

    }
    #endregion

    #region Level Lock Button
    private void LevelLockIcon()
    {
        for (int i = 0; i < LockIcon.Length; i++)
        {
            // Only 0 and 1 change the icon; any other value leaves it in its scene state.
            if (PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 0)
            {
                LockIcon[i].gameObject.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 1)
            {
                LockIcon[i].gameObject.SetActive(true);
            }
        }
    }
    #endregion

    #region Back Button Pressed
    public void BackButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("Menu", Color.black, 2f);
        FindObjectOfType<AdsManager>().ShowAds();
    }
    #endregion

    #region Escape Button Pressed
    private void EscapeButtonPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonPressed();
        }
    }
    #endregion
}
