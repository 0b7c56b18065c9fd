/*
 * Drives a melee enemy that chases the player along the x axis only. Each frame Update runs
 * exactly one mode in priority order: the knockback hop, then the staged jump, then
 * chase-or-attack. After that it ticks the sprint and attack timers, and dir is shared by all
 * three modes. Awake sets up the animation layers and takes the target from playerState.player,
 * and Start tries again if none was set. deathEffect swaps the texture, may drop prefaboeil and
 * schedules reset, which revives the boss and hands it to PoolManager.
 */
using UnityEngine;

[System.Serializable]
public class zombieboss : character
{
	public GameObject target;
	public bool followTarget;
	/// <summary>
	/// Last horizontal heading toward the target, of unit length with y and z zeroed; the knockback
	/// hop moves along -dir, away from where the target last was.
	/// </summary>
	private Vector3 dir;
	private Vector3 rawdir;
	/// <summary>
	/// Facing is set by copying or negating this x, never by flipping the current scale, so
	/// repeated turns cannot drift.
	/// </summary>
	private Vector3 scaleinit;
	public float distattack;
	public Transform prefaboeil;
	public Texture textnormal;
	public Texture textdead;
	public float damage;
	public float attackspeed;
	public timer timerattack;
	private character targetHit;
	
	private Renderer rendererzombie;
	private bool isKnocked= false;
	private float accKnock= 0;
	private bool firstframeknock= true;
	private float beginyknock;

	private bool isSprinting;
	public timer timersprint;
	private bool canSprint= true;

	private bool canJump= true;
	private bool isJumping= false;
	/// <summary>
	/// Jump steps: 0 starts the clips, 1 waits for beginjump to end, 3 flies along jumpCurve.
	/// </summary>
	private int jumpState= 0;
	private bool firstframejump= true;
	private float beginyjump;
	private float accjump= 0;
	
	public override void Awake ()
	{
		base.Awake();
		
		if(playerState.player!=null)
		{
			target= playerState.player.gameObject;
			targetHit= target.GetComponent("character") as character;
		}
		scaleinit= transform.localScale;
		rendererzombie= meshchar.transform.Find("corps").renderer;
		// The hit clip is additive and mixed only from this bone down, so it overlays walk or
		// attack instead of replacing them; two bone names are tried.
		Transform bone= meshchar.Find("Armature/corps_0");
		if(bone==null)
			bone= meshchar.Find("Armature/corps");
		meshchar.animation["hit"].blendMode= AnimationBlendMode.Additive;
		meshchar.animation["hit"].layer= 1;
		meshchar.animation["hit"].AddMixingTransform(bone);
		
		meshchar.animation["attack"].layer=1;
		meshchar.animation["death"].layer=4;
		
		meshchar.animation["beginjump"].layer= 3;
		meshchar.animation["beginjump2"].layer= 3;
		meshchar.animation["whilejump"].layer= 3;
		meshchar.animation["endjump"].layer= 3;
		meshchar.animation["beginjump"].speed= 0.5f;
		meshchar.animation["beginjump2"].speed= 0.5f;
		meshchar.animation["whilejump"].speed= 0.2f;
		
		followTarget= true;
		// Awake rebuilds this timer from attackspeed, so a timeout set through setStats before
		// Awake would be lost.
		timerattack= new timer(attackspeed);
		
		bleeding= false;

		basespeed= speed;
		timersprint= new timer(2);
		
		

	}
	
	public virtual void Start()
	{
		if(target==null)
		{
			target= playerState.player.gameObject;
			targetHit= target.GetComponent("character") as character;
		}
	}
	
	/// <summary>
	/// Both reloads are reached only through Invoke by name, so renaming them breaks the sprint and
	/// jump cooldowns.
	/// </summary>
	public virtual void canSprintReload(){ canSprint= true; }
	public virtual void canJumpReload(){ canJump= true; }
	
	public virtual void reset()
	{
		health= maxhealth;
		dead= false;
		collider.enabled= true;
		enabled= true;
		listesang.Clear();
		listeListener.Clear();
		bleeding= false;
		rendererzombie.material.mainTexture= textnormal;
		// Jump state is cleared too, so a pooled boss that died mid-leap comes back with
		// jumpState 0 and jumping allowed.
		isJumping= false;
		firstframejump= true;
		accjump= 0;
		canJump= true;
		jumpState= 0;
		PoolManager.instance.PoolObject(gameObject);
	}

	public virtual void setStats(float damage, float speed, float maxhealth, float attackspeed)
	{
		this.damage= damage;
		this.speed= speed;
		// basespeed follows the new speed, so later sprints double and restore the new value.
		this.basespeed= speed;
		this.maxhealth= maxhealth;
		this.health= maxhealth;
		this.attackspeed= attackspeed;
		timerattack.setTimeout(attackspeed);
	}
	
	public override void deathEffect()
	{	
		base.deathEffect();
		// With the collider and component disabled the boss takes no hits and runs no Update; only
		// the scheduled reset turns them back on.
		collider.enabled= false;
		dead= true;
		rendererzombie.material.mainTexture= textdead;
		// Random.Range with ints excludes the maximum, so randeoil is 0 or 1 and the drop happens half
		// the time.
		int randeoil= Random.Range(0, 2);
		meshchar.animation.Play("death");
		
		if(randeoil== 0)
			Instantiate(prefaboeil, transform.position, Quaternion.identity);
		
		Invoke("reset", 3);
		enabled= false;
	}
	
	public override void doDamage(float rawDamage)
	{
		base.doDamage(rawDamage);
		if(!meshchar.animation.IsPlaying("hit"))
			meshchar.animation.Play("hit");
		bleeding= true;
	}

