using UnityEngine;

[System.Serializable]
public class gamestartendnetwork : MonoBehaviour {
  
   	public  float speed;
   	public  float acc;
    public  bool fadein;
   	public  Transform prefabguiend; 
	
   	public virtual void Start () {
	}
		
   	
	public virtual  void Update () {
		if(fadein)//fade in
		{
			
			// Alpha drops from 1 to 0 as acc reaches speed. With speed 2, one second in gives
			// alpha 0.5.
			float rate = 1 - Mathf.Clamp((acc/speed), 0, 1);
			Color startColor = renderer.material.color;
			startColor.a=rate;
			renderer.material.color = startColor;
			if(acc>speed)//end fade in, stop script and renderer
			{
				enabled=false;
				renderer.enabled=false;
			}
		}
		else//fade out
		{
			// Alpha rises from 0 to 1, covering the screen before the results are shown.
			float rate2 = Mathf.Clamp((acc/speed), 0, 1);
			Color startColor2 = renderer.material.color;
			startColor2.a=rate2;
			renderer.material.color = startColor2;
			if(acc>speed)//end of fadeout
			{
				mapmanagerNetwork mapman=GameObject.Find("mapmanagerNetwork").GetComponent("mapmanagerNetwork") as mapmanagerNetwork;
				enabled=false;// desactivate script , dont waste resources
				// The camera is detached so that destroying the player model below leaves it in
				// place.
				GameObject.Find("Camera").transform.parent=null;// detach camera from model
				timerniveau timerni=GameObject.Find("timerniveau").GetComponent("timerniveau") as timerniveau;
				int mt=mapman.endTimeMin;
				int st=mapman.endTimeSec;
				// Seconds are padded to two digits, so 3 min 5 s shows as 3:05.
				string time=System.String.Format("{0}:{1:00}",mt,st);
				string killZombie=System.String.Format("{0}",mapman.getKillZombie());
				string killCombo=System.String.Format("{0}",mapman.getKillCombo());
				int score=mapman.getScore();
				string scoreString=System.String.Format("{0}",score);
				int lvl=Application.loadedLevel;
				bool newHighScore;// var to determine if new high score
				// -1 means no score is stored yet for this level. Keys are per level index.
				int highScore=PlayerPrefs.GetInt("survivalscorelvl"+lvl,-1);//previous high score
				// Only a strictly higher score replaces the record, and an equal one does not.
				// Kills and time are stored alongside it.
				if( score > highScore || highScore==-1)// have to establish high score
				{
					newHighScore=true;// i have to record a new highscore
					PlayerPrefs.SetInt("survivalscorelvl"+lvl,score);// record the new highscore
					PlayerPrefs.SetInt("survivalscorelvlkill"+lvl,mapman.getKillZombie());//record the high score on number of kill
					PlayerPrefs.SetString("survivalscorelvltime"+lvl,time);// record time for this run
				}
				else// no need to register  new highscore
				{
					newHighScore=false;// no need to record
				}
				highScore=PlayerPrefs.GetInt("survivalscorelvl"+lvl,-1);//get the highscore after having registered it or not
				string scoreH=null;
				// The high score text is shown only when this run set it, and stays empty
				// otherwise.
				if(newHighScore)// new result display, displayed highscore
					scoreH=System.String.Format("{0}",highScore);
				else// previous result displayed, no highscore
					scoreH=System.String.Empty;
				GameObject[] allGameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
				for(int i=0; i<allGameObjects.Length; i++)
				{// destroy everything except camera and dontdestroy object
					// Everything except the camera and objects tagged DontDestroyOnEnd is removed
					// before the results screen is created.
					if(allGameObjects[i].name!="Camera" && allGameObjects[i].gameObject.tag!="DontDestroyOnEnd")
						Destroy(allGameObjects[i]);
				}
				Transform guiend=(Transform)Instantiate(prefabguiend, new Vector3(0,0,0),Quaternion.identity);
				guifinstats guiendstats=guiend.GetComponent("guifinstats") as guifinstats;
				guiendstats.setStats(killZombie,killCombo,time,scoreString,scoreH);// change texts to value
				
			}
		}
		acc+=Time.deltaTime;
	}
	
	/// <summary>
	/// Restarts the fade out from zero. The results appear once acc passes speed.
	/// </summary>
	public virtual void end()
	{
		fadein=false;// fadeout
		enabled=true;
		renderer.enabled=true;// render
		acc=0;
	}
	
}
