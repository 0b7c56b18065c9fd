using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[Serializable]
public class mapmanagerNetwork : MonoBehaviour, CharacterListener, caisseListenerNetwork {
	/**01	Player is the Transform of the player. */
	public Transform player;
	/**02	Dictionary of the zombies currently spawned. */
	public Dictionary<GameObject, GameObject> zombies;
	/**03	The Max number of zombies. */
	public int maxzombie;
	/**04	Timer object for zombie. */
	public timer timer;

	/**05	Array that contains all the caisse lvl 1. */
	public Transform[] prefabcaisse;
	/**06	Array that contains all the caisse including bonus lvl. */
	public Transform[] prefabcaissebonus;
	/**07	Timer that spawn weapons. */
	public timer timerCaisse;
	/**08	The current number of weapon on the map. */
	private int nbcaisse;
	/**09	The max number of weapon for the lvl 1. */
	public int maxcaisse;
	/**10	The number of time the weapons were spawned. */
	private int counttimer;
	/**11	The current number of bonus weapon on the map. */
	private int nbcaissebonus;
	/**12	The max number of bonus weapon for the lvl 1. */
	public int maxcaissebonus;
	/**13	Reference of the spawn for the weapons */
	public spawnCaisse spawncaisse;

	public timer timerStats;
	private int statsup;
	/**16	The number of zombies killed*/
	private int nbkillzombie;
	/**17	The overall number of zombies killed for the multiplayer score.*/
	private int nbkillzombietotalmulti;
	/**18	List of zombie objects.*/
	private List<GameObject> zombiesPool;
	/**19	References to the GUIText that shows the number of zombie killed*/
	private GUIText killtext;
	/**20	References to the GUIText that shows the combo*/
	private GUIText combotext;
	private int nbkillzombiecombo;
	private int currCombo;
	private timer timerCombo;
	private int currentbonus;
	public GUITexture boutonbonus;

	/**26	Hold the explosive napalm Prefab*/
	public Transform napalmprefab;
	[NonSerialized] public static  mapmanagerNetwork instance;
	/**28	Best combo of this player, shown in the endscene.*/
	private int bestCombo;
	private int overallpoint;
	/**30	Time it took to complete the level */
	[HideInInspector] public int endTimeMin;
	/**31	Time it took to complete the level */
	[HideInInspector] public int endTimeSec;
	private int currComboPoint;
	/**33	The lower bound transform(left side of the map).*/
	[HideInInspector] public Transform limiteinf;
	/**34	The upper bound transform(right side of the map).*/
	[HideInInspector] public Transform limitesup;

	/**35	Timer that allows fastzombie to spawn*/
	public timer timerfastzombie;
	/**36	The number of time the fastzombies were spawned.*/
	private int counttimerfastzombie;
	/**37	This is the current level of the weapon in rarity level.*/
	private int rangweaponlevel2 = 4;
	/**38	The current number of weapon casting on the map in level 2.*/
	private int currcaisselvl2;

	private bool shouldSpawnBoss;
	private bool bossalive;
	/**41	timer for the boss.*/
	public timer timerboss;

	/**42	Array containing all the prefabs of the zombies in the games.*/
	public Transform[] prefabzombie;


	/**43	Array of int that counts the number of zombie per type currently alive*/
	private int[] nbZombie;

	/**44	Check if the game has officially started.*/
	[HideInInspector]public bool hasStarted = false;

	public virtual void Awake(){
		instance = this;
		// The array holds six counters, indexed by character idChar. New int arrays start at zero
		// in C#, so the loop below changes nothing.
		nbZombie = new int[6];
		for(int i=0;i<3;i++)
			nbZombie[i] = 0;
	}


	public virtual void Start () {

		zombies = new Dictionary<GameObject, GameObject>();
		// Without a local player at Start, player stays unset, and the spawn positions read
		// player.position.
		if (playerStateNetwork.player != null)
			player = playerStateNetwork.player.gameObject.transform.Find("perso");
		timer = new timer(10, false);
		timerCaisse = new timer(20);
		timerStats = new timer(30, false);
		timerCombo = new timer(5, true);
		timerfastzombie = new timer(30, false);
		timerboss = new timer(170, false);
		spawncaisse = GameObject.Find("basespawncaisse").GetComponent("spawnCaisse") as spawnCaisse;
		killtext = GameObject.Find("nbkillzombie").guiText;
		combotext = GameObject.Find("textcombo").guiText;
		if(boutonbonus == null)
			boutonbonus = GameObject.Find("boutonbonus").guiTexture;
		limiteinf = GameObject.Find("limiteinf").transform;
		limitesup = GameObject.Find("limitesup").transform;
		
		foreach(GameObject zombieObject in zombies.Keys){
			Debug.Log("cc " + zombieObject.name);
		}
	}

