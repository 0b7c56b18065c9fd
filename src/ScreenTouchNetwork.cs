/*
 * Turns screen touches into player commands for the networked game. The screen is split into a
 * left and a right half, each a TouchZoneSoloNetwork that one finger at a time can claim. The left
 * half drives the arrow buttons, which begin and end movement on the player's movableObject. The
 * right half drives the fire and close-combat buttons and, on release, the pause and bonus
 * buttons. A touch in either half that hits no button raycasts into the scene to ask the server
 * for a crate. Start resolves references and leaves the script disabled unless canStart is set;
 * pauseOn disables it again, and guipausenetwork re-enables it on resume.
 */
using UnityEngine;

[System.Serializable]
public class ScreenTouchNetwork : MonoBehaviour {

	 public int screenWidth=Screen.width;
	 public int screenHeight=Screen.height;
	 public  TouchZoneSoloNetwork touchZoneLeft;
	 public  TouchZoneSoloNetwork touchZoneRight;
	
	 public   ButtonState guileft;
	 public   ButtonState guiright;
	
	public  GUITexture boutonpause;
	public  GUITexture boutonbonus;
	
	public ButtonState boutoncac;
	public  ButtonState  boutonfire;
	
	
	private  movableObject objtomove;
	private  actionObject objaction;
	
	public  GameObject guiPause;
	
	[HideInInspector]
	public  bool canStart=false;
	
	public void Awake()
	{
		screenWidth=Screen.width;
		screenHeight=Screen.height;
		Debug.Log("ScreenTouch using dim "+screenWidth+" "+screenHeight);
		// On an 800x480 screen the left zone covers x 0 to 400 and the right zone x 400 to 800,
		// both at full height; each also gets a 100 by 100 rect centred on the origin.
		touchZoneLeft=new TouchZoneSoloNetwork(new Rect(
	    0, 0, screenWidth/2f,
	    screenHeight		
		), new Rect(
			-50,
			-50,
			100,
			100
		));
		touchZoneRight=new TouchZoneSoloNetwork(new Rect(
	    screenWidth/2f, 0, screenWidth/2f,
	    screenHeight		
		), new Rect(
			-50,
			-50,
			100,
			100
		));
		
		Debug.Log("using mobile platform");
	}
	
	/// <summary>
	/// Update calls into objtomove and objaction without null checks, so playerStateNetwork.player
	/// must already exist when Start runs this; otherwise both fields stay null.
	/// </summary>
	public virtual void setPlayerToMove()// set the var objtomove so others scripts can access the script, lik objcanon for example
	{
		playerStateNetwork player=playerStateNetwork.player;
		if(player!=null)
		{
			var play=player.gameObject;
			if(play!=null)
			{
				Debug.Log("camcanon not null");
				objtomove=play.GetComponent(typeof(movableObject)) as movableObject;
				objaction=play.GetComponent(typeof(actionObject)) as actionObject;
				if(objtomove==null)
					Debug.Log("obj to move null");
				else
				Debug.Log("obj to move not null");
			}else
			Debug.Log("camcanon null");
		}
	}
	
	public virtual void Start()
	{
		setPlayerToMove();
		// The Unity object bool test is false for an unassigned or destroyed reference, so a field
		// left empty in the Inspector is looked up by GameObject name.
		if(!boutonpause) {
			Debug.Log("bouton pause null");
			boutonpause= GameObject.Find("boutonpause").guiTexture;
		}
		boutonpause= GameObject.Find("boutonpause").guiTexture;
		if(!boutonbonus) {
			Debug.Log("bouton bonus null");
			boutonbonus= GameObject.Find("boutonbonus").guiTexture;
		}
		if(!boutoncac)
		{
			Debug.Log("boutoncacnull");
			boutoncac=GameObject.Find("boutoncac").GetComponent("ButtonState") as ButtonState ;
		}
		
		if(!boutonfire)
		{
		    Debug.Log("boutonfire");
			boutonfire=GameObject.Find("boutonfire").GetComponent("ButtonState") as ButtonState ;
		}
		
		// If either arrow is missing, both are looked up again.
		if (!guileft||!guiright) {
			Debug.Log("gui null");
			guileft=GameObject.Find("key-l").GetComponent("ButtonState") as ButtonState ;
			guiright=GameObject.Find("key-r").GetComponent("ButtonState") as ButtonState ;
		}
		if (!guiPause)
			guiPause=GameObject.Find("GUIPauseNetwork");
		// The pause overlay starts hidden; pauseOn shows it.
		guiPause.SetActiveRecursively(false);
		if(!canStart)
			enabled=false;
	}
	
