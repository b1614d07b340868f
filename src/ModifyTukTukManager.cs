/*
 * Lets the player pick a body color and buy stat upgrades between level selection and play. Cash
 * and each stat live in PlayerPrefs. Every upgrade handler checks for 50 cash, then checks a
 * per-stat cap, then raises the stat, deducts 50, advances the matching fill bar by 0.2 and saves.
 * Each handler reports its outcome through the PopUpManager on PopupCanvas and ends by refreshing
 * the cash label. Increament and amount are scratch fields reused by all handlers and hold nothing
 * between calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModifyTukTukManager : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Shows the balance as "&lt;amount&gt; $"; only MaintainCashPanel writes it.
    /// </summary>
    [SerializeField] private Text CashText;
    /// <summary>
    /// Material choices are indexed from 0, while the color numbers passed from buttons start at 1.
    /// </summary>
    [SerializeField] private Material[] Body;
    [SerializeField] private Renderer TukTukBody;
    /// <summary>
    /// One progress bar per stat, loaded from the saved fill values in Start and raised by 0.2 per
    /// purchase.
    /// </summary>
    [SerializeField] private Image MaxSpeedFillAmount, MaxEngineFillAmount, BreakTorqueFillAmount, SteerAnglesFillAmount;
    [SerializeField] private GameObject VideoButton;
    /// <summary>
    /// Holds the stat being raised; it is reread from PlayerPrefs on every use.
    /// </summary>
    private float Increament;
    /// <summary>
    /// Working copy of the balance; each handler reloads it from PlayerPrefs before changing it.
    /// </summary>
    private int amount;
    #endregion

    #region Start Function

    void Start()
    {
        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 1;

        // Each visit resets the stored color to 1 and shows Body[0], so an earlier choice is not
        // restored here.
        PlayerPrefs.SetInt("BodyMaterial", 1);
        PlayerPrefs.Save();

        TukTukBody.material = Body[0];


        // Bars start from the saved fill values. On first run UserData seeds each one at 0.2, and
        // a key that was never written reads as 0.
        MaxSpeedFillAmount.fillAmount = PlayerPrefs.GetFloat("MaxSpeedFillAmount");
        MaxEngineFillAmount.fillAmount = PlayerPrefs.GetFloat("MaxEngineTorqueFillAmount");
        BreakTorqueFillAmount.fillAmount = PlayerPrefs.GetFloat("MaxBreakTorqueFillAmount");
        SteerAnglesFillAmount.fillAmount = PlayerPrefs.GetFloat("SteeringAngleFillAmount");

    }
    #endregion

    #region Update Function
    private void Update()
    {
        EscapeButtonPressed();
    }
    #endregion

    #region Escape Button Pressed
    private void EscapeButtonPressed()
    {
        // Escape behaves exactly like the on-screen back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonPressed();
        }
    }
    #endregion

    #region Back Button Pressed
    public void BackButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("SelectLevel", Color.black, 2f);
    }
    #endregion

    #region Next Button Pressed
    public void NextButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        // Proceeds through the Loading scene; the LevelSelected value stored on the selection
        // screen is left unchanged.
        Initiate.Fade("Loading", Color.black, 2f);
    }
    #endregion

    #region Change Rikshaw Colour Button Pressed
    /// <summary>
    /// ColorNumber is 1-based: button value 3 shows Body[2] and stores 3, matching the 1 that Start
    /// stores for Body[0]. A value of 0, or one above Body.Length, indexes outside the array.
    /// </summary>
    public void ChangeRikshaColourButtonPressed(int ColorNumber)
    {
        TukTukBody.material = Body[ColorNumber - 1];

        PlayerPrefs.SetInt("BodyMaterial", ColorNumber);
        PlayerPrefs.Save();

        // Color changes are free; no cash check is made.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();
    }
    #endregion

    #region Max Steer Angle Modification Button Pressed
    public void MaxSteerAngleModificationButtonPressed()
    {
        // The sound plays on every press, whatever the outcome of the purchase.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();

        // The cash check comes first, so a short balance reports "Not Enough Amount" even when the
        // stat is already at its cap.
        if (PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            // The cap test is inclusive. From the seeded 40, purchases go 50, 60, 70, 80, and at
            // 80 one more reaches 90. After that, 90 > 80 reports fully upgraded.
            if (PlayerPrefs.GetFloat("MaxSteerAngles") <= 80f)
            {

                Increament = PlayerPrefs.GetFloat("MaxSteerAngles");
                Increament = Increament + 10f;
                PlayerPrefs.SetFloat("MaxSteerAngles", Increament);

                // The outer test required at least 50, so this subtraction never takes the balance
                // under 0.
                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount = amount - 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);

                // The bar grows by 0.2 per purchase, and the new value is saved so Start can
                // restore it on the next visit.
                SteerAnglesFillAmount.fillAmount = SteerAnglesFillAmount.fillAmount + 0.2f;
                PlayerPrefs.SetFloat("SteeringAngleFillAmount", SteerAnglesFillAmount.fillAmount);
                // One Save writes the stat, the balance and the fill value together.
                PlayerPrefs.Save();
                // DisplayPopUp runs before the heading and message are set, and each line looks up
                // PopupCanvas again.
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You have sucessfully upgrade your TukTuk.");
            }
            else if (PlayerPrefs.GetFloat("MaxSteerAngles") > 80f)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You're now fully upgrated.");
            }



        }
        else if (PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You don't have enough amount to upgrade your TukTuk.");
        }

        // Runs after every branch, so the label refreshes even when nothing was bought.
        MaintainCashPanel();
    }
    #endregion

    #region Max Speed Modification Button Pressed
    public void MaxSpeedUpgradeButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();

        if (PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            // This cap is also inclusive. From the seeded 50, five purchases give 60, 70, 80, 90
            // and 100, and then 100 > 90 reports fully upgraded.
            if (PlayerPrefs.GetFloat("MaxSpeed") <= 90f)
            {

                Increament = PlayerPrefs.GetFloat("MaxSpeed");
                Increament = Increament + 10.0f;
                PlayerPrefs.SetFloat("MaxSpeed", Increament);

                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount = amount - 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);

                // Same bar rule as steering: +0.2 per purchase, saved under MaxSpeedFillAmount.
                MaxSpeedFillAmount.fillAmount = MaxSpeedFillAmount.fillAmount + 0.2f;
                PlayerPrefs.SetFloat("MaxSpeedFillAmount", MaxSpeedFillAmount.fillAmount);
                PlayerPrefs.Save();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You have sucessfully upgrade your TukTuk.");
            }
            else if (PlayerPrefs.GetFloat("MaxSpeed") > 90f)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You're now fully upgrated.");
            }

        }
        else if (PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You don't have enough amount to upgrade your TukTuk.");
        }

        MaintainCashPanel();
    }
    #endregion

    #region Max BreakTorque Modification Button Pressed
    public void MaxBrakeTorqueUpgradeButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();
        if (PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            // This cap is exclusive. From the seeded 1000, four purchases give 1500, 2000, 2500
            // and 3000 while the bar goes 0.4, 0.6, 0.8 and 1.0; at 3000 the else branch reports
            // fully upgraded.
            if (PlayerPrefs.GetFloat("MaxBreakTorque") < 3000)
            {

                Increament = PlayerPrefs.GetFloat("MaxBreakTorque");
                Increament = Increament + 500f;
                PlayerPrefs.SetFloat("MaxBreakTorque", Increament);

                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount = amount - 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);

                BreakTorqueFillAmount.fillAmount = BreakTorqueFillAmount.fillAmount + 0.2f;
                // Saved under MaxBreakTorqueFillAmount, the key Start reads for this bar.
                PlayerPrefs.SetFloat("MaxBreakTorqueFillAmount", BreakTorqueFillAmount.fillAmount);
                PlayerPrefs.Save();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You have sucessfully upgrade your TukTuk.");
            }
            else if (PlayerPrefs.GetFloat("MaxBreakTorque") >= 3000f)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You're now fully upgrated.");
            }
        }
        else if (PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You don't have enough amount to upgrade your TukTuk.");
        }


        MaintainCashPanel();
    }
    #endregion

    #region Max EngineTorque Modification Button Pressed
    public void MaxEngineTorqueUpgradeButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();

        if (PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            // Same exclusive 3000 cap and 500 step as brake torque, so four purchases take the
            // seeded 1000 to 3000.
            if (PlayerPrefs.GetFloat("MaxEngineTorque") < 3000)
            {

                Increament = PlayerPrefs.GetFloat("MaxEngineTorque");
                Increament = Increament + 500f;
                PlayerPrefs.SetFloat("MaxEngineTorque", Increament);

                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount = amount - 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);

                MaxEngineFillAmount.fillAmount = MaxEngineFillAmount.fillAmount + 0.2f;
                // Saved under MaxEngineTorqueFillAmount, the key Start reads for the engine bar.
                PlayerPrefs.SetFloat("MaxEngineTorqueFillAmount", MaxEngineFillAmount.fillAmount);
                PlayerPrefs.Save();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You have sucessfully upgrade your TukTuk.");
            }
            else if (PlayerPrefs.GetFloat("MaxEngineTorque") >= 3000f)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You're now fully upgrated.");
            }

        }
        else if (PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You don't have enough amount to upgrade your TukTuk.");
        }

        MaintainCashPanel();
    }
    #endregion


    #region Chartboost Video
    /// <summary>
    /// Adds 50 to the saved balance on every call, with no limit, and refreshes the label. The
    /// popup texts are set before the balance changes.
    /// </summary>
    public void userCompletedChartboostVideo()
    {
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = ("Congratulations!");
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = ("You have earned 50$ after watching this video.");
        amount = PlayerPrefs.GetInt("CurrentAmount");
        amount = amount + 50;
        PlayerPrefs.SetInt("CurrentAmount", amount);

        PlayerPrefs.Save();

        MaintainCashPanel();
    }
    #endregion

    #region Maintain Cash Panel
    private void MaintainCashPanel()
    {
        // Reads the balance straight from PlayerPrefs, so it reflects every saved change; 250
        // shows as "250 $".
        CashText.text = PlayerPrefs.GetInt("CurrentAmount").ToString() + " $";
    }
    #endregion

}
