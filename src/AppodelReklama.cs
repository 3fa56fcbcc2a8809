/*
 * Runs a splash screen: once the ad SDK is initialized it waits 4.5 seconds, then loads the scene
 * at sceneID asynchronously while driving the slider, and offers static helpers that show an ad
 * only when one is already loaded.
 */
using AppodealAds.Unity.Api;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppodelReklama: MonoBehaviour
{
    public int[] CarCount = { 1, 2, 3, 5, 7, 13 };
    public int[] HeliCount;
    public int[] bikeCount;
    public int[] tankCount;
    public Slider slider;
    public int sceneID;
    string appKey = "YOUR_APPODEAL_APP_KEY";
    void Awake()
    {
        Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);
        Appodeal.initialize(appKey, 131);
    }

    void Start()
    {
        StopCoroutine(LoadMenu());
        StartCoroutine(LoadMenu());
    }

    IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(4.5f);
        StartCoroutine(AsyncLoad());
    }

    IEnumerator AsyncLoad()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneID);
        while (!operation.isDone)
        {
            // Unity reports load progress only up to 0.9 before the scene activates, so dividing
            // by 0.9 maps it onto 0 to 1 for the slider.
            float progress = operation.progress / 0.9f;
            slider.value = progress;

            yield return null;
        }
    }

    public static void showInterstetial10()
    {
        // The integer overload excludes the upper bound, so values run 1 to 99; the 9 values below
        // 10 pick the skippable video.
        int randomAds = Random.Range(1, 100);
        if (randomAds < 10)
        {
            if (Appodeal.isLoaded(Appodeal.SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.SKIPPABLE_VIDEO);
            }
        }
        else 
        {
            if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }
    }

    public static void showInterstetial()
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO); 
        }
         
    } 
}
