/*
 * Keeps an in-memory list of entries and mirrors it as spawned GUI/Server objects. Releasing the
 * left button in the upper half of the screen adds an entry and releasing it in the lower half
 * removes the last one. Right-dragging sets a z offset. When the count changes, every row object
 * is rebuilt, and LateUpdate then finds each row by name to set its text and stripe.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerListScript : MonoBehaviour {
	/// <summary>
	/// A nested type, separate from the top-level Server component: a name and id that style the
	/// scene object of that name.
	/// </summary>
	public class Server
	{
		public string name;
		public string nationality;
		public uint id;
		public GameObject name_text;
		public GameObject number_text;
		public GameObject player_text;
		public GameObject watch_sprite;
		public GameObject white_strip;
		public GameObject flag;
		
		public Server(string name,uint id)
		{
			this.name = name;
			this.id = id;
		}
		
		public void Initialize()
		{
			// Finds the row by the name UpdateServerList gave its spawned object.
			name_text = GameObject.Find(name).transform.FindChild("name_text").gameObject;
			name_text.GetComponent<TextMesh>().text = name;
			white_strip = GameObject.Find(name).transform.FindChild("white_strip").gameObject;
			
			// Odd ids show the white strip, which stripes alternate rows while ids count up from
			// 0.
			if(id%2 != 0)
			{
				white_strip.GetComponent<Renderer>().enabled=true;
			}
		}
	}
	
	private List<Server> serverList;
	private List<GameObject> texts;
	int k;
	uint m;
	float begin;
	Vector3 pos;
	int oldCount;
	
	void Start () {
		serverList = new List<Server>();
		texts = new List<GameObject>();
		pos = new Vector3();
	}

	void Update () {
		if(Input.GetButtonDown("Fire2"))
		{
			pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		
		if(Input.GetButton("Fire2"))
		{
			// While the right button is held, begin is the z distance the pointer has moved since
			// the press; it takes effect only at the next rebuild.
			begin =  pos.z - Camera.main.ScreenToWorldPoint(Input.mousePosition).z;
		}
		
		if(Input.GetButtonUp("Fire1"))
		{
			// Screen.height/2 is integer division, so 1080 gives 540 and a release at y 700 adds a
			// row; a release exactly on the midline does nothing.
			if(Input.mousePosition.y - (Screen.height/2) > 0)
			{
				AddServer("hek room"+k++,m++);
			}
		}
		
		if(Input.GetButtonUp("Fire1"))
		{
			if(Input.mousePosition.y - (Screen.height/2) < 0)
			{
				if(serverList.Count>0)
				{
					serverList.RemoveAt(serverList.Count-1);
				}
			}
			
		}
		
		UpdateServerList();
	}
	
	private void AddServer(string name,uint id)
	{
		Server server = new Server(name,id);
		
		serverList.Add(server);
	}
	
	/// <summary>
	/// Runs after Update, so rows spawned this frame can already be found by name.
	/// </summary>
	private void LateUpdate()
	{
		foreach(Server server in serverList)
		{
			server.Initialize();
		}
	}
	
	private void UpdateServerList()
	{
		// Nothing is rebuilt unless the count changed; otherwise every row is destroyed and
		// spawned again.
		if(oldCount == serverList.Count)
		{
			return;
		}
		foreach(GameObject text in texts)
		{
			Destroy(text);
		}
		texts.Clear();
		
		for(int i = 0;i < serverList.Count; i++)
		{
			GameObject nameText = Instantiate(Resources.Load("GUI/Server")) as GameObject;
			nameText.name = serverList[i].name;
			nameText.transform.parent=transform;
			// Each row sits 0.4 further along -z, so with begin 0 the third row (i 2) is at -0.8.
			nameText.transform.Translate(0.0f, 0.0f, -begin-i *0.4f);
			
			texts.Add(nameText);
		}
		oldCount = serverList.Count;
	}
}
