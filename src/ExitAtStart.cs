/*
 * Sends the game back to the first scene when Escape is released.
 */
using UnityEngine;

[System.Serializable]
public class ExitAtStart : MonoBehaviour {

	
	public ExitAtStart () {}
	public void Start () {
	
	}
	
	public void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}
}
