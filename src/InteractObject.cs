/*
 * Clickable map object. When BootStrap's interaction flag allows it, a Map-type object travels to
 * another map, and the object can destroy itself afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems; 

public class InteractObject : MonoBehaviour, IPointerClickHandler
{
    public enum ObjectType
    {
        Character,
        Item,
        Nav,
        Map,
    }
    
    public bool hideOnInteract;
    public ObjectType objectType;
    public int goTo; // to where

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!BootStrap.Instance.localVars.playerCanInteract) return;

        if (objectType == ObjectType.Map)
        {
            // A goTo of -1 reloads the current map, so from map 5 it builds a fresh instance of
            // map 5.
            BootStrap.Instance.mapManager.GoTo(goTo == -1 ? BootStrap.Instance.localVars.currentMap : goTo);
            BootStrap.Instance.soundFX.PlaySound("smack", 0.6f);
        }
            
        if (hideOnInteract)
            Destroy(gameObject);
    }
}
