/*
 * Logs the tag of this object's own collider when the component starts and on each collision it
 * takes part in.
 */
using UnityEngine;

public class BagCollider : MonoBehaviour {
	Dog dogScript;
	public bool iscollided=false;
	void Start () {
	Debug.Log("Start Name of Collider" + transform.collider.tag);
	}

	void OnCollisionEnter (Collision collision)
	{
		Debug.Log("Name of Collider" + transform.collider.tag);
		if(transform.collider.tag =="GrainSack")
		{
		}
	}
	// Update is called once per frame
	void Update () {
    }
}
