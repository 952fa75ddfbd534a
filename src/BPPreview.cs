/*
 * Detail panel for the item last clicked in the backpack. BPItem.CallPreview fills it through
 * SetPreview, Backpack.Clean empties it, and Consume closes the backpack and hands the shown item
 * to the Utage scenario engine.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utage;

public class BPPreview : MonoBehaviour
{
    public Image itemIcon;
    public TextMeshProUGUI tmpTitle;
    public TextMeshProUGUI tmpDescription;
    public TextMeshProUGUI tmpButtonText;
    public GameObject useButton;
    public Sprite nullImg;
    public UIManager uiManager;

    public void Clean()
    {
        itemIcon.sprite = nullImg;
        tmpTitle.text = "";
        tmpDescription.text = "";
        tmpButtonText.text = "";
        useButton.SetActive(false);
    }

    public void Consume()
    {
        uiManager.CloseBackpack();
        // The scenario label is built from the title text, so a previewed Muffin jumps to
        // "item_Muffin". After Clean the title is empty, so the label becomes "item_".
        FindObjectOfType<AdvEngine>().JumpScenario("item_" + tmpTitle.text);
        BootStrap.Instance.soundFX.PlaySound("Message", 0.5f);
    }

    public void SetPreview(string itemName, string itemDesc, bool buttonEnabled, string buttonText, int amount)
    {
        itemIcon.sprite = GetSprite(itemName);
        tmpTitle.text = itemName;
        tmpDescription.text = itemDesc;
        tmpButtonText.text = buttonText;
        // The use button is shown only when the entry allows it, as "EAT" does for the muffin.
        useButton.SetActive(buttonEnabled);
    }
    
    Sprite GetSprite(string spriteName)
    {
        return Resources.Load<Sprite>("Items/" + spriteName);
    }
}
