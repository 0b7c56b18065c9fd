/*
 * Runs the pause menu's resume and menu buttons. When the menu is shown, OnEnable slides both
 * buttons from startx to endx over 2 seconds. A touch ending on either button starts
 * coroutineMenu, which flickers that button and then loads level 0 for the menu, or resumes play.
 * The flickering flag blocks further taps until the coroutine ends. All tweens ignore time scale
 * and all waits use real time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class guipausenetwork : MonoBehaviour {
  
   	public  GUITexture boutonresume;
   	public  GUITexture boutonmenu;
   	private  bool flickering=false;// boolean to determine if it's flickering on the coroutine
   	private  bool endswitchmenu=false; // make sure to do it only once, error when i didnt put this variable
   	
   	public  AudioSource bip;
   	
   	// Use this for initialization
   	public virtual void Start () {
	}
	
	public virtual void OnEnable () {
	//put the gui out of the screen
	menuboutonvar menubtvar=boutonmenu.GetComponent("menuboutonvar") as menuboutonvar;
	float endx=menubtvar.endx;
	Vector3 pos = boutonmenu.transform.position;
	pos.x=menubtvar.startx;
	boutonmenu.transform.position=pos;
	Debug.Log("bouton menu "+endx+" "+boutonmenu.transform.position.x);
	iTween.Stop(boutonmenu.gameObject);
	// The tween runs two seconds regardless of Time.timeScale.
	iTween.MoveTo(boutonmenu.gameObject,iTween.Hash("position",new Vector3(endx,boutonmenu.transform.position.y,boutonmenu.transform.position.z),"ignoretimescale",true,"time",2));//for menu function
	menubtvar=boutonresume.GetComponent("menuboutonvar") as menuboutonvar;
	endx=menubtvar.endx;
	 pos = boutonresume.transform.position;
	pos.x=menubtvar.startx;
	boutonresume.transform.position=pos;
	iTween.Stop(boutonresume.gameObject);
	iTween.MoveTo(boutonresume.gameObject,iTween.Hash("position",new Vector3(endx,boutonresume.transform.position.y,boutonresume.transform.position.z),"ignoretimescale",true,"time",2));//for resume function
	
}
	
	public virtual void OnDisable () {
	//stop tween
	iTween.Stop(boutonmenu.gameObject);
	iTween.Stop(boutonresume.gameObject);
}
	   	
   	// Update is called once per frame
   	public virtual void Update () {
	// While a flicker runs, touches are ignored, so a second tap cannot start another coroutine.
	if(!flickering){// coroutine call in if stmt
   	int numTouches = Input.touchCount;
	for (int i = 0; i < numTouches; i++) {
		Touch touch = Input.GetTouch(i);	
		menuboutonvar menubtvar=null;
		if (touch.phase ==  TouchPhase.Ended && !flickering) {
			if(boutonmenu.HitTest(touch.position))
			{
				StartCoroutine(coroutineMenu(boutonmenu));
				menubtvar=boutonresume.GetComponent("menuboutonvar") as menuboutonvar;
				// The button not chosen slides back to startx over 10 seconds while the chosen one
				// flickers.
				iTween.MoveTo(boutonresume.gameObject,iTween.Hash("position",new Vector3(menubtvar.startx,menubtvar.transform.position.y,0),"ignoretimescale",true,"time",10));
				
				
			}else if(boutonresume.HitTest(touch.position))
			{
				
				StartCoroutine(coroutineMenu(boutonresume));
				menubtvar=boutonmenu.GetComponent("menuboutonvar") as menuboutonvar;
				iTween.MoveTo(boutonmenu.gameObject,iTween.Hash("position",new Vector3(menubtvar.startx,menubtvar.transform.position.y,0),"ignoretimescale",true,"time",10));
			}
		
		}
	}
}
}
 
 	
 	public virtual IEnumerator coroutineMenu(GUITexture bouton)// pause re-implementation that do flicker
 	{
		flickering=true;
		menuboutonvar menubtvar=bouton.GetComponent("menuboutonvar") as menuboutonvar;
		Texture textureclignote=menubtvar.textureClignote;
 	 	Texture texturenormal=menubtvar.textureNormal;
 	 	// The tapped button is also sent back toward startx.
 	 	iTween.MoveTo(menubtvar.gameObject,iTween.Hash("position",new Vector3(menubtvar.startx,menubtvar.transform.position.y,0),"ignoretimescale",true,"time",10));
 	 	
 	 	float pauseEndTime;
 	 	if(staticvar.hasSound)
 	 		bip.Play();
 	 	// Two cycles of 0.1 s flicker texture and 0.05 s normal texture, then 0.5 s of waiting,
 	 	// add up to at least 0.8 s of real time before the action, with each wait possibly running
 	 	// one frame over.
 	 	for(int i=0;i<2;i++)
 	 	{
 	 			bouton.texture=textureclignote;
	   			pauseEndTime = Time.realtimeSinceStartup + 0.1f;
	    		while(Time.realtimeSinceStartup < pauseEndTime)
	       			yield return 0;
	       		bouton.texture=texturenormal;
	   			pauseEndTime = Time.realtimeSinceStartup + 0.05f;
	    		while(Time.realtimeSinceStartup < pauseEndTime)
	    			 yield return 0;
	    	}    
	pauseEndTime = Time.realtimeSinceStartup + 0.5f;
	    while(Time.realtimeSinceStartup < pauseEndTime)
	       yield return 0;		
	flickering=false;
	endswitchmenu=true;
	
	if(bouton==boutonmenu)
	{
		Application.LoadLevel(0);
	}
	else
	{
		// On resume, touch input is re-enabled on the GUInetwork object, the pause plane is
		// hidden, and the menu deactivates itself; pauseOn in ScreenTouchNetwork reverses these
		// steps.
		ScreenTouchNetwork screenTouchScript=GameObject.Find("GUInetwork").GetComponent("ScreenTouchNetwork") as ScreenTouchNetwork;
		screenTouchScript.enabled=true;
		GameObject.Find("planepause").renderer.enabled=false;
		gameObject.SetActiveRecursively(false);
	}
	
	
 	}
}
