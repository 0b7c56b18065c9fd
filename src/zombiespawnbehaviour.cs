/*
 * Walks an entity through the targets waypoints at speed 35 while looping saut, then hands control
 * back. setData disables normalbehaviour and the collider, and after the last waypoint this
 * component turns both back on and disables itself.
 */
using UnityEngine;

[System.Serializable]
public class zombiespawnbehaviour : MonoBehaviour
{
	public character normalbehaviour;
	private Transform meshchar;
	private Vector3 target;
	private bool isFinished= true;
	public float speed;
	private int currTarget= 0;
	
	public Vector3[] targets;
	public virtual void Awake ()
	{
		meshchar= transform.FindChild ("meshchar");
		speed= 35;
	}

	public virtual void setData(Vector3[] targets)
	{
		this.targets= targets;
		this.normalbehaviour.enabled= false;
		this.enabled= true;
		this.collider.enabled= false;
	}
	
	public virtual void Update ()
	{
		if(!meshchar.animation.IsPlaying("saut"))
			meshchar.animation.Play("saut");
		
		if(isFinished)
		{
			target= targets[currTarget];
			currTarget++;
			// The final waypoint takes the y and z of the player's perso so the entity lands in
			// the player's plane.
			if(currTarget==targets.Length)
			{
				Transform meshperso= playerState.player.transform.Find("perso");
				target.y= meshperso.position.y;
				target.z= meshperso.position.z;
			}
			isFinished= false;
		}
		// Arrival checks only the x gap, and within 1 unit the position snaps to the waypoint.
		if(Mathf.Abs(target.x-transform.position.x)>1)
		{
			Vector3 dir= target-transform.position;
			dir= dir.normalized;
			transform.Translate(Time.deltaTime*dir*speed, Space.World);
		}
		else
		{
			transform.position= target;
			isFinished= true;
			
			if(currTarget==targets.Length)
			{
				currTarget=0;
				this.normalbehaviour.enabled= true;
				this.collider.enabled= true;
				this.enabled= false;
			}
		}
	}
}
