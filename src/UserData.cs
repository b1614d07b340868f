/*
 * Keeps one persistent object across scenes and seeds the save data on first launch. Awake
 * destroys later copies. Start writes default lock flags, level times, cash and vehicle stats only
 * when the NewSetting001 key is absent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UserData : MonoBehaviour
{

	/// <summary>
	/// Set by the first instance to wake; later copies see it and destroy themselves.
	/// </summary>
	private static UserData instance;





	// Use this for initialization  
	private void Awake()
	{

		// keep this alive between scenes  
		if (instance) { DestroyImmediate(gameObject); return; }
		DontDestroyOnLoad(gameObject);
		instance = this;

	}

	private void Start()
	{

		// Tests whether the key exists, not its value, so defaults are written only until
		// PlayerPrefs is cleared and never overwrite an existing save.
		if (!PlayerPrefs.HasKey("NewSetting001"))
		{
			PlayerPrefs.SetInt("NewSetting001", 1101);

			// Only level 1 starts unlocked; level completion opens the rest one at a time by
			// writing 0 to the next flag.
			PlayerPrefs.SetInt("Level1Locked", 0);
			PlayerPrefs.SetInt("Level2Locked", 1);
			PlayerPrefs.SetInt("Level3Locked", 1);
			PlayerPrefs.SetInt("Level4Locked", 1);
			PlayerPrefs.SetInt("Level5Locked", 1);
			PlayerPrefs.SetInt("Level6Locked", 1);
			PlayerPrefs.SetInt("Level7Locked", 1);
			PlayerPrefs.SetInt("Level8Locked", 1);
			PlayerPrefs.SetInt("Level9Locked", 1);
			PlayerPrefs.SetInt("Level10Locked", 1);
			PlayerPrefs.SetInt("Level11Locked", 1);
			PlayerPrefs.SetInt("Level12Locked", 1);
			PlayerPrefs.SetInt("Level13Locked", 1);
			PlayerPrefs.SetInt("Level14Locked", 1);
			PlayerPrefs.SetInt("Level15Locked", 1);

			PlayerPrefs.SetInt("Level1Time", 100);
			PlayerPrefs.SetInt("Level2Time", 80);
			PlayerPrefs.SetInt("Level3Time", 75);
			PlayerPrefs.SetInt("Level4Time", 70);
			PlayerPrefs.SetInt("Level5Time", 70);
			PlayerPrefs.SetInt("Level6Time", 70);
			PlayerPrefs.SetInt("Level7Time", 70);
			PlayerPrefs.SetInt("Level8Time", 80);
			PlayerPrefs.SetInt("Level9Time", 75);
			PlayerPrefs.SetInt("Level10Time", 75);
			PlayerPrefs.SetInt("Level11Time", 70);
			PlayerPrefs.SetInt("Level12Time", 70);
			PlayerPrefs.SetInt("Level13Time", 70);
			PlayerPrefs.SetInt("Level14Time", 80);
			PlayerPrefs.SetInt("Level15Time", 80);


			PlayerPrefs.SetInt("CurrentAmount", 200);

			// Each stat starts one 0.2 step into its bar, the amount the upgrade screen adds per
			// purchase.
			PlayerPrefs.SetFloat("MaxSpeed", 50);
			PlayerPrefs.SetFloat("MaxSpeedFillAmount", 0.2f);
			PlayerPrefs.SetFloat("MaxEngineTorque", 1000f);
			PlayerPrefs.SetFloat("MaxEngineTorqueFillAmount", 0.2f);
			PlayerPrefs.SetFloat("MaxBreakTorque", 1000f);
			PlayerPrefs.SetFloat("MaxBreakTorqueFillAmount", 0.2f);
			PlayerPrefs.SetFloat("MaxSteerAngles", 40f);
			PlayerPrefs.SetFloat("SteeringAngleFillAmount", 0.2f);


			PlayerPrefs.Save();

		}
		DontDestroyOnLoad(gameObject);
	}



	private void OnDestroy()
	{
		// Only the registered instance clears the field, so destroying a duplicate leaves the
		// original in place.
		if (instance == this)
		{
			instance = null;
		}
	}



}
