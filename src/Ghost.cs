/*
 * Shows its renderer at a given transform's position and rotation, and hides it again.
 */
using UnityEngine;

public class Ghost : MonoBehaviour {

	public void Activate(Transform trans)
    {
        transform.position = trans.position;
        transform.rotation = trans.rotation;
        GetComponent<Renderer>().enabled = true;
    }

    public void Disactive()
    {
        GetComponent<Renderer>().enabled = false;
    }

}
