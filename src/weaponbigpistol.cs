/*
 * A weapon named biggun, id 7. It fires bullet type 0 with hand type 1, 100 damage, a 0.7 s reload
 * time, pierce 2 and 50 distance, and starts with 30 rounds. Against the m145 it trades a slower
 * reload for more damage and a higher pierce count.
 */
using UnityEngine;


[System.Serializable]
public class weaponbigpistol : weapon {
	
	public	weaponbigpistol() : base(baseDmgBigPistol, baseReloadtimeBigPistol, typeBigPistol, basePierceBigPistol, baseMunitionBigPistol, baseDistanceBigPistol)
	{
		
	}
	
	public override int getHandType()
	{
		return handtypeBigPistol;
	}
	
	public override string getWeaponName()
	{
		return "biggun";
	}
	
	public override int getWeaponId()
	{
		return 7;
	}
	
	public override int getBaseMunition()
	{
		return baseMunitionBigPistol;
	}
	
	public override int getBulletType()
	{
		return 0;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typeBigPistol = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgBigPistol = 100f;
	[System.NonSerialized]
	private static	float			baseReloadtimeBigPistol = 0.7f;
	[System.NonSerialized]
	private static	int				baseMunitionBigPistol = 30;
	[System.NonSerialized]
	private static	int				basePierceBigPistol = 2;
	[System.NonSerialized]
	private static	float			baseDistanceBigPistol = 50f;
	[System.NonSerialized]
	private static	int				handtypeBigPistol = 1;
	
}
