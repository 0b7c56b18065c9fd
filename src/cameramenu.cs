/*
 * Loops the object through the pos waypoints with iTween, starting at index curr, with each leg
 * taking 10 seconds.
 */
using System;

[System.Serializable]
public class cameramenu : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] pos;
	
	public int curr;
	
	private UnityEngine.GameObject target;
	
	public virtual void Start ()
	{
		target = pos[curr];
		iTween.MoveTo(base.gameObject, target.transform.position, 10.0F);
	}
	
	public virtual void Update ()
	{
		// Within 1 unit of the target, curr advances, wrapping to 0 after the last waypoint.
		if (!((base.transform.position - target.transform.position).magnitude >= 1.0F)) {
			curr++;
			if (curr == pos.Length) {
				curr = 0;
			}
			target = pos[curr];
			iTween.MoveTo(base.gameObject, target.transform.position, 10.0F);
		}
	}
}
