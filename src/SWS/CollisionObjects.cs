/*
 * Animates a vehicle's wheels while it follows a spline, and ends the level when a TukTuk-tagged
 * object touches it.
 */
using System;
using UnityEngine;

namespace SWS
{
	public class CollisionObjects : MonoBehaviour
	{
		private void Update()
		{
			if (gameObject.name != "Rixa" && spinWheels)
			{
				foreach (Transform wheel in wheels)
				{
					if (wheel.GetComponent<Renderer>().isVisible)
					{
						// Rotation is per frame, not time-scaled: a speed of 2 turns each wheel 40
						// degrees every frame.
						wheel.Rotate(GetComponent<splineMove>().speed * 20f, 0f, 0f);
					}
				}
			}
		}

		private void OnCollisionEnter(Collision col)
		{
			if (col.gameObject.tag == "TukTuk" && gameObject.tag == "ok")
			{
				// Cleared so that Update stops turning the wheels once the vehicle has crashed.
				spinWheels = false;
				GetComponent<splineMove>().Stop();
				EZCameraShake.CameraShaker.Instance.ShakeOnce(3f, 3f, 0.1f, 1f);
				FindObjectOfType<SoundManager>().crashSoundClip();
				StartCoroutine(GameObject.Find("ScriptManager").GetComponent<Game_Manager>().LevelFailed());
				GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
			}
		}

		private void OnTriggerEnter(Collider col)
		{
			// Unlike a collision, a trigger contact needs no "ok" tag and leaves this vehicle
			// moving.
			if (col.gameObject.tag == "TukTuk")
			{
				StartCoroutine(GameObject.Find("ScriptManager").GetComponent<Game_Manager>().LevelFailed());
				GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
			}
		}

		[SerializeField]
		private Transform[] wheels;

		private bool spinWheels = true;
	}
}
