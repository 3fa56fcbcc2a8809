/*
 * Drives the main menu. Awake grants the default items, applies the saved volume, registers the
 * Appodeal callbacks and prepares the shop; Start shows the CR balance. Photon callbacks switch
 * between the connect, lobby and play panels. Ad helpers show interstitial or skippable videos,
 * and the rewarded video grants PlayFab currency according to which bonus button started it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class MenuScript : MonoBehaviour, IRewardedVideoAdListener, ISkippableVideoAdListener, IInterstitialAdListener
{

    public Shop m_Shops;
    /// <summary>
    /// Set by OpenSettingMenu and reopened on return; while it is null, the main menu is shown
    /// instead.
    /// </summary>
    private GameObject CurrentMenu;

	public MenuPanels MenuPanels;

    public Setting SettingScript;

    /// <summary>
    /// Index into TimeSprites, stored as an ObscuredInt.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentTimeDay = 0;
	
    public PhotonMultiplayer Multiplayer;
    public Sprite[] TimeSprites;
    /// <summary>
    /// Set by the bonus buttons before a rewarded video and read when the video finishes; any value
    /// other than GM grants CR.
    /// </summary>
    string BonusVideoCurrency = string.Empty;
    void Awake()
    {
        SetAll();
        SettingScript.OnStartVolume();
        // Rewarded video callbacks are registered separately, in showRewarderVideo.
        AppodealAds.Unity.Api.Appodeal.setSkippableVideoCallbacks(this);
        AppodealAds.Unity.Api.Appodeal.setInterstitialCallbacks(this);
        m_Shops.OnAwake();
    }
    public void setQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("QualitySetting", level);
    }
    /// <summary>
    /// Marks these weapons and the first skin as owned on every menu load.
    /// </summary>
    void SetAll()
    {
        // All
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("PhysichGun", 1);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Rifle", 1);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Pistol", 1);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Sniper Rifle", 1);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Bazooka", 1);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Playerskin1", 1);
    }
    // Use this for initialization
    void Start () {

        PlayFabManager.Instance.s_PlayerFabShop.ShowVirtualCurrency("CR");
        
        m_Shops.OnStart();
    }

    // Update is called once per frame
    void Update () {

    }

    public void OpenSettingMenu(GameObject currentMenu)
    {
        currentMenu.SetActive(false);
        CurrentMenu = currentMenu;
    }

    public void ReturnToOldMenu()
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.SetActive(true);
        }
        else
        {
            MenuPanels.MainMenu.SetActive(true);
        }
    }
	// Setting
	public void ExitSettingMenu()
	{

        if (CurrentMenu != null)
        {
            CurrentMenu.SetActive(true);
        }
        else
        {
            MenuPanels.MainMenu.SetActive(true);
        }

        MenuPanels.GooglePlayerIcon.SetActive(true);

    }

    // Exit
    public void ExitGame()
	{
		Application.Quit();
	}

  

    void OnJoinedLobby()
    {
        MenuPanels.ConnectPanel.SetActive(false);
        MenuPanels.LobbyMenu.SetActive(true);
        // Suggests a random room name such as Room52731, from a number between 1 and 999999.
        Multiplayer.ServerNameInputField.text = "Room" + UnityEngine.Random.Range(1,1000000);
    }

    void OnDisconnectedFromPhoton()
    {
        MenuPanels.MainButtonPanel.SetActive(true);
        MenuPanels.PlayMenuPanel.SetActive(false);
        MenuPanels.LobbyMenu.SetActive(false);
        MenuPanels.ConnectPanel.SetActive(false);
    }

    public void BackMultyplayer()
    {
        MenuPanels.LobbyMenu.SetActive(false);
        if (CurrentMenu != null)
        {
            CurrentMenu.SetActive(true);
        }
        // Disconnecting makes Photon call OnDisconnectedFromPhoton, which resets the panels to the
        // main buttons.
        PhotonNetwork.Disconnect();
    }
    public void PlayReklama()
    {
        // A saved AdsBlock of 1 suppresses the ad.
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("AdsBlock") && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("AdsBlock") == 1)
        {
            return;
        }
        showReklama();
    }
    public void showReklama()
    {
        // The integer Range gives 1 to 99, so 19 of the 99 values choose a skippable video and the
        // rest choose an interstitial; nothing is shown if the chosen type has not loaded.
        int numReklama = UnityEngine.Random.Range(1, 100);
        if(numReklama < 20)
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
    public void ChangeTimeDay(Image im)
    {
        // Cycles the index through the sprites and passes it shifted by one. With four sprites,
        // starting from 0, clicks give 1, 2, 3, 0 and send 2, 3, 4, 1.
        currentTimeDay = (currentTimeDay != (TimeSprites.Length - 1)) ? currentTimeDay += 1 : currentTimeDay = 0;
        SavesAllFunctions.Instance.ChangeTimeDay(currentTimeDay + 1);

        im.sprite = TimeSprites[currentTimeDay];
    }

    public void BonusCrystal()
    {
        BonusVideoCurrency = "CR";
        showRewarderVideo();
    }
    public void BonusMoneyGM()
    {
        BonusVideoCurrency = "GM";
        showRewarderVideo();
    }
    public void showRewarderVideo()
    {
        AppodealAds.Unity.Api.Appodeal.setRewardedVideoCallbacks(this);
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    IEnumerator IEOpenPlayerMenu()
    {
        yield return new WaitForSeconds(3);
        // After 3 seconds the play panel opens only if neither the lobby nor the main button panel
        // is active.
        if (!MenuPanels.LobbyMenu.activeSelf && !MenuPanels.MainButtonPanel.activeSelf)
        {
            MenuPanels.PlayMenuPanel.SetActive(true);
        }
    }
    private void OnJoinedRoom()
    {
        MenuPanels.LobbyMenu.SetActive(false);
    }

    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }
    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }
    public void onRewardedVideoShown()
    {
        print("Video shown");
    }
    public void onRewardedVideoClosed()
    {
        // The balances are refreshed only when a PlayFab client is logged in.
        if(PlayFabClientAPI.IsClientLoggedIn())
        {
            PlayFabManager.Instance.s_PlayerFabShop.ShowVirtualCurrency("GM");
            PlayFabManager.Instance.s_PlayerFabShop.ShowVirtualCurrency("CR");
        }
    }
    public void onRewardedVideoFinished(int amount, string name)
    {
        // The reward comes from BonusVideoCurrency, not from the amount argument: 3500 GM or 1 CR.
        if (BonusVideoCurrency == "GM")
        {
            PlayFabFunction.AddVirtualCurrency("GM", 3500);
        }
        else
        {
            PlayFabFunction.AddVirtualCurrency("CR", 1);
        }
        PlayFabManager.Instance.s_PlayerFabShop.ShowVirtualCurrency("GM");
        PlayFabManager.Instance.s_PlayerFabShop.ShowVirtualCurrency("CR");
    }
    // Skippable video

    public void onSkippableVideoLoaded()
    {
        // Called when skippable video is loaded
        print("Video loaded");
    }
    public void onSkippableVideoFailedToLoad()
    {
        // Called when skippable video failed to load
        print("Video loaded");
    }
    public void onSkippableVideoShown()
    {
        // Called when skippable video is started
        print("Video shown");
    }
    public void onSkippableVideoFinished()
    {
        // Called when skippable video is finished
    }
    public void onSkippableVideoClosed()
    {
        // Called when skippable video is closed
    }



    public void onInterstitialLoaded()
    {
        print("Interstitial loaded");
    }
    public void onInterstitialFailedToLoad()
    {
        print("Video loaded");
    }
    public void onInterstitialShown()
    {
        print("Interstitial opened");
    }
    public void onInterstitialClosed()
    {
    }
    public void onInterstitialClicked()
    {
    }
}
