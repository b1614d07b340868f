/*
 * Handles main menu input. Play fades to level selection, while the rate, more-games and privacy
 * buttons hand off to AdsManager without a click sound. Escape is polled every frame and opens a
 * quit popup and shows an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUIManager : MonoBehaviour
{
    #region Update Function

    // Update is called once per frame
    void Update()
    {
        EscapeButtonPressed();
    }
    #endregion

    #region Play Button Pressed
    public void PlayButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("SelectLevel", Color.black, 2f);
    }
    #endregion

    #region Rate US Button Pressed

    public void RateUsButtonPressed()
    {
        FindObjectOfType<AdsManager>().RateUs();
    }
    #endregion

    #region More Game Button Pressed
    public void MoreGameButtonPressed()
    {
        FindObjectOfType<AdsManager>().MoreApps();
    }
    #endregion

    #region Priavacy Policy Button Pressed

    public void PrivacyPolicyButtonPressed()
    {
        FindObjectOfType<AdsManager>().PrivacyPolicy();
    }
    #endregion

    #region Escape Button Pressed
    private void EscapeButtonPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
            // An object named PopupCanvas carrying a PopUpManager must exist in the scene;
            // otherwise GameObject.Find returns null and this line throws.
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
            FindObjectOfType<AdsManager>().ShowAds();
        }
    }
    #endregion
}
