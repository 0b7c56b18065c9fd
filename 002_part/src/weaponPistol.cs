using UnityEngine;


[System.Serializable]
public class weaponPistol : weapon {
	
	/// <summary>
	/// Starts loaded with 30 rounds; fires every 0.5 s for 90 damage.
	/// </summary>
	public	weaponPistol() : base(baseDmgPistol, baseReloadtimePistol, typePistol, basePiercePistol, baseMunitionPistol, baseDistancePistol)
	{
		
	}
	
	/// <summary>
	/// One-handed.
	/// </summary>
	public override int getHandType()
	{
		return handtypePistol;
	}
	
	public override string getWeaponName()
	{
		return "m145";
	}
	
	/// <summary>
	/// Ids are unique across weapon classes; the pistol is 1.
	/// </summary>
	public override int getWeaponId()
	{
		return 1;
	}
	
	public override int getBaseMunition()
	{
		return baseMunitionPistol;
	}
	
	public override int getBulletType()
	{
		return 0;
	}
	
	
	/// <summary>
	/// These statics are read by the base constructor call, so they are set before any instance is
	/// built.
	/// </summary>
	[System.NonSerialized]
	private static	TypeWeapon		typePistol = TypeWeapon.balle;
	[System.NonSerialized]
	private static	float			baseDmgPistol = (float)90;
	[System.NonSerialized]
	private static	float			baseReloadtimePistol = (float)0.5;
	[System.NonSerialized]
	private static	int				baseMunitionPistol = (int)30;
	[System.NonSerialized]
	private static	int				basePiercePistol = (int)1;
	[System.NonSerialized]
	private static	float			baseDistancePistol = (float)50;
	[System.NonSerialized]
	private static	int				handtypePistol = (int)1;
	
}
