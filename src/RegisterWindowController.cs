/*
 * Runs the registration window. When the RegisterNewUser button is clicked, the email is checked
 * with a regex and a registration request goes to the database. Its finished event then either
 * refreshes the profile and both rank lists and closes the box, or shows the returned message.
 * Hiding the box also hides the error text.
 */
using GalnoZa.Social;
using UnityEngine;
using UnityEngine.UI;

public class RegisterWindowController : MonoBehaviour
{
    public Text nickInput;
    public Text emailInput;
    public GameObject errorMessage;
    public RankList MyRankList;
    public RankList TopRankList;

    void Start()
    {
        Game.MessageBox.OnMessageBoxHidden += MessageBox_OnMessageBoxHidden;
    }

    void MessageBox_OnMessageBoxHidden()
    {
        errorMessage.SetActive(false);
    }

    public bool IsValid(string emailaddress)
    {
        // The pattern needs word, dot or hyphen characters before @ and one domain label. After
        // that come one or more dot-suffixes of at least two word characters, so a single-letter
        // final suffix fails.
        string pattern = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$";

        return System.Text.RegularExpressions.Regex.IsMatch(emailaddress, pattern);
    }

    void Update()
    {
        if (Game.MessageBox.IsButtonClicked("RegisterNewUser"))
        {
			if (IsValid(emailInput.text))
			{
				Debug.Log("Registration Successfull");
				string nick = nickInput.text;
				string email = emailInput.text;

                Register(email, nick);
			}
            else
            {
                errorMessage.GetComponent<TextMesh>().text = "Email you entered is invalid.";
                errorMessage.SetActive(true);
            }
        }
    }

    void Register(string email, string userName)
    {
        // The handler is attached right before the request, so it receives this request's answer.
        Game.DataBase.OnRegisterPlayerFinnished += DataBase_OnRegisterPlayerFinnished;
        Game.DataBase.RegisterPlayer(userName, email);
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
    }

    void DataBase_OnRegisterPlayerFinnished(bool succesfull, string message)
    {
        // Each click subscribes for one answer only.
        Game.DataBase.OnRegisterPlayerFinnished -= DataBase_OnRegisterPlayerFinnished;
        Debug.Log("Registration Successfull");
        if (succesfull)
        {
            // If the player was already registered, wins and losses are reset to zero.
            if (Game.PlayerInformation.IsPlayerRegistered)
            {
                Game.PlayerInformation.PlayerWins = 0;
                Game.PlayerInformation.PlayerLosses = 0;
            }

            // The name is read again from the input field when the answer arrives, not taken from
            // the nick passed to Register.
            Game.PlayerInformation.PlayerName = nickInput.text;
            Game.PlayerInformation.UpdateProfile();
            MyRankList.UpdateRanksOnView();
            TopRankList.UpdateRanksOnView();

            // error message steps can also be done inside 
            // main menu scene if required
            errorMessage.SetActive(false);
            Game.MessageBox.Hide();
        }
        else
        {
            // On failure the database's message is shown and the box stays open for another try.
            errorMessage.GetComponent<TextMesh>().text = message;
            errorMessage.SetActive(true);
        }
    }
}
