/*
 * Runs a networked chat: a click on the object named Send, or the Return key, sends the input text
 * through a Photon RPC to every client, the sender included. Each client's SendMessage then pushes
 * the earlier lines up and adds a new line at the template. The unwritten counter drives an unread
 * badge, and ClearHistory resets it while the chat window is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chat : MonoBehaviour {
        public int unwritten;
		public GameObject UnwrittenMessages;
		public List<string> messages;
		public Transform messagesT;
		public TextMesh input;
		public Transform template;
		public List<GameObject> screenMsgs;
		Ray ray;
		RaycastHit hit;

		void Start()
		{
				screenMsgs = new List<GameObject>();
				messages = new List<string>();
		}
    
    /// <summary>
    /// Update calls this every frame while the chat window is active, so no unread count builds up
    /// while the chat is in view.
    /// </summary>
    public void ClearHistory()
    {
        unwritten = 0;
        UnwrittenMessages.GetComponent<TextMesh>().text = "0";
        UnwrittenMessages.SetActive(false);
    }
    
		void Update ()
		{
				if (Input.GetButtonDown("Fire1"))
				{
						ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						
						if (Physics.Raycast(ray,out hit))
						{
							if(hit.transform.name == "Send")
							{
								PhotonView.Get(this).RPC("SendMessage", PhotonTargets.All,input.text);
							}
						}
				}
				if(Input.GetKeyDown("return"))
				{
						PhotonView.Get(this).RPC("SendMessage", PhotonTargets.All,input.text);
				}
        
        if(Game.WindowsController.windowType == WindowsController.WindowType.Chat &&
		   Game.WindowController.windowActive)
		{
            ClearHistory();
        }
        
        // The badge shows only while its parent sprite is more than 20% opaque and some messages
        // are unread, so on the next frame this overrides the SetActive(true) in SendMessage.
        UnwrittenMessages.SetActive(UnwrittenMessages.transform.parent.GetComponent<SpriteRenderer>().color.a > 0.2f && unwritten != 0);
        
		}
		[RPC]
		public void SendMessage(string newLine, PhotonMessageInfo messageInfo)
		{
            unwritten += 1;
			// Shifting before the new line is added keeps the newest line at the template; when a
			// third message arrives, the first has moved up twice, 2/3 of a unit.
			Reload();
			GameObject msg = Instantiate(Resources.Load ("Sender")) as GameObject;
			// The parent is set first and the template's world pose copied afterwards, so the line
			// lands exactly where the template is.
			msg.transform.parent = messagesT;
			msg.transform.position = template.position;
			msg.transform.rotation = template.rotation;
            msg.transform.localScale = template.localScale;
			
			msg.GetComponent<TextMesh>().text = messageInfo.sender.name+": ";
			msg.transform.FindChild("Message").GetComponent<TextMesh>().text = newLine;
			 	
			screenMsgs.Add(msg);
			
			messages.Add(messageInfo.sender.name+": "+newLine);
			// Only the sender's input field is reset to a single underscore; a draft being typed
			// elsewhere stays.
			if(messageInfo.sender.isLocal)
				input.text = "_";
				
			if(!Game.WindowController.menuActive)
			{
				Game.DropMenuController.Show();
			}
            
            UnwrittenMessages.SetActive(true);
            UnwrittenMessages.GetComponent<TextMesh>().text = unwritten.ToString();
            
		    GetComponent<FadeEffectScript>().Load();
		}
		
		void Reload()
		{
            foreach(GameObject msg in screenMsgs)
            {
                msg.transform.Translate(Vector3.up/3);
            }
		} 
	}	
