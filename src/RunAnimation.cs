/*
 * Blinks a splash image and loads the named scene two seconds after Start. Update switches
 * timeToChange between 1 and 0.2. After more than 1s the closed-eye sprite shows for 0.2s, then
 * the open-eye sprite shows for 1s, and the cycle repeats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent (typeof (Image))]
public class RunAnimation : MonoBehaviour
{
    public Sprite openEyeSprite;
    public Sprite closedEyeSprite;

    Image image; 


    float time;
    float timeToChange;

    public string sceneName = "GameScene";

	void Awake () {
	
	}

    // Use this for initialization
	void Start () {

        image = GetComponent<Image>();
        timeToChange = 1.0f;

        Invoke("LoadNextScene", 2.0f);
	}
	
	// Update is called once per frame
	void Update () {

        time += Time.deltaTime;
        if (time > timeToChange)
        {
            time = 0.0f;
            timeToChange = timeToChange == 1.0f ? 0.2f : 1.0f;
            image.sprite = timeToChange == 1.0f ? openEyeSprite : closedEyeSprite;
        }
	}

    void LoadNextScene()
    {
        SceneManager.LoadSceneAsync(sceneName);
    }
}
