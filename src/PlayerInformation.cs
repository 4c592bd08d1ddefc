/*
 * Keeps the local player's profile in PlayerPrefs: name, wins, losses, coins and registration code
 * are properties that read and write their keys directly, with no cached copy. Start seeds
 * first-run defaults, loads the equipped table, ball set and cue with their sprites, refreshes the
 * customize view, coin label and profile window, sends the score to the database and, in the GAME
 * scene, passes the equipment to the game controller. Match results and store choices write
 * storage first, then update the profile window, database or message box.
 */
using UnityEngine;

public class PlayerInformation : MonoBehaviour
{
    /// <summary>
    /// The equipment keys are inline literals instead, PLAYER_TABLE, PLAYER_BALLSET and PLAYER_CUE,
    /// and must match between Start and the Change methods.
    /// </summary>
    private const string playerNameKey = "PlayerName";
    private const string playerWinsKey = "PlayerWins";
    private const string playerLossesKey = "PlayerLosses";
    private const string playerCoinsKey = "PlayerCoins";
    private const string playerRegistrationCodeKey = "playerRegistrationCode"; 

    public ProfileWindowController ProfileWindow;
    public GameObject Networking;
    public GameObject GameScene;
    public TextMesh screenCoins;
    public CustomizeController customizeController;
    public Sprite playerTable;
    public Sprite playerBallSet;
    public Sprite playerCue;
    /// <summary>
    /// Equipped items as enum values; Start and the Change methods keep them in step with the
    /// sprite fields above.
    /// </summary>
    public ResourcesController.Tables Table;
    public ResourcesController.Cues Cue;
    public ResourcesController.BallSets BallSet;

	void Start () 
    {
        // Only on first run: the name becomes player1 and coins 100, while wins and losses read as
        // 0 because GetInt returns 0 for a missing key.
        if (!PlayerPrefs.HasKey(playerNameKey))
        {
            PlayerName = "player1";
        }
        if(!PlayerPrefs.HasKey(playerCoinsKey))
        {
            PlayerCoins = 100;
        }

         // A missing key also reads as 0, so a new player gets the first entry of each enum:
         // GreenTable, StandardBallSet and StandardCue.
         playerTable = Game.ResourcesController.GetItemImage(
            (ResourcesController.Tables)PlayerPrefs.GetInt("PLAYER_TABLE"));
         Table = (ResourcesController.Tables)PlayerPrefs.GetInt("PLAYER_TABLE");

         playerBallSet = Game.ResourcesController.GetBallImage(
            (ResourcesController.BallSets)PlayerPrefs.GetInt("PLAYER_BALLSET"));
         BallSet = (ResourcesController.BallSets)PlayerPrefs.GetInt("PLAYER_BALLSET");

         playerCue = Game.ResourcesController.GetCueImage(
             (ResourcesController.Cues)PlayerPrefs.GetInt("PLAYER_CUE"));
         Cue = (ResourcesController.Cues)PlayerPrefs.GetInt("PLAYER_CUE");

        customizeController.ReloadBallSet();
        customizeController.ReloadTable();
        customizeController.ReloadCue();
        screenCoins.text = PlayerCoins.ToString();
        ProfileWindow.UpdateInfo(PlayerName, PlayerWins, PlayerLosses, PlayerCoins);
        Game.DataBase.UpdateScore(PlayerName, PlayerPoints, PlayerWins, PlayerLosses);
        // Only the GAME scene starts a match, passing the table and cue sprites and the ball set's
        // enum name, such as StandardBallSet.
        if(Application.loadedLevelName == "GAME")
        {
            Game.GameController.LoadGame(playerTable, playerCue, BallSet.ToString());
        }
	}

    public string PlayerName
    {
        get { return PlayerPrefs.GetString(playerNameKey); }
        set { PlayerPrefs.SetString(playerNameKey, value); }
    }

    public int PlayerWins
    {
        get { return PlayerPrefs.GetInt(playerWinsKey); }
        set { PlayerPrefs.SetInt(playerWinsKey, value); }
    }