	public virtual void clientIsReady(){
		Debug.Log("clientisReady");
		networkView.RPC("isReady", RPCMode.Server);
	}
	/**
	 * This RPC allow to know if a client is ready or not.
	 * 	@Args
	 * 		NetworkMessageInfo: Represent the sender.
	 */
	[RPC]
	public virtual void isReady(NetworkMessageInfo info){
		canStartGame();
	}

	/**
	 * This method will send a RPC to everyone to notify that the game can officially start.
	 */
	public virtual void canStartGame(){
		networkView.RPC("canStartGameRPC", RPCMode.All);
	}

	/**
	 * RPC sent by the server. It is used to notify everyone that the game 
	 * is going to start in 5 seconds. When the RPC is called, the server 
	 * will launched a coroutine for the next 5 seconds and call a RPC again
	 * to really start the game (since the server have been notified that everyone is ready) 
	 */
	[RPC]
	public virtual void canStartGameRPC(){
		GameObject.Find("textStartGame").guiText.text = "Game is going to start...";
		// Only the server runs the 5 second countdown, so starto is sent once, to everyone.
		if(Network.isServer)
			StartCoroutine(coroutineStartGame());
	}
	/**
	 * Coroutine that waits a certain time before really starting the game.
	 */
	public virtual IEnumerator coroutineStartGame()
	{
		yield return new WaitForSeconds(5);
		
		networkView.RPC("starto", RPCMode.All);
	}
	
	/**
	 * RPC that actually starts the game. 
	 */
	[RPC]
	public virtual void starto(){
		ScreenTouchNetwork screentouch = GameObject.Find("GUInetwork").GetComponent("ScreenTouchNetwork") as ScreenTouchNetwork;
	    screentouch.enabled = true;
		ExitAtStart exitatstart = GameObject.Find("GUInetwork").GetComponent("ExitAtStart") as ExitAtStart;
		Destroy(exitatstart);
		GameObject.Find("textStartGame").guiText.enabled = false;
		// Update does nothing until this flag is set, which means timers and spawns start only
		// when the match starts.
		hasStarted = true;
		timerniveau timerniv = GameObject.Find("timerniveau").GetComponent("timerniveau") as timerniveau;
		timerniv.enabled = true;
	}
	public virtual void instantiateNapalm(){
		Vector3 pos = playerStateNetwork.player.transform.FindChild("perso").position + new Vector3(0, 5, 0);
		Vector3 spawnpos = GameObject.Find("napalmspawn").transform.position;
		Transform clone = Network.Instantiate(napalmprefab, spawnpos, Quaternion.identity, 1) as Transform;
		(clone.GetComponent("firenapalmgroundNetwork") as firenapalmgroundNetwork).setCenter(pos);
	}

	public virtual void useBonus(){
		// Bonus 1 is napalm, 2 is armour, 3 switches to weapon 10. Any other value does nothing,
		// but it still clears the bonus and hides the button.
		if(currentbonus == 1)
			instantiateNapalm();
		else if(currentbonus == 2){
			playerStateNetwork.player.bonusArmure();
		}else if(currentbonus == 3)
			playerStateNetwork.player.switchWeapon(10);
		currentbonus = 0;
		boutonbonus.enabled = false;
	}

	public virtual void getBonus(){
		// A bonus is granted only when the combo is exactly 20, 45 or 70, because currCombo climbs
		// by one per kill. Passing a threshold again during the same combo cannot happen, and a
		// new bonus replaces one that was not used.
		if(currCombo == 20){
			currentbonus = 1;
			boutonbonus.enabled = true;
		}
		else if (currCombo == 45){
			currentbonus = 2;
			boutonbonus.enabled = true;
		}
		else if (currCombo == 70){
			currentbonus = 3;
			boutonbonus.enabled = true;
		}
	}
	public virtual void addKill(NetworkPlayer who){
		// When the killer is the local host, calling the RPC method directly updates this
		// machine's kill and combo display without sending a network message.
		if(who.ToString() == "-1"){
			addKillRPC();
			return;
		}
		// The RPC goes only to the player who got the kill, so kill counts, combos and bonuses
		// stay per player.
		networkView.RPC("addKillRPC", who);
	}
	[RPC]
	public virtual void addKillRPC(){
		nbkillzombie++;
		killtext.text = string.Format("{0}", nbkillzombie);
		// When a kill lands after the 5 s combo window has closed, a new combo starts at 1.
		// Otherwise the combo grows and the window restarts.
		if(timerCombo.isDone()){
			currCombo = 1;
			timerCombo.resetTimer();
		}
		else{
			combotext.enabled = true;
			currCombo++;
			if(currCombo > bestCombo) bestCombo = currCombo;
			getBonus();
			combotext.text = string.Format("{0}x combo!", currCombo);
			timerCombo.resetTimer();
		}
	}

