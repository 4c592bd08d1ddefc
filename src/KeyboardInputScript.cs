using UnityEngine;

public class KeyboardInputScript : MonoBehaviour {
	
	public string input = string.Empty;	// like "textfield" text, we will pass the input to the object we wish
	public int textLength = 20;			// max text length
	public bool digits = true;			// allow digits
	public bool specialCharacters = true;	// allow special characters
    public bool richText;
	private TouchScreenKeyboard keyboard;	// system keyboard
	public bool active_input;					// system keyboard active?
	public bool password;					// for passwords
	private Vector3 pos;
	private bool typing;					// done typing?
	Ray ray;
	RaycastHit hit;
	string	password_text;
    
    public int maxLength { get; set; }
	
	/// <summary>
	/// Rich text input gets a fixed limit of 50 characters; otherwise textLength applies (20 by
	/// default).
	/// </summary>
	private void Start() {
		
        if (richText) maxLength = 50;
        else maxLength = textLength;
        
		pos = new Vector3();	// initialize position vector...
		pos = transform.position;
        
	}
	
	
		void Update(){
		
	}
}
