/*
 * Plays one-shot clips loaded by name from Resources/Sounds, such as "smack", through a single
 * AudioSource. Pitch and volume are set on that source before each play.
 */
using UnityEngine;

public class SoundFX : MonoBehaviour
{
    AudioSource aSource;

    private void Start()
    {
        aSource = GetComponent<AudioSource>();
    }
    
    public void PlaySound(string soundName, float vol = 1, float pitch = 1)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + soundName);
        aSource.pitch = pitch;
        aSource.volume = vol;
        aSource.PlayOneShot(clip);
    }
}
