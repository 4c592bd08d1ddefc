using UnityEngine;
using UnityEngine.UI;

public class LoginWindowController : MonoBehaviour {

    public Text nickInput;
    public Text tokenInput;
    public GameObject errorMessage;

	// Use this for initialization
	void Start () {
        // Hiding the message box also hides any login error left on screen.
        Game.MessageBox.OnMessageBoxHidden += MessageBox_OnMessageBoxHidden;

    }

    private void MessageBox_OnMessageBoxHidden()
    {
        errorMessage.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	    if(Game.MessageBox.IsButtonClicked("Login"))
        {
            Login();
            errorMessage.SetActive(false);
        }

    }

    private void Login()
    {
        // Subscribed before LoginPlayer so the result event is caught.
        Game.DataBase.OnRegisterPlayerFinnished += DataBase_OnRegisterPlayerFinnished;
        string nick = nickInput.text;
        string token = tokenInput.text;
        Game.DataBase.LoginPlayer(nick, token);
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
    }

    /// <summary>
    /// On success the nick field becomes PlayerName, the code is kept and the dialog closes; on
    /// failure the returned message is shown.
    /// </summary>
    void DataBase_OnRegisterPlayerFinnished(bool succesfull, string messsage)
    {
        // Each click subscribes for one answer only.
        Game.DataBase.OnRegisterPlayerFinnished -= DataBase_OnRegisterPlayerFinnished;
        if(succesfull == true) //registrat cu succes
        {
            Game.PlayerInformation.PlayerName = nickInput.text;
            Game.PlayerInformation.PlayerRegistrationCode = tokenInput.text;
            errorMessage.SetActive(false);
            Game.MessageBox.Hide();
        }
        else //eroare
        {
            // errorMessage must carry a TextMesh, not a UI Text.
            errorMessage.GetComponent<TextMesh>().text = messsage;
            errorMessage.SetActive(true);
        }

    }
}
