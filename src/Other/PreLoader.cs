/*
 * On Start, loads the scene named by mainMenuLevelName through LevelSelector's loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreLoader : MonoBehaviour {

    public string mainMenuLevelName = "UI";

    void Start()
    {
        LevelSelector.Instance.LoadLevel(mainMenuLevelName);
    }
}
