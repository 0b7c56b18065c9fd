/*
 * Static settings shared by every scene: the chosen character index, a server-loaded flag, the
 * music and sound toggles, and the default network port, role and connect address. They are
 * NonSerialized, so the editor never saves them.
 */
using UnityEngine;


[System.Serializable]
public class staticvar : MonoBehaviour {
	
	[System.NonSerialized]
	public static	int		choosenPerso;
	[System.NonSerialized]
	public static	bool	hasServerLoaded;
	[System.NonSerialized]
	public static	bool	hasMusic = true;
	[System.NonSerialized]
	public static	bool	hasSound = true;
	[System.NonSerialized]
	public static	int		portServer = 25000;
	[System.NonSerialized]
	public static	bool	isServer = true;
	[System.NonSerialized]
	public static	string	ipConnect = "192.168.0.24";
	
	
	public	staticvar()
	{
		
	}
	
	public virtual void Main()
	{
		
	}
}
