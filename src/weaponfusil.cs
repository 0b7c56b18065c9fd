/*
 * A weapon named fusil, id 4. It fires bullet type 2 with hand type 2, 50 damage, a 0.5 s reload
 * time, 50 distance and 20 starting rounds. It has the highest pierce count of these weapons, 3.
 */
using UnityEngine;


[System.Serializable]
public class weaponfusil : weapon {
	
	public	weaponfusil() : base(baseDmgFusil, baseReloadtimeFusil, typeFusil, basePierceFusil, baseMunitionFusil, baseDistanceFusil)
	{
		
	}
	
	public override int getHandType()
	{
		return handtypeFusil;
	}
	
	public override string getWeaponName()
	{
		return "fusil";
	}
	
	public override int getWeaponId()
	{
		return 4;
	}
	
	public override int getBaseMunition()
	{
		return baseMunitionFusil;
	}
	
	public override int getBulletType()
	{
		return 2;
	}
	
	
	[System.NonSerialized]
	private static	TypeWeapon		typeFusil = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgFusil = 50f;
	[System.NonSerialized]
	private static	float			baseReloadtimeFusil = 0.5f;
	[System.NonSerialized]
	private static	int				baseMunitionFusil = 20;
	[System.NonSerialized]
	private static	int				basePierceFusil = 3;
	[System.NonSerialized]
	private static	float			baseDistanceFusil = 50f;
	[System.NonSerialized]
	private static	int				handtypeFusil = 2;
	
}
