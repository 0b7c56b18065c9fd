/*
 * Drives the player character: Awake registers the static instance and finds HUD objects, Start
 * wires scene objects (shell emitters, anchors, flash, sounds, map limits) and configures
 * animation layers, and Update turns input flags into animation, movement along x, melee swings
 * and shots each frame. Input handlers only set dir, isMoving, shouldfire and shouldattackcac,
 * which Update reads later. Shots and swings go through doActionRaycast, which damages the nearest
 * enemies in the facing direction up to the weapon's pierce count. switchWeapon swaps the weapon
 * object, its visible model, shell texture and flash anchor, and needs the objects Start finds.
 * Damage, regen and death overrides keep the health bar in step and let armor absorb one death.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerState : character, actionObject, movableObject
{
	[HideInInspector]
	public bool isMoving = false;
	
	/// <summary>
	/// Facing sign, -1 for left and 1 for right; it multiplies movement, the ray direction, bullet
	/// rotation and the choice of shell emitter.
	/// </summary>
	private float dir;
	private Transform meshPerso;
	/// <summary>
	/// Mesh x-scale captured in Start; beginRight negates it to mirror the mesh and beginLeft
	/// restores it.
	/// </summary>
	private float scaleinit;
		
	//weapon
	private Transform spawnBullet;
	public Transform prefabBullet;
	public Transform prefabCase;
	
	//particles
	public ParticleSystem particleBulletShellRight;
	public ParticleSystem particleBulletShellLeft;
	
	/// <summary>
	/// Shell emitter anchors; single-hand weapons use the pos1 anchors, dual weapons alternate pos1
	/// and pos2 in bulletCase.
	/// </summary>
	private Transform leftdualarticlebulletpos1;
	private Transform leftdualarticlebulletpos2;
	private Transform rightdualarticlebulletpos1;
	private Transform rightdualarticlebulletpos2;
	
	
	/// <summary>
	/// Current weapon; Start reads its ammo before calling switchWeapon, so it must already be
	/// non-null when Start runs.
	/// </summary>
	public weapon weapon;
	/// <summary>
	/// Melee weapon used only by the shouldattackcac path in Update; Start replaces it with a new
	/// weaponbatte.
	/// </summary>
	public weapon weaponcac;
	/// <summary>
	/// Compared with rendererweapon in the Cac handlers to tell whether the current weapon model is
	/// the melee model itself.
	/// </summary>
	private Renderer rendererweaponcac;
	private Renderer rendererweapon;
	private Renderer rendererweapon2;
	
	public GUIText nbBalle;
	
	/// <summary>
	/// Set by input handlers and read in Update; while shouldattackcac is true, the firing branch
	/// is skipped.
	/// </summary>
	public bool shouldfire;
	public bool shouldattackcac;
	
	/// <summary>
	/// Timers advanced in Update; timerWeapon gates shots, timerWeaponCac gates swings, and the
	/// delay timer separates the start of a swing from its hit.
	/// </summary>
	private timer timerWeapon;
	private timer timerWeaponCac;
	private timer timerWeaponCacDelay;
	/// <summary>
	/// True between the start of a swing and its raycast.
	/// </summary>
	private bool isDelaying;
	
	//blood
	public Transform prefabSang;
	
	//flash
	public weaponflash flash;
	
	//flash pos
	private Transform flashpos1;
	/// <summary>
	/// Dual-weapon flash anchors stored by setFireFlash; Update moves the flash between them, with
	/// currflash (0 or 1) choosing the next one.
	/// </summary>
	private Transform flashpos2;
	
	/// <summary>
	/// Paces how often the dual flash changes anchor; switchWeapon sets its timeout to half the
	/// reload time.
	/// </summary>
	private timer timerswitchflash;
	private int currflash;
	
	
	
	//last weapon renderable
	public GameObject lastWeapon;
	/// <summary>
	/// Second visible model for dual weapons, null for single-hand weapons; both are hidden on the
	/// next switch.
	/// </summary>
	public GameObject lastWeapon2;
	
	
	/// <summary>
	/// Set to the latest instance in Awake.
	/// </summary>
	[System.NonSerialized]
	public static playerState player; //hack to get static getter
	
	//sound manager
	private AudioSource[] soundManager;	
	
	//immobile map ability (blocked position)
	private float limiteinf;
	/// <summary>
	/// World x bounds read from the limiteinf and limitesup scene markers; Update clamps the
	/// position between them.
	/// </summary>
	private float limitesup;	
	
	//health bar
	private healthbar healthbar;
	private typearmeicone iconearme;
	
	//health bar
	public Texture textureDead;
	
	//damage bonus
	private float bonusdamage = 1;
	/// <summary>
	/// Number of running 10-second damage bonuses; the multiplier returns to 1 only when the last
	/// one ends.
	/// </summary>
	private int bonusdamagecount;
	
	//camera slide on move
	public GameObject camobj;
	public GameObject camslideright;
	public GameObject camslideleft;
	
	//texture armure
	public Texture texturenormal;
	public Texture texturearmure;
	/// <summary>
	/// While true, a death is absorbed once: deathMessage sends nothing and deathEffect restores
	/// health instead.
	/// </summary>
	private bool hasArmor;
	
	//texture balle jaune
	public Texture[] particleBullet;
	
	/// <summary>
	/// Runs before Start, so other scripts can use the static player and the HUD references from
	/// their own Start.
	/// </summary>
	public override void Awake()
	{	base.Awake();
		player = this;	
		healthbar = GameObject.Find("viepleine").GetComponent("healthbar") as healthbar;
		iconearme = GameObject.Find("typearmeicone").GetComponent("typearmeicone") as typearmeicone;
	}

	/// <summary>
	/// The two shell particle objects are found by name and reparented under this player's anchor
	/// children with zero local pose, so they emit from the anchors and move with the player.
	/// </summary>
	public virtual void Start () 
	{	//getting particlebullets from root
		GameObject bulletleft  = GameObject.Find("bulletparticleleft");
		GameObject bulletright = GameObject.Find("bulletparticleright");
	
		bulletleft.transform.parent = transform.Find("bulletparticleleftpos");
		bulletleft.transform.localPosition = Vector3.zero;
		bulletleft.transform.localRotation = Quaternion.identity;
		
		bulletright.transform.parent = transform.Find("bulletparticlerightpos");
		bulletright.transform.localPosition = Vector3.zero;
		bulletright.transform.localRotation = Quaternion.identity;
		
		leftdualarticlebulletpos1 =  GameObject.Find("bulletparticleleftpos").transform;
		leftdualarticlebulletpos2 =  GameObject.Find("bulletparticleleftpos2").transform;
		rightdualarticlebulletpos1 =  GameObject.Find("bulletparticlerightpos").transform;
		rightdualarticlebulletpos2 =  GameObject.Find("bulletparticlerightpos2").transform;
		
		particleBulletShellLeft = (ParticleSystem)bulletleft.GetComponent(typeof(ParticleSystem));
		particleBulletShellRight = (ParticleSystem)bulletright.GetComponent(typeof(ParticleSystem));
		//end
			
		
		meshPerso = transform.FindChild("perso");
		meshchar = meshPerso.FindChild("meshchar");
		soundManager = transform.FindChild("son").gameObject.GetComponents<AudioSource>();
		
		
		nbBalle = GameObject.Find("nombreballe").guiText;
		// Reads the weapon set before Start; switchWeapon below rewrites this text.
		nbBalle.text = weapon.getcurrMunition().ToString();
		limiteinf =  GameObject.Find("limiteinf").transform.position.x;
		limitesup =  GameObject.Find("limitesup").transform.position.x;
		isMoving= false;
		dir =-1;
		maxhealth = 100;
		health = 100;	
		// Stored before any turn so the facing scale can be rebuilt from it.
		scaleinit = meshPerso.localScale.x;
		spawnBullet = GameObject.Find ("m145spawn").transform;
		
		
		//getting flash
		GameObject fl = GameObject.Find ("fireflash");
		flash = fl.GetComponent("weaponflash") as weaponflash;
		
		// The delay timer gets half the melee reload time; Update starts the swing animation and
		// casts the hit only after this delay.
		weaponcac= new weaponbatte();
		rendererweaponcac = GameObject.Find("perso"+weaponcac.getWeaponName()).renderer;
		
		timerswitchflash = new timer(1);
		
		//init du timer
		timerWeapon = new timer(weapon.getReloadTime());
		timerWeaponCac = new timer(weaponcac.getReloadTime());
		timerWeaponCacDelay = new timer(weaponcac.getReloadTime(),false);
		timerWeaponCacDelay.setTimer(weaponcac.getReloadTime()/2);
		
		// If the current weapon already has id 3 this only refills ammo; otherwise it equips a
		// weaponbatte and shows its model.
		switchWeapon(3);
		setFireFlash(weapon.getType() == TypeWeapon.balle);
		
		
		//defining animation
		meshchar.animation["walk"].layer = 1;
		meshchar.animation["walk"].speed = 1.0f;

		meshchar.animation["idle"].layer = 1;		
		meshchar.animation["idle"].speed = 0.2f;
	
		Transform haut0 = meshchar.Find("Armature/corps_0/brasdroit");
		Transform haut1 = meshchar.Find("Armature/corps_0/brasgauche");
		
		meshchar.animation["idlepistol"].layer = 2;
		meshchar.animation["idlepistol"].speed = 0.1f;
		meshchar.animation["idlepistol"].AddMixingTransform(haut0);
		
		meshchar.animation["idleak"].layer = 2;
		meshchar.animation["idleak"].speed = 0.1f;
		meshchar.animation["idleak"].AddMixingTransform(haut0);
		meshchar.animation["idleak"].AddMixingTransform(haut1);
		
		meshchar.animation["idlebatte"].layer = 2;
		meshchar.animation["idlebatte"].speed = 0.1f;
		meshchar.animation["idlebatte"].AddMixingTransform(haut0);
		meshchar.animation["idlebatte"].AddMixingTransform(haut1);
		
		meshchar.animation["idlegatling"].layer = 2;
		meshchar.animation["idlegatling"].speed = 0.1f;
		meshchar.animation["idlegatling"].AddMixingTransform(haut0);
		meshchar.animation["idlegatling"].AddMixingTransform(haut1);
		
		meshchar.animation["idledual"].layer = 2;
		meshchar.animation["idledual"].speed = 0.1f;
		meshchar.animation["idledual"].AddMixingTransform(haut0);
		meshchar.animation["idledual"].AddMixingTransform(haut1);
		
		//attack
		meshchar.animation["attackpistol"].layer = 3;
		meshchar.animation["attackpistol"].AddMixingTransform(haut0);
		
		meshchar.animation["attackak"].layer = 3;
		meshchar.animation["attackak"].AddMixingTransform(haut0);
		meshchar.animation["attackak"].AddMixingTransform(haut1);
		
		meshchar.animation["attackgatling"].layer = 3;
		meshchar.animation["attackgatling"].AddMixingTransform(haut0);
		meshchar.animation["attackgatling"].AddMixingTransform(haut1);
		
		meshchar.animation["attackbatte"].layer = 3;
		meshchar.animation["attackbatte"].AddMixingTransform(haut0);
		meshchar.animation["attackbatte"].AddMixingTransform(haut1);
		
		meshchar.animation["attackdual"].layer = 3;
		meshchar.animation["attackdual"].speed = 3;
		meshchar.animation["attackdual"].AddMixingTransform(haut0);
		meshchar.animation["attackdual"].AddMixingTransform(haut1);
		
		//death
		meshchar.animation["death"].layer = 4;
		
		
	}
	
	/// <summary>
	/// When useFlash is false nothing moves and the flash keeps its last placement; the else
	/// belongs to the hand-type test, not to useFlash.
	/// </summary>
	public virtual void setFireFlash(bool useFlash)
	{	if(useFlash)
		if (weapon.getHandType()!= 3)
		{
			// The flash takes the marker's parent and its local position, rotation and scale, so
			// it sits exactly where the marker is.
			GameObject pos = GameObject.Find("posfireflash"+weapon.getWeaponName());
			flash.transform.parent = pos.transform.parent;
			flash.transform.localPosition = pos.transform.localPosition;
			flash.transform.localRotation = pos.transform.localRotation;
			flash.transform.localScale = pos.transform.localScale;
		} else {
			//dual flash
			GameObject flash1 = GameObject.Find("posfireflash"+weapon.getWeaponName()+"1");
			GameObject flash2 = GameObject.Find("posfireflash"+weapon.getWeaponName()+"2");
			
			flashpos1 = flash1.transform;
			flashpos2 = flash2.transform;
					
			flash.transform.parent = flash1.transform.parent;
			flash.transform.localPosition = flash1.transform.localPosition;
			flash.transform.localRotation = flash1.transform.localRotation;
			flash.transform.localScale = flash1.transform.localScale;
		}
		
	}
	/// <summary>
	/// Choosing the weapon already held adds its base ammo instead of replacing it; any other id
	/// builds a new weapon instance with its own ammo state.
	/// </summary>
	public virtual void switchWeapon(int which)
	{	
	
		if(weapon.getWeaponId() == which )
		{
			weapon.addMunition(weapon.getBaseMunition()); 
		}
		else
		{
			// Every switch resets the shell texture to particleBullet[0]; only id 4 sets
			// particleBullet[1].
			particleBulletShellRight.renderer.material.mainTexture = particleBullet[0];
			particleBulletShellLeft.renderer.material.mainTexture = particleBullet[0];
		
			// An id outside 1 to 10 keeps the current weapon object, and the model, timer and
			// flash setup below still run for it.
			switch(which)
			{
				case 1:weapon = new weaponPistol();break;
				case 2:weapon = new weaponak47();break;
				case 3:weapon = new weaponbatte();break;
				case 4:
					weapon = new weaponfusil();
					particleBulletShellRight.renderer.material.mainTexture = particleBullet[1];
					particleBulletShellLeft.renderer.material.mainTexture = particleBullet[1];
					break;
				case 5:weapon = new weaponuzi();break;
				case 6:weapon = new weapong36();break;
				case 7:weapon = new weaponbigpistol();break;
				//dual
				case 8:weapon = new weapondualuzi();break;
				case 9:weapon = new weaponf47();break;
				case 10:weapon = new weapongatling();break;
			}
			
			iconearme.switchTypeArme(weapon.getBulletType());
			
			// Hand type 3 means two models; other types show one model named perso plus the weapon
			// name and put the shell emitters back on the pos1 anchors.
			if (weapon.getHandType() != 3)
			{
				particleBulletShellRight.transform.parent = rightdualarticlebulletpos1;
				particleBulletShellRight.transform.localPosition = Vector3.zero;
				particleBulletShellRight.transform.localRotation = Quaternion.identity;
				
				particleBulletShellLeft.transform.parent = leftdualarticlebulletpos1;
				particleBulletShellLeft.transform.localPosition = Vector3.zero;
				particleBulletShellLeft.transform.localRotation = Quaternion.identity;
				
				//getting the weapon
				GameObject weaponmodel = GameObject.Find("perso"+weapon.getWeaponName()); 
				
				
				
				if(lastWeapon != null)
					lastWeapon.renderer.enabled = false;		
										
				if(lastWeapon2 != null)
					lastWeapon2.renderer.enabled = false;
					
				// Clearing lastWeapon2 keeps the next switch from hiding a second model this
				// weapon never showed.
				lastWeapon = weaponmodel;
				lastWeapon2 = null;
					
				rendererweapon = weaponmodel.renderer;
				rendererweapon.enabled = true;
			}
			else
			{
				//getting the weapon dual
				GameObject weaponmodel1 = GameObject.Find("perso"+weapon.getWeaponName()+"1"); 
				GameObject weaponmodel2  = GameObject.Find("perso"+weapon.getWeaponName()+"2");
			
				
				
				if(lastWeapon != null)
					lastWeapon.renderer.enabled = false;		
				
				if(lastWeapon2 != null)
					lastWeapon2.renderer.enabled = false;		
				
				lastWeapon = weaponmodel1;
				lastWeapon2 = weaponmodel2;
				
					
				rendererweapon = weaponmodel1.renderer;
				rendererweapon.enabled = true;
				rendererweapon2 = weaponmodel2.renderer;
				rendererweapon2.enabled = true;
				
				// Paces the dual flash alternation; with a reload time of 0.2 the flash may change
				// side every 0.1 s.
				timerswitchflash.setTimeout(weapon.getReloadTime() / 2);
				
				
				
			}
			
					
			// A new timer is made so the fire rate follows the new weapon's reload time.
			timerWeapon = new timer(weapon.getReloadTime());
			setFireFlash(weapon.getType() == TypeWeapon.balle);
			
			
			}
		
		
		// Weapons of type cac show "--" instead of an ammo count.
		if(weapon.getType() != TypeWeapon.cac)
		{
		updateTextBullet();
		}
		else
		{
		nbBalle.text = "--";
		}
		
	}
	
	/// <summary>
	/// Armor swaps the body texture, recolours the health bar and restores up to 100 health.
	/// </summary>
	public virtual void bonusArmure()
	{
		meshchar.Find("corps").renderer.material.mainTexture = texturearmure;
		healthbar.changeColor(true);
		hasArmor = true;
		
		regen(100);
	}
	
	/// <summary>
	/// Each call sets the multiplier to 2 and starts its own 10-second countdown; for example,
	/// bonuses at t=0 and t=5 keep double damage until t=15.
	/// </summary>
	public virtual void bonusDamageAdd()
	{
		bonusdamage = 2;
		bonusdamagecount++;
		StartCoroutine(bonusDamageCoroutine());
	}
	
	/// <summary>
	/// Decrements the shared count after 10 seconds and resets the multiplier only when no other
	/// bonus is still running.
	/// </summary>
	private IEnumerator bonusDamageCoroutine()
	{
		yield return new WaitForSeconds(10);
		if (--bonusdamagecount == 0)
			bonusdamage = 1;
	}
	
	public virtual void updateTextBullet()
	{
		nbBalle.text= string.Format("{0}", weapon.getcurrMunition().ToString());
	}
	
	/// <summary>
	/// Draws the weapon's reach from the player along local x in the facing direction; the point is
	/// in local space, so the object's scale affects its length.
	/// </summary>
	public virtual void OnDrawGizmos() {
	Gizmos.DrawLine (transform.position, transform.TransformPoint(dir * Vector3.right * weapon.getDistance()));
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	// Chooses the arm pose by hand type: 1 is pistol or bat, 2 is rifle or gatling (id 10), 3 is
	// dual, and any other value uses the pistol pose; the IsPlaying checks keep each clip from
	// restarting every frame.
	if(weapon != null)
	{
	
		//select the right stand animation
		switch (weapon.getHandType())
		{
			case 1:
				if(weapon.getType() != TypeWeapon.cac)
				{
					if(!meshchar.animation.IsPlaying("idlepistol"))
						meshchar.animation.Play("idlepistol");
				}
				else
				{
					if(!meshchar.animation.IsPlaying("idlebatte"))
						meshchar.animation.Play("idlebatte");
				}
				break;
			case 2:
				if(weapon.getWeaponId() != 10)
				{
					if(!meshchar.animation.IsPlaying("idleak"))
					meshchar.animation.Play("idleak");
				}
				else
				{
					if(!meshchar.animation.IsPlaying("idlegatling"))
						meshchar.animation.Play("idlegatling");
				}
				break;
			case 3:
				if(weapon.getWeaponId() != 10 && !meshchar.animation.IsPlaying("idledual"))
					meshchar.animation.Play("idledual");
				break;
			default:
				if(!meshchar.animation.IsPlaying("idlepistol"))
					meshchar.animation.Play("idlepistol");
				break;
		}
		}
		//slow when hit
		if(isHit)
		{
			// doDamage halves speed and restarts timerhit; when that timer finishes, speed returns
			// to basespeed.
			timerhit.updateTimer(Time.deltaTime);			
			if(timerhit.isDone())
			{
				isHit = false;
				speed = basespeed;
				timerhit.resetTimer();
			}
		}
		
		
		
		//deplacement axe x	
		if(isMoving)
		{
			// Moves by speed × deltaTime in the facing direction, then clamps; for example, speed
			// 20, dt 0.02 and dir -1 move 0.4 units left, and a result below limiteinf is snapped
			// to limiteinf.
			transform.position = new Vector3(transform.position.x + Time.deltaTime*speed *dir, transform.position.y, transform.position.z);
			if(transform.position.x >= limitesup)
				transform.position = new Vector3(limitesup, transform.position.y, transform.position.z);
			
			else if (transform.position.x <= limiteinf)
				transform.position = new Vector3(limiteinf, transform.position.y, transform.position.z);	
				
			if(!meshchar.animation.IsPlaying("walk"))
				meshchar.animation.Play("walk");
		} else
		{
			if(!meshchar.animation.IsPlaying("idle"))
				meshchar.animation.Play("idle");
		}
		
		
		//CAC
		if(shouldattackcac)
		{
			// A swing starts when no swing is pending and the melee cooldown is done; the raycast
			// with weaponcac happens on a later frame once the delay timer completes, and the
			// delay timer only advances while it is still running.
			if(!isDelaying && timerWeaponCac.isDone())
			{
				timerWeaponCac.resetTimer();
				timerWeaponCacDelay.resetTimer();
				isDelaying = true;
				meshchar.animation["attackbatte"].time = 0;
				meshchar.animation.Play("attackbatte");
			}
			
			if(isDelaying && timerWeaponCacDelay.isDone())
			{
				
				doActionRaycast(weaponcac);
				timerWeaponCacDelay.resetTimer();
				timerWeaponCacDelay.setTimer(timerWeaponCacDelay.getTimeout()/2);
				isDelaying = false;
			}
			else
			{
			timerWeaponCacDelay.updateTimer(Time.deltaTime);
			}
			
		}
		else
			
		//attack
		if(shouldfire && timerWeapon.isDone())
		{
					
			// The ray hit is applied before the cooldown restarts, so at most one shot fires per
			// reload period.
			doActionRaycast(weapon);
					
			timerWeapon.resetTimer();
			
			//on gere l'anim du perso en attack
			switch (weapon.getWeaponId())
			{
				case 1:
					meshchar.animation["attackpistol"].time = 0;
					meshchar.animation.Play("attackpistol");
					if(staticvar.hasSound)
					{
						soundManager[1].Stop();
						soundManager[1].time =0;
						soundManager[1].Play();
					}
					break;
				case 2:
					meshchar.animation["attackak"].time = 0;
					meshchar.animation.Play("attackak");
					if(staticvar.hasSound)
					{
						soundManager[0].Stop();
						soundManager[0].time =0;
						soundManager[0].Play();
					}
					break;
				case 3:
					meshchar.animation["attackbatte"].time = 0;
					meshchar.animation.Play("attackbatte");
					break;
				
				case 4:
					meshchar.animation["attackak"].time = 0;
					meshchar.animation.Play("attackak");
					if(staticvar.hasSound)
					{
						soundManager[2].Stop();
						soundManager[2].time =0;
						soundManager[2].Play();
					}
					break;
				
				case 5:
					meshchar.animation["attackpistol"].time = 0;
					meshchar.animation.Play("attackpistol");					
					if(staticvar.hasSound)
					{
						soundManager[1].Stop();
						soundManager[1].time =0;
						soundManager[1].Play();
					}
					break;
				
				case 6:
					meshchar.animation["attackak"].time = 0;
					meshchar.animation.Play("attackak");
					if(staticvar.hasSound)
					{
						soundManager[1].Stop();
						soundManager[1].time =0.2f;
						soundManager[1].Play();
					}
					break;
				case 7:
					meshchar.animation["attackpistol"].time = 0;
					meshchar.animation.Play("attackpistol");
					if(staticvar.hasSound)
					{
						soundManager[1].Stop();
						soundManager[1].time =0;
						soundManager[1].Play();
					}
					break;
					
				case 8:
					//dualuzi
					if(!meshchar.animation.IsPlaying("attackdual"))
					{
						meshchar.animation["attackdual"].time = 0;
						meshchar.animation.Play("attackdual");
					}
					
					if(staticvar.hasSound)
					{
						soundManager[1].Stop();
						soundManager[1].time =0;
						soundManager[1].Play();
					}
					break;
			case 9:
					
					meshchar.animation["attackak"].time = 0;
					meshchar.animation.Play("attackak");
					if(staticvar.hasSound)
					{
						soundManager[1].Stop();
						soundManager[1].time =0.2f;
						soundManager[1].Play();
					}
					break;
				case 10:
					//gatling
					meshchar.animation["attackgatling"].time = 0;
					meshchar.animation.Play("attackgatling");
					if(staticvar.hasSound)
					{
						soundManager[2].Stop();
						soundManager[2].time =0.2f;
						soundManager[2].Play();
					}
					break;
				default:
				break;
			
			}
			
			//ammo level
			if(weapon.getType() != TypeWeapon.cac)
			{
			weapon.removeMunition(1);
			updateTextBullet();
			
			if(weapon.getcurrMunition() == 0)
			{
				switchWeapon(3);
				nbBalle.text=  "--";
			}
			
			bulletCase();
			
			//firing the flash
			if(weapon.getHandType() != 3)
			{
				// Weapons with a reload time under 0.2 s call fire with half of it, so a 0.1 s
				// reload gives fire(0.05); slower weapons call reset with 0.1 instead.
				if(weapon.getReloadTime() < 0.2f)
					flash.fire(weapon.getReloadTime()/2);
					else flash.reset(0.1f);
			}
			else
			{
			//dual weapon flash
			flash.fire(weapon.getReloadTime()/2);
			// When the switch timer is done, the flash moves to the other dual anchor and
			// currflash flips between 0 and 1.
			if(timerswitchflash.isDone())
			{
				timerswitchflash.resetTimer();

			if(currflash == 0)
			{
			
				flash.transform.parent = flashpos1.transform.parent;
				flash.transform.localPosition = flashpos1.transform.localPosition;
				flash.transform.localRotation = flashpos1.transform.localRotation;
				flash.transform.localScale = flashpos1.transform.localScale;
				currflash = 1;
		
				}
				else
				{
				
				flash.transform.parent = flashpos2.transform.parent;
				flash.transform.localPosition = flashpos2.transform.localPosition;
				flash.transform.localRotation = flashpos2.transform.localRotation;
				flash.transform.localScale = flashpos2.transform.localScale;
				currflash = 0;
				}
			}
				
			}
			
			}
		}
		
		
		//timer
		
		timerWeapon.updateTimer(Time.deltaTime);
		timerWeaponCac.updateTimer(Time.deltaTime);
		timerswitchflash.updateTimer(Time.deltaTime);
	}
	
	/// <summary>
	/// Shared by both facing directions; it starts at 0, so the first dual shell comes from the
	/// pos2 anchor.
	/// </summary>
	private int alternateshell;
	
	/// <summary>
	/// Single-hand weapons emit one shell from the emitter on the facing side; dual weapons first
	/// move that emitter to the other anchor, alternating shot by shot.
	/// </summary>
	public virtual void bulletCase()
	{
		if(weapon.getHandType() != 3)
		{
			if(dir == 1)
			particleBulletShellRight.Emit(1);
			else
			particleBulletShellLeft.Emit(1);
		}
		else
		{
			//dual
			if(dir == 1)
			{
				if(alternateshell !=0)
				{
					particleBulletShellRight.transform.parent = rightdualarticlebulletpos1;
					particleBulletShellRight.transform.localPosition = Vector3.zero;
					particleBulletShellRight.transform.localRotation = Quaternion.identity;
					alternateshell =0;
				}
				else
				{
					particleBulletShellRight.transform.parent = rightdualarticlebulletpos2;
					particleBulletShellRight.transform.localPosition = Vector3.zero;
					particleBulletShellRight.transform.localRotation = Quaternion.identity;
					alternateshell = 1;
				}
			
				particleBulletShellRight.Emit(1);
			}
			else
			{
				if(alternateshell !=0)
				{
					particleBulletShellLeft.transform.parent = leftdualarticlebulletpos1;
					particleBulletShellLeft.transform.localPosition = Vector3.zero;
					particleBulletShellLeft.transform.localRotation = Quaternion.identity;
					alternateshell =0;
				}
				else
				{
					particleBulletShellLeft.transform.parent = leftdualarticlebulletpos2;
					particleBulletShellLeft.transform.localPosition = Vector3.zero;
					particleBulletShellLeft.transform.localRotation = Quaternion.identity;
					alternateshell = 1;
				}
				
				particleBulletShellLeft.Emit(1);
			}
		}
		
	
	}
	
	/// <summary>
	/// Spawns the bullet prefab at spawnBullet, aimed along its forward vector times dir, then
	/// ejects a shell.
	/// </summary>
	public virtual void doActionBullet()
	{
		//instanciation de la balle, destruction auto a la fin de sa vie ( voir script)
		Instantiate(prefabBullet, spawnBullet.position,Quaternion.LookRotation(spawnBullet.forward * dir));
		
		bulletCase();
		
		}
		
		/// <summary>
		/// Casts a ray against layer 12 only (mask 1&lt;&lt;12), starting 10 units behind the
		/// player and extending 10 units past the weapon's reach, so enemies overlapping the player
		/// are still caught; for dir 1 and a reach of 30, it runs from local x -10 for 40 units.
		/// </summary>
		public virtual	
		void doActionRaycast(weapon weapon)
		{
		
		//1 raycast devant
		RaycastHit[] hits = null;
		//creer les raycast par script
		
		float offsetforraycast = 10;
			
		//puis on en rajoute pour chaque element
		hits = Physics.RaycastAll(transform.TransformPoint(-dir*offsetforraycast, 0, 0),transform.TransformDirection(Vector3.right*dir),weapon.getDistance() + offsetforraycast, 1<<12);
	
		
			
		
		//triée par distance
		System.Array.Sort(hits, (x, y) => System.Math.Sign(Comparison(x, y)));
		// Hits are sorted nearest first by x distance, and this counts the enemies damaged; when
		// it reaches getPierce the method returns, so with pierce 2 and three enemies ahead only
		// the two nearest are hurt, and with pierce 0 no one is.
		var piercemineur = 0;
		
		
			
		
		
		//on regarde l hit tel que hit
		for(int i = 0; i < hits.Length; i++)
		{
			
			// Hits behind the player, which the backward ray start can produce, are skipped and
			// don't count toward pierce.
			if(piercemineur == weapon.getPierce())
				return;
			else
			
			if(dir == -1 && hits[i].transform.position.x  > transform.position.x ||
				dir == 1 && hits[i].transform.position.x < transform.position.x )
				continue; //next enemy
			
			//check damage mvt  ( the same than the particle the blood)
			GameObject o = PoolManager.instance.GetObjectForType("sang1",true);
			// A blood effect is taken from the pool; if the pool is empty, the hit is only logged
			// and the enemy still takes damage, just without bleeding.
			sangBleedDebut sang = null;
			if(o != null)
			{
			Transform bloodobj = o.transform;
			sang = bloodobj.GetComponent("sangBleedDebut") as sangBleedDebut;
			sang.reset();
			
			// The contact point is shifted by a random offset along the hit object's up axis and
			// stored in that object's local space.
			Vector3 contactvect = hits[i].transform.InverseTransformPoint(hits[i].point - hits[i].transform.up *Random.RandomRange(-2,2));
			
			// A new empty child of the hit enemy marks the contact point, so the blood effect can
			// follow the enemy as it moves; the blood is placed 1 unit lower in z than that point.
			GameObject positioninparentobj = new GameObject(); 
			positioninparentobj.transform.parent = hits[i].transform;
			positioninparentobj.transform.localPosition = contactvect;
			
			sang.follow = positioninparentobj.transform;
			
			bloodobj.position = positioninparentobj.transform.position - new Vector3(0,0,1.0f);
			bloodobj.rotation = Quaternion.identity;
			o.active = true;
			}
			else
			{
			Debug.Log("no more pooled object of sang1");
			}
				
			// Damage is the weapon's damage times bonusdamage, so 10 becomes 20 during a bonus;
			// only weapons of type cac also knock the enemy back.
			character enemycontacted = hits[i].transform.GetComponent("character") as character; 
			if(sang!=null)
			enemycontacted.addBleed(sang);
			enemycontacted.doDamage(weapon.getDmg() * bonusdamage);
			
			if(weapon.getType() == TypeWeapon.cac)
				enemycontacted.knockback();
		
				
			
			//
			piercemineur++;
		}		
	}
	/// <summary>
	/// Returns the difference of the two hits' absolute x distances from the player; the sorter
	/// uses only its sign, so nearer hits come first.
	/// </summary>
	public virtual
	float Comparison(RaycastHit x,RaycastHit y) { 
		
		float xd = Mathf.Abs(x.transform.position.x -transform.position.x);
		float yd = Mathf.Abs(y.transform.position.x - transform.position.x);
		return xd - yd;
		}
		
		
	
	/// <summary>
	/// After base damage, the health fraction is clamped at zero for the bar (40/100 gives 0.4,
	/// -10/100 gives 0); the hit timer restarts and speed halves until Update restores it.
	/// </summary>
	public override void doDamage(float rawDamage)
	{
		base.doDamage(rawDamage);
		float currhealthepourcent =health/maxhealth;
		if(currhealthepourcent < 0)
			currhealthepourcent = 0;
			
		healthbar.setHealth(currhealthepourcent);
		timerhit.resetTimer();	
		isHit = true;
		speed = basespeed / 2;
	
	}
	
	/// <summary>
	/// The parameter shadows the health field, so the bar reads this.health after base.regen.
	/// </summary>
	public override void regen(float health)
	{
		base.regen(health);
		
		//set health bar
		float currhealthepourcent =this.health/maxhealth;
		healthbar.setHealth(currhealthepourcent);
		
	}
	
	/// <summary>
	/// Listeners are told of the death only when no armor absorbed it.
	/// </summary>
	public override void deathMessage()
	{
		if(!hasArmor)
		{
		foreach(CharacterListener listener in listeListener)
			{
				listener.characterDied(this);
			}
		}
	}
	
	/// <summary>
	/// Without armor, disabling the component stops Update and the input flags, and the level
	/// timer, end-of-game fade and all bleeding are stopped; with armor, the armor is used up and
	/// full health is restored instead.
	/// </summary>
	public override void deathEffect()
	{
		if(!hasArmor)
		{
		particleBlood.instance.transform.position = transform.position + new Vector3(0,8,0);
		particleBlood.instance.Play();
		meshchar.animation.Play("death");
		meshchar.Find("corps").renderer.material.mainTexture = textureDead;
		//perso can't accept any command
		enabled = false;
		dead = true;
		//end game stop spawning
		
		timerniveau timerniveau = GameObject.Find("timerniveau").GetComponent("timerniveau") as timerniveau;
		timerniveau.stop();
		
		gamestartend endgamemng = GameObject.Find("fadingplane").GetComponent("gamestartend") as gamestartend;
		endgamemng.end();
		
		//stop bleeding
		foreach(sangBleedDebut s in listesang)
		{
			s.stopBleeding();
		}
		}
		else//armure broke
		{
			hasArmor=false;
			//add full health
			regen(100);
			healthbar.changeColor(false);
			meshchar.Find("corps").renderer.material.mainTexture = texturenormal;
		}
	}

	

	/// <summary>
	/// Ignored once dead; sets the left-facing scale and dir, and eases the camera to the left
	/// slide marker's local position over one second.
	/// </summary>
	public virtual void beginLeft()
	{
		if(dead)
			return;
		isMoving= true;
		meshPerso.localScale = new Vector3(scaleinit, meshPerso.localScale.y, meshPerso.localScale.z);
		dir = -1;
		
		iTween.MoveTo (camobj,iTween.Hash("position",camslideleft.transform.localPosition,"islocal",true,"time",1));
	}
	
	/// <summary>
	/// Mirrors beginLeft, with a negative x-scale and the right camera marker.
	/// </summary>
	public virtual void beginRight()
	{
		if(dead)
			return;
		isMoving = true;
		meshPerso.localScale = new Vector3(- scaleinit, meshPerso.localScale.y, meshPerso.localScale.z);
		dir = 1;
		
		iTween.MoveTo (camobj,iTween.Hash("position",camslideright.transform.localPosition,"islocal",true,"time",1));
	}
	
	public virtual void doActionDown()
	{
		shouldfire = true;
	}
	
	public virtual void doActionUp()
	{
		shouldfire = false;
	}
	
	/// <summary>
	/// If the current weapon's model is not the melee model, this ends the melee mode; otherwise
	/// the current weapon is the bat itself, so it stops firing instead.
	/// </summary>
	public virtual void doActionCacUp()
	{
	if(meshchar.animation.IsPlaying("attackbatte"))
	meshchar.animation.Stop("attackbatte");
	
		if(rendererweaponcac != rendererweapon)
			{
				rendererweaponcac.enabled = false;
				rendererweapon.enabled = true;
				shouldattackcac = false;
				isDelaying = false;
			}
			else
			{
				rendererweaponcac.enabled = false;
				rendererweapon.enabled = true;
				shouldfire = false;
			}
	}
	
	/// <summary>
	/// Shows the melee model; with a gun equipped it hides the gun and enters melee mode, otherwise
	/// the held bat attacks through the normal fire path.
	/// </summary>
	public virtual void doActionCacDown()
	{
		rendererweaponcac.enabled = true;
			if(rendererweaponcac != rendererweapon)
			{
				rendererweapon.enabled = false;
				
				shouldattackcac = true;
			}
			else
			{
			shouldfire = true;
			}
	}

	/// <summary>
	/// The vertical and per-frame direction handlers have no effect for this character.
	/// </summary>
	public virtual void beginUp() {}
	public virtual void beginDown() {}

	public virtual void doLeft() {}
	public virtual void doRight() {}
	public virtual void doUp() {}
	public virtual void doDown() {}

	/// <summary>
	/// Either end handler stops movement, whichever direction began it.
	/// </summary>
	public virtual void endLeft()
	{
		isMoving = false;
		
	}
	public virtual void endRight()
	{
		
		isMoving = false;
	}
	public virtual void endUp() {}
	public virtual void endDown() {}
}
