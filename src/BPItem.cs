/*
 * One backpack entry in the UI. Backpack.SpawnItem fills its fields right after instantiating it,
 * and Unity runs Start later, which turns those fields into the icon, title and count. A click
 * forwards the same data to the BPPreview panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BPItem : MonoBehaviour
{
    public Image itemIcon;
    public TextMeshProUGUI tmpTitle;
    public TextMeshProUGUI tmpAmount;
    public int itemAmount;
    public GameObject amountBg;
    [HideInInspector] public BPPreview bPreviewPanel;
    
    public string itemName;
    public string itemDesc;
    public string buttonText;
    public bool buttonEnabled;
    
    private void Start()
    {
        // A count of 0 or 1 shows no badge, so a single muffin appears with only its icon and
        // title.
        if (itemAmount <= 1)
        {
            amountBg.SetActive(false);
        }
        itemIcon.sprite = GetSprite(itemName);

        tmpTitle.text = itemName;
        tmpAmount.text = itemAmount.ToString();
    }

    public void CallPreview()
    {
        bPreviewPanel.SetPreview(itemName, itemDesc, buttonEnabled, buttonText, itemAmount);
        BootStrap.Instance.soundFX.PlaySound("smack", 0.5f);
    }

    Sprite GetSprite(string spriteName)
    {
        return Resources.Load<Sprite>("Items/" + spriteName);
    }
}
