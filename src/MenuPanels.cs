/*
 * Holds the menu panel references that are set in the inspector and toggled by MenuScript.
 */
using UnityEngine;
[System.Serializable]
public class MenuPanels
{
    public GameObject MainMenu;
    public GameObject MainButtonPanel;
    public GameObject PlayMenuPanel;
    public GameObject LobbyMenu;
    public GameObject LoadingPanel;
    public GameObject ConnectPanel;
    public GameObject GooglePlayerIcon;
    public GameObject RegionPanel;


}
