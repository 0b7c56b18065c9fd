/*
 * A full-screen fade that clears at level start or, after end is called, darkens and then closes
 * the level. Closing saves a new best survival score per level in PlayerPrefs. It then destroys
 * every GameObject except the one named Camera and those tagged DontDestroyOnEnd, and spawns the
 * end-screen prefab filled with kills, combo kills, time and score.
 */
using System;

[System.Serializable]
public class gamestartend : UnityEngine.MonoBehaviour
{
	public float speed;
	
	public float acc;
	
	public bool fadein;
	
	public UnityEngine.Transform prefabguiend;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (fadein) {
			UnityEngine.Color color = base.renderer.material.color;
			color.a = 1 - UnityEngine.Mathf.Clamp(acc / speed, 0f, 1f);
			base.renderer.material.color = color;
			// When fading in, finishing only hides the overlay.
			if (acc > speed) {
				base.enabled = false;
				base.renderer.enabled = false;
			}
		} else {
			UnityEngine.Color color = base.renderer.material.color;
			color.a = UnityEngine.Mathf.Clamp(acc / speed, 0f, 1f);
			base.renderer.material.color = color;
			if (acc > speed) {
				base.enabled = false;
				// The camera is detached first, because destroying a parent also destroys its
				// children.
				UnityEngine.GameObject.Find("Camera").transform.parent = null;
				timerniveau timerniv = UnityEngine.GameObject.Find("timerniveau").GetComponent("timerniveau") as timerniveau;
				int minute = timerniv.getmin();
				int seconde = timerniv.getsec();
				// Seconds are padded to two digits, so 3 minutes 7 seconds reads 3:07.
				string timerniveautext = String.Format("{0}:{1:00}", minute, seconde);
				mapmanager mpmanager = UnityEngine.GameObject.Find("mapmanager").GetComponent("mapmanager") as mapmanager;
				string zombiekilltext = "" + mpmanager.getKillZombie();
				string combokilltext = "" + mpmanager.getKillCombo();
				int scorearrondi = mpmanager.getScore();
				string scoretext = "" + scorearrondi;
				int levelId = UnityEngine.Application.loadedLevel;
				bool isBest = false;
				// -1 means no score is stored for this level index, so any first score becomes the
				// best. Kills and time are saved alongside it.
				int bScore = UnityEngine.PlayerPrefs.GetInt("survivalscorelvl" + levelId, -1);
				if (scorearrondi > bScore || bScore == -1) {
					isBest = true;
					UnityEngine.PlayerPrefs.SetInt("survivalscorelvl" + levelId, scorearrondi);
					UnityEngine.PlayerPrefs.SetInt("survivalscorelvlkill" + levelId, mpmanager.getKillZombie());
					UnityEngine.PlayerPrefs.SetString("survivalscorelvltime" + levelId, timerniveautext);
				} else {
					isBest = false;
				}
				int bestScore = UnityEngine.PlayerPrefs.GetInt("survivalscorelvl" + levelId, -1);
				string bestScoretext = null;
				// The best score text is shown only when this run set the record; otherwise it is
				// empty.
				if (isBest) {
					bestScoretext = "" + bestScore;
				} else {
					bestScoretext = string.Empty;
				}
				UnityEngine.GameObject[] go = (UnityEngine.GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
				for (int i = 0; i < go.Length; i++) {
					if (go[i].name != "Camera" && go[i].gameObject.tag != "DontDestroyOnEnd") {
						UnityEngine.Object.Destroy(go[i]);
					}
				}
				UnityEngine.Transform guiend = UnityEngine.Object.Instantiate(prefabguiend, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity) as UnityEngine.Transform;
				guifinstats guifinstatsscript = guiend.GetComponent("guifinstats") as guifinstats;
				guifinstatsscript.setStats(zombiekilltext, combokilltext, timerniveautext, scoretext, bestScoretext);
			}
		}
		acc += UnityEngine.Time.deltaTime;
	}
	
	/// <summary>
	/// Starts the closing fade from transparent. The renderer is re-enabled because a finished
	/// fade-in hides it.
	/// </summary>
	public virtual void end ()
	{
		fadein = false;
		base.enabled = true;
		base.renderer.enabled = true;
		acc = 0;
	}
}
