/*
 * Per-button data: its two textures and the x range it slides between.
 */
using UnityEngine;

[System.Serializable]
public class menuboutonvar : MonoBehaviour {
	
	public Texture textureNormal;
	
	public Texture textureClignote;
	
	public float startx;
	
	public float endx;
	
}