    public string PlayerRegistrationCode
    {
        get { return PlayerPrefs.GetString(playerRegistrationCodeKey); }
        set { PlayerPrefs.SetString(playerRegistrationCodeKey, value); }
    }

    public bool IsPlayerRegistered
    {
        // Checks only that the key exists, not what it holds.
        get { return PlayerPrefs.HasKey(playerRegistrationCodeKey); }
    }

    public int PlayerLosses
    {
        get { return PlayerPrefs.GetInt(playerLossesKey); }
        set { PlayerPrefs.SetInt(playerLossesKey, value); }
    }

    public int PlayerCoins
    {
        get { return PlayerPrefs.GetInt(playerCoinsKey); }
        // Private, so outside code changes coins only through AddCoins or RegisterPlayerWon.
        private set { PlayerPrefs.SetInt(playerCoinsKey, value); }
    }

    public int PlayerPoints
    {
        // Each win is worth 80 points and losses none: 5 wins give 5*100 - 5*20 = 400.
        get { return PlayerWins * 100 - PlayerWins * 20; }
    }
	
    public void RegisterPlayerWon()
    {
        PlayerWins += 1;
        // MatchCoins is 250 after MessageBox.Start, so a player holding 100 coins ends with 350.
        PlayerCoins += PlayerPrefs.GetInt("MatchCoins");
        ProfileWindow.UpdateInfo(PlayerName, PlayerWins, PlayerLosses, PlayerCoins);
        Game.DataBase.UpdateScore(PlayerName, PlayerPoints, PlayerWins, PlayerLosses);
    }

    public void RegisterPlayeLost()
    {
        // Coins and points stay the same, since PlayerPoints counts wins only.
        PlayerLosses += 1;
        ProfileWindow.UpdateInfo(PlayerName, PlayerWins, PlayerLosses, PlayerCoins);
        Game.DataBase.UpdateScore(PlayerName, PlayerPoints, PlayerWins, PlayerLosses);
    }

    public void UpdateProfile()
    {
        ProfileWindow.UpdateInfo(PlayerName, PlayerWins, PlayerLosses, PlayerCoins);
    }

    /// <summary>
    /// Negative amounts deduct, as StoreItem does with -cost; no lower bound is applied before
    /// storing.
    /// </summary>
    public void AddCoins(int coins)
    {
        PlayerCoins += coins;
        screenCoins.text = PlayerCoins.ToString();
    }
        
    /// <summary>
    /// Stores the choice, updates the enum and sprite, shows ItemPicked after 0.1 s with this item,
    /// then redraws the customize view; ChangeBallSet and ChangeCue repeat this with their own key
    /// and image lookup.
    /// </summary>
    public void ChangeTable(StoreItem storeItem)
    {
        PlayerPrefs.SetInt("PLAYER_TABLE", (int)storeItem.Table);
        Table = storeItem.Table;
        playerTable = Game.ResourcesController.GetItemImage(storeItem.Table);
        Game.MessageBox.ShowMessage(MessageBox.MessageType.ItemPicked,0.1f,false,false,storeItem);
        customizeController.ReloadTable();
    }

    public void ChangeBallSet(StoreItem storeItem)
    {
        PlayerPrefs.SetInt("PLAYER_BALLSET", (int)storeItem.BallSets);
        BallSet = storeItem.BallSets;
        playerBallSet = Game.ResourcesController.GetBallImage(storeItem.BallSets);
        Game.MessageBox.ShowMessage(MessageBox.MessageType.ItemPicked,0.1f,false,false,storeItem);
        customizeController.ReloadBallSet();
    }

    public void ChangeCue(StoreItem storeItem)
    {
        PlayerPrefs.SetInt("PLAYER_CUE", (int)storeItem.Cues);
        Cue = storeItem.Cues;
        playerCue = Game.ResourcesController.GetCueImage(storeItem.Cues);
        Game.MessageBox.ShowMessage(MessageBox.MessageType.ItemPicked,0.1f,false,false,storeItem);
		customizeController.ReloadCue();
    }
}
