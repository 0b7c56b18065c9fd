/*
 * On the server, walks the object through a waypoint list while playing the jump animation, with
 * its normal behaviour and collider off. When the last waypoint is reached, it hands control back
 * to the normal behaviour. setData supplies the waypoints and switches modes, and Update steps
 * through them one at a time.
 */
using UnityEngine;

[System.Serializable]

public class zombiespawnbehaviourNetwork : MonoBehaviour {
	
	public character normalbehaviour;
	private Transform meshchar;
	private Vector3 target;
	private bool isFinished;
	public float speed;
	private int currTarget;
	public Vector3[] targets;

	public zombiespawnbehaviourNetwork()
	{
		isFinished = true;

	}

	
	public virtual void Awake () 
	{
		// On clients this component is removed, but the rest of Awake still runs this frame.
		if(!staticvar.isServer)Destroy(this);
		meshchar = transform.FindChild("meshchar");
		speed = 35;
	}

	public virtual void setData(Vector3[] targets){

		this.targets=targets;
		normalbehaviour.enabled = false;
		this.enabled=true;
		collider.enabled=false;
	}

	public virtual void Update () 
	{
		if (!meshchar.animation.IsPlaying("saut"))
			meshchar.animation.Play("saut");

		if(isFinished)
		{
			target=targets[currTarget];
			currTarget++;

			// The final waypoint keeps its own X but takes Y and Z from the player's "perso"
			// child.
			if(currTarget==targets.Length)
			{
				Transform meshperso = playerStateNetwork.player.transform.Find("perso");
				target.y=meshperso.position.y;
				target.z=meshperso.position.z;
			}
	
			isFinished=false;
		}

		// Arrival is judged on X alone, so any gap in Y or Z is closed by the snap below.
		if(Mathf.Abs(target.x-transform.position.x) > 1)
		{
			Vector3 direction = target - transform.position;
			direction=direction.normalized;
			transform.Translate(Time.deltaTime * direction * speed, Space.World);
		}
		else
		{
			transform.position = target;
			isFinished=true;
			if(currTarget==targets.Length)
			{
				currTarget=0;
				normalbehaviour.enabled=true;
				collider.enabled=true;
				this.enabled=false;
			}
		}

		}

	
	public virtual void Main () 
	{
	}
}
