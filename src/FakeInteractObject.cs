/*
 * Click handler for intro-scene props. Under a parent named map_10 it asks is_intro to swap the
 * background to goToFakeMap. It can also hide itself and start a Utage scenario when JumpScenario
 * is not empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Utage;

public class FakeInteractObject : MonoBehaviour, IPointerClickHandler
{
    public bool hideOnInteract;
    public string goToFakeMap; //outside/health //outside/activity // outside/gcabs //outside/swamp   | inside/phome_inside  //inside/health_inside  //inside/swamp_inside  //inside/activity_inside
    public string JumpScenario; // optional
    
    public void OnPointerClick(PointerEventData eventData)
    {
        // Under any other parent the background stays as it is, but hiding and the jump still
        // apply.
        if (transform.parent.name == "map_10")
        {
            FindObjectOfType<is_intro>().SetSceneBg(goToFakeMap);
        }
        if (hideOnInteract)
        {
            gameObject.SetActive(false);
        }

        if (JumpScenario != "")
        {
            FindObjectOfType<AdvEngine>().JumpScenario(JumpScenario);
        }
    }
}
