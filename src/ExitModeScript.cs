/*
 * Both the Yes and No handlers load the GamePlay scene.
 */
using UnityEngine;

public class ExitModeScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnYesButtonDown()
	{
		Application.LoadLevel("GamePlay");
	}

	public void OnNoButtonDown()
	{
		Application.LoadLevel("GamePlay");
	}
}