	public virtual void checkGameEnd(){
		bool alldead = true;
		// The game ends only when every player in playerList is dead; players gone with an earlier
		// level or a left peer stay in the list, destroyed, and do not count. If the list is empty,
		// it ends at once.
		foreach(playerStateNetwork playerstate in playerStateNetwork.playerList){
			if(playerstate != null && !playerstate.dead){
				alldead = false;
				break;
			}
		}
		if(alldead){
			timerniveau timerniv = GameObject.Find("timerniveau").GetComponent("timerniveau") as timerniveau;
		    timerniv.stop();
			// The server's totals and level time are sent to every client, so all end screens show
			// the same score.
			networkView.RPC("endGameRPC", RPCMode.All, overallpoint, nbkillzombietotalmulti, timerniv.getmin(), timerniv.getsec());

		}
	}

	[RPC]
	public virtual void endGameRPC(int overall, int kill, int timemin, int timesec){
		overallpoint = overall;
		nbkillzombietotalmulti = kill;
		endTimeMin = timemin;
		endTimeSec = timesec;
		gamestartendnetwork fading = GameObject.Find("fadingplane").GetComponent("gamestartendnetwork") as gamestartendnetwork;
		fading.end();
	}
	//Method called from the character class of zombie, after dying. 
	public virtual void characterDied(character characterEvent){
		if(characterEvent.idChar == 5){
			timerboss.resetTimer();
			bossalive = false;
			Debug.Log("boss died");
		}
		zombies.Remove(characterEvent.gameObject);
		// maxhealth is truncated to int when it is added, so the score only grows by whole points.
		overallpoint = (int)(overallpoint + characterEvent.maxhealth);
		nbkillzombietotalmulti++;
		// A character with idChar -1 is not counted per type. Any other idChar must be below 6,
		// the size of nbZombie, or this line throws.
		if(characterEvent.idChar != -1)
			nbZombie[characterEvent.idChar] = nbZombie[characterEvent.idChar] - 1;
	}


	/**
	 * Getter to find the number of zombie killed. Used for the score in the endscene 
	 */
	public virtual int getKillZombie(){
		return nbkillzombietotalmulti;
	}

	/**
	 * Getter to find the best combo. Used for the score in the endscene. 
	 */
	public virtual int getKillCombo(){
		return bestCombo;
	}
	
	/**
	 * Getter to find the score. Used for the score in the endscene. 
	 */
	public virtual int getScore(){
		int min = endTimeMin;
		int sec = endTimeSec;
		// Survival time is worth 100 points a second, plus the summed maxhealth of every zombie
		// killed. For example, 2 min 15 s with 900 health killed gives 2*6000 + 15*100 + 900 =
		// 14400.
		return (min * 60 * 100)+( sec * 100) + overallpoint;
	}
	public virtual void caissePickedUp(caisseFallNetwork caisse){
		if(!caisse.isBonus){
			nbcaisse--;
			// Crate types above 5 are counted as rare crates, so picking one up frees a rare slot.
			if(caisse.getType() > 5)
				currcaisselvl2--;
		}
		else
			nbcaissebonus--;
	}

