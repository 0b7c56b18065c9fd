/*
 * Holds a range value set in the editor, which other code reads through getRange.
 */
using UnityEngine;



[System.Serializable]
public class spawnCaisse : MonoBehaviour {
		
	public	float		range;
		

	public	spawnCaisse()
	{
	
	}
	
		
	
	public virtual float getRange()
	{
		return range;
	}
	
	
	public virtual void Main()
	{
		
	}
}
