/*
 * Two-step scene loader. LoadSingle records the target in static properties, which survive the
 * scene change, and opens LoadingScene. Start there joins the default lobby first when the target
 * is Lobby. It then either loads the target asynchronously while filling m_LoadingSlider or hands
 * it to PhotonNetwork.LoadLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private static LoadingScene _nextScene { get; set; }
    private static bool _single { get; set; }

    private bool isControllable;

    public Slider m_LoadingSlider;

    void Start()
    {
        if (_nextScene == LoadingScene.Lobby)
        {
            PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);
        }
        if (_single)
        {
            StartCoroutine(AsyncLoad());
        }
        else
        {
        PhotonNetwork.LoadLevel(_nextScene.ToString());
        }

    }

    void OnJoinedLobby()
    {
        PhotonNetwork.LoadLevel("Lobby");
        Debug.Log("Lobby");

    }
    void OnJoinedRoom()
    {
        PhotonNetwork.LoadLevel(_nextScene.ToString());
        Debug.Log("Game");
    }

    public static void LoadSingle(LoadingScene nextScene,bool single = false)
    {
        _nextScene = nextScene;
        _single = single;
        if (single)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene", LoadSceneMode.Single);
        }
        else
        {
            PhotonNetwork.LoadLevel("LoadingScene");
        }
        Debug.Log("LoadingSignle");
    }

    IEnumerator AsyncLoad()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(_nextScene.ToString());
        while (!operation.isDone)
        {
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // spans 0 to 1; 0.45 shows as 0.5. Values up to 0.14 leave the slider unchanged.
            float progress = operation.progress / 0.9f;


            if (progress > 0.14)
            {
                m_LoadingSlider.value = progress;
            }
            
            yield return null;
        }
    }
}
