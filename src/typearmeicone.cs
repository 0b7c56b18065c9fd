/*
 * Sets the GUI icon for a weapon type index from 0 to 3. Any other index leaves the current
 * texture unchanged, and textures needs at least four entries.
 */
using UnityEngine;


[System.Serializable]
public class typearmeicone : MonoBehaviour {
	
	
	public	Texture[]		textures;

			
	public	typearmeicone()
	{
		
	}
	
	public virtual void Start()
	{
		
	}
	
	
	public virtual void switchTypeArme(int type)
	{
		switch (type)
		{
			case 0:
				guiTexture.texture = textures[0];
				break;
			
			case 1:
				guiTexture.texture = textures[1];
				break;
			
			case 2:
				guiTexture.texture = textures[2];
				break;
			
			case 3:
				guiTexture.texture = textures[3];
				break;
		}
	}
	
	
	public virtual void Main()
	{
		
	}
}
