using UnityEngine;

/// <summary>
/// Button sounds, played on its object's AudioSource over the music: primary for presses that
/// start or confirm something, secondary for going back or paging.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip primaryClip;
    public AudioClip secondaryClip;

    public void primarySound()
    {
        GetComponent<AudioSource>().PlayOneShot(primaryClip);
    }

    public void secondarySound()
    {
        GetComponent<AudioSource>().PlayOneShot(secondaryClip);
    }
}
