/*
 * A pickup crate that falls at 10 units per second until its first collision disables Update. When
 * pickedup is called, it applies its effect to the player, tells every listener, and destroys
 * itself.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class caisseFall : UnityEngine.MonoBehaviour
{
	public int type;
	
	public System.Collections.Generic.List<caisseListener> listeListener = new System.Collections.Generic.List<caisseListener>();
	
	public bool isBonus;
	
	public virtual void Update ()
	{
		base.transform.Translate(0, -10 * UnityEngine.Time.deltaTime, 0);
	}
	
	public virtual void OnCollisionEnter (UnityEngine.Collision collision)
	{
		base.enabled = false;
	}
	
	public virtual int getType ()
	{
		return type;
	}
	
	public virtual void addListening (caisseListener listening)
	{
		listeListener.Add(listening);
	}
	
	public virtual void pickedup ()
	{
		if (isBonus) {
			// Bonus type 1 heals 50 and type 2 adds bonus damage. Any other bonus type applies
			// nothing but still notifies listeners and destroys the crate.
			switch (getType()) {
				case 1:
					playerState.player.regen(50.0F);
					break;
				case 2:
					playerState.player.bonusDamageAdd();
					break;
			}
		} else {
			// A crate that is not a bonus switches the player to the weapon whose number equals
			// the crate type.
			playerState.player.switchWeapon(getType());
		}
		foreach (caisseListener listener in listeListener) {
			listener.caissePickedUp(this);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
