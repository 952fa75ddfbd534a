/*
 * Swaps map prefabs in the game scene and keeps the interaction flags in CPLocalVars in step.
 * BootStrap calls Init once its references are filled; Init opens the saved map from CPVars and
 * passes the player name to the Utage engine. GoTo replaces the current map instance with
 * MapPrefabs/map_N under this object, applies that map's MapUiState and refreshes the quest
 * journal. UtageStarted and CanInteractCheck block interaction while a scenario or the main menu
 * is open.
 */
using UnityEngine;
using Utage;

public class MapManager : MonoBehaviour
{
    private CPLocalVars localVars;
    private Quester quester;
    
    public void Init()
    {
        // This must run before GoTo, which uses localVars to track the map instance.
        localVars = BootStrap.Instance.localVars;

        BootStrap.Instance.uiManager.SetGuiState(UIManager.State.Hidden);

        GoTo(CPVars.Instance.map);
        
        string playerName = CPVars.Instance.p_name;
        // An empty or single-space name is passed to Utage as "Jack".
        if (playerName == "" || playerName == " ")
        {
            playerName = "Jack";
        }
        var advEngine = FindObjectOfType<AdvEngine>();
        advEngine.Param.SetParameter<string>("p_name", playerName);
    }

    public void GoTo(int map)
    {
        BootStrap.Instance.uiManager.SetGuiState(UIManager.State.Hidden);
        
        BootStrap.Instance.localVars.playerCanInteract = false;
        BootStrap.Instance.localVars.playerCanOpenMenu = false;
        Destroy(localVars.currentMapInstance);
        var mapInstance = Instantiate(Resources.Load<GameObject>("MapPrefabs/map_" + map), transform, true);
        // The name is set without the "(Clone)" suffix so that FakeInteractObject can recognise
        // map_10 by its parent's name.
        mapInstance.transform.name = "map_" + map;
        localVars.currentMapInstance = mapInstance;
        // Only maps 0 to 199 are recorded as currentMap. Map 250, for example, is shown, but a
        // later goTo of -1 returns to the last map below 200.
        if (map < 200 && map >= 0)
        {
            localVars.currentMap = map;
        }
        BootStrap.Instance.localVars.playerCanInteract = true;
        BootStrap.Instance.localVars.playerCanOpenMenu = true;
        
        var uiState = mapInstance.GetComponent<MapUiState>();
        // Every map prefab needs a MapUiState component, since it is read here without a null
        // check.
        if (uiState.hideGui)
        {
            BootStrap.Instance.uiManager.SetGuiState(UIManager.State.Hidden);
        }
        else
        {
            BootStrap.Instance.uiManager.SetGuiState(UIManager.State.InGame);
            Debug.Log("DO");
        }
        BootStrap.Instance.quester.CompareAndSetVars();
    }

    /// <summary>
    /// The default of false clears the flag, so a call without an argument marks the scenario as
    /// closed. The GUI is hidden in either case.
    /// </summary>
    public void UtageStarted(bool state = false)
    {
        BootStrap.Instance.uiManager.SetGuiState(UIManager.State.Hidden);
        localVars.utageOpened = state;
        CanInteractCheck();
    }

    private void CanInteractCheck()
    {
        if (localVars.utageOpened || localVars.mainmenuOpened)
        {
            localVars.playerCanInteract = false;
        }
        else
        {
            localVars.playerCanInteract = true;
        }
    }
}
