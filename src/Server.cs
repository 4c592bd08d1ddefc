/*
 * Fills one row of the room list: id and name, the two player names, three flag icons and a play
 * button that can only be clicked while a slot is free.
 */
using UnityEngine;

public class Server : MonoBehaviour {
	public string ServerName = string.Empty;
	public TextMesh Name;
	public TextMesh Player1;
	public TextMesh Player2;
	public SpriteRenderer passwordProtected;
	public SpriteRenderer rankingGame;
	public SpriteRenderer coinsGame;

    public SpriteRenderer playIcon;
    public SpriteRenderer playButton;

	public void UpdateData(int id, string name, string player1, string player2, string passwordProtected, string rankingGame, string coinsGame)
	{
		ServerName = name;
		// For id 3 and name "room3" this shows "3  room3", with two spaces.
		Name.text = id + "  "+ name;
		Player1.text = player1;
		Player2.text = player2;
		
		// One white colour is reused, and only its alpha changes for each icon.
		Color tmpColor = new Color(1,1,1,1);
		
		// Only the exact string "True" gives a bright icon (0.8); "False" or an empty string from
		// a missing property gives 0.2.
		tmpColor.a = passwordProtected == "True" ? 0.8f : 0.2f;
		this.passwordProtected.color = tmpColor;

		tmpColor.a = rankingGame == "True" ? 0.8f : 0.2f;
		this.rankingGame.color = tmpColor;

		tmpColor.a = coinsGame == "True" ? 0.8f : 0.2f;
		this.coinsGame.color = tmpColor;
        
        // Play is clickable only while the room waits for a second player; rooms with both names
        // set are drawn dimmed at 0.2.
        playButton.GetComponent<Collider>().enabled = !(player1 != string.Empty && player2 != string.Empty);
        
        tmpColor.a =  player1 != string.Empty && player2 != string.Empty ? 0.2f : 0.8f;
        
        playIcon.color = tmpColor;
        playButton.color = tmpColor;
	}
}
