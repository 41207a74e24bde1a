/*
 * Picks up the first GrainSack it touches: parents the sack to this object, disables its
 * BoxCollider and increments i on Arrowpoint's Arrow. IsAlreadyCollided blocks later pickups, and
 * nothing here clears it.
 */
using UnityEngine;

public class DogCollider : MonoBehaviour
{
	public bool IsAlreadyCollided;

	public GameObject Arrowpoint;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnCollisionEnter(Collision collision)
	{
		Debug.Log(IsAlreadyCollided + " = Start Name of Collider = " + collision.collider.transform.tag);
		if (collision.collider.transform.tag == "GrainSack" && !IsAlreadyCollided)
		{
			IsAlreadyCollided = true;
			collision.collider.transform.parent = transform;
			if (collision.collider.tag == "GrainSack")
			{
				Arrowpoint.transform.GetComponent<Arrow>().i = Arrowpoint.transform.GetComponent<Arrow>().i + 1;
				collision.collider.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
}
