/*
 * Plays the button, modify and crash clips through the one AudioSource on its object.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    #region Variables
    [SerializeField] private AudioClip ButtonClip, ModifyClip, CrashClip;
    #endregion

    #region Button Sound Clip
    public void ButtonSoundClip()
    {
        PlayClip(ButtonClip);
    }
    #endregion

    #region Modify Sound Clip
    public void ModifySoundClip()
    {
        PlayClip(ModifyClip);
    }
    #endregion

    #region Crash Sound Clip
    public void crashSoundClip()
    {
        PlayClip(CrashClip);
    }
    #endregion

    #region Play Clip
    private void PlayClip(AudioClip clip)
    {
        // Swapping the clip and calling Play restarts the source, so a new sound cuts off any clip
        // that is still playing.
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }
    #endregion
}