	public override void knockback()
	{
		// Only a boss at 100 health or less is knocked: at 150 the call does nothing, at 80 it
		// starts the hop in Update.
		if(health<=100)
			isKnocked= true;
	}
	
	public virtual void jumpCurve()
	{
		if(firstframejump)
		{
			dir= target.transform.position-transform.position;
			dir.y= 0;
			dir.z= 0;
			dir= dir.normalized;
			beginyjump= transform.position.y;
			firstframejump= false;
		}
		// Phase grows 5 per second, so the leap lasts 2π/5 ≈ 1.26 s. At 65 units/s it covers about
		// 82 units sideways, and the vertical speed 50·sin(phase) lifts it 50·2/5 = 20 units
		// before bringing it back down.
		accjump+=Time.deltaTime*5;
		if(accjump<=Mathf.PI*2)
		{
			transform.Translate(Time.deltaTime*dir*65 +
				Time.deltaTime*new Vector3(0, 50, 0)*Mathf.Sin(accjump));
		}
		else
		{
			// The last frame clamps the phase so sin is 0, then snaps y to the start height to
			// cancel drift from summing per-frame steps.
			accjump= Mathf.PI*2;
			transform.Translate(Time.deltaTime*dir*65 +
				Time.deltaTime*new Vector3(0, 50, 0)*Mathf.Sin(accjump));	
			Vector3 jumppos= transform.position;
			jumppos.y= beginyjump;
			transform.position= jumppos;
			isJumping= false;

			firstframejump= true;
			accjump= 0;
			jumpState= 0;
			meshchar.animation.Stop();
			Invoke("canJumpReload", 10);
		}
		
	}
	public virtual void Update ()
	{
		if(isKnocked)
		{
			if(firstframeknock)
			{
				beginyknock= transform.position.y;
				firstframeknock= false;
			}
			// Knock phase grows 10 per second: the hop lasts about 0.63 s, moves about 6.3 units
			// back and peaks 3·2/10 = 0.6 units up, then y is snapped back.
			accKnock+=Time.deltaTime*10;
			if(accKnock<=Mathf.PI*2)
			{
				transform.Translate(Time.deltaTime*-dir*10 +
					Time.deltaTime*new Vector3(0, 3, 0)*Mathf.Sin(accKnock));
			}
			else
			{
				accKnock= Mathf.PI*2;
				transform.Translate(Time.deltaTime*-dir*10 +
					Time.deltaTime*new Vector3(0, 3, 0)*Mathf.Sin(accKnock));
				Vector3 knockpos= transform.position;
				knockpos.y= beginyknock;
				transform.position= knockpos;
				isKnocked= false;
				firstframeknock= true;
				accKnock= 0;
			}
				
		}
		else if(isJumping)
		{
			if(jumpState==0)//begin jump
			{
				meshchar.animation.Play("beginjump");
				meshchar.animation.PlayQueued("whilejump");
				jumpState= 1;
			}
			else if(jumpState==1)
			{
				if(!meshchar.animation.IsPlaying("beginjump"))
				{
					meshchar.animation.Play("whilejump");
					jumpState=3;
				}
			}
			else if(jumpState==3)
			{
				jumpCurve();
			}
			

		}
		else if(followTarget && !meshchar.animation.IsPlaying("attack"))
		{
			dir= target.transform.position-transform.position;
			dir.y= 0;
			dir.z= 0;
			dir= dir.normalized;
			
			Debug.DrawLine(transform.position+new Vector3(0,2,0), transform.position+dir*distattack+new Vector3(0,2,0), Color.red);
			
			float distraw= Mathf.Abs(target.transform.position.x-transform.position.x);
			if(distraw>distattack)
			{				
				#region sprint behaviour
				// Sprint outranks jump. With distattack 30 and a 45-unit gap the boss sprints, and
				// since canSprint stays true during the sprint, the jump branch can fire only once
				// the sprint ends and its cooldown starts.
				if(distraw<distattack*2 && canSprint && distraw>40)
				{
					if(!isSprinting)
					{
						speed= basespeed*2;
						isSprinting= true;
						timersprint.resetTimer();
					}
				}
						#endregion
				
				#region jump behaviour
				else if(canJump && distraw>40 && distraw<50  && !isJumping)
				{
					isJumping= true;
					canJump= false;
	
				}
						#endregion
				
				
				
				if(!meshchar.animation.IsPlaying("walk"))
					meshchar.animation.Play("walk");
	
				if(dir.x>0)
				{
					Vector3 tempscale= transform.localScale;
					tempscale.x= -scaleinit.x;
					transform.localScale= tempscale;
				}
				else
				{
					Vector3 tempscale= transform.localScale;
					tempscale.x= scaleinit.x;
					transform.localScale= tempscale;
				}
				transform.Translate(Time.deltaTime*dir*speed, Space.World);
			}
			else
			{
				if(timerattack.isDone())
				{
					
					// Damage lands as soon as the timer is done, not at a frame of the attack
					// clip; the reset spaces hits by attackspeed.
					targetHit.doDamage(damage);
					if(!meshchar.animation.IsPlaying("attack"))
						meshchar.animation.Play("attack");
					
					timerattack.resetTimer();
				}
			}	
			
			
			
		}
		
		#region sprint state
		
		if(isSprinting)
		{
			if(timersprint.isDone())
			{
				speed= basespeed;
				isSprinting= false;
				canSprint= false;
				Invoke("canSprintReload", 8);
			}
			timersprint.updateTimer(Time.deltaTime);
		}
				#endregion
		
		// The attack timer ticks even out of range, so a boss that closes in after a long chase
		// can strike on its first frame in range.
		timerattack.updateTimer(Time.deltaTime);
	}
}
