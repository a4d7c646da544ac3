/*
 * Plays one of three clips through the shared AudioSource, but only while the controller's soundOn
 * flag is set; each call looks the controller up again.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioSource audioSource;

    public AudioClip clickSound;
    public AudioClip gameOverSound;
    public AudioClip winSound;

    public void PlayClickSound()
    {
        Play(clickSound);
    }

    public void PlayGameOverSound()
    {
        Play(gameOverSound);
    }

    public void PlayWinSound()
    {
        Play(winSound);
    }

    private void Play(AudioClip clip)
    {
        if (Controller.Instance.soundOn)
        {
            audioSource.PlayOneShot(clip);
        }
    }
}
