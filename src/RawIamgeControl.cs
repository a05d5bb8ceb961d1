/*
 * Fades a RawImage: to clear on scene entry, and to black on request, after which it runs a stored
 * callback and/or loads a named scene. Update drives both fades frame by frame, and the public
 * requests only set flags for it to pick up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RawIamgeControl : MonoBehaviour {
    public float fadeSpeed = 6f;

    private bool sceneStarting = true;
    private bool sceneEnd;
    System.Action recallAction;
    string sceneName;
    private RawImage rawImage;

    void Awake()
    {
        rawImage = GetComponent<RawImage>();
    }

    // Use this for initialization
    void Start() {
    }


    void Update() {
        if (sceneEnd)
            EndScene();
        else if (sceneStarting)
            StartScene();
    }


    void FadeToClear() {
        // Each frame moves a fixed share of the remaining distance. At 60 fps with fadeSpeed 6
        // that share is 0.1, so alpha starting at 1 takes about 29 frames to drop below 0.05.
        rawImage.color = Color.Lerp(rawImage.color, Color.clear, fadeSpeed * Time.deltaTime);
    }

    void FadeToBlack() {
        rawImage.color = Color.Lerp(rawImage.color, Color.black, fadeSpeed * Time.deltaTime);
    }

    void StartScene() {
        FadeToClear();
        if (rawImage.color.a < 0.05f) {
            rawImage.color = Color.clear;
            rawImage.enabled = false;
            sceneStarting = false;
        }
    }

    void EndScene() {
        rawImage.enabled = true;
        FadeToBlack();
        if (rawImage.color.a > 0.95f) {
            rawImage.color = Color.black;
            sceneEnd = false;
            // The callback runs before any scene load, and both are cleared so each fires once.
            if (recallAction != null)
            {
                recallAction();
                recallAction = null;
            }

            if (sceneName!=null)
            {
                SceneManager.LoadScene(sceneName);
                sceneName = null;
            }
        }
    }

    public void EndSceneForRecall(System.Action action)
    {
        recallAction = action;
        sceneEnd = true;
    }

    public void LoadSceneForName(string name)
    {
        sceneEnd = true;
        sceneName = name;
    }

    void OnDestroy()
    {

    }
}
