/*
 * Holds references to the game scene's main managers, so other scripts reach them through
 * BootStrap.Instance. Instance returns the cached copy; otherwise it searches the scene, and if
 * none is found it creates a bare one that is kept across scene loads. Awake and OnDestroy keep
 * the cache pointing at the live copy. In the "game" scene Start fills every reference by
 * searching the scene and then calls MapManager.Init, so map setup waits until those references
 * exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootStrap : MonoBehaviour
{
    private static BootStrap instance;

    public MapManager mapManager;
    public CPLocalVars localVars;
    public UIManager uiManager;
    public SoundFX soundFX;
    public Quester quester;

    public MainMenu mainMenu;
    public static BootStrap Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BootStrap>();

                if (instance == null)
                {
                    GameObject singleton = new GameObject("BootStrapSingleton");
                    instance = singleton.AddComponent<BootStrap>();
                    DontDestroyOnLoad(singleton);
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        // A second copy removes itself; the scene's copy lives and dies with its scene.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private void Start()
    {
        // Keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // In any other scene the fields keep whatever the Inspector gave them.
        if (SceneManager.GetActiveScene().name == "game")
        {
            mapManager = FindObjectOfType<MapManager>();
            localVars = FindObjectOfType<CPLocalVars>();
            uiManager = FindObjectOfType<UIManager>();
            soundFX = FindObjectOfType<SoundFX>();
            quester = FindObjectOfType<Quester>();
            mainMenu = FindObjectOfType<MainMenu>();
            mapManager.Init();
        }
    }
}
