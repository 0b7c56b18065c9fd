/*
 * A weapon named m145, id 1. It fires bullet type 0 with 90 damage, a 0.5 s reload time, pierce 1,
 * 30 starting rounds, 50 distance and hand type 1.
 */
using UnityEngine;


[System.Serializable]
public class weaponPistol : weapon {
	
	/// <summary>
	/// Static initializers run before the first instance is built, so these values are already set
	/// when the base constructor reads them. The base ammunition is also passed in as the starting
	/// currMunition.
	/// </summary>
	public	weaponPistol() : base(baseDmgPistol, baseReloadtimePistol, typePistol, basePiercePistol, baseMunitionPistol, baseDistancePistol)
	{
		
	}
	
	public override int getHandType()
	{
		return handtypePistol;
	}
	
	public override string getWeaponName()
	{
		return "m145";
	}
	
	public override int getWeaponId()
	{
		return 1;
	}
	
	public override int getBaseMunition()
	{
		return baseMunitionPistol;
	}
	
	public override int getBulletType()
	{
		return 0;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typePistol = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgPistol = 90f;
	[System.NonSerialized]
	private static	float			baseReloadtimePistol = 0.5f;
	[System.NonSerialized]
	private static	int				baseMunitionPistol = 30;
	[System.NonSerialized]
	private static	int				basePiercePistol = 1;
	[System.NonSerialized]
	private static	float			baseDistancePistol = 50f;
	[System.NonSerialized]
	private static	int				handtypePistol = 1;
	
}
