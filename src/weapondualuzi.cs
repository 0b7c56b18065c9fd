/*
 * A weapon named dualuzi, id 8. It has hand type 3 and bullet type 1, with 40 damage per hit, a
 * very short 0.06 s reload time, pierce 1, 50 distance and 180 starting rounds. getBaseMunition
 * reports the same 180.
 */
using UnityEngine;


[System.Serializable]
public class weapondualuzi : weapon {
	
	public	weapondualuzi() : base(baseDmgdualuzi, baseReloadtimedualuzi, typedualuzi, basePiercedualuzi, baseMunitiondualuzi, baseDistancedualuzi)
	{
		
	}
	
	
	public override int getBaseMunition()
	{
		return baseMunitiondualuzi;
	}
	
	public override int getHandType()
	{
		return handtypedualuzi;
	}
	
	public override string getWeaponName()
	{
		return "dualuzi";
	}
	
	public override int getWeaponId()
	{
		return 8;
	}
	
	public override int getBulletType()
	{
		return 1;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typedualuzi = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgdualuzi = 40f;
	[System.NonSerialized]
	private static	float			baseReloadtimedualuzi = 0.06f;
	[System.NonSerialized]
	private static	int				baseMunitiondualuzi = 180;
	[System.NonSerialized]
	private static	int				basePiercedualuzi = 1;
	[System.NonSerialized]
	private static	float			baseDistancedualuzi = 50f;
	[System.NonSerialized]
	private static	int				handtypedualuzi = 3;
	
}
