/*
 * Offers QuitGame, which closes the application through Application.Quit.
 */
using UnityEngine;
using UnityEngine.Audio;

public class is_demo : MonoBehaviour
{
    AudioMixer am;

    public void QuitGame()
    {
        Application.Quit();
    }
}