	public virtual void Update () {
		if(!hasStarted) return;
		// Spawning and crate timers run only on the server, and Network.Instantiate copies the
		// results to the clients. The combo and stats timers below run on every peer.
		if(Network.isServer){
			timer.updateTimer(Time.deltaTime);
			timerCaisse.updateTimer(Time.deltaTime);
			timerStats.updateTimer(Time.deltaTime);
			timerfastzombie.updateTimer(Time.deltaTime);
			timerboss.updateTimer(Time.deltaTime);

			// Regular waves pause while the boss is alive. The timer is still reset, so the next
			// wave comes 10 s after the boss dies, at the earliest.
			if (timer.isDone() && !bossalive)
			{
				StartCoroutine(spawnzombieNetwork());
				timer.resetTimer();
			}
		
			if(timerCaisse.isDone()){
				counttimer++;
				Transform clone = null;
				// Every third crate cycle, which is every 60 s with the 20 s timer, also drops
				// bonus crates, up to maxcaissebonus of them on the map.
				if(counttimer%3 == 0){
					Debug.Log("spawn bonus");
					for(int i=0;i<maxcaissebonus;i++){
						if(nbcaissebonus >= maxcaissebonus)
							break;
						nbcaissebonus++;
						Vector3 pos = spawncaisse.transform.position + new Vector3(Random.RandomRange(-spawncaisse.getRange(), spawncaisse.getRange()), 0, 0);
						// When a crate would land within 10 units of the one just spawned, it is
						// moved 10 units along x so the two do not stack. Only the last crate is
						// checked.
						if(clone != null)
							if(Mathf.Abs(clone.position.x - pos.x)<10)
								pos.x += 10;
						clone = Network.Instantiate(prefabcaissebonus[Random.RandomRange(0, prefabcaissebonus.Length)], pos, Quaternion.identity, 2) as Transform;
						caisseFallNetwork tmp = clone.GetComponent("caisseFallNetwork") as caisseFallNetwork;
						tmp.addListening(this);
					}
				}
				int nbofprefabcaisse = 1;
				for(int i=0;i<maxcaisse;i++){
				if(nbcaisse >= maxcaisse)
					break;
				nbcaisse++;
				Vector3 pos = spawncaisse.transform.position + new Vector3(Random.RandomRange(-spawncaisse.getRange(), spawncaisse.getRange()), 0, 0);
				if(clone != null)
					if(Mathf.Abs(clone.position.x - pos.x)<10)
						pos.x += 10;
				int rangweapon = 0;
				int maxrangweapon = rangweaponlevel2;
				// Once statsup is above 2, which is after 90 s, at most one crate per cycle comes
				// from the rarer prefabs from index rangweaponlevel2 to the end of the array. No
				// more than 2 such crates are on the map at once.
				if(statsup > 2 && nbofprefabcaisse != 0 && currcaisselvl2 < 2){
					rangweapon = rangweaponlevel2;
					nbofprefabcaisse--;
					maxrangweapon = prefabcaisse.Length;
					currcaisselvl2++;
				}
				clone = Network.Instantiate(prefabcaisse[Random.RandomRange(rangweapon, maxrangweapon)], pos, Quaternion.identity, 2) as Transform;
				caisseFallNetwork tmp = clone.GetComponent("caisseFallNetwork") as caisseFallNetwork;
				tmp.addListening(this);
				}
				timerCaisse.resetTimer();
			}
		}
		timerCombo.updateTimer(Time.deltaTime);
		if(timerCombo.isDone())
			combotext.enabled = false;
	
		// statsup climbs every 30 s on every peer. On the server it unlocks rare crates and the
		// extra bones zombies.
		if(timerStats.isDone()){
			statsup++;
			timerStats.resetTimer();
		}
	}



