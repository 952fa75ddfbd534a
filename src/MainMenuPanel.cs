/*
 * Menu panel component; SetMenuPanel only writes a log message.
 */
using UnityEngine;

public class MainMenuPanel : MonoBehaviour
{
    public bool isMainMenu;
    public void SetMenuPanel()
    {
        Debug.Log("setmenupanel");
    }
}
