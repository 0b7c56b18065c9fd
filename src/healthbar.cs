/*
 * Shrinks a GUITexture bar's width toward a target fraction of its starting width and flashes its
 * colour during the shrink. setHealth sets the target, and Update lowers currentPercent by speed
 * each second until it passes the target, then snaps. changeColor picks the base colour that the
 * flash lerps from.
 */
using System;
using UnityEngine;

[Serializable]
public class healthbar : MonoBehaviour
{
	private float basewidth;

	private bool isDecreasing;

	private float decreaseTo;

	private float currentPercent;

	private Color basecolor;

	private Color usedcolor;

	private float speed = 0.2f;

	private timer timerflicker;

	public virtual void Start()
	{
		basewidth = guiTexture.pixelInset.width;
		Debug.Log("using width " + basewidth);
		currentPercent = 1;
		basecolor = guiTexture.color;
		timerflicker = new timer(0.2f, false);
		usedcolor = basecolor;
	}

	public virtual void Update()
	{
		if (isDecreasing)
		{
			// At 0.2 per second, dropping from 1.0 to 0.5 takes 2.5 s.
			currentPercent -= speed * Time.deltaTime;
			if (timerflicker.isDone())
			{
				timerflicker.resetTimer();
			}
			guiTexture.color = Color.Lerp(usedcolor, Color.white, timerflicker.getTimer());
			// A target above currentPercent is reached on the first Update, because this check
			// snaps straight to it.
			if (currentPercent < decreaseTo)
			{
				isDecreasing = false;
				currentPercent = decreaseTo;
				guiTexture.color = usedcolor;
			}
			Rect pixelInset = guiTexture.pixelInset;
			pixelInset.width = basewidth * currentPercent;
			guiTexture.pixelInset = pixelInset;
			timerflicker.updateTimer(Time.deltaTime);
		}
	}

	public virtual void changeColor(bool armor)
	{
		if (armor)
		{
			usedcolor = Color.blue;
		}
		else
		{
			usedcolor = basecolor;
		}
		guiTexture.color = usedcolor;
	}

	public virtual void setHealth(float percent)
	{
		// A new hit during a shrink jumps at once to the previous target and then shrinks toward
		// the new one.
		if (isDecreasing)
		{
			currentPercent = decreaseTo;
		}
		timerflicker.resetTimer();
		isDecreasing = true;
		decreaseTo = percent;
	}
}
