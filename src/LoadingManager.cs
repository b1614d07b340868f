/*
 * Holds on the loading screen for two seconds, then fades toward the Game scene and pauses music.
 * After three more seconds it loads Game asynchronously and yields each frame until the load
 * completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    #region Start Function - COROUTINE
    // Start is called before the first frame update
    IEnumerator Start()
    {
        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 1;

        yield return new WaitForSeconds(2);
        Initiate.Fade("Game", Color.black, 2f);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();


        yield return new WaitForSeconds(3);

        AsyncOperation operation = SceneManager.LoadSceneAsync("Game");

        // Polling once per frame keeps this coroutine alive until the load reports done.
        while (!operation.isDone)
        {
            yield return null;
        }

    }
    #endregion
}
