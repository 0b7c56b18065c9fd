/*
 * Drives a pooled zombie that chases the player along x, attacks on a timer when in reach, plays
 * layered hit and death animations, and can be knocked back along an arc. Awake sets up the
 * animation layers and default stats, and setStats can then replace those stats. Update either
 * runs the knockback arc or the chase-or-attack logic. On death the zombie disables itself and
 * swaps to the dead texture; three seconds later reset restores its state and returns it to the
 * pool.
 */
using UnityEngine;


[System.Serializable]
public class zombie : character {
	
	public	GameObject		target;
	public	bool			followTarget;
	protected	Vector3		dir;
	protected	Vector3		rawdir;
	protected	Vector3		scaleinit;
	public	Transform		prefaboeil;
	protected	float		distattack;
	public	Texture			textnormal;
	public	Texture			textdead;
	public	float			damage;
	public	float			attackspeed;
	public	timer			timerattack;
	protected	character	targetHit;
	protected	Renderer	rendererzombie;
	protected	bool		isKnocked;
	protected	float		accKnock;
	protected	bool		firstframeknock;
	protected	float		beginyknock;
	
	/// <summary>
	/// Called through Invoke from deathEffect. It restores full health and the collider, clears
	/// blood and listener lists, then pools the object.
	/// </summary>
	public virtual void reset()
	{
		health = maxhealth;
		dead = false;
		collider.enabled = true;
		enabled = true;
		listesang.Clear();
		listeListener.Clear();
		bleeding = false;
		meshchar.animation.Stop();
		rendererzombie.material.mainTexture = textnormal;
		PoolManager.instance.PoolObject(gameObject);
	}
	
	/// <summary>
	/// Also sets basespeed and the attack timer's timeout, so these stay in step with the new
	/// values.
	/// </summary>
	public virtual void setStats(float damage, float speed, float maxhealth, float attackspeed)
	{
		this.damage = damage;
		this.speed = speed;
		basespeed = speed;
		this.maxhealth = maxhealth;
		health = maxhealth;
		this.attackspeed = attackspeed;
		timerattack.setTimeout(attackspeed);
	}
	
	public override void deathEffect()
	{
		base.deathEffect();
		collider.enabled = false;
		dead = true;
		// The integer overload excludes 4, so one of three death animations is picked.
		int randanim = UnityEngine.Random.RandomRange(1, 4);
		rendererzombie.material.mainTexture = textdead;
		switch (randanim)
		{
			case 1:
			meshchar.animation.Play("death");
			break;
			case 2:
			meshchar.animation.Play("deathtete");
			break;
			case 3:
			meshchar.animation.Play("death3");
			break;
		}
		// Range(0, 2) yields 0 or 1, so an eye prefab drops on about half of deaths.
		int randeoil = Random.Range(0, 2);
		if (randeoil == 0)
		Instantiate(prefaboeil, transform.position, Quaternion.identity);
		// Invoke is scheduled before the component is disabled, and disabling it does not cancel
		// the call.
		Invoke("reset", 3);
		enabled = false;
	}

	
	
	public	zombie()
	{
		distattack = 6;
		firstframeknock = true;
	}
	
	public override void Awake()
	{
		base.Awake();
		// If no player exists yet, Start fills in the target instead.
		if (playerState.player != null)
		{
			target = playerState.player.gameObject;
			targetHit = target.GetComponent("character") as character;
		}
		scaleinit = transform.localScale;
		rendererzombie = meshchar.transform.Find("corps").renderer;
		// Tries the corps_0 bone first and falls back to corps, so the hit clips blend only from
		// that bone down.
		var armature = meshchar.Find("Armature/corps_0"); //get the mixIn bone
		if (armature == null) {
			armature = meshchar.Find("Armature/corps"); //get the mixIn bone
		}
		// The additive hit clips on layer 1 play over the walk cycle instead of replacing it.
		// Death clips on layer 4 override every lower layer.
		meshchar.animation["hit"].blendMode = AnimationBlendMode.Additive;
		meshchar.animation["hit2"].blendMode = AnimationBlendMode.Additive;
		meshchar.animation["hit3"].blendMode = AnimationBlendMode.Additive;
		meshchar.animation["hit"].layer = 1;
		meshchar.animation["hit"].AddMixingTransform(armature);
		meshchar.animation["hit2"].layer = 1;
		meshchar.animation["hit2"].AddMixingTransform(armature);
		meshchar.animation["hit3"].layer = 1;
		meshchar.animation["hit3"].AddMixingTransform(armature);
		meshchar.animation["attack"].layer = 1;
		
		meshchar.animation["death"].layer = 4;
		meshchar.animation["deathtete"].layer = 4;
		meshchar.animation["death3"].layer = 4;
		followTarget = true;
		maxhealth = 100;
		health = maxhealth;
		damage = 10;
		attackspeed = 2;
		// The attack timer starts done, so the first attack in reach lands at once.
		timerattack = new timer(attackspeed);
		bleeding = false;
	}
	
