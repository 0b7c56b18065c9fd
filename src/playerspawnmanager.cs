/*
 * Spawns the character prefab picked by staticvar.choosenPerso at this object's position on wake,
 * and names the clone Player.
 */
using UnityEngine;



[System.Serializable]
public class playerspawnmanager : MonoBehaviour {
	
	public	Transform[]		prefab;
	
	public	playerspawnmanager()
	{
		
	}
	
	public virtual void Awake()
	{
		Transform clone = Instantiate(prefab[staticvar.choosenPerso], transform.position, Quaternion.identity) as Transform;
		clone.gameObject.name = "Player";
		
	}
	
	public virtual void Main()
	{
		
	}
}
