/*
 * Handles Photon networking for online matches: connecting, quick matchmaking or creating a named
 * room, publishing player names and game flags as lobby-visible room properties, and exchanging
 * stats and equipment through buffered RPCs. ConnectToMasterServer starts a coroutine that
 * connects and then calls FindGame, which retries until the connection is ready and then joins or
 * creates a two-player room. OnJoinedRoom loads the GAME scene and writes the names.
 * DisplayMatchInfo starts the exchange of stats and equipment. OnPhotonPlayerDisconnected and
 * OnLeftRoom record the result and tell the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetworkInformation : Photon.MonoBehaviour
{
    public string Configuration;
		public string PlayerName;
		public string RoomName;
		public string AppID;
    /// <summary>
    /// Opponent stats and cue, filled in when the other client's RPCs arrive.
    /// </summary>
    public int opponentPoints;
    public int opponentWins;
    public int opponentLoses;
    public int opponentEscapes;
    public Sprite opponentCue;
		public List<string> messages = new List<string>();
		 		
		/// <summary>
		/// Shared property table: CreateRoom fills the flag entries and OnJoinedRoom the name
		/// entries, and it is sent to Photon on room creation, on join and again when the opponent
		/// disconnects.
		/// </summary>
		private ExitGames.Client.Photon.Hashtable customPropertiesToSet = new ExitGames.Client.Photon.Hashtable();
		/// <summary>
		/// Key names indexed by the constants below and passed as customRoomPropertiesForLobby,
		/// which makes these properties visible in the lobby room list; ServerList reads the same
		/// names.
		/// </summary>
		private string[] customPropertiesForLobby = new string[5]; 
		 private const int PLAYER1_NAME = 0;
		 private const int PLAYER2_NAME =1;
		 private const int PASSWORD_PROTECTED = 2;
		 private const int RANKING_GAME = 3;
		 private const int COINS_GAME = 4;	

		public TextMesh Player1Name;
		public TextMesh Player2Name;
		
		public GameObject chat;
		public GameObject store;
		public Server server;
		public int waitingCounter;
		public bool readyToPlay;
		private bool noRooms;
		private Vector2 scrollPos = Vector2.zero;
		
		public BallController ball;
	
		public Transform transform1;
		public Rect GuiRect = new Rect(0,0,500,500);

		public List<string> players = new List<string>();

		private PhotonPlayer[] roomPlayers;
		
		public string msg;
		
		private object key;
		
		public void Start()
		{
			// The nickname falls back to "Unknown" when nothing is stored under OnlineNick.
			if(PlayerPrefs.HasKey("OnlineNick"))
			{
				PlayerName = PlayerPrefs.GetString("OnlineNick");
			}
			else
			{
				PlayerName = "Unknown";
			}

			// Detaches from any parent so the object sits at the scene root.
			transform.parent = null;
		
		    customPropertiesForLobby[PLAYER1_NAME] = "PLAYER1_NAME";
		    customPropertiesForLobby[PLAYER2_NAME] = "PLAYER2_NAME";
			customPropertiesForLobby[PASSWORD_PROTECTED] = "PASSWORD_PROTECTED";
			customPropertiesForLobby[RANKING_GAME] = "RANKING_GAME";
			customPropertiesForLobby[COINS_GAME] = "COINS_GAME";	
			
			// Anchors the 500×500 rect to the bottom-right corner; on a 1920×1080 screen it starts
			// at x 1420, y 580.
			GuiRect.y = Screen.height - GuiRect.height;
			GuiRect.x = Screen.width - GuiRect.width;
        
			key = new object();
		}
        
    void Awake()
    {
        // Lets the game keep updating while its window lacks focus.
        Application.runInBackground = true;
    }
        
    //if no connection was made yet, we start connecting to the master server
	public void ConnectToMasterServer()
	{
        // The connect coroutine is started only while the peer is still in its initial created
        // state.
        if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
		{
			StartCoroutine(FindBestCloudRegion());
		}
        // A Photon name that is already set is kept; only an empty one takes PlayerName.
        if (string.IsNullOrEmpty(PhotonNetwork.playerName))
        {
            PhotonNetwork.playerName = PlayerName;
        }
	}
    
    public void DisconnectFromMasterServer()
    {
        PhotonNetwork.Disconnect();
    }
		
    //the game waits for 2s, then it connects to the photon master server and looks for a game
	IEnumerator FindBestCloudRegion() 
    {
        string bestCloudRegion = "app-eu.exitgamescloud.com";
    	yield return new WaitForSeconds(2f);
        PhotonNetwork.ConnectToMaster(bestCloudRegion, PhotonNetwork.PhotonServerSettings.ServerPort, AppID, Configuration);
        FindGame();
    }

        public void FindGame()
        {
            Debug.Log(PhotonNetwork.GetRoomList().Length);
            // Counts every attempt, the retries scheduled below included.
            waitingCounter++;
            
            if(!PhotonNetwork.connectedAndReady)
            {
                // Not ready yet, so it tries again in 3 seconds through Invoke and stops here.
                Invoke("FindGame",3f);
                return;
            }
            
            foreach(RoomInfo room in PhotonNetwork.GetRoomList())
            {
                // Quick match joins the first listed room that holds exactly one player.
                if(room.playerCount == 1)
                {
                    PhotonNetwork.JoinRoom(room.name);
                    return;
                }
            }
            
            // Room name is derived from the list size, e.g. 4 listed rooms give "room5", or the next
            // number that no listed room has.
            int number = PhotonNetwork.GetRoomList().Length+1;
            while(System.Array.Exists(PhotonNetwork.GetRoomList(), listed => listed.name == "room"+number)) number++;
            // With no half-full room, it creates one for two players, using the shared properties
            // and publishing the key names to the lobby.
            PhotonNetwork.CreateRoom("room"+number, new RoomOptions() { customRoomProperties = customPropertiesToSet, maxPlayers = 2, customRoomPropertiesForLobby = customPropertiesForLobby }, null);
        }

        
        private void OnlineCPU()
		{
		    // Stores the AI mode in PlayerPrefs before loading the GAME scene.
		    PlayerPrefs.SetString("GameMode","VS_AI");
			Application.LoadLevel("GAME");
		}
        
        public void DisplayMatchInfo()
        {
            // The joining client runs DisplayMatchInfoRPC on every client, buffered so that a
            // client arriving later still runs it; the master only shows a waiting message.
            if(!PhotonNetwork.isMasterClient)
            {
                PhotonView.Get(this).RPC("DisplayMatchInfoRPC", PhotonTargets.AllBuffered);
            }
            else
            {
                Game.MessageBox.ShowMessage(MessageBox.MessageType.WaitingForPlayer, 0f, true, false, null);
            }
        }
        
        [RPC]
        public void DisplayMatchInfoRPC()
        {
            // Each client that runs this sends its own points, wins and losses to the other
            // client, which stores them in the opponent fields, then marks itself ready and sends
            // its equipment.
            PhotonView.Get(this).RPC("SendPlayerPoints", PhotonTargets.OthersBuffered, Game.PlayerInformation.PlayerPoints);
            PhotonView.Get(this).RPC("SendPlayerWins", PhotonTargets.OthersBuffered, Game.PlayerInformation.PlayerWins);
            PhotonView.Get(this).RPC("SendPlayerLoses", PhotonTargets.OthersBuffered, Game.PlayerInformation.PlayerLosses);
            Game.MessageBox.ShowMessage(MessageBox.MessageType.StartNewGame, 0f, false, false, null);
            readyToPlay = true;
            SendPlayerEquipment();
        }
        
        public void CreateRoom(string roomName,bool passwordProtected, bool rankingGame, bool coinsGame)
        {
            // Flags are stored as bool.ToString(), "True" or "False", which Server.UpdateData
            // compares against "True"; the room itself is created one second later by
            // CreateRoomCoroutine.
            customPropertiesToSet[customPropertiesForLobby[PASSWORD_PROTECTED]] = passwordProtected.ToString();
            customPropertiesToSet[customPropertiesForLobby[RANKING_GAME]] = rankingGame.ToString();
            customPropertiesToSet[customPropertiesForLobby[COINS_GAME]] = coinsGame.ToString();
            StartCoroutine(CreateRoomCoroutine(roomName));
        }
        
        public IEnumerator CreateRoomCoroutine(string roomName)
        {
            yield return new WaitForSeconds(1f);
            PhotonNetwork.CreateRoom(roomName, new RoomOptions() { customRoomProperties = customPropertiesToSet, maxPlayers = 2, customRoomPropertiesForLobby = customPropertiesForLobby }, null);
        }
        
        void Update()
        {
            if(Application.loadedLevelName == "GAME")
            {
            }
        }

	
    public void OnJoinedRoom()
    {
        Debug.Log("player joined room");
		
		// The mode is saved before the GAME scene is requested, and the property update below
		// still runs in this call.
		PlayerPrefs.SetString("GameMode","ONLINE");
		Application.LoadLevel("GAME");
		
		if (PhotonNetwork.isMasterClient == false)
        {
            // The joiner records the other player as player 1 and itself as player 2; the master,
            // which created the room, writes only player 1.
            customPropertiesToSet[customPropertiesForLobby[PLAYER1_NAME]] = PhotonNetwork.otherPlayers[0].name;
            customPropertiesToSet[customPropertiesForLobby[PLAYER2_NAME]] = PhotonNetwork.playerName;
        }
        else
        {
            customPropertiesToSet[customPropertiesForLobby[PLAYER1_NAME]] = PhotonNetwork.playerName;
        }
        
        // Writing the names to the room makes them appear in the lobby list, since these keys are
        // published there.
        PhotonNetwork.room.SetCustomProperties(customPropertiesToSet);
    }
    
    public void UpdatePlayerInfoOnScreen()
    {
        // With fewer than two players, the master shows only its own name and the joiner shows
        // both slots empty.
        if (PhotonNetwork.isMasterClient == true)
        {
            Player1Name.text = PhotonNetwork.playerName;
            Player2Name.text = PhotonNetwork.room.playerCount > 1 ? PhotonNetwork.otherPlayers[0].name : string.Empty;
        }
        else
        {
            Player1Name.text = PhotonNetwork.room.playerCount > 1 ? PhotonNetwork.otherPlayers[0].name : string.Empty;
            Player2Name.text = PhotonNetwork.room.playerCount > 1 ? PhotonNetwork.playerName : string.Empty;
        }
    }
	
	public void SendPlayerEquipment()
	{
        // Only the master sends its table and ball set, so both clients use the host's; every
        // client sends its cue. Enums travel as ints and the receiver casts them back.
        if(PhotonNetwork.isMasterClient)
        {
    		PhotonView.Get(this).RPC("SendHostTable", PhotonTargets.OthersBuffered, (int)Game.PlayerInformation.Table);
            PhotonView.Get(this).RPC("SendHostBallSet", PhotonTargets.OthersBuffered, Game.PlayerInformation.BallSet.ToString());
        }
		PhotonView.Get(this).RPC("SendPlayerCue", PhotonTargets.OthersBuffered, (int)Game.PlayerInformation.Cue);
	}
	
	[RPC]
	private void SendHostTable(int Table)
	{
		Game.GameController.LoadTable(Game.ResourcesController.GetItemImage((ResourcesController.Tables)Table));	
	}
	
	[RPC]
	private void SendHostBallSet(string BallSet)
	{
		Game.GameController.LoadBallSet(BallSet);	
	}
	
	[RPC]	
	private void SendPlayerCue(int Cue)
	{
        // The cue is stored in every case, but only a non-master client loads it into the game.
        opponentCue = Game.ResourcesController.GetCueImage((ResourcesController.Cues)Cue);
        if(!PhotonNetwork.isMasterClient)
        {
    		Game.GameController.LoadCue(Game.NetworkInformation.opponentCue);
        }
	}
    
    [RPC]
    private void SendPlayerPoints(int points)
    {
        opponentPoints = points;
    }
    
    [RPC]
    private void SendPlayerWins(int wins)
    {
        opponentWins = wins;
    }
    
    [RPC]
    private void SendPlayerLoses(int loses)
    {
        opponentLoses = loses;
    }
    
    [RPC]
    private void SendPlayerEscapes(int escapes)
    {
        opponentEscapes = escapes;
    }
    
    //if your opponent disconnected from the game    
    void OnPhotonPlayerDisconnected()
    {
        //it is important to keep the same custom properties, which represent player names
        PhotonNetwork.room.SetCustomProperties(customPropertiesToSet);
        
        //if the player is still in the room, the win is registered (unless the game is already over)
        //and the player leaves the room
        if(PhotonNetwork.inRoom)
        {
            if(!Game.GameController.gameover)
                Game.PlayerInformation.RegisterPlayerWon();
            PhotonNetwork.LeaveRoom();
        }
        else if(!Game.GameController.gameover)
        {
            //otherwise the loss is registered
            Game.PlayerInformation.RegisterPlayeLost();
        }
        
        // The lock view is shown whether or not the game was already over.
        Game.GameController.LockView.SetActive(true);
        
        if(Game.GameController.gameover)
        {
            return;
        }
    }
    
    //unless the game is over, the player is told that the opponent left
    public void OnLeftRoom()
    {
        if(Game.GameController.gameover)
        {
            return;
        }
        
        Game.MessageBox.ShowMessage(MessageBox.MessageType.OpponentLeft, 0f, true, false, null);
    }
}
