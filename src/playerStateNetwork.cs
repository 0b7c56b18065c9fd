/*
 * Runs one networked player character in a side-scrolling shooter, with the same component on the
 * owning client and on every remote copy, and networkView.isMine splitting their work. Input
 * callbacks set dir, isMoving, shouldfire and shouldattackcac, and OnSerializeNetworkView streams
 * the first three from the owner to the other copies. Each frame, Update reads those flags to move
 * the character along x between two scene markers and to pick its animations. It also fires
 * raycast attacks on timers and plays flash and shell effects. Weapon changes, armor, damage and
 * death travel as RPCs so every copy changes its model, while only the owner touches the HUD
 * (health bar, ammo text, weapon icon).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves as both the input target (the actionObject and movableObject callbacks at the end) and
/// the networked state holder; Awake and Init must run before Update, which reads fields they fill.
/// </summary>
[Serializable]
public class playerStateNetwork : character, actionObject, movableObject
{
	[HideInInspector]
	public bool isMoving;

	/// <summary>
	/// Facing and movement sign: -1 is left and 1 is right. It multiplies movement, the gizmo line
	/// and the attack ray, and it is streamed to remote copies as a short.
	/// </summary>
	private int dir;

	private Transform meshPerso;

	/// <summary>
	/// Original x scale of the mesh; facing right negates it to mirror the model, and facing left
	/// restores it.
	/// </summary>
	private float scaleinit;

	private Transform spawnBullet;

	public Transform prefabBullet;

	public Transform prefabCase;

	public ParticleSystem particleBulletShellRight;

	public ParticleSystem particleBulletShellLeft;

	/// <summary>
	/// Two shell-ejection points per side; the second ones are used only by two-handed weapons
	/// (hand type 3), which alternate between them in bulletCase.
	/// </summary>
	private Transform leftdualarticlebulletpos1;

	private Transform leftdualarticlebulletpos2;

	private Transform rightdualarticlebulletpos1;

	private Transform rightdualarticlebulletpos2;

	public weapon weapon;

	public weapon weaponcac;

	private Renderer rendererweaponcac;

	private Renderer rendererweapon;

	private Renderer rendererweapon2;

	public GUIText nbBalle;

	public bool shouldfire;

	public bool shouldattackcac;

	private timer timerWeapon;

	private timer timerWeaponCac;

	/// <summary>
	/// Delay between the start of a melee swing and the moment its raycast lands; isDelaying is
	/// true while a swing waits for it.
	/// </summary>
	private timer timerWeaponCacDelay;

	private bool isDelaying;

	public Transform prefabSang;

	public weaponflash flash;

	private Transform flashpos1;

	private Transform flashpos2;

	/// <summary>
	/// Paces how often the muzzle flash jumps between the two guns of a hand-type-3 weapon;
	/// currflash holds which gun gets it next.
	/// </summary>
	private timer timerswitchflash;

	private int currflash;

	/// <summary>
	/// Weapon models currently shown; DoSwitchWeapon hides them before showing the new ones.
	/// lastWeapon2 is set only for two-handed weapons.
	/// </summary>
	public GameObject lastWeapon;

	public GameObject lastWeapon2;

	/// <summary>
	/// The client's own player: set in Awake only on the copy whose networkView is owned locally.
	/// </summary>
	[NonSerialized]
	public static playerStateNetwork player;

	/// <summary>
	/// AudioSources on the "son" child; playAnimWeapon reads indexes 0 to 2, so that child needs at
	/// least three.
	/// </summary>
	private AudioSource[] soundManager;

	/// <summary>
	/// World x bounds read from the "limiteinf" and "limitesup" scene objects; movement is clamped
	/// to them on both owner and extrapolating remote copies.
	/// </summary>
	private float limiteinf;

	private float limitesup;

	private healthbar healthbar;

	private typearmeicone iconearme;

	public Texture textureDead;

	/// <summary>
	/// Damage multiplier for doActionRaycast: 2 while any damage bonus is running, else 1.
	/// bonusdamagecount counts the running bonus coroutines.
	/// </summary>
	private float bonusdamage = 1;
	private int bonusdamagecount;

	public GameObject camobj;

	public GameObject camslideright;

	public GameObject camslideleft;

	public Texture texturenormal;

	public Texture texturearmure;

	/// <summary>
	/// While true, a lethal hit removes the armor instead of killing, and deathMessage does not
	/// notify listeners.
	/// </summary>
	private bool hasArmor;

	/// <summary>
	/// Shell particle textures: index 0 for most weapons and index 1 for weapon id 4, chosen in
	/// DoSwitchWeapon.
	/// </summary>
	public Texture[] particleBullet;

	private Transform brasdroit;

	private Transform maindroite;

	private Transform brasgauche;

	private Transform corps;

	public NetworkInterpolatedTransform networkinterpolate;

	/// <summary>
	/// Every instance, owned or remote, is added in Awake.
	/// </summary>
	[NonSerialized]
	public static List<playerStateNetwork> playerList = new List<playerStateNetwork>();

	private int alternateshell;

	/// <summary>
	/// The owner grabs HUD objects and registers with the touch controls; remote copies delete
	/// their napalm spawn point and camera so each client keeps a single camera. Registration and
	/// Init come after that split because Init also branches on ownership.
	/// </summary>
	public override void Awake()
	{
		Debug.Log("awake playerstate");
		base.Awake();
		if (networkView.isMine)
		{
			player = this;
			healthbar = GameObject.Find("viepleine").GetComponent("healthbar") as healthbar;
			iconearme = GameObject.Find("typearmeicone").GetComponent("typearmeicone") as typearmeicone;
			ScreenTouchNetwork screenTouchNetwork = GameObject.Find("GUInetwork").GetComponent("ScreenTouchNetwork") as ScreenTouchNetwork;
			screenTouchNetwork.setPlayerToMove();
		}
		else
		{
			UnityEngine.Object.Destroy(transform.Find("napalmspawn").gameObject);
			UnityEngine.Object.Destroy(camobj);
		}
		playerList.Add(this);
		Init();
	}

	/// <summary>
	/// Wires the character to scene and child objects by name, so any missing name throws here. It
	/// needs weapon to be non-null already, since it reads its ammo and reload time.
	/// </summary>
	public virtual void Init()
	{
		GameObject bulletleft = GameObject.Find("bulletparticleleft");
		GameObject bulletright = GameObject.Find("bulletparticleright");
		// The owner reuses the scene's shell emitters; remote copies clone them so each character
		// has its own pair to re-parent.
		if (!networkView.isMine)
		{
			bulletleft = (GameObject)UnityEngine.Object.Instantiate(bulletleft);
			bulletright = (GameObject)UnityEngine.Object.Instantiate(bulletright);
		}
		bulletleft.transform.parent = transform.Find("bulletparticleleftpos");
		bulletleft.transform.localPosition = new Vector3(0f, 0f, 0f);
		bulletleft.transform.localRotation = Quaternion.identity;
		bulletright.transform.parent = transform.Find("bulletparticlerightpos");
		bulletright.transform.localPosition = new Vector3(0f, 0f, 0f);
		bulletright.transform.localRotation = Quaternion.identity;
		leftdualarticlebulletpos1 = transform.Find("bulletparticleleftpos").transform;
		leftdualarticlebulletpos2 = transform.Find("bulletparticleleftpos2").transform;
		rightdualarticlebulletpos1 = transform.Find("bulletparticlerightpos").transform;
		rightdualarticlebulletpos2 = transform.Find("bulletparticlerightpos2").transform;
		particleBulletShellLeft = (ParticleSystem)bulletleft.GetComponent(typeof(ParticleSystem));
		particleBulletShellRight = (ParticleSystem)bulletright.GetComponent(typeof(ParticleSystem));
		meshPerso = transform.FindChild("perso");
		meshchar = meshPerso.FindChild("meshchar");
		soundManager = transform.FindChild("son").gameObject.GetComponents<AudioSource>();
		nbBalle = GameObject.Find("nombreballe").guiText;
		// Only the owner writes the shared ammo text, so remote copies do not overwrite the local
		// HUD.
		if (networkView.isMine) nbBalle.text = weapon.getcurrMunition().ToString();
		limiteinf = GameObject.Find("limiteinf").transform.position.x;
		limitesup = GameObject.Find("limitesup").transform.position.x;
		isMoving = false;
		dir = -1;
		maxhealth = 100;
		health = 100;
		scaleinit = meshPerso.localScale.x;
		spawnBullet = GameObject.Find("m145spawn").transform;
		GameObject fireflash = transform.Find("fireflash").gameObject;
		flash = fireflash.GetComponent("weaponflash") as weaponflash;
		weaponcac = new weaponbatte();
		// Melee model renderer is found by "perso" plus the melee weapon name in this player's own
		// right hand, matching the naming used in DoSwitchWeapon.
		rendererweaponcac = meshchar.Find("Armature/corps_0/brasdroit/maindroite/perso" + weaponcac.getWeaponName()).renderer;
		timerswitchflash = new timer(1f);
		// Both melee timers use the melee weapon's reload time. The delay timer is given half of
		// it, so with a reload of 1 s the hit lands about 0.5 s after the swing starts.
		timerWeapon = new timer(weapon.getReloadTime());
		timerWeaponCac = new timer(weaponcac.getReloadTime());
		timerWeaponCacDelay = new timer(weaponcac.getReloadTime(), false);
		timerWeaponCacDelay.setTimer(weaponcac.getReloadTime() / 2f);
		brasdroit = meshchar.Find("Armature/corps_0/brasdroit");
		maindroite = meshchar.Find("Armature/corps_0/brasdroit/maindroite");
		brasgauche = meshchar.Find("Armature/corps_0/brasgauche");
		corps = meshchar.Find("Armature/corps_0");
		// The owner starts on weapon id 3 through the buffered RPC, so other clients, including
		// later joiners, run the same switch.
		if (networkView.isMine)
		{
			switchWeapon(3);
			setFireFlash(weapon.getType() == TypeWeapon.balle);
		}
		// Legacy animation layers: walk and idle on 1, weapon idle poses on 2, attacks on 3 and
		// death on 4. A higher layer takes precedence, so attacks override poses and death
		// overrides all.
		meshchar.animation["walk"].layer = 1;
		meshchar.animation["walk"].speed = 1f;
		meshchar.animation["idle"].layer = 1;
		meshchar.animation["idle"].speed = 0.2f;
		meshchar.animation["idlepistol"].layer = 2;
		meshchar.animation["idlepistol"].speed = 0.1f;
		// Mixing transforms limit these clips to the arm bones and their children, so legs keep
		// walking or idling underneath the weapon pose.
		meshchar.animation["idlepistol"].AddMixingTransform(brasdroit);
		meshchar.animation["idleak"].layer = 2;
		meshchar.animation["idleak"].speed = 0.1f;
		meshchar.animation["idleak"].AddMixingTransform(brasdroit);
		meshchar.animation["idleak"].AddMixingTransform(brasgauche);
		meshchar.animation["idlebatte"].layer = 2;
		meshchar.animation["idlebatte"].speed = 0.1f;
		meshchar.animation["idlebatte"].AddMixingTransform(brasdroit);
		meshchar.animation["idlebatte"].AddMixingTransform(brasgauche);
		meshchar.animation["idlegatling"].layer = 2;
		meshchar.animation["idlegatling"].speed = 0.1f;
		meshchar.animation["idlegatling"].AddMixingTransform(brasdroit);
		meshchar.animation["idlegatling"].AddMixingTransform(brasgauche);
		meshchar.animation["idledual"].layer = 2;
		meshchar.animation["idledual"].speed = 0.1f;
		meshchar.animation["idledual"].AddMixingTransform(brasdroit);
		meshchar.animation["idledual"].AddMixingTransform(brasgauche);
		meshchar.animation["attackpistol"].layer = 3;
		meshchar.animation["attackpistol"].AddMixingTransform(brasdroit);
		meshchar.animation["attackak"].layer = 3;
		meshchar.animation["attackak"].AddMixingTransform(brasdroit);
		meshchar.animation["attackak"].AddMixingTransform(brasgauche);
		meshchar.animation["attackgatling"].layer = 3;
		meshchar.animation["attackgatling"].AddMixingTransform(brasdroit);
		meshchar.animation["attackgatling"].AddMixingTransform(brasgauche);
		meshchar.animation["attackbatte"].layer = 3;
		meshchar.animation["attackbatte"].AddMixingTransform(brasdroit);
		meshchar.animation["attackbatte"].AddMixingTransform(brasgauche);
		meshchar.animation["attackdual"].layer = 3;
		meshchar.animation["attackdual"].speed = 3f;
		meshchar.animation["attackdual"].AddMixingTransform(brasdroit);
		meshchar.animation["attackdual"].AddMixingTransform(brasgauche);
		meshchar.animation["death"].layer = 4;
	}

	/// <summary>
	/// Streams only facing, moving and firing. Both branches must serialize in the same order
	/// (short, bool, bool), or remote copies read the values into the wrong fields.
	/// </summary>
	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if (stream.isWriting)
		{
			short dirvalue = (short)dir;
			bool moving = isMoving;
			bool firing = shouldfire;
			stream.Serialize(ref dirvalue);
			stream.Serialize(ref moving);
			stream.Serialize(ref firing);
		}
		else
		{
			short dirvalue = 0;
			bool moving = false;
			bool firing = false;
			stream.Serialize(ref dirvalue);
			stream.Serialize(ref moving);
			stream.Serialize(ref firing);
			dir = dirvalue;
			isMoving = moving;
			shouldfire = firing;
		}
	}

	public virtual void OnNetworkInstantiate(NetworkMessageInfo info)
	{
	}

	/// <summary>
	/// Re-parents the single flash object to the "posfireflash" marker of the current weapon model
	/// and copies its local pose, for bullet-type weapons only. For a name N the marker is
	/// "persoN/posfireflashN".
	/// </summary>
	public virtual void setFireFlash(bool useFlash)
	{
		if (useFlash)
		{
			// Hand type 2 holds the model on the left arm, hand type 3 uses two models, and any
			// other type uses the right hand.
			if (weapon.getHandType() != 3)
			{
				Transform weaponholder = null;
				if (weapon.getHandType() == 2)
				{
					weaponholder = brasgauche;
				}
				else
				{
					weaponholder = maindroite;
				}
				if (weaponholder == null)
				{
					Debug.Log("wtf");
				}
				if (weaponholder.Find("perso" + weapon.getWeaponName()) == null)
				{
					Debug.Log("wtf2");
				}
				GameObject pos = weaponholder.Find("perso" + weapon.getWeaponName() + "/posfireflash" + weapon.getWeaponName()).gameObject;
				flash.transform.parent = pos.transform.parent;
				flash.transform.localPosition = pos.transform.localPosition;
				flash.transform.localRotation = pos.transform.localRotation;
				flash.transform.localScale = pos.transform.localScale;
			}
			else
			{
				// Two-handed weapon: the markers are "persoN1/..." in the right hand and
				// "persoN2/..." on the left arm. Both are stored for Update to alternate between,
				// and the flash starts on the first.
				GameObject flash1 = maindroite.Find("perso" + weapon.getWeaponName() + "1/posfireflash" + weapon.getWeaponName() + "1").gameObject;
				GameObject flash2 = brasgauche.Find("perso" + weapon.getWeaponName() + "2/posfireflash" + weapon.getWeaponName() + "2").gameObject;
				flashpos1 = flash1.transform;
				flashpos2 = flash2.transform;
				flash.transform.parent = flash1.transform.parent;
				flash.transform.localPosition = flash1.transform.localPosition;
				flash.transform.localRotation = flash1.transform.localRotation;
				flash.transform.localScale = flash1.transform.localScale;
			}
		}
	}

	/// <summary>
	/// Sends the switch to every client, buffered, so a copy that joins later replays it.
	/// </summary>
	public virtual void switchWeapon(int which)
	{
		networkView.RPC("DoSwitchWeapon", RPCMode.AllBuffered, which);
	}

	[RPC]
	public virtual void DoSwitchWeapon(int which)
	{
		Debug.Log("switchweapon " + networkView.isMine);
		// Picking up the weapon already held only refills it by its base ammo; models, timers and
		// flash stay as they are.
		if (weapon.getWeaponId() == which)
		{
			weapon.addMunition(weapon.getBaseMunition());
		}
		else
		{
			// Shell texture resets to the default for every switch, and only id 4 replaces it. An
			// id outside 1 to 10 leaves weapon unchanged, but the rest of the switch still runs on
			// it.
			particleBulletShellRight.renderer.material.mainTexture = particleBullet[0];
			particleBulletShellLeft.renderer.material.mainTexture = particleBullet[0];
			switch (which)
			{
			case 1:
				weapon = new weaponPistol();
				break;
			case 2:
				weapon = new weaponak47();
				break;
			case 3:
				weapon = new weaponbatte();
				break;
			case 4:
				weapon = new weaponfusil();
				particleBulletShellRight.renderer.material.mainTexture = particleBullet[1];
				particleBulletShellLeft.renderer.material.mainTexture = particleBullet[1];
				break;
			case 5:
				weapon = new weaponuzi();
				break;
			case 6:
				weapon = new weapong36();
				break;
			case 7:
				weapon = new weaponbigpistol();
				break;
			case 8:
				weapon = new weapondualuzi();
				break;
			case 9:
				weapon = new weaponf47();
				break;
			case 10:
				weapon = new weapongatling();
				break;
			}
			// The weapon-type icon belongs to the local HUD, so only the owner updates it.
			if (networkView.isMine)
			{
				iconearme.switchTypeArme(weapon.getBulletType());
			}
			// For single-model weapons the shell emitters go back to their first positions,
			// undoing any alternation left by a two-handed weapon.
			if (weapon.getHandType() != 3)
			{
				particleBulletShellRight.transform.parent = rightdualarticlebulletpos1;
				particleBulletShellRight.transform.localPosition = new Vector3(0f, 0f, 0f);
				particleBulletShellRight.transform.localRotation = Quaternion.identity;
				particleBulletShellLeft.transform.parent = leftdualarticlebulletpos1;
				particleBulletShellLeft.transform.localPosition = new Vector3(0f, 0f, 0f);
				particleBulletShellLeft.transform.localRotation = Quaternion.identity;
				Transform weaponholder = null;
				if (weapon.getHandType() == 2)
				{
					weaponholder = brasgauche;
				}
				else
				{
					weaponholder = maindroite;
				}

				if (weaponholder == null)
				{
					Debug.Log("wtf");
				}
				if (weaponholder.Find("perso" + weapon.getWeaponName()) == null)
				{
					Debug.Log("wtf2");
				}
				GameObject weaponmodel = weaponholder.Find("perso" + weapon.getWeaponName()).gameObject;
				// The previous models are hidden before the new one is shown, so switching between
				// weapons that share a model still leaves it visible.
				if (lastWeapon != null)
				{
					lastWeapon.renderer.enabled = false;
				}
				if (lastWeapon2 != null)
				{
					lastWeapon2.renderer.enabled = false;
				}
				lastWeapon = weaponmodel;
				lastWeapon2 = null;
				rendererweapon = weaponmodel.renderer;
				rendererweapon.enabled = true;
			}
			else
			{
				GameObject weaponmodel1 = maindroite.Find("perso" + weapon.getWeaponName() + "1").gameObject;
				GameObject weaponmodel2 = brasgauche.Find("perso" + weapon.getWeaponName() + "2").gameObject;
				if (lastWeapon != null)
				{
					lastWeapon.renderer.enabled = false;
				}
				if (lastWeapon2 != null)
				{
					lastWeapon2.renderer.enabled = false;
				}
				lastWeapon = weaponmodel1;
				lastWeapon2 = weaponmodel2;
				rendererweapon = weaponmodel1.renderer;
				rendererweapon.enabled = true;
				rendererweapon2 = weaponmodel2.renderer;
				rendererweapon2.enabled = true;
				// The flash alternation interval is half the reload time. With a reload of 0.1 s
				// the switch timer reaches its 0.05 s well before the next shot, so each shot
				// moves the flash to the other gun.
				timerswitchflash.setTimeout(weapon.getReloadTime() / 2f);
			}
			// A fresh timer uses the new weapon's reload time, so a slow weapon's cooldown does
			// not carry over to the next one.
			timerWeapon = new timer(weapon.getReloadTime());
			setFireFlash(weapon.getType() == TypeWeapon.balle);
		}
		// The ammo text is the local player's HUD: a remote copy's switch leaves it alone.
		if (!networkView.isMine) return;
		if (weapon.getType() != TypeWeapon.cac)
		{
			updateTextBullet();
		}
		else
		{
			nbBalle.text = "--";
		}
	}

	public virtual void bonusArmure()
	{
		// RPCMode.All is not buffered, so clients joining later do not get the armor texture from
		// this call.
		networkView.RPC("bonusArmureRPC", RPCMode.All);
	}

	[RPC]
	public virtual void bonusArmureRPC()
	{
		meshchar.transform.Find("corps").renderer.material.mainTexture = texturearmure;
		hasArmor = true;
		// Only the owner has a healthbar reference. It tints the bar and calls regen with 100,
		// whose override then refreshes the bar.
		if (networkView.isMine)
		{
			healthbar.changeColor(true);
			regen(100f);
		}
	}

	public virtual void bonusArmureLose()
	{
		networkView.RPC("bonusArmureLoseRPC", RPCMode.All);
	}

	/// <summary>
	/// Reached from deathEffect when armor absorbs a lethal hit: the texture goes back to normal
	/// and the owner regenerates with 100.
	/// </summary>
	[RPC]
	public virtual void bonusArmureLoseRPC()
	{
		meshchar.transform.Find("corps").renderer.material.mainTexture = texturenormal;
		hasArmor = false;
		if (networkView.isMine)
		{
			regen(100f);
			healthbar.changeColor(false);
		}
	}

	/// <summary>
	/// Calling this again during the boost starts another coroutine; the multiplier goes back to 1
	/// only when the last one ends.
	/// </summary>
	public virtual void bonusDamageAdd()
	{
		bonusdamage = 2;
		bonusdamagecount++;
		StartCoroutine(bonusDamageCoroutine());
	}

	private IEnumerator bonusDamageCoroutine()
	{
		yield return new WaitForSeconds(10f);
		// Example: bonuses at t=0 and t=5 raise the count to 2; at t=10 it drops to 1 and the
		// multiplier stays 2; at t=15 it reaches 0 and the multiplier returns to 1.
		if (--bonusdamagecount == 0)
			bonusdamage = 1;
	}

	public virtual void updateTextBullet()
	{
		nbBalle.text = $"{weapon.getcurrMunition().ToString()}";
	}

	/// <summary>
	/// In the editor, draws the attack range: a line from the character along local x, dir times
	/// the weapon distance.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawLine(transform.position, transform.TransformPoint(dir * new Vector3(weapon.getDistance(), 0f, 0f)));
	}

	public virtual void Update()
	{
		// The owner flips its mesh in beginLeft and beginRight; remote copies have no input, so
		// they flip here from the streamed dir.
		if (!networkView.isMine)
		{
			if (dir == -1)
			{
				Vector3 localScale = meshPerso.localScale;
				localScale.x = scaleinit;
				meshPerso.localScale = localScale;
			}
			else
			{
				Vector3 localScale2 = meshPerso.localScale;
				localScale2.x = 0f - scaleinit;
				meshPerso.localScale = localScale2;
			}
		}
		// Keeps the layer-2 pose for the held weapon playing. Under hand type 2, weapon id 10
		// takes the gatling pose; under hand type 3, id 10 starts no pose.
		if (weapon != null)
		{
			switch (weapon.getHandType())
			{
			case 1:
				if (weapon.getType() != TypeWeapon.cac)
				{
					if (!meshchar.animation.IsPlaying("idlepistol"))
					{
						meshchar.animation.Play("idlepistol");
					}
				}
				else if (!meshchar.animation.IsPlaying("idlebatte"))
				{
					meshchar.animation.Play("idlebatte");
				}
				break;
			case 2:
				if (weapon.getWeaponId() != 10)
				{
					if (!meshchar.animation.IsPlaying("idleak"))
					{
						meshchar.animation.Play("idleak");
					}
				}
				else if (!meshchar.animation.IsPlaying("idlegatling"))
				{
					meshchar.animation.Play("idlegatling");
				}
				break;
			case 3:
				if (weapon.getWeaponId() != 10 && !meshchar.animation.IsPlaying("idledual"))
				{
					meshchar.animation.Play("idledual");
				}
				break;
			default:
				if (!meshchar.animation.IsPlaying("idlepistol"))
				{
					meshchar.animation.Play("idlepistol");
				}
				break;
			}
		}
		// damageRPC halves the owner's speed and sets isHit; full speed returns once timerhit
		// finishes.
		if (isHit)
		{
			timerhit.updateTimer(Time.deltaTime);
			if (timerhit.isDone())
			{
				isHit = false;
				speed = basespeed;
				timerhit.resetTimer();
			}
		}
		// Movement is dir times speed per second. Example: speed 20, dir -1 and a 0.05 s frame
		// move x by -1, then clamp to the scene bounds.
		if (isMoving)
		{
			if (networkView.isMine)
			{
				Vector3 position = base.transform.position;
				position.x = base.transform.position.x + Time.deltaTime * speed * dir;
				base.transform.position = position;
				if (base.transform.position.x > limitesup)
				{
					Vector3 position2 = base.transform.position;
					position2.x = limitesup;
					base.transform.position = position2;
				}
				else if (base.transform.position.x < limiteinf)
				{
					Vector3 position3 = base.transform.position;
					position3.x = limiteinf;
					base.transform.position = position3;
				}
			}
			else if (networkinterpolate.shouldExtrapolate)
			{
				// Remote copies move themselves only when the interpolation component asks for
				// extrapolation.
				Vector3 position4 = base.transform.position;
				position4.x = base.transform.position.x + Time.deltaTime * speed * dir;
				base.transform.position = position4;
				if (base.transform.position.x > limitesup)
				{
					Vector3 position5 = base.transform.position;
					position5.x = limitesup;
					base.transform.position = position5;
				}
				else if (base.transform.position.x < limiteinf)
				{
					Vector3 position6 = base.transform.position;
					position6.x = limiteinf;
					base.transform.position = position6;
				}
			}
			if (!meshchar.animation.IsPlaying("walk"))
			{
				meshchar.animation.Play("walk");
			}
		}
		else if (!meshchar.animation.IsPlaying("idle"))
		{
			meshchar.animation.Play("idle");
		}
		// Melee takes priority over ranged fire in the same frame. A swing starts when the melee
		// cooldown is done, and the hit raycast follows once the delay timer finishes, so the
		// swing and the damage are split over two steps.
		if (shouldattackcac)
		{
			if (!isDelaying && timerWeaponCac.isDone())
			{
				timerWeaponCac.resetTimer();
				timerWeaponCacDelay.resetTimer();
				isDelaying = true;
				meshchar.animation["attackbatte"].time = 0f;
				meshchar.animation.Play("attackbatte");
			}
			if (isDelaying && timerWeaponCacDelay.isDone())
			{
				doActionRaycast(weaponcac);
				timerWeaponCacDelay.resetTimer();
				// After the hit, the delay timer is given half its timeout again, re-arming the
				// same half-reload delay for the next swing.
				timerWeaponCacDelay.setTimer(timerWeaponCacDelay.getTimeout() / 2f);
				isDelaying = false;
			}
			else
			{
				// This timer advances only while the melee button is held, unlike the three timers
				// updated at the end of Update.
				timerWeaponCacDelay.updateTimer(Time.deltaTime);
			}
		}
		else if (shouldfire)
		{
			// Only the owner deals ranged damage and spends ammo; remote copies replay the
			// animation, shell and flash on their own cooldown.
			if (networkView.isMine)
			{
				if (timerWeapon.isDone())
				{
					doActionRaycast(weapon);
					timerWeapon.resetTimer();
					this.playAnimWeapon();
					// Melee-type weapons skip ammo, shells and flash.
					if (weapon.getType() != TypeWeapon.cac)
					{
						weapon.removeMunition(1);
						updateTextBullet();
						// Running dry switches back to weapon id 3, and the ammo text becomes
						// "--".
						if (weapon.getcurrMunition() == 0)
						{
							switchWeapon(3);
							nbBalle.text = "--";
						}
						bulletCase();
						if (weapon.getHandType() != 3)
						{
							// Fast weapons, with a reload under 0.2 s, call fire with half the
							// reload time; slower ones call reset with 0.1.
							if (weapon.getReloadTime() < 0.2f)
							{
								flash.fire(weapon.getReloadTime() / 2f);
							}
							else
							{
								flash.reset(0.1f);
							}
						}
						else
						{
							flash.fire(weapon.getReloadTime() / 2f);
							// Two-handed weapons move the flash to the other gun whenever
							// timerswitchflash has finished, toggling currflash between 0 and 1.
							if (timerswitchflash.isDone())
							{
								timerswitchflash.resetTimer();
								if (currflash == 0)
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
			}
			else if (timerWeapon.isDone())
			{
				// Remote firing mirrors the owner's effects, but with no raycast and no ammo
				// change.
				timerWeapon.resetTimer();
				this.playAnimWeapon();
				if (weapon.getType() != TypeWeapon.cac)
				{
					bulletCase();
					if (weapon.getHandType() != 3)
					{
						if (weapon.getReloadTime() < 0.2f)
						{
							flash.fire(weapon.getReloadTime() / 2f);
						}
						else
						{
							flash.reset(0.1f);
						}
					}
					else
					{
						flash.fire(weapon.getReloadTime() / 2f);
						if (timerswitchflash.isDone())
						{
							timerswitchflash.resetTimer();
							if (currflash == 0)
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
		}
		// Cooldowns advance after the checks, so after a long pause the first shot fires at once.
		timerWeapon.updateTimer(Time.deltaTime);
		timerWeaponCac.updateTimer(Time.deltaTime);
		timerswitchflash.updateTimer(Time.deltaTime);
	}

	/// <summary>
	/// Restarts the attack clip from time 0 so rapid shots replay it. For some weapon ids it also
	/// plays one of the AudioSources, which is stopped and rewound first so shots do not overlap.
	/// </summary>
	private void playAnimWeapon()
	{
		switch (weapon.getWeaponId())
		{
		case 1:
			meshchar.animation["attackpistol"].time = 0f;
			meshchar.animation.Play("attackpistol");
			// Sound plays only when staticvar.hasSound is set; the animations play either way.
			if (staticvar.hasSound)
			{
				soundManager[1].Stop();
				soundManager[1].time = 0f;
				soundManager[1].Play();
			}
			break;
		case 2:
			meshchar.animation["attackak"].time = 0f;
			meshchar.animation.Play("attackak");
			if (staticvar.hasSound)
			{
				soundManager[0].Stop();
				soundManager[0].time = 0f;
				soundManager[0].Play();
			}
			break;
		case 3:
			meshchar.animation["attackbatte"].time = 0f;
			meshchar.animation.Play("attackbatte");
			break;
		case 4:
			meshchar.animation["attackak"].time = 0f;
			meshchar.animation.Play("attackak");
			if (staticvar.hasSound)
			{
				soundManager[2].Stop();
				soundManager[2].time = 0f;
				soundManager[2].Play();
			}
			break;
		case 5:
			meshchar.animation["attackpistol"].time = 0f;
			meshchar.animation.Play("attackpistol");
			if (staticvar.hasSound)
			{
				soundManager[1].Stop();
				soundManager[1].time = 0f;
				soundManager[1].Play();
			}
			break;
		case 6:
			meshchar.animation["attackak"].time = 0f;
			meshchar.animation.Play("attackak");
			if (staticvar.hasSound)
			{
				soundManager[1].Stop();
				// These weapons start their sound 0.2 s into the clip rather than at the
				// beginning.
				soundManager[1].time = 0.2f;
				soundManager[1].Play();
			}
			break;
		case 7:
			meshchar.animation["attackpistol"].time = 0f;
			meshchar.animation.Play("attackpistol");
			if (staticvar.hasSound)
			{
				soundManager[1].Stop();
				soundManager[1].time = 0f;
				soundManager[1].Play();
			}
			break;
		case 8:
			// The dual attack clip plays at speed 3 and is not restarted while it runs, so fast
			// fire does not keep snapping it back to its first frame.
			if (!meshchar.animation.IsPlaying("attackdual"))
			{
				meshchar.animation["attackdual"].time = 0f;
				meshchar.animation.Play("attackdual");
			}
			if (staticvar.hasSound)
			{
				soundManager[1].Stop();
				soundManager[1].time = 0f;
				soundManager[1].Play();
			}
			break;
		case 9:
			meshchar.animation["attackak"].time = 0f;
			meshchar.animation.Play("attackak");
			if (staticvar.hasSound)
			{
				soundManager[1].Stop();
				soundManager[1].time = 0.2f;
				soundManager[1].Play();
			}
			break;
		case 10:
			meshchar.animation["attackgatling"].time = 0f;
			meshchar.animation.Play("attackgatling");
			if (staticvar.hasSound)
			{
				soundManager[2].Stop();
				soundManager[2].time = 0.2f;
				soundManager[2].Play();
			}
			break;
		}
	}

	/// <summary>
	/// Emits one shell on the facing side. Two-handed weapons alternate between the two ejection
	/// points on that side: with alternateshell at 0 the emitter moves to position 2 and the value
	/// becomes 1, and the next shot moves it back to position 1.
	/// </summary>
	public virtual void bulletCase()
	{
		if (weapon.getHandType() != 3)
		{
			if (dir == 1)
			{
				particleBulletShellRight.Emit(1);
			}
			else
			{
				particleBulletShellLeft.Emit(1);
			}
		}
		else if (dir == 1)
		{
			if (alternateshell != 0)
			{
				particleBulletShellRight.transform.parent = rightdualarticlebulletpos1;
				particleBulletShellRight.transform.localPosition = new Vector3(0f, 0f, 0f);
				particleBulletShellRight.transform.localRotation = Quaternion.identity;
				alternateshell = 0;
			}
			else
			{
				particleBulletShellRight.transform.parent = rightdualarticlebulletpos2;
				particleBulletShellRight.transform.localPosition = new Vector3(0f, 0f, 0f);
				particleBulletShellRight.transform.localRotation = Quaternion.identity;
				alternateshell = 1;
			}
			particleBulletShellRight.Emit(1);
		}
		else
		{
			if (alternateshell != 0)
			{
				particleBulletShellLeft.transform.parent = leftdualarticlebulletpos1;
				particleBulletShellLeft.transform.localPosition = new Vector3(0f, 0f, 0f);
				particleBulletShellLeft.transform.localRotation = Quaternion.identity;
				alternateshell = 0;
			}
			else
			{
				particleBulletShellLeft.transform.parent = leftdualarticlebulletpos2;
				particleBulletShellLeft.transform.localPosition = new Vector3(0f, 0f, 0f);
				particleBulletShellLeft.transform.localRotation = Quaternion.identity;
				alternateshell = 1;
			}
			particleBulletShellLeft.Emit(1);
		}
	}

	/// <summary>
	/// Spawns the bullet prefab at the shared "m145spawn" point, turned by dir, and ejects a shell.
	/// </summary>
	public virtual void doActionBullet()
	{
		UnityEngine.Object.Instantiate(prefabBullet, spawnBullet.position, Quaternion.LookRotation(spawnBullet.forward * dir));
		bulletCase();
	}

	/// <summary>
	/// Casts along local x from 10 units behind the character with length distance plus 10, so
	/// targets overlapping the character are still caught. The hits are sorted nearest-first by x
	/// distance, and those behind are skipped. The first hits up to the pierce count take damage
	/// times bonusdamage.
	/// </summary>
	public virtual void doActionRaycast(weapon weapon)
	{
		RaycastHit[] hits = null;
		float offsetforraycast = 10f;
		hits = Physics.RaycastAll(transform.TransformPoint(-dir * offsetforraycast, 0f, 0f), transform.TransformDirection(Vector3.right * dir), weapon.getDistance() + offsetforraycast, 4096);
		// Array.Sort needs an int comparison; Math.Sign keeps small float differences such as 0.4
		// from truncating to 0 and counting as a tie.
		Array.Sort(hits, delegate(RaycastHit x, RaycastHit y)
		{
			return Math.Sign(Comparison(x, y));
		});
		int nbhit = 0;
		for (int i = 0; i < hits.Length; i++)
		{
			// Example: with pierce 2 and targets 5, 12 and 20 units ahead, only the first two are
			// damaged.
			if (nbhit == weapon.getPierce())
			{
				break;
			}
			// The ray starts behind the character, so hits on the far side of its x position are
			// ignored.
			if ((dir == -1 && hits[i].transform.position.x > transform.position.x) || (dir == 1 && hits[i].transform.position.x < transform.position.x))
			{
				continue;
			}
			// Each hit on the masked layer is expected to carry a character component; melee hits
			// also knock the target back.
			character character = hits[i].transform.GetComponent("character") as character;
			character.doDamage(weapon.getDmg() * bonusdamage, hits[i].point);
			if (weapon.getType() == TypeWeapon.cac)
			{
				character.knockback();
			}
			nbhit++;
		}
	}

	/// <summary>
	/// Returns the signed difference in x distance from this character, so a nearer hit sorts
	/// first.
	/// </summary>
	public virtual float Comparison(RaycastHit x, RaycastHit y)
	{
		float xd = Mathf.Abs(x.transform.position.x - transform.position.x);
		float yd = Mathf.Abs(y.transform.position.x - transform.position.x);
		return xd - yd;
	}

	/// <summary>
	/// Routes damage through an RPC to every copy so all of them apply it to their own health.
	/// </summary>
	public override void doDamage(float rawDamage)
	{
		networkView.RPC("damageRPC", RPCMode.All, rawDamage);
	}

	[RPC]
	public virtual void damageRPC(float rawDamage)
	{
		base.doDamage(rawDamage);
		if (networkView.isMine)
		{
			// Health as a fraction for the bar, clamped at 0. Example: 30 of 100 gives 0.3, and
			// -10 of 100 gives 0.
			float currhealthepourcent = health / maxhealth;
			if (currhealthepourcent < 0f)
			{
				currhealthepourcent = 0f;
			}
			healthbar.setHealth(currhealthepourcent);
			timerhit.resetTimer();
			isHit = true;
			// The owner is slowed to half speed until timerhit ends in Update.
			speed = basespeed / 2f;
		}
	}

	/// <summary>
	/// Refreshes the bar after healing. healthbar is assigned only on the owner, and in this class
	/// regen is called only from owner branches.
	/// </summary>
	public override void regen(float health)
	{
		base.regen(health);
		float currhealthepourcent = this.health / maxhealth;
		healthbar.setHealth(currhealthepourcent);
	}

	public override void deathMessage()
	{
		// While armored, a death does not reach the listeners, because deathEffect only removes
		// the armor.
		if (hasArmor)
		{
			return;
		}
		foreach (CharacterListener listener in listeListener)
		{
			listener.characterDied(this);
		}
	}

	[RPC]
	public virtual void deathEvent()
	{
		// Blood plays 8 units above the character's position.
		particleBlood.instance.transform.position = base.transform.position + new Vector3(0f, 8f, 0f);
		particleBlood.instance.Play();
		meshchar.animation.Play("death");
		meshchar.transform.Find("corps").renderer.material.mainTexture = textureDead;
		// Disabling the component stops Update, and dead stops beginLeft and beginRight from
		// moving the character.
		enabled = false;
		dead = true;
		// The server checks the end, so the end screens show its totals.
		if (Network.isServer) mapmanagerNetwork.instance.checkGameEnd();
	}

	public override void deathEffect()
	{
		// Only the owner decides death, so the death RPC runs once.
		if (networkView.isMine)
		{
			if (!hasArmor)
			{
				networkView.RPC("deathEvent", RPCMode.All);
			}
			else
			{
				bonusArmureLose();
			}
		}
	}

	/// <summary>
	/// Faces left at the original scale and starts moving. The camera slides to the left marker's
	/// local position over 1 second.
	/// </summary>
	public virtual void beginLeft()
	{
		if (!dead)
		{
			isMoving = true;
			Vector3 localScale = meshPerso.localScale;
			localScale.x = scaleinit;
			meshPerso.localScale = localScale;
			dir = -1;
			iTween.MoveTo(camobj, iTween.Hash("position", camslideleft.transform.localPosition, "islocal", true, "time", 1));
		}
	}

	public virtual void beginRight()
	{
		if (!dead)
		{
			isMoving = true;
			Vector3 localScale = meshPerso.localScale;
			// Facing right mirrors the mesh by negating the original x scale.
			localScale.x = 0f - scaleinit;
			meshPerso.localScale = localScale;
			dir = 1;
			iTween.MoveTo(camobj, iTween.Hash("position", camslideright.transform.localPosition, "islocal", true, "time", 1));
		}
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
	/// Releasing melee hides the melee model and shows the held weapon again. If they are the same
	/// model, melee was sent through shouldfire, so that is cleared instead.
	/// </summary>
	public virtual void doActionCacUp()
	{
		if (meshchar.animation.IsPlaying("attackbatte"))
		{
			meshchar.animation.Stop("attackbatte");
		}
		// Different renderers mean a separate melee attack: stopping shouldattackcac and
		// isDelaying cancels a swing that is still waiting to land.
		if (rendererweaponcac != rendererweapon)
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
	/// Shows the melee model. If it differs from the held weapon's model, the current weapon is
	/// hidden and a melee swing starts; if it is the same model, the press just fires the held
	/// weapon.
	/// </summary>
	public virtual void doActionCacDown()
	{
		rendererweaponcac.enabled = true;
		if (rendererweaponcac != rendererweapon)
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
	/// Vertical and per-frame movement callbacks do nothing; only horizontal begin and end calls
	/// change state.
	/// </summary>
	public virtual void beginUp()
	{
	}

	public virtual void beginDown()
	{
	}

	public virtual void doLeft()
	{
	}

	public virtual void doRight()
	{
	}

	public virtual void doUp()
	{
	}

	public virtual void doDown()
	{
	}

	/// <summary>
	/// Either end call stops movement, whatever direction the character is facing.
	/// </summary>
	public virtual void endLeft()
	{
		isMoving = false;
	}

	public virtual void endRight()
	{
		isMoving = false;
	}

	public virtual void endUp()
	{
	}

	public virtual void endDown()
	{
	}
}
