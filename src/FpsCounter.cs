/*
 * Counts frames per scaled second, or estimates the rate from the current frame time every
 * duration seconds, then draws it near the top-right corner; Escape quits.
 */
using UnityEngine;

[System.Serializable]
public class FpsCounter : MonoBehaviour	{
	
	public option PerSecond;
	private int displayedFps; 
	
	private int fpsCount;
	private float sec;
	public float duration;
	private float lastTime;
	public FpsCounter()
	{
		PerSecond = option.PerSecond;
		duration = 0.1f;
	}
	
	public void Start	()	{
	}
	
	public void Update	()	{
		if (PerSecond == option.PerSecond) {
			sec += Time.deltaTime;
			if (sec >= 1*Time.timeScale) {
				sec = 0;
				displayedFps = fpsCount;
				fpsCount = 0;
			}
			fpsCount ++;
		} else {
			if (lastTime >= duration) {
				fpsCount =  0;
				sec = 0;
				// Counts how many copies of this frame's delta fit in one scaled second, e.g. 0.02
				// s with time scale 1 gives 50.
				while (sec < 1*Time.timeScale) {
					sec += Time.deltaTime;	
					fpsCount ++;
				}	
				displayedFps = fpsCount;
				lastTime = 0;
			} else {
				lastTime += Time.deltaTime;
			}
		}
		if(Input.GetKeyUp(KeyCode.Escape))
			Application.Quit();
	}
	
	public void OnGUI	()	{
		int width = Screen.width - 100;
		int height = 10;
		GUI.Label (new Rect(width, height, 100, 100), "fps: " + displayedFps);
	}
}
[System.Serializable]
public enum option
{
	PerDuration=0,
	PerSecond,
}
