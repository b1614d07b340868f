/*
 * Shows the message popup or the quit popup by activating its panel, and quits from the quit
 * popup's yes button; callers fill the heading and message texts before DisplayPopUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    #region Variables
    public Text popUpHeadingText, popUpMessageText;
    [SerializeField] private GameObject PopUpPanel, QuitPopUpPanel;
    #endregion

    #region Display PopUp
    public void DisplayPopUp()
    {
        PopUpPanel.SetActive(true);
    }
    #endregion

    #region Display Application Quit PopUp
    public void displayApplicationQuitPopup()
    {
        QuitPopUpPanel.SetActive(true);
    }
    #endregion

    #region Quit Yes Button Pressed
    public void QuitYesButtonPressed()
    {
        Application.Quit();
    }
    #endregion
}
