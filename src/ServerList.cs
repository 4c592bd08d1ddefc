/*
 * Every second, fills the pre-placed rows in servers from Photon's room list through
 * Server.UpdateData and hides the rows left over. A click on a Play object inside one of its own
 * rows joins the room whose name that row holds.
 */
using UnityEngine;

public class ServerList : MonoBehaviour {
	public GameObject[] servers;
	private bool noRooms;
	
	Ray ray;
	RaycastHit hit;
	
	void Start () {
		// Refreshes every second, starting after one second.
		InvokeRepeating("UpdateServerList", 1.0f,1.0f);
	}
	
	void Update()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit))
			{
				// Play sits under a row that sits under this list, so Play objects elsewhere are
				// ignored.
				if(hit.transform.name == "Play" && hit.transform.parent.parent == transform)
				{
					PhotonNetwork.JoinRoom(hit.transform.parent.GetComponent<Server>().ServerName);
				}
			}
		}	
	}
	
	private void UpdateServerList()
	{
		int k = 0;
		
		// Rows from the room count up to the end are hidden, so 2 rooms and 5 rows hide rows 2 to
		// 4; this runs even before the connection check.
		if(PhotonNetwork.GetRoomList().Length != servers.Length)
        {
            for(int i = PhotonNetwork.GetRoomList().Length; i < servers.Length; i++)
            {
            	if(servers[i] != null)
				{
					servers[i].SetActive(false);
				}
            }
        }
		
		if(!PhotonNetwork.connected)
		{
			return;
		}
		if(PhotonNetwork.GetRoomList().Length == 0 && !noRooms)
		{
			noRooms = true;
		}
		
		// One row per room, in list order; rooms beyond the last row are not shown.
		foreach(RoomInfo room in PhotonNetwork.GetRoomList())
		{
			if(k == servers.Length)
				break;
			servers[k].SetActive(true);
			// servers[k++] is evaluated before the arguments, so the first row gets number 1; a
			// null property becomes an empty string, which Server shows as a blank name or a dim
			// icon.
			servers[k++].GetComponent<Server>().UpdateData(k,
                                                           room.name,
                                                           room.customProperties["PLAYER1_NAME"] != null ? room.customProperties["PLAYER1_NAME"].ToString() : string.Empty,
                                                           room.customProperties["PLAYER2_NAME"] != null ? room.customProperties["PLAYER2_NAME"].ToString() : string.Empty,
                                                            room.customProperties["PASSWORD_PROTECTED"] != null ? room.customProperties["PASSWORD_PROTECTED"].ToString() : string.Empty,
                                                            room.customProperties["RANKING_GAME"] != null ? room.customProperties["RANKING_GAME"].ToString() : string.Empty,
                                                            room.customProperties["COINS_GAME"] != null ? room.customProperties["COINS_GAME"].ToString() : string.Empty);
			
		}
	}
}
