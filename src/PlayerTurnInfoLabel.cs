/*
 * Drives one player's turn panel: the name, a seconds counter and a ball whose texture shows the
 * player's group. The textures come from the folder of the current ball set and are reloaded when
 * that set changes. The visibility toggles switch child renderers found by name.
 */
using UnityEngine;

public class PlayerTurnInfoLabel : MonoBehaviour {
    public string PlayerName;
    public BillardBallType Balltype;
	public Texture2D halfBallTexture;
	public Texture2D wholeBallTexture;
	public Texture2D whiteBallTexture;
	public Renderer turnBallRenderer;
	
	public void SetPlayerName(string playerName)
    {
        PlayerName = playerName;
		transform.FindChild("PlayerName").GetComponent<TextMesh>().text = PlayerName;
    }
	
	
	void Start()
	{
		// Loads the textures named 3 and 11 from the BallTextures folder of the current ball set,
		// for the full and half group.
		wholeBallTexture = Resources.Load("BallTextures/"+ Game.GameController.ballset+"/"+3) as Texture2D;
		halfBallTexture = Resources.Load("BallTextures/"+ Game.GameController.ballset+"/"+11) as Texture2D;
		
		SetBallType(BillardBallType.White);
	}
	
	public void ReloadTurnBalls()
	{
		// Only the cached textures change; the renderer keeps its current texture until the next
		// SetBallType.
		wholeBallTexture = Resources.Load("BallTextures/"+ Game.GameController.ballset+"/"+3) as Texture2D;
		halfBallTexture = Resources.Load("BallTextures/"+ Game.GameController.ballset+"/"+11) as Texture2D;
	}
	
	public void TurnBallEnable(bool enable)
	{
		transform.FindChild("TurnBall").FindChild("Ball").GetComponent<Renderer>().enabled = enable;
		transform.FindChild("TurnBall").FindChild("shadow").GetComponent<Renderer>().enabled = enable;
	
	}
	
	public void PlayerInfoEnable(bool enable)
	{
		// Like TurnBallEnable, but it also toggles the name, time and background.
		transform.FindChild("TurnBall").FindChild("Ball").GetComponent<Renderer>().enabled = enable;
		transform.FindChild("TurnBall").FindChild("shadow").GetComponent<Renderer>().enabled = enable;
		transform.FindChild("PlayerName").GetComponent<Renderer>().enabled = enable;
		transform.FindChild("Time").GetComponent<Renderer>().enabled = enable;
		transform.FindChild("BackGround").GetComponent<Renderer>().enabled = enable;
	}
	
	public void SetBallType(BillardBallType ballType)
	{
        Balltype = ballType;
        
        // Half, Full and Undefined each pick a texture; any other value, White included, only
        // records the type.
        if(Balltype == BillardBallType.Half)
        {
            turnBallRenderer.material.mainTexture = halfBallTexture;    
        }
        else if(Balltype == BillardBallType.Full)
        {
            turnBallRenderer.material.mainTexture = wholeBallTexture;      
        }
        else if(Balltype == BillardBallType.Undefined)
        {
            turnBallRenderer.material.mainTexture = whiteBallTexture;
        }
	}	
	
	public void SetTime(int time)
	{
		// Shows whole seconds with an "s" suffix, so 15 gives "15s".
		transform.FindChild("Time").GetComponent<TextMesh>().text = time.ToString()+"s";
	}
}
