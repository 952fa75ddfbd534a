/*
 * Rebuilds the backpack list on each UpdateBackpack call. Clean removes the old entries and
 * empties the preview, and SpawnBackpackItems creates one entry for each item type held in CPVars.
 * A placeholder is then shown if nothing was spawned, and the first two child panels slide into
 * place with DOTween. Disabling the object clears the list again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Backpack : MonoBehaviour
{
    public Transform container;
    public BPPreview previewer;
    public GameObject placeholder;
    
    public void UpdateBackpack()
    {
        Clean();
        SpawnBackpackItems();
        placeholder.SetActive(container.childCount == 0);
        // Each panel is placed 10 units below its target and tweened back over 0.2 seconds. For
        // example, child 0 moves from y -10 to 0, so the backpack slides in each time it is
        // refreshed.
        transform.GetChild(0).localPosition = new Vector3(-212f, -10f, 0f);
        transform.GetChild(0).DOLocalMove(new Vector3(-212f, 0f, 0f), 0.2f);
        transform.GetChild(1).localPosition = new Vector3(361f, 13f, 0f);
        transform.GetChild(1).DOLocalMove(new Vector3(361f, 23f, 0f), 0.2f);
    }

    private void SpawnBackpackItems()
    {
        // Only a positive count creates an entry, and the count is passed on as the displayed
        // amount.
        if (CPVars.Instance.item_muffin > 0)
        {
            SpawnItem("Muffin", "Just a simple Muffin", true, "EAT", CPVars.Instance.item_muffin);
        }
    }
    
    private void SpawnItem(string itemName, string itemDesc, bool buttonEnabled, string buttonText, int amount)
    {
        // Passing false for worldPositionStays keeps the prefab's layout relative to the
        // container.
        var panel = Instantiate(Resources.Load<GameObject>("Prefabs/item_panel"), container, false);
        var p = panel.GetComponent<BPItem>();
        p.bPreviewPanel = previewer;
        p.itemName = itemName;
        p.itemDesc = itemDesc;
        p.buttonEnabled = buttonEnabled;
        p.buttonText = buttonText;
        p.itemAmount = amount;
    }
    
    private void OnDisable()
    {
        Clean();
    }
    
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children are detached at once for
    /// childCount to drop.
    /// </summary>
    private void Clean()
    {
        if (container.childCount != 0)
        {
            foreach (Transform child in container)
            {
                Destroy(child.gameObject);
            }
            container.DetachChildren();
        }

        previewer.Clean();
    }
}
