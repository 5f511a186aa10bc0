/*
 * Switches scenes behind a loading overlay. LoadLevel turns on the overlay and the first loading
 * image, then starts a coroutine that loads the scene asynchronously. That coroutine turns on more
 * loading images as progress passes 25%, 50% and 90%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour
{
    public static LevelSelector Instance;

    [SerializeField] GameObject Canvas;
    [SerializeField] GameObject loadingPhotoOne;
    [SerializeField] GameObject loadingPhotoTwo;
    [SerializeField] GameObject loadingPhotoThree;
    [SerializeField] GameObject loadingPhotoFour;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The ad check lets this run in scenes without a showAds instance. CurrentScreen is cleared
    /// for every target except LevelSelection.
    /// </summary>
    public void LoadLevel(string levelName)
    {
        if (showAds.Instance != null)
        {
            showAds.Instance.showBannerAd(false);
        }
        Canvas.transform.GetChild(0).gameObject.SetActive(true);
        loadingPhotoOne.SetActive(true);
        if (levelName != "LevelSelection"){
            saveData.Instance.CurrentScreen = null;
        }
        StartCoroutine(LoadLevelAsyncronsly(levelName));
    }

    IEnumerator LoadLevelAsyncronsly(string levelName)
    {
        AsyncOperation oper = SceneManager.LoadSceneAsync(levelName);
        
        // Polls once per frame. Unity reports progress up to about 0.9 while loading, and the 0.9
        // branch turns on all remaining images before activation.
        while (!oper.isDone)
        {
           if (oper.progress >= 0.9f)
            {
                loadingPhotoTwo.SetActive(true);
                loadingPhotoThree.SetActive(true);
                loadingPhotoFour.SetActive(true);
            }
            if (oper.progress >= 0.25f)
            {
                loadingPhotoTwo.SetActive(true);
            }
            if (oper.progress >= 0.5f)
            {
                loadingPhotoThree.SetActive(true);
            }
            yield return null;
        }
    }
}