	public virtual void Update () {
	if(Input.GetKeyUp(KeyCode.Escape))
		pauseOn();
	else{
		int numTouches = Input.touchCount;
		// Each touch has one phase per frame, so at most one of the three phase blocks below acts
		// on it.
		for (int i = 0; i < numTouches; i++) {
			Touch touch = Input.GetTouch(i);
			
			if (touch.phase == TouchPhase.Moved ) {
					if(touchZoneLeft.IsActivated && touchZoneLeft.contains(touch.position) &&
				   (touchZoneLeft.fingerId==touch.fingerId)){
					// The offset from the start point is divided by half the maxZone size and
					// clamped to -1..1: if maxZone.width were 100, a 30 px drag gives 30/50 = 0.6,
					// and an 80 px drag gives 1.6, clamped to 1.
					touchZoneLeft.currPosition.x = Mathf.Clamp((touch.position.x-touchZoneLeft.beganPosition.x)/(touchZoneLeft.maxZone.width/2), -1, 1);
					touchZoneLeft.currPosition.y = Mathf.Clamp((touch.position.y-touchZoneLeft.beganPosition.y)/(touchZoneLeft.maxZone.height/2), -1, 1);
					// A finger sliding from the left arrow onto the right one switches direction
					// without lifting: left movement ends and right movement begins.
					if(guileft.isTouched()&&!guileft.isHit(touch.position)&&guiright.isHit(touch.position))
					{
						guileft.setOff();
						objtomove.endLeft();
						guiright.setTouched();
						objtomove.beginRight();
					}
					if(guiright.isTouched()&&!guiright.isHit(touch.position)&&guileft.isHit(touch.position))
					{
						guiright.setOff();
						objtomove.endRight();
						guileft.setTouched();
						objtomove.beginLeft();
					}
				} else if (touchZoneRight.IsActivated && touchZoneRight.contains(touch.position) && (touchZoneRight.fingerId==touch.fingerId)) {
					touchZoneRight.currPosition.x = Mathf.Clamp((touch.position.x-touchZoneRight.beganPosition.x)/(touchZoneRight.maxZone.width/2), -1, 1);
					touchZoneRight.currPosition.y = Mathf.Clamp((touch.position.y-touchZoneRight.beganPosition.y)/(touchZoneRight.maxZone.height/2), -1, 1);
				}
			}
			if (touch.phase == TouchPhase.Began) {
				
				// A zone already held by another finger is not claimed again, so a second finger
				// in the same half is ignored.
				if (!touchZoneLeft.IsActivated && touchZoneLeft.contains(touch.position)){
					touchZoneLeft.activate(touch.fingerId, touch.position);
					if(guileft.isHit(touch.position))
					{
						guileft.setTouched();
						objtomove.beginLeft();
					}
					else if(guiright.isHit(touch.position))
					{
						guiright.setTouched();
						objtomove.beginRight();
					}
					else
					{
						// Only colliders on layer 15 are tested; the hit object is expected to
						// carry caisseFallNetwork, whose askForCaisse asks the server whether the
						// crate is still free.
						Ray ray = Camera.main.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, 0));
					    RaycastHit hit;
						if (Physics.Raycast (ray, out hit,Mathf.Infinity, 1 << 15)) { 
						   caisseFallNetwork caisse=hit.transform.GetComponent("caisseFallNetwork") as caisseFallNetwork;
						   caisse.askForCaisse();
						}
					
					}
				}
				if (!touchZoneRight.IsActivated && touchZoneRight.contains(touch.position)) {
					touchZoneRight.activate(touch.fingerId, touch.position);
					touchZoneRight.fingerId=touch.fingerId;
					// Fire is tested before close-combat, so it wins when both buttons contain the
					// point.
					if(boutonfire.isHit(touch.position))
					{
						boutonfire.setTouched();
						objaction.doActionDown();
					}
					else if(boutoncac.isHit(touch.position))
					{
						boutoncac.setTouched();
						playerStateNetwork.player.doActionCacDown();
					}
					else
					{
						Ray ray = Camera.main.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, 0));
					    RaycastHit hit;
						if (Physics.Raycast (ray, out hit,Mathf.Infinity, 1 << 15)) { 
						   Debug.Log("hit "+hit.transform.gameObject.name);
						   caisseFallNetwork caisse=hit.transform.GetComponent("caisseFallNetwork") as caisseFallNetwork;
						   caisse.askForCaisse();
						}
					
					}
				}
			}
			// Release counts only for the finger that claimed the zone; other fingers lifting
			// there change nothing.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if (touchZoneLeft.IsActivated && (touchZoneLeft.fingerId==touch.fingerId)) {
					touchZoneLeft.resetZone();
					// The switching logic keeps at most one arrow touched, so only one end call is
					// needed.
					if(guileft.isTouched())
					{
						guileft.setOff();
						objtomove.endLeft();
					}
					else if(guiright.isTouched())
					{
						guiright.setOff();
						objtomove.endRight();
					}
				}
				if (touchZoneRight.IsActivated && (touchZoneRight.fingerId==touch.fingerId)) {
					// Fire and close-combat are checked separately, so each held button gets its
					// own up call.
					if(boutoncac.isTouched())
					{
						
						boutoncac.setOff();
						playerStateNetwork.player.doActionCacUp();
					}
					if(boutonfire.isTouched())
					{
						
						boutonfire.setOff();
						objaction.doActionUp();
					}
					touchZoneRight.resetZone();
					// Pause and bonus act on release, and only when the finger that owns the right
					// zone lifts over them.
					if(boutonpause.HitTest(touch.position))
					{
						pauseOn();
						// pauseOn has disabled the script and reset both zones, so the remaining
						// touches this frame are skipped.
						break;
						
					}
					// The bonus is used only while its GUITexture is enabled.
					if(boutonbonus.enabled && boutonbonus.HitTest(touch.position))
					{
						mapmanagerNetwork.instance.useBonus();
					}
				}
			}
		}
	}

	}
	
	/// <summary>
	/// Shows the pause overlay, releases any held arrow or button and frees both zones, so the
	/// character stops moving, firing or striking. Touch input
	/// stays off until the pause menu enables this script again.
	/// </summary>
	public virtual void  pauseOn(){
		Debug.Log("hit pause");
		GameObject.Find("planepause").renderer.enabled=true;
		
		guiPause.SetActiveRecursively(true);
		if(guiright.isTouched()){
			guiright.setOff();
		    objtomove.endRight();
		}
		if(guileft.isTouched()){
			guileft.setOff();
		    objtomove.endLeft();
		}
		if(boutonfire.isTouched()){
			boutonfire.setOff();
		    objaction.doActionUp();
		}
		if(boutoncac.isTouched()){
			boutoncac.setOff();
		    playerStateNetwork.player.doActionCacUp();
		}
		touchZoneLeft.resetZone();
		touchZoneRight.resetZone();
		enabled=false;
						
	}
	
}
