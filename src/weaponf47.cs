/*
 * Describes the f47 rifle for the weapon base class. The constructor passes six private static
 * stats to base, and the overrides report its name, id 9, hand type 2, bullet type 1 and 150 base
 * munition.
 */
using UnityEngine;


[System.Serializable]
public class weaponf47 : weapon {
	
	/// <summary>
	/// 50 damage every 0.12 s, about 417 damage per second; same numbers as g36.
	/// </summary>
	public	weaponf47() : base(baseDmgf47, baseReloadtimef47, typef47, basePiercef47, baseMunitionf47, baseDistancef47)
	{
		
	}
	
	
	public override int getBaseMunition()
	{
		return baseMunitionf47;
	}
	
	/// <summary>
	/// Two-handed.
	/// </summary>
	public override int getHandType()
	{
		return handtypef47;
	}
	
	public override string getWeaponName()
	{
		return "f47";
	}
	
	/// <summary>
	/// Weapon id 9.
	/// </summary>
	public override int getWeaponId()
	{
		return 9;
	}
	
	public override int getBulletType()
	{
		return 1;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typef47 = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgf47 = 50f;
	[System.NonSerialized]
	private static	float			baseReloadtimef47 = 0.12f;
	/// <summary>
	/// 150 rounds at one shot every 0.12 s give 18 seconds of steady fire and 7500 damage in all.
	/// </summary>
	[System.NonSerialized]
	private static	int				baseMunitionf47 = 150;
	[System.NonSerialized]
	private static	int				basePiercef47 = 1;
	[System.NonSerialized]
	private static	float			baseDistancef47 = 50f;
	[System.NonSerialized]
	private static	int				handtypef47 = 2;
	
}
