/*
 * A weapon named ak47, id 2. It uses bullet type 1 and hand type 2, with 40 damage, a 0.15 s
 * reload time, pierce 1, 50 distance and 90 starting rounds. getBaseMunition reports the same 90
 * rounds, so callers can refill to that amount.
 */
using UnityEngine;


[System.Serializable]
public class weaponak47 : weapon {
	
	public	weaponak47() : base(baseDmgAK47, baseReloadtimeAK47, typeAK47, basePierceAK47, baseMunitionAK47, baseDistanceAK47)
	{
		
	}
	
	
	public override int getBaseMunition()
	{
		return baseMunitionAK47;
	}
	
	public override int getHandType()
	{
		return handtypeAK47;
	}
	
	public override string getWeaponName()
	{
		return "ak47";
	}
	
	public override int getWeaponId()
	{
		return 2;
	}
	
	public override int getBulletType()
	{
		return 1;
	}
	
	[System.NonSerialized]
	private static	TypeWeapon		typeAK47 = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgAK47 = 40f;
	[System.NonSerialized]
	private static	float			baseReloadtimeAK47 = 0.15f;
	[System.NonSerialized]
	private static	int				baseMunitionAK47 = 90;
	[System.NonSerialized]
	private static	int				basePierceAK47 = 1;
	[System.NonSerialized]
	private static	float			baseDistanceAK47 = 50f;
	[System.NonSerialized]
	private static	int				handtypeAK47 = 2;
	
}
