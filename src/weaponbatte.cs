/*
 * A weapon named batte, id 3, of type cac. It has 50 damage, a 0.8 s reload time, pierce 2, a
 * short distance of 15, hand type 1 and bullet type 3. getBaseMunition is not overridden, so it
 * reports 0 even though currMunition starts at 12.
 */
using UnityEngine;


[System.Serializable]
public class weaponbatte : weapon {
	
	public	weaponbatte() : base(baseDmgBatte, baseReloadtimeBatte, typeBatte, basePierceBatte, baseMunitionBatte, baseDistanceBatte)
	{
		
	}
	
	public override int getHandType()
	{
		return handtypeBatte;
	}
	
	public override string getWeaponName()
	{
		return "batte";
	}
	
	public override int getWeaponId()
	{
		return 3;
	}
	
	public override int getBulletType()
	{
		return 3;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typeBatte = TypeWeapon.cac;
	[System.NonSerialized]
	private static	float			baseDmgBatte = 50f;
	[System.NonSerialized]
	private static	float			baseReloadtimeBatte = 0.8f;
	[System.NonSerialized]
	private static	int				baseMunitionBatte = 12;
	[System.NonSerialized]
	private static	int				basePierceBatte = 2;
	[System.NonSerialized]
	private static	float			baseDistanceBatte = 15f;
	[System.NonSerialized]
	private static	int				handtypeBatte = 1;
	
}
