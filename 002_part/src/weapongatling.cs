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
	private static	float			baseDmgGatling = (float)40;
	[System.NonSerialized]
	private static	float			baseReloadtimeGatling = (float)0.1;
	[System.NonSerialized]
	private static	int				baseMunitionGatling = (int)320;
	[System.NonSerialized]
	private static	int				basePierceGatling = (int)2;
	[System.NonSerialized]
	private static	float			baseDistanceGatling = (float)50;
	[System.NonSerialized]
	private static	int				handtypeGatling = (int)2;
	
}
