using UnityEngine;

public class timerniveau : MonoBehaviour {
	private float acc;
	private int sec;
	private int min;
	
	public bool stoptimer;
	// Use this for initialization
	void Start () {
		acc = 0f; //initialisation acc
		stoptimer = false; //initialisatoin pour ne pas avoir de problèmes au début du jeu
	}
	public int getmin(){
		// The cast applies before dividing, so this is integer division: 125.7 s gives 2, and
		// getsec gives 5.
		return ((int) acc/60); //pour le calcul du score on doit passer à la valeur entière des minutes
	}
	public int getsec(){
		return ((int)acc % 60); //expression modulo: on fait le reste et on passe en entier
	}
	public void stop(){
		stoptimer = true; 
	}
	public void unstop(){
		stoptimer = false;
	}
	// Update is called once per frame
	void Update () {
		// While stopped, acc stays frozen and the displayed text is not refreshed.
		if (stoptimer == true){
			return;
		}
		acc += Time.deltaTime; //deltatime = dernière frame calculée
		sec = ((int)(acc % 60)); //modulo pour afficher le temps
		min = ((int) (acc/60)); //variable écran de la minute
		guiText.text = string.Format("{0}m{1:00}",min,sec); //format minutes-secondes
	}
}
