/*
 * Acts as the app-wide hub: it exposes itself as a static shared instance and the shared animation
 * time, opens the main menu on Start, and builds each screen from a prefab under Resources/Scenes
 * with its canvas bound to the main camera. It tears screens down by deactivating, destroying and
 * later unloading unused assets, and spawns particle prefabs from Resources/ParticleSystems. It
 * also logs the results of screen captures.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CaptureAndSaveLib;

public class GameController : MonoBehaviour
{

    private static GameController sharedInstance;

    public const float StandardAnimTime = 0.5f;

    public const float version_no = 1f;

	public const string RATE_APP_URL_IOS = "https://itunes.apple.com/app/idYOUR_APP_ID";
	public const string RATE_APP_URL_ANDROID = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";

	private const string RATE_APP_TEXT = "I have styled my Prom Night Girl with Amazing Look. You can do that too. Download Now: ";

	public CaptureAndSave snapShot;

	public bool isEverythingOpened;

	void Awake()
	{
		// The instance is set in Awake, so other objects can call SharedInstance from their own
		// Start but not before this Awake has run.
		sharedInstance = this;
		if (isEverythingOpened) {
			Debug.LogError ("Please turn off everything opened feature before publishing app");
		}
    }

    public static GameController SharedInstance()
    {
        return sharedInstance;
    }

    // Use this for initialization
    void Start () {
        InstantiateMainMenuScene().Show();
    }

    void OnEnable()
    {
        // Capture results arrive through static events, so the handlers are removed when this
        // object is disabled.
        CaptureAndSaveEventListener.onError += OnError;
        CaptureAndSaveEventListener.onSuccess += OnSuccess;
    }

    void OnDisable()
    {
        CaptureAndSaveEventListener.onError -= OnError;
        CaptureAndSaveEventListener.onSuccess -= OnSuccess;
    }

    private void OnError(string error)
    {
        Debug.Log("Error Capturing Screen: " + error);
    }

    private void OnSuccess(string msg)
    {
        Debug.Log("Screen Captured Successfully : " + msg);
    }

    public MainMenuScene InstantiateMainMenuScene()
    {
		// Each Instantiate method relies on the prefab's first child holding a Canvas, which gets
		// the main camera assigned.
		GameObject prefab = Resources.Load("Scenes/MainMenuScene") as GameObject;
        MainMenuScene script = prefab.GetComponent<MainMenuScene>();
		MainMenuScene mainMenu = Instantiate(script, Vector3.zero, Quaternion.identity);
		mainMenu.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        return mainMenu;
    }

    public DressingScene InstantiateDressingScene()
    {
		GameObject prefab = Resources.Load("Scenes/DressingScene") as GameObject;
		DressingScene script = prefab.GetComponent<DressingScene>();
		DressingScene drScene = Instantiate(script, Vector3.zero, Quaternion.identity);
		drScene.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        return drScene;
    }

    public RoomSelectionScene InstantiateRoomSelectionScene()
    {
		GameObject prefab = Resources.Load("Scenes/RoomSelectionScene") as GameObject;
		RoomSelectionScene script = prefab.GetComponent<RoomSelectionScene>();
		RoomSelectionScene rsScene = Instantiate(script, Vector3.zero, Quaternion.identity);
		rsScene.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        return rsScene;
    }

    public BedroomScene InstantiateBedroomScene()
    {
		GameObject prefab = Resources.Load("Scenes/BedroomScene") as GameObject;
		BedroomScene script = prefab.GetComponent<BedroomScene>();
		BedroomScene bdScene = Instantiate(script, Vector3.zero, Quaternion.identity);
		bdScene.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        return bdScene;
    }

    public void DestroyMe(GameObject go)
    {
        // The object is hidden at once, destroyed after 1 s, and unused assets are unloaded after
        // 4 s. The Invoke runs on this controller, so it still fires after the screen is gone.
        go.SetActive(false);
        Destroy(go, 1);
        Invoke("unloadAssets", 4);
    }

    /// <summary>
    /// −1 is the "leave unchanged" value for both options. A start delay is added to the root and
    /// to each direct child, and a sorting order is set on those same renderers; deeper descendants
    /// are untouched.
    /// </summary>
    public static GameObject getParticleSystem(string name, int sortingOrder = -1, float withStartDelay = -1)
    {
        Transform ps = Instantiate(Resources.Load<Transform>("ParticleSystems/" + name));
        if (withStartDelay != -1)
        {
            ps.GetComponent<ParticleSystem>().startDelay = withStartDelay + ps.GetComponent<ParticleSystem>().startDelay;
            for (int i = 0; i < ps.childCount; i++)
            {
                ps.GetChild(i).GetComponent<ParticleSystem>().startDelay = withStartDelay + ps.GetChild(i).GetComponent<ParticleSystem>().startDelay;
            }
        }

        if (sortingOrder != -1)
        {
            ps.GetComponent<ParticleSystemRenderer>().sortingOrder = sortingOrder;
            for (int i = 0; i < ps.childCount; i++)
            {
                ps.GetChild(i).GetComponent<ParticleSystemRenderer>().sortingOrder = sortingOrder;
            }
        }

        return ps.gameObject;
    }

    public GameObject[] getParticleSystems(string name, int noOfInstances = 1, int sortingOrder = -1)
    {
        List<GameObject> gos = new List<GameObject>();
        // The prefab is loaded once and cloned noOfInstances times; with 0 or fewer the result is
        // an empty array.
        GameObject go = Resources.Load("ParticleSystems/" + name) as GameObject;
        for (int i = 0; i < noOfInstances; i++)
        {
            Transform ps = Instantiate(go.transform);
            if (sortingOrder != -1)
            {
                ps.GetComponent<ParticleSystemRenderer>().sortingOrder = sortingOrder;
                for (int j = 0; j < ps.childCount; j++)
                {
                    ps.GetChild(j).GetComponent<ParticleSystemRenderer>().sortingOrder = sortingOrder;
                }
            }
            gos.Add(ps.gameObject);
        }

        return gos.ToArray();
    }

    public void unloadAssets()
    {
        Resources.UnloadUnusedAssets();
    }
}
