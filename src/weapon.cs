/*
 * Holds the data of one weapon: damage, reload time, type, pierce count, ammunition and distance,
 * all set by a constructor. Its virtual getters return placeholder values (name "null", id -1,
 * base ammunition 0, bullet type 0, hand type 1), and each concrete weapon overrides some of them.
 */
using UnityEngine;


[System.Serializable]
public class weapon {
	
	public virtual TypeWeapon getType()
	{
		return type;
	}
	
	public virtual void addMunition(int nb)
	{
		// No bounds are applied here; any limit on ammunition is left to the caller.
		currMunition = currMunition + nb;
	}
	
	public virtual void removeMunition(int nb)
	{
		currMunition = currMunition - nb;
	}
	
	public virtual float getDmg()
	{
		return dmg;
	}
	
	public virtual float getReloadTime()
	{
		return reloadtime;
	}
	
	public virtual int getcurrMunition()
	{
		return currMunition;
	}
	
	public virtual int getPierce()
	{
		return pierce;
	}
	
	public virtual int getDistance()
	{
		// The stored float is truncated toward zero, so a distance of 15.9 returns 15.
		return (int)distance;
	}
	
	public virtual int getHandType()
	{
		return 1;
	}
	
	public virtual string getWeaponName()
	{
		return "null";
	}
	
	public virtual int getWeaponId()
	{
		return -1;
	}
	
	
	public virtual int getBaseMunition()
	{
		return 0;
	}
	
	public virtual int getBulletType()
	{
		return 0;
	}
	
		
	public	float		dmg;
	public	float		reloadtime;
	public	TypeWeapon	type;
	public	int			pierce;
	
	public	int			currMunition;
	public	float		distance;
	
	/// <summary>
	/// This overload starts the weapon with no ammunition.
	/// </summary>
	public	weapon(float dmg, float reloadtime, TypeWeapon type, int pierce, float distance)
	{
		this.dmg = dmg;
		this.reloadtime = reloadtime;
		this.type = type;
		currMunition = 0;
		this.pierce = pierce;
		this.distance = distance;
	}
	
	public	weapon(float dmg, float reloadtime, TypeWeapon type, int pierce, int currMunition, float distance)
	{
		this.dmg = dmg;
		this.reloadtime = reloadtime;
		this.type = type;
		this.currMunition = currMunition;
		this.pierce = pierce;
		this.distance = distance;
	}
}
