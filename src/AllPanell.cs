/*
 * Serializable bundle of scene references for the menu, lobby, connection, server-creation and
 * play UI. It holds no logic of its own: code that owns an AllPanell field reaches every panel,
 * input field, text, image array, colour and dropdown through it once they are assigned in the
 * inspector.
 */
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

[Serializable]
public class AllPanell
{
    public GameObject MenuPannel;
    public GameObject LobbyPannel;
    public GameObject ConnectingPanel;
    public GameObject Disconnect;
    public InputField ServerNameInputField;
    public InputField PasswordInputField;
    public GameObject ServerInfo;
    public GameObject ServerList;
    public InputField PlayerNameInputField;
    public UnityEngine.UI.Image[] MaxPlayersButton;
    public UnityEngine.Color ColorForMaxPlayers;
    public GameObject Loading;
    public Text MyCoins;
    public Text PlayersInLobby;
    public Dropdown GameModDropDown;
    public Dropdown FreeDropDown;
    public Dropdown DeathMachDropDown;
    public Dropdown SurvivalDropDown;
    public GameObject FreeDropDownObj;
    public GameObject DeathMachDropDownObj;
    public GameObject SurvivalDropDownObj;
    public GameObject PlayMenu;
}