	public virtual IEnumerator spawnzombieNetwork(){
		Vector3 pos = new Vector3();
		int r = 0;
		// The boss only spawns once timerboss has run out and no zombie with idChar 5 is alive;
		// characterDied resets timerboss and clears bossalive when that zombie dies.
		if(timerboss.isDone() && nbZombie[5] == 0){
			pos = player.position;
			r = Random.RandomRange(0, 2);
			if(r == 0)
				pos += new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
			else
				pos -= new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
			GameObject boss = null;
			boss = (Network.Instantiate(prefabzombie[7], pos, Quaternion.identity, 0) as Transform).gameObject;
			if(boss != null){
				boss.transform.position = pos;
				boss.transform.rotation = Quaternion.identity;
				character bossch = boss.GetComponent("character") as character;
				bossch.addListening(this);
				nbZombie[bossch.idChar] = nbZombie[bossch.idChar] + 1;
				bossalive = true;
			}
		}

		// A whole wave, fast zombies included, is skipped while a zombie with idChar 5 is alive.
		// Every count in nbZombie is changed only through each spawned character's idChar, so the
		// prefab index and the counter index are not the same number.
		if(nbZombie[5] == 0){
			// The loop stops once the tracked zombies dictionary is full. Only the regular zombies
			// added below go into it, while the others are tracked through nbZombie alone.
			for(int i=0;i<maxzombie && zombies.Count < maxzombie;i++){
			if(nbZombie[0] < 4){
				pos = player.position;
				r = Random.RandomRange(0, 2);
				if(r == 0)
					pos += new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
				else
					pos -= new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
				GameObject gf = null;
				gf = (Network.Instantiate(prefabzombie[3], pos, Quaternion.identity, 0) as Transform).gameObject;
				if(gf != null){
					gf.transform.position = pos;
					gf.transform.rotation = Quaternion.identity;
					character zombiegf = gf.GetComponent("character") as character;
					zombiegf.addListening(this);
					nbZombie[zombiegf.idChar] = nbZombie[zombiegf.idChar] + 1;
				}
			}

			pos = player.position;
			r = Random.RandomRange(0, 2);
			if(r == 0)
				pos += new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
			else
				pos -= new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
			int whichzombie = 0;
			// Odd iterations spawn prefab 1 and even iterations spawn prefab 0. After more than 5
			// fast zombie cycles, even iterations may use prefab 5 instead, and others prefab 6,
			// when their counters are below the caps.
			if(i % 2 == 1)
				whichzombie = 1;
			if(counttimerfastzombie > 5){
				if(nbZombie[3] < 5 && i % 2 == 0)
					whichzombie = 5;
				else
				if(nbZombie[4] < 4)
					whichzombie = 6;

			}
			GameObject g = null;
			
			g = (Network.Instantiate(prefabzombie[whichzombie], pos, Quaternion.identity, 0) as Transform).gameObject;
			character zombie = g.GetComponent("character") as character;

			zombie.addListening(this);
			zombies[g] = g;
			// Spawns are spaced 0.2 s apart so that a wave does not appear all in one frame.
			yield return new WaitForSeconds(.2f);
			}
		
			if(timerfastzombie.isDone()){
				counttimerfastzombie++;
				Debug.Log("spawn fast zombie");
				int maxfast;
				// From the third fast zombie cycle on, each cycle spawns 3 fast zombies instead of
				// 2.
				if(counttimerfastzombie > 2)
					maxfast = 3;
				else
					maxfast = 2;

				for(int i=0;i<maxfast && nbZombie[1] < 3;i++){
					pos = player.position;
					r = Random.RandomRange(0, 2);
					if(r == 0)
						pos += new Vector3(60 + Random.RandomRange(0, 40), 0, 0);
					else
						pos -= new Vector3(60 + Random.RandomRange(0, 40), 0, 0);
					GameObject zf = (Network.Instantiate(prefabzombie[2], pos, Quaternion.identity, 0) as Transform).gameObject;
					if(zf != null){
						character zombiezf = zf.GetComponent("character") as character;
						zombiezf.addListening(this);
						nbZombie[zombiezf.idChar] = nbZombie[zombiezf.idChar] + 1;
					}else
						Debug.Log("fast zombie null");
					yield return new WaitForSeconds(.2f);
				}
				// Bones zombies only come on even statsup values above 2, which is 1 per cycle, or
				// 2 per cycle once statsup is above 4.
				if(statsup > 2 && statsup%2 == 0){
					int maxb = 1;
					if(statsup > 4)
						maxb = 2;
					for(int i=0;i<maxb && nbZombie[2] < 3;i++){
						// These spawn at pos, left from the last fast zombie placement. The new
						// position worked out afterwards only feeds the next iteration.
						GameObject zb = (Network.Instantiate(prefabzombie[4], pos, Quaternion.identity, 0) as Transform).gameObject;
						if(zb != null){
							pos = player.position;
							r = Random.RandomRange(0, 2);
							if(r == 0)
								pos += new Vector3(100 + Random.RandomRange(0, 40), 0, 0);
							else
								pos -= new Vector3(100 + Random.RandomRange(0, 40), 0, 0);
							character zombiezb = zb.GetComponent("character") as character;
							zombiezb.addListening(this);
							nbZombie[zombiezb.idChar] = nbZombie[zombiezb.idChar] + 1;
						}
						else{
							Debug.Log("zombiebonesfast zombie null");
							break;
						}
						yield return new WaitForSeconds(.2f);
					}
				}

						
				timerfastzombie.resetTimer();
			}
		}
	}
	public virtual IEnumerator spawnzombie(){
		Vector3 pos = new Vector3();
		int r = 0;
		int maxjumpzombie = 3;
		if(counttimerfastzombie > 5){
			// Integer division: the jump zombie cap grows by one every two fast zombie cycles past
			// the fifth. For example, 9 cycles gives 3 + 2 = 5.
			maxjumpzombie += (counttimerfastzombie - 5)/2;
			Debug.Log("maxjumpzombie " + maxjumpzombie);
		}
		int jumpzombiespawned = 0;
		for(int i=0;i<maxzombie;i++){
			pos = player.position;
			r = Random.RandomRange(0, 2);
			if(r == 0)
				pos += new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
			else
				pos -= new Vector3(65 + Random.RandomRange(0, 40), 0, 0);
			if(i < 2){
				GameObject gf = PoolManager.instance.GetObjectForType("zombiemedium", true);
				if(gf != null){
					gf.transform.position = pos;
					gf.transform.rotation = Quaternion.identity;
					zombie zombiegf = gf.GetComponent("zombie") as zombie;
					zombiegf.setStats(30, 2, 350, 2);
					zombiegf.addListening(this);
				}
			}
			if(zombies.Count >= maxzombie){
				break;
			}
			GameObject g = null;
			if(counttimerfastzombie > 5 && jumpzombiespawned < maxjumpzombie){
				if(i % 2 == 0)
					g = PoolManager.instance.GetObjectForType("zombiejump", true);
				else
					g = PoolManager.instance.GetObjectForType("zombiebaby", true);
			   	// When the pool has no jump or baby zombie, a bones zombie takes its place, and it
			   	// does not count toward the jump cap.
			   	if(g == null)
					if(i % 2 == 0)
						g = PoolManager.instance.GetObjectForType("zombiebonesattack 1", true);
					else
						g = PoolManager.instance.GetObjectForType("zombiebonesattack 2", true);
				else
					jumpzombiespawned ++;
			} else{
				if(i % 2 == 0)
					g = PoolManager.instance.GetObjectForType("zombiebonesattack 1", true);
				else
					g = PoolManager.instance.GetObjectForType("zombiebonesattack 2", true);
			}

			// An empty pool skips this slot without a delay, so the wave can end up with fewer
			// zombies.
			if(g == null){
				continue;
			}
			g.transform.position = pos;
			g.transform.rotation = Quaternion.identity;
			character zombie = g.GetComponent("character") as character;
			zombies[g] = g;
			zombie.addListening(this);
			yield return new WaitForSeconds(.2f);
		}
		
		if(timerfastzombie.isDone()){
			counttimerfastzombie++;
			Debug.Log("spawn fast zombie");
			int maxfast;
			if(counttimerfastzombie > 2)
				maxfast = 3;
			else
				maxfast = 2;
			for(int i=0;i<maxfast;i++){

				GameObject zf = PoolManager.instance.GetObjectForType("zombiefast", true);
				if(zf != null){
					pos = player.position;
					r = Random.RandomRange(0, 2);
					if(r == 0)
						pos += new Vector3(60 + Random.RandomRange(0, 40), 0, 0);
					else
						pos -= new Vector3(60 + Random.RandomRange(0, 40), 0, 0);
					zf.transform.position = pos;
					zf.transform.rotation = Quaternion.identity;
					zombie zombiezf = zf.GetComponent("zombie") as zombie;
					zombiezf.setStats(10, 15, 150, 2);
					zombiezf.addListening(this);
				}else
					Debug.Log("fast zombie null");
			}
			if(statsup > 2 && statsup%2 == 0){
				int maxb = 1;
				if(statsup > 4)
					maxb = 2;
				for(int i=0;i<maxb;i++){
					GameObject zb = PoolManager.instance.GetObjectForType("zombiebonesfast", true);
					if(zb != null){
						pos = player.position;
						r = Random.RandomRange(0, 2);
						if(r == 0)
							pos += new Vector3(100 + Random.RandomRange(0, 40), 0, 0);
						else
							pos -= new Vector3(100 + Random.RandomRange(0, 40), 0, 0);
						zb.transform.position = pos;
						zb.transform.rotation = Quaternion.identity;
						zombie zombiezb = zb.GetComponent("zombie") as zombie;
						zombiezb.setStats(50, 2.5f, 800, 3);
						zombiezb.addListening(this);
					}
					else{
						Debug.Log("zombiebonesfast zombie null");
						break;
					}
				}
			}
			timerfastzombie.resetTimer();
		}
	}
}
