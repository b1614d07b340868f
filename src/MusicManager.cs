/*
 * Plays the music on the AudioSource of its own object and keeps one player alive across scene
 * loads. The first instance is kept with DontDestroyOnLoad, and any later copy destroys itself in
 * Awake, before its Start could play.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    #region Variables
    private static MusicManager instance;
    #endregion

    #region Awake Function
    private void Awake()
    {
        // keep one music player alive between scenes, as UserData keeps itself
        if (instance) { DestroyImmediate(gameObject); return; }
        DontDestroyOnLoad(gameObject);
        instance = this;
    }
    #endregion

    #region Start Function
    void Start()
    {
        GetComponent<AudioSource>().Play();
    }
    #endregion

    #region Pause Music
    public void pauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }
    #endregion

    #region Resume Music
    public void resumeMusic()
    {
        GetComponent<AudioSource>().UnPause();
    }
    #endregion
}
