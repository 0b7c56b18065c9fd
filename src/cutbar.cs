/*
 * Draws a bar at a position and size given as screen fractions, cut from the right by
 * percenthealth, which Start sets to 1.
 */
using System;

[System.Serializable]
public class cutbar : UnityEngine.MonoBehaviour
{
	public float percentheight;
	
	public float percentwidth;
	
	public float percentstartx;
	
	public float percentstarty;
	
	public UnityEngine.Texture texture;
	
	private float startx;
	
	private float starty;
	
	private float pixelwidth;
	
	private float pixelheight;
	
	public float percenthealth;
	
	public virtual void Start ()
	{
		// Fractions become pixels once at start, so the bar does not follow later screen size
		// changes.
		pixelheight = UnityEngine.Screen.height * percentheight;
		pixelwidth = UnityEngine.Screen.width * percentwidth;
		starty = UnityEngine.Screen.height * percentstarty;
		startx = UnityEngine.Screen.width * percentstartx;
		percenthealth = 1.0F;
	}
	
	public virtual void OnGUI ()
	{
		// Width and texture coordinates both scale by percenthealth, so the image is cropped
		// rather than squashed. At 0.4 on a 200 px bar, 80 px show the left 40% of the texture.
		UnityEngine.GUI.DrawTextureWithTexCoords(new UnityEngine.Rect(startx, starty, pixelwidth * percenthealth, pixelheight), texture, new UnityEngine.Rect(0.0F, 0.0F, percenthealth, 1.0F));
	}
}
