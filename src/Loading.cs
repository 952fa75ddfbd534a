/*
 * Loading-scene script. For a new game it resets CPVars, then waits two seconds and starts loading
 * the game scene asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine("LoadGame");
    }
    
    IEnumerator LoadGame()
    {
        // MainMenu.StartNewGame sets newGame to 1 before this scene loads.
        if ((int)CPVars.Instance.GetVar("newGame") == 1)
        {
            CPVars.Instance.SetDefaults();
        }
        yield return new WaitForSeconds(2f); // delay
        SceneManager.LoadSceneAsync("game"); // asynch scene loading
    }
}
