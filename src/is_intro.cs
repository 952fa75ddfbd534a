/*
 * Runs the intro scene. It asks for the player's name, starts the Utage "intro" scenario and shows
 * location backgrounds. Each background is built from up to three sprite layers plus sky, clouds
 * and a swamp window. FakeInteractObject calls SetSceneBg with a location path; that call clears
 * every layer, fades in from black and loads the sprites for that location. SetFakeNav chooses
 * which fake navigation button is visible. Start shows the empty background, so the scene opens
 * blank with a fade.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class is_intro : MonoBehaviour
{
    public SpriteRenderer sr;
    public SpriteRenderer srMid;
    public SpriteRenderer srBack;
    public SpriteRenderer srClouds;
    public SpriteRenderer swampWindow;
    public SpriteRenderer sky;
    public Sprite emptySprite;
    
    public SpriteRenderer fxIntro;
    
    public GameObject[] fakeNavButtons;
    
    public TMP_InputField input;
    public GameObject playButton;
    public GameObject backText;

    private void Start()
    {
        SetSceneBg("");
    }

    public void StartIntro()
    {
        // The name-entry UI is hidden before the scenario starts, so it does not stay over the
        // intro.
        input.gameObject.SetActive(false);
        playButton.SetActive(false);
        backText.SetActive(false);


        var advEngine = FindObjectOfType<Utage.AdvEngine>();
        string playerName = input.text;
        // An empty or single-space entry becomes "Jack"; other whitespace, such as two spaces, is
        // kept as typed.
        if (playerName == "" || playerName == " ")
        {
            playerName = "Jack";
        }
        // Storing the name in CPVars lets MapManager.Init pass it to Utage again once the game
        // scene loads.
        CPVars.Instance.p_name = playerName;
        advEngine.Param.SetParameter<string>("p_name", playerName);
        advEngine.JumpScenario("intro");
    }

    private void DoFadeIn()
    {
        StartCoroutine(FadeIn());
    }
    
    IEnumerator FadeIn()
    {
        // Alpha starts at 255 each time, so every background change begins from full black.
        fxIntro.color = new Color32(0, 0, 0, 255);
        float alphaVal = fxIntro.color.a;
        Color tmp = fxIntro.color;

        // Each step lowers alpha by 0.1 and waits 0.01 seconds, so the cover clears in about ten
        // steps, roughly one per frame.
        while (fxIntro.color.a > 0)
        {
            alphaVal -= 0.1f;
            tmp.a = alphaVal;
            fxIntro.color = tmp;
            yield return new WaitForSeconds(.01f);
        }
    }

    /// <summary>
    /// A nav of -1 leaves the buttons as they are. Any other value hides them all and shows only
    /// fakeNavButtons[nav], so nav 2 shows the third one; it must be a valid index.
    /// </summary>
    public void SetFakeNav(int nav)
    {
        if (nav == -1)
        {
            return;
        }
        
        foreach (var obj in fakeNavButtons)
        {
            obj.SetActive(false);
        }
        fakeNavButtons[nav].SetActive(true);
    }
    
    public void SetSceneBg(string scene)
    {
        // Every layer is reset first, so each location sets only the layers it uses and nothing
        // from the previous location remains.
        sr.sprite = emptySprite;
        srMid.sprite = emptySprite;
        srBack.sprite = emptySprite;
        srClouds.enabled = false;
        swampWindow.enabled = false;
        sky.enabled = false;
        // The first fade step runs at once, so the cover is already nearly opaque when the new
        // sprites are assigned in the same frame.
        DoFadeIn();
        // A path that matches no case keeps every layer blank, just as the empty string does.
        switch (scene)
        {
            case "":
                sr.sprite = emptySprite;
                break;
            case "outside/health":
                // Outdoor paths add a digit per layer: "outside/health" loads
                // Locations/outside/health0 as the front and health1 as the middle, while its back
                // layer uses a fixed name.
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene + 0);
                srMid.sprite = Resources.Load<Sprite>("Locations/" + scene + 1);
                srBack.sprite = Resources.Load<Sprite>("Locations/" + "outside/health2_office2");
                sky.enabled = true;
                srClouds.enabled = true;
                break;
            case "outside/gcabs":
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene + 0);
                srMid.sprite = Resources.Load<Sprite>("Locations/" + scene + 1);
                // gcabs builds its back layer from the same pattern, ending in 2.
                srBack.sprite = Resources.Load<Sprite>("Locations/" + scene + 2);
                sky.enabled = true;
                srClouds.enabled = true;
                break;
            case "outside/activity":
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene + 0);
                srMid.sprite = Resources.Load<Sprite>("Locations/" + scene + 1);
                sky.enabled = true;
                srClouds.enabled = true;
                break;
            case "outside/swamp":
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene + 0);
                srMid.sprite = Resources.Load<Sprite>("Locations/" + scene + 1);
                sky.enabled = true;
                srClouds.enabled = true;
                break;
            case "inside/phome_inside":
                // Indoor paths load one front sprite with no digit suffix, such as
                // Locations/inside/phome_inside.
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene);
                srClouds.enabled = false;
                sky.enabled = true;
                break;
            case "inside/health_inside":
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene);
                srClouds.enabled = false;
                sky.enabled = true;
                break;
            case "inside/swamp_inside":
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene);
                // Only the swamp interior turns on the window overlay.
                swampWindow.enabled = true;
                srClouds.enabled = false;
                sky.enabled = true;
                break;
            case "inside/activity_inside":
                sr.sprite = Resources.Load<Sprite>("Locations/" + scene);
                srClouds.enabled = false;
                // Among the listed locations, only the activity interior leaves the sky off.
                sky.enabled = false;
                break;
        }
    }
}
