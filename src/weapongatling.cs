/*
 * Describes the gatling for the weapon base class. The constructor hands six private static stats
 * to base, and the overrides give its name, id 10, hand type 2, bullet type 1 and the 320 base
 * munition.
 */
using UnityEngine;


[System.Serializable]
public class weapongatling : weapon {
	
	/// <summary>
	/// 40 damage every 0.1 s with pierce 2 and the largest magazine, 320 rounds.
	/// </summary>
	public	weapongatling() : base(baseDmgGatling, baseReloadtimeGatling, typeGatling, basePierceGatling, baseMunitionGatling, baseDistanceGatling)
	{
		
	}
	
	
	public override int getBaseMunition()
	{
		return baseMunitionGatling;
	}
	
	/// <summary>
	/// Two-handed.
	/// </summary>
	public override int getHandType()
	{
		return handtypeGatling;
	}
	
	public override string getWeaponName()
	{
		return "gatling";
	}
	
	/// <summary>
	/// Weapon id 10.
	/// </summary>
	public override int getWeaponId()
	{
		return 10;
	}
	
	public override int getBulletType()
	{
		return 1;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typeGatling = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgGatling = 40f;
	[System.NonSerialized]
	private static	float			baseReloadtimeGatling = 0.1f;
	/// <summary>
	/// At 0.1 s per shot this is 400 damage per second, and 320 rounds last 32 seconds of steady
	/// fire.
	/// </summary>
	[System.NonSerialized]
	private static	int				baseMunitionGatling = 320;
	[System.NonSerialized]
	private static	int				basePierceGatling = 2;
	[System.NonSerialized]
	private static	float			baseDistanceGatling = 50f;
	[System.NonSerialized]
	private static	int				handtypeGatling = 2;
	
}
