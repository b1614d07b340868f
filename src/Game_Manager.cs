/*
 * Sets up the player's TukTuk for a level from the saved choices and, on request, leaves for the
 * LevelFailed scene. Start gives the TukTuk its saved body material and copies the four saved
 * stats into its car controller. LevelFailed is a coroutine, so it runs only when started with
 * StartCoroutine; it waits two seconds before it fades out.
 */
using System.Collections;
using UnityEngine;

public class Game_Manager : MonoBehaviour
{
    #region Variables
    public Transform[] StartingPoint;
    public Transform TukTuk;
    [SerializeField] private Material[] Body;
    #endregion

    #region Start Function
    void Start()
    {
        // BodyMaterial counts from 1, so a saved 3 picks Body[2].
        TukTuk.GetComponent<Renderer>().material = Body[PlayerPrefs.GetInt("BodyMaterial") - 1];

        RCCCarControllerV2 carController = TukTuk.GetComponent<RCCCarControllerV2>();
        carController.maxSpeed = PlayerPrefs.GetFloat("MaxSpeed");
        carController.maxEngineTorque = PlayerPrefs.GetFloat("MaxEngineTorque");
        carController.maxBrakeTorque = PlayerPrefs.GetFloat("MaxBreakTorque");
        carController.maxSteerAngle = PlayerPrefs.GetFloat("MaxSteerAngles");
    }
    #endregion

    #region Level Failed - COROUTINE
    public IEnumerator LevelFailed()
    {
        yield return new WaitForSeconds(2);
        Initiate.Fade("LevelFailed", Color.black, 2f);
    }
    #endregion
}
