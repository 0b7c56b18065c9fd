/*
 * Describes the g36 rifle for the weapon base class. Six private static stats go to the base
 * constructor, and the overrides return its name, id 6, hand type 2, bullet type 1 and base
 * munition.
 */
using UnityEngine;


[System.Serializable]
public class weapong36 : weapon {
	
	/// <summary>
	/// Same stats as f47, with a different id and name.
	/// </summary>
	public	weapong36() : base(baseDmgG36, baseReloadtimeG36, typeG36, basePierceG36, baseMunitionG36, baseDistanceG36)
	{
		
	}
	
	
	public override int getBaseMunition()
	{
		return baseMunitionG36;
	}
	
	/// <summary>
	/// Two-handed.
	/// </summary>
	public override int getHandType()
	{
		return handtypeG36;
	}
	
	public override string getWeaponName()
	{
		return "g36";
	}
	
	/// <summary>
	/// Weapon id 6.
	/// </summary>
	public override int getWeaponId()
	{
		return 6;
	}
	
	/// <summary>
	/// The ak47, dual uzi, f47, gatling and uzi classes also return bullet type 1.
	/// </summary>
	public override int getBulletType()
	{
		return 1;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typeG36 = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgG36 = 50f;
	[System.NonSerialized]
	private static	float			baseReloadtimeG36 = 0.12f;
	[System.NonSerialized]
	private static	int				baseMunitionG36 = 150;
	[System.NonSerialized]
	private static	int				basePierceG36 = 1;
	[System.NonSerialized]
	private static	float			baseDistanceG36 = 50f;
	[System.NonSerialized]
	private static	int				handtypeG36 = 2;
	
}
