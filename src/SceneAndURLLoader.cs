/*
 * Loads a named scene after switching off the PauseMenu found on this object or its children, or
 * opens a URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneAndURLLoader : MonoBehaviour
{

	private PauseMenu m_PauseMenu;    

	private void Awake()
	{
        // Looked up once here. SceneLoad depends on a PauseMenu existing on this object or one of
        // its children.
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
	}  


	public void SceneLoad(string sceneName)
    {
		m_PauseMenu.MenuOff();
        Application.LoadLevel(sceneName);

    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }


}
