/*
 * One entry in a saved-maps list: name_Load holds the save name and mapName the scene name.
 * LoadMap stores the save name under LoadMap in ObscuredPrefs. Online in a lobby, it then hands a
 * map number to PhotonMultiplayer and creates a room; otherwise it loads the scene directly.
 * SavesAllFunctions.Local records which path was taken.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadInfo : MonoBehaviour
{
    public Text name_Load;
    public SavesList saveList;

    public Text mapName;

    void Start () {
		
	}
	
	void Update () {
		
	}

    public void LoadMap()
    {
       ObscuredPrefs.SetString("LoadMap",  name_Load.text);

        if (!PhotonNetwork.offlineMode && PhotonNetwork.insideLobby)
        {
            PhotonMultiplayer.Instance.SetGameMap(GameMapLoad());
            SavesAllFunctions.Local = false;
            PhotonMultiplayer.Instance.CreateRoom();
        }
        else
        {
            Application.LoadLevel(mapName.text);
            SavesAllFunctions.Local = true;
        }
      
    }

    public int GameMapLoad()
    {
        // Maps the scene name to a number from 1 to 8, so f_GreenMap gives 3; any other name falls
        // back to 1.
        int gameMap=1;
        if (mapName.text== "f_SandMountains")
        {
            gameMap = 1;
            return gameMap;
        }
        if (mapName.text == "s_SandCastle")
        {
            gameMap = 2;
            return gameMap;
        }
        if (mapName.text == "f_GreenMap")
        {
            gameMap = 3;
            return gameMap;
        }
        if (mapName.text == "f_SnowMountains")
        {
            gameMap = 4;
            return gameMap;
        }
        if (mapName.text == "f_SnowMap")
        {
            gameMap = 5;
            return gameMap;
        }
        if (mapName.text == "f_BattleGround")
        {
            gameMap = 6;
            return gameMap;
        }
        if (mapName.text == "f_DesertAirport")
        {
            gameMap = 7;
            return gameMap;
        }
        if (mapName.text == "f_ShoolClassRoom")
        {
            gameMap = 8;
            return gameMap;
        }

         return gameMap;
    }

    /// <summary>
    /// Deletes the save through saveList, then removes this entry from the UI.
    /// </summary>
    public void DeleteMap()
    {
        Debug.Log(    string.Empty + name_Load.text);
        saveList.DeleteFile(name_Load.text);
        Destroy(gameObject);
    }
 
}
