/*
 * Runs the match-making screen for random multiplayer. Enabling it hooks the network callbacks
 * when no network is set yet, shows the local player in slot 0 and picks the logo by game type.
 * When the network finishes starting, it creates or joins a random room with the local player's
 * data. When an opponent connects, it records their avatar and language, resolves a color clash,
 * stores them as player 2 in the shared scene data, fills slot 1 and shows the timer screen. When
 * the timer stops, the screen loads the gameplay scene for the game type.
 */
using Com.Peltaria.Common;
using Com.Peltaria.Networking;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MatchMakingUI : MonoBehaviour
{

    /// <summary>
    /// Set only while it is null, so the callbacks are registered once per instance even if the
    /// screen is enabled again.
    /// </summary>
    public INetwork iNetwork;
    public InputField playerName;
    public MutiplayerUI[] multiplayerUI;
    public GameObject timerScreen;
    public Text waitingText;
    /// <summary>
    /// Invoked only for a real opponent, and only when Loading has not already flagged one.
    /// </summary>
    public System.Action OnRealPlayerConnection;
    public PlayerSearch playerSearch;
    /// <summary>
    /// Indexed by the opponent's AvtaarIndex, so it needs an entry for every index a peer can send.
    /// </summary>
    public Sprite[] avtaarImages;
    PlayerOnNetwork fakePlayer;
    [SerializeField]
    Com.Peltaria.Common.PlayerOnNetwork networkPlayer;
    public Image logoImage;
    public Sprite[] gameLogos;

    private PlayerOnNetwork GetFakePlayer()
    {
        fakePlayer = new PlayerOnNetwork();
        // The generated player always uses avatar 5, so avtaarImages needs at least six entries
        // for it.
        fakePlayer.AvtaarIndex = 5;
        // The exclusive upper bound gives 0 to 3, so only the first four ColorType values can come
        // out.
        fakePlayer.ColorType = (ColorType)UnityEngine.Random.Range(0, 4);
        fakePlayer.Name = "G - ";
        return fakePlayer;
    }

    private void OnEnable()
    {
        if (iNetwork == null)
            SetNetworkInstance();
        Timer.OnTimerStop = OnTimerStop;
        waitingText.text = "Waiting For Opponant";
        // Slot 0 gets only its name here, because SetPlayerDetail returns before the avatar step
        // for index 0.
        SetPlayerDetail(0, this.GetPlayer());
        //analytics
        AnalyticsEvents.SendEvent(Com.Peltaria.Common.GameMode.RandomMultiplayer, "match_making");
        CMConstants.PLAYING_TYPE = "Real User";
        CMConstants.IS_NETWORK_ERROR = false;
        // Ludo uses the first logo, and Snakes and Ladders the second.
        if(Utility.GetSceneData().GameType == Com.Peltaria.Common.GamePlay.GameType.Ludo)   
        {
            logoImage.sprite = gameLogos[0];
        }
        else
        {
            logoImage.sprite = gameLogos[1];
        }
    }

    /// <summary>
    /// Setting the network instance
    /// </summary>
    private void SetNetworkInstance()
    {
        Debug.Log("SetNetworkInstance"+Utility.networkType);
        NakamaNetworkManager networkRef = GameObject.FindObjectOfType<NakamaNetworkManager>();
        // iNetwork is assigned only for this network type; the registrations below then use it.
        if (Utility.networkType == NetworkType.Nakama)
        {
            iNetwork = networkRef;
        }

        iNetwork.OnRoomCreated = OnRoomCreated;
        iNetwork.OnLeaveRoom = OnLeaveRoom;
        iNetwork.OnNetworkInitilization = OnNetworkInitilization;
        iNetwork.OnNetworkPlayerConnected = PlayerConnected;
        // Network readiness and a successful connection both lead to CreateTimer, which shows the
        // timer screen.
        iNetwork.OnReady = CreateTimer;
        Debug.Log("Event Registartion done"+iNetwork);
    }

    /// <summary>
    /// Called when time out
    /// </summary>
    private void OnTimerStop()
    {
        if (timerScreen)
        {
            timerScreen.SetActive(false);
        }

        // The same game-type check chooses the scene (Ludo 2, Snakes and Ladders 3), so the logo
        // and the loaded scene always agree.
        if (Utility.GetSceneData().GameType == Com.Peltaria.Common.GamePlay.GameType.Ludo)
        {
            AutoFade.LoadLevel(2, 0.35f, 0.25f, Color.black);
        }
        else
        {
            AutoFade.LoadLevel(3, 0.35f, 0.25f, Color.black);
        }

        Audio.instance.PlayEffect((int)Sounds.gameStart);
    }

    public void OnNetworkInitilization()
    {
        Debug.Log($"Initilization done.\n Call For CreateOrJoinRandomRoom(){Utility.GetSceneData().Players[0].Name}");
        // Sends a newly built copy of the local player's data, not the scene data object itself.
        this.iNetwork.CreateOrJoinRandomRoom(GetPlayer());
    }

  
    /// <summary>
    /// Builds the local player from scene data slot 0 plus the current language and the saved
    /// avatar index, which reads 0 if it was never set.
    /// </summary>
    PlayerOnNetwork GetPlayer()
    {
        PlayerData playerDataFromLocalPlayer = Utility.GetSceneData().Players[0];
        return new PlayerOnNetwork()
        {
            Name = playerDataFromLocalPlayer.Name,
            ColorType = playerDataFromLocalPlayer.ColorType,
            supportedLanguage =com.peltaria.localization.Utility.playerCurrentLanguage,
            AvtaarIndex = PlayerPrefs.GetInt("AvtarIndex")
        };
    }

    void SetPlayerDetail(int playerIndex, PlayerOnNetwork networkPlayer)
    {
        multiplayerUI[playerIndex].playerName.text = networkPlayer.Name;
        Debug.LogError("4 : " + networkPlayer.Name);
        // For the local slot only the name is shown; the lines below apply to opponents.
        if (playerIndex == 0)
            return;

        LocalizationManager.instance.ResetKey("P2", networkPlayer.Name);
        // Shows the opponent's name through the opponent's language, which PlayerConnected stores
        // before this runs.
        multiplayerUI[playerIndex].playerName.GetComponent<LocalizeMultiplayerName>().UpdateText(com.peltaria.localization.Utility.opponentCurrentLanguage);
        Debug.Log(playerIndex + "PlayerIndex");
        multiplayerUI[playerIndex].playerImage.sprite = avtaarImages[networkPlayer.AvtaarIndex];
    }

    public void PlayerConnected(Com.Peltaria.Common.PlayerOnNetwork player)
    {
        Debug.LogError("Player Connected " + player.Name);
        CMConstants.isOpponentPlayerAvailable = true;
        // Stored in the shared scene data so that later scenes can show the opponent's avatar.
        Utility.GetSceneData().OpponentAvtarIndex = player.AvtaarIndex;
        Debug.Log("Avtar 1 : " + player.AvtaarIndex);
        //analytics
        AnalyticsEvents.SendEvent(Com.Peltaria.Common.GameMode.RandomMultiplayer, "match_found");
        com.peltaria.localization.Utility.opponentCurrentLanguage = player.supportedLanguage;
        Debug.Log("Opponant Language : "+player.supportedLanguage);
        // With the fake-player flag set, matchmaking is stopped and the connection is treated as a
        // bot match.
        if (Utility.isFakePlayerAdded)
        {
             NakamaNetworkManager networkRef = (NakamaNetworkManager)Utility.GetNetworkManager();
            networkRef.StopMatchMaking();
            Debug.Log("Stop Match Making ");

            CMConstants.PLAYING_TYPE = "Bot";
            AnalyticsEvents.SendEvent(Com.Peltaria.Common.GameMode.RandomMultiplayer, "match_AI");
            OnConnectionSuccesful(player);
        }
        else
        {
            Loading loading = GameObject.FindObjectOfType<Loading>();
            // Skips the connection when Loading already reports a real player, so one real
            // opponent is set up only once.
            if (!loading.isrealPlayerConnected)
            {
                Debug.Log("Player Connected"+ player.Name);
                OnRealPlayerConnection();
                CMConstants.PLAYING_TYPE = "Real User";
                AnalyticsEvents.SendEvent(Com.Peltaria.Common.GameMode.RandomMultiplayer, "match_real_player");
                OnConnectionSuccesful(player);
            }
        }


    }

    private void OnConnectionSuccesful(PlayerOnNetwork player)
    {
        
        Debug.LogError("Player Name : " + player.Name);
        LocalizationManager.instance.ResetKey("P2", player.Name);
        // Opponents may not share a color: Blue and Red swap, and so do Green and Yellow; if both
        // players are Blue, the opponent becomes Red.
        if (Utility.GetSceneData().Players[0].ColorType == player.ColorType)
        {
            switch (Utility.GetSceneData().Players[0].ColorType)
            {
                case ColorType.Blue:
                    player.ColorType = ColorType.Red;
                    break;
                case ColorType.Green:
                    player.ColorType = ColorType.Yellow;
                    break;
                case ColorType.Yellow:
                    player.ColorType = ColorType.Green;
                    break;
                case ColorType.Red:
                    player.ColorType = ColorType.Blue;
                    break;
                default:
                    break;
            }
        }
        // With two entries slot 1 is overwritten, so a repeat connection replaces the earlier
        // opponent instead of adding a third player.
        if (Utility.GetSceneData().Players.Count == 2)
        {
            Utility.GetSceneData().Players[1] = player;
            Debug.LogError("Player 2 Name : " + Utility.GetSceneData().Players[1].Name);
        }
        else
        {

            Utility.GetSceneData().Players.Add(player);
        }
        SetPlayerDetail(1, player);
        playerSearch.SetMove(false);
        CreateTimer();
    }

    public void CreateTimer()
    {
        timerScreen.SetActive(true);
    }

    public void OnDataRecieved(string networkData)
    {

    }

    public void OnStateChanged(NetworkStateData networkStateData)
    {

    }

    public void OnLeaveRoom(NetworkStateData networkStateData)
    {
        // Only clears the flag; the screen itself stays as it is.
        CMConstants.isOpponentPlayerAvailable = false;
        Debug.Log("Player Leave The Match");
    }

    public void OnRoomCreated(NetworkStateData networkStateData)
    {
        Debug.Log("Room Created UI");
    }

    /// <summary>
    /// Called to load another screen
    /// </summary>
    /// <param name="levelIndex">
    /// Load screen according to levelIndex
    /// </param>
    public void LoadLevel(int levelIndex)
    {
        // The analytics event is sent before the fade starts to load the scene at levelIndex.
        AnalyticsEvents.SendEvent(Com.Peltaria.Common.GameMode.RandomMultiplayer, "back_to_homescreen");
        AutoFade.LoadLevel(levelIndex, 0.35f, 0.25f, Color.black);
    }
}
