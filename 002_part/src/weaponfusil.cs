using UnityEngine;


[System.Serializable]
public class weaponfusil : weapon {
	
	/// <summary>
	/// Bullet type 2 and a pierce of 3 make this the only weapon that hits three targets.
	/// </summary>
	public	weaponfusil() : base(baseDmgFusil, baseReloadtimeFusil, typeFusil, basePierceFusil, baseMunitionFusil, baseDistanceFusil)
	{
		
	}
	
	/// <summary>
	/// Two-handed.
	/// </summary>
	public override int getHandType()
	{
		return handtypeFusil;
	}
	
	public override string getWeaponName()
	{
		return "fusil";
	}
	
	/// <summary>
	/// Weapon id 4.
	/// </summary>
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
	private static	float			baseDmgFusil = (float)50;
	[System.NonSerialized]
	private static	float			baseReloadtimeFusil = (float)0.5;
	[System.NonSerialized]
	private static	int				baseMunitionFusil = (int)20;
	/// <summary>
	/// Damage 50 every 0.5 s, with 20 rounds.
	/// </summary>
	[System.NonSerialized]
	private static	int				basePierceFusil = (int)3;
	[System.NonSerialized]
	private static	float			baseDistanceFusil = (float)50;
	[System.NonSerialized]
	private static	int				handtypeFusil = (int)2;
	
}
