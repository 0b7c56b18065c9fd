using UnityEngine;


[System.Serializable]
public class weapondualuzi : weapon {
	
	/// <summary>
	/// 40 damage every 0.06 s, about 667 damage per second, with 180 rounds.
	/// </summary>
	public	weapondualuzi() : base(baseDmgdualuzi, baseReloadtimedualuzi, typedualuzi, basePiercedualuzi, baseMunitiondualuzi, baseDistancedualuzi)
	{
		
	}
	
	
	public override int getBaseMunition()
	{
		return baseMunitiondualuzi;
	}
	
	/// <summary>
	/// Hand type 3, used only by this weapon.
	/// </summary>
	public override int getHandType()
	{
		return handtypedualuzi;
	}
	
	public override string getWeaponName()
	{
		return "dualuzi";
	}
	
	/// <summary>
	/// Weapon id 8.
	/// </summary>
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
	private static	float			baseDmgdualuzi = (float)40;
	[System.NonSerialized]
	private static	float			baseReloadtimedualuzi = (float)0.06;
	[System.NonSerialized]
	private static	int				baseMunitiondualuzi = (int)180;
	[System.NonSerialized]
	private static	int				basePiercedualuzi = (int)1;
	[System.NonSerialized]
	private static	float			baseDistancedualuzi = (float)50;
	[System.NonSerialized]
	private static	int				handtypedualuzi = (int)3;
	
}
