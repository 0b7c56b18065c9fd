/*
 * Describes the single uzi for the weapon base class. Six private static stats go to the base
 * constructor, and the overrides return its name, id 5, hand type 1, bullet type 1 and 180 base
 * munition.
 */
using UnityEngine;


[System.Serializable]
public class weaponuzi : weapon {
	
	/// <summary>
	/// 30 damage every 0.07 s, about 429 damage per second.
	/// </summary>
	public	weaponuzi() : base(baseDmgUzi, baseReloadtimeUzi, typeUzi, basePierceUzi, baseMunitionUzi, baseDistanceUzi)
	{
		
	}
	
	
	public override int getBaseMunition()
	{
		return baseMunitionUzi;
	}
	
	/// <summary>
	/// One-handed, unlike the dual version.
	/// </summary>
	public override int getHandType()
	{
		return handtypeUzi;
	}
	
	public override string getWeaponName()
	{
		return "uzi";
	}
	
	/// <summary>
	/// Weapon id 5.
	/// </summary>
	public override int getWeaponId()
	{
		return 5;
	}
	
	public override int getBulletType()
	{
		return 1;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typeUzi = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgUzi = 30f;
	[System.NonSerialized]
	private static	float			baseReloadtimeUzi = 0.07f;
	/// <summary>
	/// The dual uzi also has 180 rounds. Here, at 0.07 s per shot, they last 12.6 seconds and deal
	/// 5400 damage in all.
	/// </summary>
	[System.NonSerialized]
	private static	int				baseMunitionUzi = 180;
	[System.NonSerialized]
	private static	int				basePierceUzi = 1;
	[System.NonSerialized]
	private static	float			baseDistanceUzi = 50f;
	[System.NonSerialized]
	private static	int				handtypeUzi = 1;
	
}