	public virtual void Start()
	{
		if (target == null)
		{
			target = playerState.player.gameObject;
			targetHit = target.GetComponent("character") as character;
		}
	}
		
	public override void doDamage(float rawDamage)
	{
		base.doDamage(rawDamage);
		// A new hit animation starts only when none of the three is already playing, so repeated
		// hits don't restart it.
		if (!meshchar.animation.IsPlaying("hit") && !meshchar.animation.IsPlaying("hit2") && !meshchar.animation.IsPlaying("hit3"))
		{
			int idhit = UnityEngine.Random.RandomRange(1, 4);
			switch(idhit)
			{
				case 1:
				meshchar.animation.Play("hit");
				break;
				case 2:
				meshchar.animation.Play("hit2");
				break;
				case 3:
				meshchar.animation.Play("hit3");
				break;
			}
		}
		bleeding = true;
	}
	
	public override void knockback()
	{
		// Zombies with more than 100 health ignore knockback.
		if (!(health > 100))
		isKnocked = true;
	}
	
	public virtual void Update()
	{
		if (isKnocked)
		{
			if (firstframeknock)
			{
				beginyknock = transform.position.y;
				firstframeknock = false;
			}			
			// accKnock rises 10 per second, so the arc lasts about 0.63 s to reach 2π; that is
			// about 32 frames at 0.02 s each. The sine lifts the zombie, then lowers it.
			accKnock = accKnock+Time.deltaTime*10;
			if (accKnock > 2*Mathf.PI)
			{
				accKnock = 2*Mathf.PI;
				// The zombie moves along -dir, the last chase direction, so it is pushed away from
				// its target. Its height is then snapped back to where it started.
				transform.Translate(Time.deltaTime*-dir*10+Time.deltaTime*new Vector3(0, 3, 0)*Mathf.Sin(accKnock));
				Vector3 pos = transform.position;
				pos.y = beginyknock;
				transform.position = pos;
				isKnocked = false;
				firstframeknock = true;
				accKnock = 0;
			}
			else
			transform.Translate(Time.deltaTime*-dir*10+Time.deltaTime*new Vector3(0, 3, 0)*Mathf.Sin(accKnock));
		}
		else if (followTarget && !meshchar.animation.IsPlaying("attack"))
		{
			// y and z are zeroed, so the chase runs only along x.
			dir = target.transform.position - transform.position;
			dir.y = 0;
			dir.z = 0;
			dir = dir.normalized;
			Debug.DrawLine(transform.position+new Vector3(0, 2, 0), transform.position + dir*distattack +new Vector3(0, 2, 0), Color.red);
			// The zombie walks while the x gap is more than distattack (6). Otherwise it attacks
			// when the timer allows.
			if (!(Mathf.Abs(target.transform.position.x-transform.position.x)<=distattack))
			{
				if (!meshchar.animation.IsPlaying("walk"))
				meshchar.animation.Play("walk");
				Vector3 scale = transform.localScale;
				// The model is mirrored on x whenever it moves in positive x.
				if (dir.x > 0)
				scale.x = -scaleinit.x;
				else
				scale.x = scaleinit.x;
				transform.localScale = scale;
				transform.Translate(Time.deltaTime*dir*speed);
			}
			else
			if (timerattack.isDone())
			{
				// Damage is dealt when the attack starts. While the attack clip plays, the chase
				// branch is skipped, so the zombie stands still.
				targetHit.doDamage(damage);
				if (!meshchar.animation.IsPlaying("attack"))
				meshchar.animation.Play("attack");
				timerattack.resetTimer();
			}
		}
		
		//Timer update
		timerattack.updateTimer(Time.deltaTime);
	}
}
