/*
 * Shows a frame rate in the top-right corner. PerSecond mode counts Update calls and publishes the
 * count whenever accumulated delta time reaches one second times timeScale. Average mode, every
 * duration seconds, counts how many copies of the current deltaTime fit into that span.
 */
using System;

[System.Serializable]
public class fps : UnityEngine.MonoBehaviour
{
	public enum option
	{
		
		PerSecond,
		
		Average,
	}
	
	public fps.option PerSecond;
	
	private int displayedFps;
	
	private int fpsCount;
	
	private float sec;
	
	public float duration;
	
	private float lastTime;
	
	private int width;
	
	private int height;
	
	public fps ()
	{
		PerSecond = fps.option.PerSecond;
		duration = 0.1f;
		width = UnityEngine.Screen.width - 100;
		height = 10;
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (PerSecond == fps.option.PerSecond) {
			sec += UnityEngine.Time.deltaTime;
			if (sec >= 1 * UnityEngine.Time.timeScale) {
				sec = 0;
				displayedFps = fpsCount;
				fpsCount = 0;
			}
			fpsCount++;
		} else {
			if (lastTime >= duration) {
				fpsCount = 0;
				sec = 0;
				// Example: a deltaTime of 0.02 with timeScale 1 loops 50 times, giving 50.
				while (sec < 1 * UnityEngine.Time.timeScale) {
					sec += UnityEngine.Time.deltaTime;
					fpsCount++;
				}
				displayedFps = fpsCount;
				lastTime = 0;
			} else {
				lastTime += UnityEngine.Time.deltaTime;
			}
		}
	}
	
	public virtual void OnGUI ()
	{
		UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width - 100, 10, 100, 100), "fps: " + displayedFps);
	}
}
