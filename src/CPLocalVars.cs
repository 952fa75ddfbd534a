/*
 * Per-scene runtime flags and the current map, reached through BootStrap.localVars.
 */
using UnityEngine;

public class CPLocalVars : MonoBehaviour
{
    public int currentMap = -1;
    public bool playerCanInteract;
    public bool playerCanOpenMenu;
    public bool utageOpened;
    public bool mainmenuOpened;

    public GameObject currentMapInstance;
}
