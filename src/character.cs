/*
 * Health and death handling for a character. Damage lowers health; at zero or below, a blood
 * effect plays 8 units above the character, every registered bleed stops, and each listener gets
 * characterDied. regen adds health, capped at maxhealth.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class character : UnityEngine.MonoBehaviour
{
	public float maxhealth;
	
	public float health;
	
	public bool bleeding;
	
	public float speed;
	
	[UnityEngine.HideInInspector()]
	public float basespeed;
	
	public timer timerhit = new timer(1.5F, false);
	
	public bool isHit;
	
	public System.Collections.Generic.List<sangBleedDebut> listesang;
	
	public System.Collections.Generic.List<CharacterListener> listeListener = new System.Collections.Generic.List<CharacterListener>();
	
	public UnityEngine.Transform meshchar;
	
	[UnityEngine.HideInInspector()]
	public bool dead;
	
	public int idChar;
	
	/// <summary>
	/// Records the inspector speed as basespeed and replaces any serialized bleed list with an
	/// empty one.
	/// </summary>
	public virtual void Awake ()
	{
		isHit = false;
		dead = false;
		basespeed = speed;
		listesang = new System.Collections.Generic.List<sangBleedDebut>();
		meshchar = base.transform.FindChild("meshchar");
	}
	
	public virtual void addBleed (sangBleedDebut bleed)
	{
		listesang.Add(bleed);
	}
	
	public virtual void addListening (CharacterListener listening)
	{
		listeListener.Add(listening);
	}
	
	public virtual void deathMessage ()
	{
		foreach (CharacterListener listener in listeListener) {
			listener.characterDied(this);
		}
	}
	
	public virtual void deathEffect ()
	{
		particleBlood.instance.transform.position = base.transform.position + new UnityEngine.Vector3(0, 8, 0);
		particleBlood.instance.Play();
		foreach (sangBleedDebut sang in listesang) {
			sang.stopBleeding();
		}
	}
	
	/// <summary>
	/// Example: health 80, maxhealth 100, regen 50 gives 130, which is clamped to 100.
	/// </summary>
	public virtual void regen (float health)
	{
		this.health += health;
		if (this.health > maxhealth) {
			this.health = maxhealth;
		}
	}
	
	public virtual void knockback ()
	{
	}
	
	/// <summary>
	/// Returns at once when dead is true. Otherwise it subtracts the damage, and health at or below
	/// 0 runs deathEffect before deathMessage.
	/// </summary>
	public virtual void doDamage (float rawDamage)
	{
		if (dead) {
			return;
		}
		health -= rawDamage;
		if (health <= 0) {
			deathEffect();
			deathMessage();
		}
	}
	
	/// <summary>
	/// Behaves like the one-argument overload; the point argument is not read.
	/// </summary>
	public virtual void doDamage (float rawDamage, UnityEngine.Vector3 point)
	{
		if (dead) {
			return;
		}
		health -= rawDamage;
		if (health <= 0) {
			deathEffect();
			deathMessage();
		}
	}
}
