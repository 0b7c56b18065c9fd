/*
 * Destroys its own game object five seconds after it starts.
 */
using UnityEngine;

[System.Serializable]
public class napalmfumee : MonoBehaviour {
	
	public void Start () {
		Destroy(this.gameObject, 5);
	}
}
