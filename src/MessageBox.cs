/*
 * Runs a single sliding panel that hosts many message windows. ShowMessage switches every child
 * window off, then a coroutine waits the requested delay, turns on the one matching the
 * MessageType and calls Show to enable the collider and play the slide-in clip. Hide fires
 * OnMessageBoxHidden, clears the backdrop and, if requested, closes the drop menu before sliding
 * the panel down. CurrentWindow holds the last requested type, so callers such as the close button
 * can branch on it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Assets.Scripts;

public class MessageBox : MonoBehaviour 
{
    /// <summary>
    /// Each value maps to one child in ShowMessageCoroutine's switch; WriteYouName shows
    /// WriteYourName and RegisterNewUser shows Register, while NewRoom has no case, so only the
    /// panel itself slides in.
    /// </summary>
    public enum MessageType { Congratulations, NotSupported, NotEnoughCoins, ItemPicked, WriteYouName, NoRoomsOnline, NewRoom, StartNewGame, PlayerInfo, ExitRoom, GameOver, MatchWon, MatchLost, 
        PlayerWon, OpponentLeft, MatchWonOnline, WaitingForPlayer, Loading, Rate, RegisterNewUser, Login, NeedToRegister, NeedToRegisterRanks }
    public delegate void MessageBoxHidden();
    /// <summary>
    /// Raised at the start of Hide, before the backdrop, Shown or HideWindow change, so handlers
    /// still see the state as it was.
    /// </summary>
    public event MessageBoxHidden OnMessageBoxHidden;
    public GameObject CloseButton;
    public MessageType CurrentWindow;
    public GameObject Congratulations;
    public GameObject NotSupported;
    public GameObject NotEnoughCoins;
    public GameObject BuyItem;
	public GameObject ItemPicked;
	public GameObject WriteYourName;
	public GameObject Register;
	public GameObject NoRoomsOnline;
    public GameObject StartNewGame;
    public GameObject PlayerInfo;
    public GameObject ExitRoom;
    public GameObject GameOver;
    public GameObject MatchWon;
    public GameObject MatchLost;
    public GameObject PlayerWon;
    public GameObject OpponentLeft;
    public GameObject MatchWonOnline;
    public GameObject WaitingForPlayer;
    public GameObject Loading;
    public GameObject Rate;
    public GameObject Login;
    public GameObject NeedToRegister;
    public GameObject NeedToRegisterRanks;
    
    /// <summary>
    /// Activated only for the register, login and need-to-register messages; Hide deactivates it
    /// when it is assigned.
    /// </summary>
    public GameObject blackScreen;

    public TextMesh MatchWonCoinsOnline;
    public TextMesh WinnerOnline;

    public KeyboardInputScript roomNameInput;
	public Text playerNameInput;
    public Text nickInput;
    public Text emailInput;
    public GameObject NameHasBeenTaken;

	public bool Shown;
    /// <summary>
    /// Set by every ShowMessage; when true, the next Hide also closes the drop menu and clears this
    /// flag.
    /// </summary>
    public bool HideWindow;
    public BuyItemController BuyItemController;

    private Ray _ray;
    private RaycastHit _hit;

    /// <summary>
    /// True only on the frame Fire1 goes down and the nearest collider under the pointer, cast from
    /// the main camera, has a transform named exactly buttonName.
    /// </summary>
    public bool IsButtonClicked(string buttonName)
    {
        if (Input.GetButtonDown("Fire1"))
        {
            _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(_ray, out _hit))
            {
                if (_hit.transform.name == buttonName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void Start()
    {
        // The collider stays off until Show, so the hidden panel takes no mouse input.
        GetComponent<Collider>().enabled = false;
        // Resets the per-win reward to 250 every time this starts;
        // PlayerInformation.RegisterPlayerWon adds this amount to the coins.
        PlayerPrefs.SetInt("MatchCoins", 250);
    }

    /// <summary>
    /// Shows the purchase panel without Show or its animation; HideAll does not touch BuyItem, so
    /// switching it on first is not undone.
    /// </summary>
    public void ShowBuyItemWindow(StoreItem item)
    {
        BuyItem.SetActive(true);
        HideAll();
        this.BuyItemController.ShowItemToBuy(item);
    }

    /// <summary>
    /// Every message child except BuyItem, which ShowMessageCoroutine switches off separately once
    /// its delay ends.
    /// </summary>
    void HideAll()
    {
        Congratulations.SetActive(false);
	    NotSupported.SetActive(false);
	    NotEnoughCoins.SetActive(false);
		ItemPicked.SetActive(false);
		WriteYourName.SetActive(false);
		NoRoomsOnline.SetActive(false);
        StartNewGame.SetActive(false);
        PlayerInfo.SetActive(false);
        ExitRoom.SetActive(false);
        GameOver.SetActive(false);
        MatchWon.SetActive(false);
        MatchLost.SetActive(false);
        PlayerWon.SetActive(false);
        OpponentLeft.SetActive(false);
        MatchWonOnline.SetActive(false);
        WaitingForPlayer.SetActive(false);
        Loading.SetActive(false);
        Rate.SetActive(false);
        Register.SetActive(false);
        Login.SetActive(false);
        NeedToRegister.SetActive(false);
        NeedToRegisterRanks.SetActive(false);
    }

    /// <summary>
    /// after delays the window in seconds, hideWindow also switches the side window to None now and
    /// closes the drop menu on Hide, and a non-null item goes to the purchase controller. Example:
    /// ChangeTable passes ItemPicked, 0.1 and its item, so the item is set at once and the window
    /// slides in about 0.1 s later.
    /// </summary>
    public void ShowMessage(MessageType type, float after = 0, bool hideCloseButton = false, bool hideWindow = false, StoreItem item = null)
    {
        CloseButton.SetActive(!hideCloseButton);
        HideWindow = hideWindow;
        if(hideWindow)
        {
            Game.WindowsController.ShowWindow(WindowsController.WindowType.None);
        }
        if(item != null)
        {
            BuyItemController.ShowSelectedItem(item);
        }
        HideAll();
        StartCoroutine(ShowMessageCoroutine(type, after));
    }

    IEnumerator ShowMessageCoroutine(MessageType type, float after)
    {
        CurrentWindow = type;
        // Even a zero delay resumes on a later frame, which is why a Hide called right after
        // ShowMessage, as in CloseWindow, is followed by the new window sliding in.
        yield return new WaitForSeconds(after);
        this.BuyItem.SetActive(false);
        switch (type)
        {
            case MessageType.Congratulations:
                this.Congratulations.SetActive(true);
                break;
            case MessageType.NotSupported:
                this.NotSupported.SetActive(true);
                break;
            case MessageType.NotEnoughCoins:
                this.NotEnoughCoins.SetActive(true);
                break;
			case MessageType.ItemPicked:
				this.ItemPicked.SetActive(true);
				break;
			case MessageType.WriteYouName:
				this.WriteYourName.SetActive(true);
				break;
			case MessageType.NoRoomsOnline:
				this.NoRoomsOnline.SetActive(true);
				break;
            case MessageType.StartNewGame:
                this.StartNewGame.SetActive(true);
                StartNewGame.GetComponent<MatchInfo>().UpdateMatchInfo();
                break;
            case MessageType.PlayerInfo:
                this.PlayerInfo.SetActive(true);
                this.PlayerInfo.GetComponent<PlayerInfoWindow>().ShowPlayerInfo();
                break;
            case MessageType.ExitRoom:
                this.ExitRoom.SetActive(true);
                break;
            case MessageType.GameOver:
                this.GameOver.SetActive(true);
                break;
            case MessageType.MatchWon:
                this.MatchWon.SetActive(true);
                break;
            case MessageType.MatchLost:
                this.MatchLost.SetActive(true);
                break;
            case MessageType.PlayerWon:
                this.PlayerWon.SetActive(true);
                break;
            case MessageType.OpponentLeft:
                // The OpponentLeft message itself credits a fixed 250 coins and refreshes the coin
                // label through AddCoins, each time it is shown.
                Game.PlayerInformation.AddCoins(250);
                this.OpponentLeft.SetActive(true);
                break;
            case MessageType.MatchWonOnline:
                this.MatchWonOnline.SetActive(true);
                break;
            case MessageType.WaitingForPlayer:
                this.WaitingForPlayer.SetActive(true);
                break;
            case MessageType.Loading:
                this.Loading.SetActive(true);
                break;
            case MessageType.Rate:
                this.Rate.SetActive(true);
                break;
            case MessageType.RegisterNewUser:
                this.Register.SetActive(true);
                blackScreen.SetActive(true);
                break;
            case MessageType.Login:
                this.Login.SetActive(true);
                blackScreen.SetActive(true);
                break;
            case MessageType.NeedToRegister:
                this.NeedToRegister.SetActive(true);
                blackScreen.SetActive(true);
                break;
            case MessageType.NeedToRegisterRanks:
                this.NeedToRegisterRanks.SetActive(true);
                blackScreen.SetActive(true);
                break;
        }
        Show();
    }

    IEnumerator LoadingCorotune()
    {
        yield return new WaitForSeconds(3);
        Game.MessageBox.Hide();
        Game.NetworkInformation.FindGame();
    }
        
	public void Show()
    {
        Game.SoundController.PlaySound(Game.SoundController.windowOpenSound);
        Shown = true;
        GetComponent<Collider>().enabled = true;
        GetComponent<Animation>().clip = GetComponent<Animation>().GetClip("WindowSlide");
        GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Child windows stay active after the slide-down; only the next ShowMessage's HideAll switches
    /// them off.
    /// </summary>
    public void Hide()
    {
        if(OnMessageBoxHidden != null)
        {
            OnMessageBoxHidden();
        }
        if(blackScreen != null)
        {
            blackScreen.SetActive(false);
        }
        Shown = false;
        if(HideWindow)
        {
            Game.DropMenuController.Hide(true);
            HideWindow = false;
        }
        GetComponent<Collider>().enabled = false;
        GetComponent<Animation>().clip = GetComponent<Animation>().GetClip("WindowSlideDown");
        GetComponent<Animation>().Play();
    }
}
