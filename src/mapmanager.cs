/*
 * Runs a round of the game. Timers ticked every frame decide when waves of pooled zombies, a boss
 * and falling crates are placed around the player, and when pooled zombie stats are raised. The
 * class listens to characters and crates: deaths feed the kill count, combo streak, score and
 * combo bonus, and pickups free crate slots for the next spawn. Start must run before Update,
 * because it builds the dictionary, timers and scene lookups that later calls read. Awake sets a
 * static instance so other scripts can reach this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class mapmanager : MonoBehaviour, CharacterListener, caisseListener {
	
	public Transform[] prefabZombie;
	public Transform player;

	/// <summary>
	/// Zombies from the regular wave, each keyed by itself. Only the wave spawns in spawnzombie are
	/// added here, and deaths remove them, so this count limits later waves.
	/// </summary>
	public Dictionary<GameObject, GameObject> zombies;
	public int maxzombie;
	public timer timer;
	
	public Transform[] prefabcaisse;
	public Transform[] prefabcaissebonus;
	public timer timerCaisse;
	
	/// <summary>
	/// Live regular crates. Each spawn adds one and caissePickedUp removes one, so a batch can
	/// never push the count past maxcaisse.
	/// </summary>
	private int nbcaisse = 0;
	public int maxcaisse;
	/// <summary>
	/// Counts crate-timer firings; every third firing also spawns bonus crates.
	/// </summary>
	private int counttimer = 0;
	
	private int nbcaissebonus = 0;
	public int maxcaissebonus;
	
	public spawnCaisse spawncaisse;
	
	public timer timerStats;
	/// <summary>
	/// Times timerStats has fired. Once it is above 2 it unlocks level-two crates and the bonesfast
	/// spawns.
	/// </summary>
	private int statsup = 0;
	
	private int nbkillzombie = 0;
	
	private List<GameObject> zombiesPool;
	
	//script
	private GUIText killtext;
	private GUIText combotext;
	
	private int nbkillzombiecombo = 0;
	/// <summary>
	/// Kills in the current streak. It goes back to 1 when a kill comes after timerCombo has run
	/// out.
	/// </summary>
	private int currCombo=0;
	private timer timerCombo;
	
	/// <summary>
	/// Bonus waiting on the button, as read by useBonus: 0 none, 1 napalm, 2 armour, 3 weapon 10.
	/// </summary>
	private int currentbonus = 0;
	public GUITexture boutonbonus;
	public Transform napalmprefab;
	
	[System.NonSerialized]
	public static mapmanager instance;
	
	private int bestCombo = 0;
	
	private int overallpoint = 0;
	/// <summary>
	/// Summed maxhealth of the kills in the open streak, banked with its multiplier when the streak
	/// ends.
	/// </summary>
	private int currComboPoint = 0;
	
	[HideInInspector]
	public Transform limiteinf;
	[HideInInspector]
	public Transform limitesup;
	
	public timer timerfastzombie;
	private int counttimerfastzombie = 0;
	/// <summary>
	/// Index in prefabcaisse where level-two crates begin; the crates below it are the basic ones.
	/// </summary>
	private int rangweaponlevel2 = 4;
	
	/// <summary>
	/// Level-two crates now on the field; the crate loop spawns another only while fewer than 2 are
	/// out.
	/// </summary>
	private int currcaisselvl2 = 0;
	
	private bool shouldSpawnBoss = false;
	
	/// <summary>
	/// Set while a boss is out. It blocks both new bosses and regular waves.
	/// </summary>
	private bool bossalive = false;
	public timer timerboss;
	
	public void Awake() {
		instance = this;
	}
	
	public void Start() {
		zombies = new Dictionary<GameObject, GameObject>();
		player = GameObject.Find("Player").transform.Find("perso");
		timer = new timer(10, false);
		timerCaisse = new timer(20);
		timerStats = new timer(30, false);
		timerCombo = new timer(5, true);
		timerfastzombie = new timer(30, false);
		timerboss = new timer(170, false);
		
		spawncaisse = GameObject.Find("basespawncaisse").GetComponent("spawnCaisse") as spawnCaisse;
		killtext = GameObject.Find("nbkillzombie").guiText;
		combotext = GameObject.Find("textcombo").guiText;
		if(!boutonbonus)
			boutonbonus = GameObject.Find("boutonbonus").guiTexture;
		
		// Both bones-attack pools are gathered so that the stats timer can reapply stats to every
		// object in them.
		zombiesPool = PoolManager.instance.GetPoolForType("zombiebonesattack 1");
		zombiesPool.AddRange(PoolManager.instance.GetPoolForType("zombiebonesattack 2"));
		
		Debug.Log("zombie pool " +  zombiesPool.Count);
		
		limiteinf = GameObject.Find("limiteinf").transform;
		limitesup = GameObject.Find("limitesup").transform;
		
		foreach(GameObject zombieObject in zombies.Keys)
		{
			Debug.Log("cc " + zombieObject.name);
		}
	}
	
	
	/// <summary>
	/// Applies the bonus stored by getBonus, then clears it and hides the button. With no bonus
	/// stored it only hides the button.
	/// </summary>
	public void useBonus() {
		switch(currentbonus)
			{
				case 1:
					Instantiate(napalmprefab, GameObject.Find("napalmspawn").transform.position, Quaternion.identity);
					break;
				case 2: 
					playerState.player.bonusArmure();
					break;
				case 3:
					playerState.player.switchWeapon(10);
					break;
			}
		currentbonus = 0;
		boutonbonus.enabled = false;
	}
	
	public void getBonus() {
		// Called after each combo increment, so a bonus is granted only when the streak lands
		// exactly on 20, 45 or 70. Each new bonus replaces any unused earlier one.
		if(currCombo == 20)
		{
			currentbonus = 1;
			boutonbonus.enabled = true;
		}
		else if(currCombo == 45)
		{
			currentbonus = 2;
			boutonbonus.enabled = true;
		}
		else if(currCombo == 70)
		{
			currentbonus = 3;
			boutonbonus.enabled = true;
		}
	}
	
	public void characterDied(character characterEvent) {
		
		// A boss death restarts the boss countdown and lets regular waves spawn again.
		if(characterEvent is zombieboss)
		{
			timerboss.resetTimer();
			bossalive = false;
			Debug.Log("boss died");
		}
		
		zombies.Remove(characterEvent.gameObject);

		nbkillzombie++;
		killtext.text = string.Format("{0}",  nbkillzombie);
		
		// Each kill scores its maxhealth here and again inside the streak total below.
		overallpoint += (int)characterEvent.maxhealth; 
		
		// Once the combo timer has run out, the finished streak is banked. With currCombo 25 and
		// currComboPoint 500, integer division gives 1+25/10 = 3, which adds 1500. The new kill
		// then opens a streak of 1.
		if(timerCombo.isDone())
		{
			var comboaddon = currComboPoint * (1+currCombo/10);
			overallpoint += comboaddon;
			currCombo=1;
			currComboPoint = (int)characterEvent.maxhealth;
			timerCombo.resetTimer();
		}
		else {
			if(currCombo==1)
				nbkillzombiecombo++;
			
			currComboPoint += (int)characterEvent.maxhealth;
		
			combotext.enabled = true;
			nbkillzombiecombo++;
			currCombo++;
			
			if(currCombo > bestCombo)
				bestCombo = currCombo;
			
			getBonus();
			
			combotext.text = string.Format("{0}x combo!", currCombo);
			
			timerCombo.resetTimer();
		}
	}
	
	public int getKillZombie() {
		return nbkillzombie;
	}
	
	public int getKillCombo() {
		return bestCombo;
	}
	
	public int getScore() {
		// Elapsed level time is worth 6000 per minute and 100 per second. For example, 2 min 30 s
		// gives 12000 + 3000 = 15000 before kill points.
		var minutes = (GameObject.Find("timerniveau").GetComponent("timerniveau") as timerniveau).getmin();
		var sec = (GameObject.Find("timerniveau").GetComponent("timerniveau") as timerniveau).getsec();
		
		// The open streak is counted in the score without being banked, so every call gives the
		// same total.
		var comboaddon = currComboPoint * (1+currCombo/10);
		
		return minutes * 6000 + sec*100 + overallpoint + comboaddon;
	}
	
	/// <summary>
	/// Frees the slot the crate held, so the next crate-timer firing can fill it again. Types above
	/// 5 also free a level-two slot.
	/// </summary>
	public void caissePickedUp(caisseFall caisse) {
		if(!caisse.isBonus)
		{
			nbcaisse--;
			if(caisse.getType() > 5)
				currcaisselvl2--;
		}
		else
			nbcaissebonus--;
	}
	
	public void Update() {
		// All timers advance by the frame time before any is checked, so each check below sees
		// this frame's state.
		this.timer.updateTimer(Time.deltaTime);
		timerCaisse.updateTimer(Time.deltaTime);
		timerStats.updateTimer(Time.deltaTime);
		timerCombo.updateTimer(Time.deltaTime);
		timerfastzombie.updateTimer(Time.deltaTime);
		timerboss.updateTimer(Time.deltaTime);
		
		if(timerboss.isDone() && !bossalive)
		{
			var bossspawn = new Vector3();
			int sens;
			
			// The pool can return null. Then bossalive stays false and the spawn is tried again
			// next frame.
			GameObject boss = PoolManager.instance.GetObjectForType("zombieboss", true);
			
			if(boss != null)
			{
				bossspawn = player.position;
				
				// Integer RandomRange excludes its maximum, so sens is 0 or 1 and the boss lands
				// 60 to 99 units left or right of the player.
				sens = Random.RandomRange(0, 2);
				if(sens == 0)
					bossspawn += new Vector3(60 + Random.RandomRange(0, 40), 0, 0);
				else
					bossspawn -= new Vector3(60 + Random.RandomRange(0, 40), 0, 0);

				boss.transform.position = bossspawn;
				boss.transform.rotation = Quaternion.identity;
				
				zombieboss zombieBoss = boss.GetComponent("zombieboss") as zombieboss;
				zombieBoss.addListening(this);
				
				bossalive = true;
			}
			else
				Debug.Log("boss null");
		}
		
		if(timerCombo.isDone())
		{
			combotext.enabled = false;
		}
		
		// A wave starts when the spawn timer is done, or semi-done with fewer than 4 tracked
		// zombies. Both paths reset the timer.
		if(!bossalive && (this.timer.isDone() || (this.timer.isSemiDone() && zombies.Count < 4)))
		{
				StartCoroutine(spawnzombie());
				if(this.timer.isDone())
					this.timer.resetTimer();
				else {
					Debug.Log("timer is semi done");
					this.timer.resetTimer();
				}
		}
		
		
		
		if(timerCaisse.isDone())
		{
			counttimer++;
			Transform lastitem = null;
			int range;
			int randtype;
			// Every third firing also drops bonus crates, up to maxcaissebonus alive at once.
			if(counttimer % 3 == 0)
			{
				Debug.Log("spawn bonus");
				//spawn caisse bonus
				for(int i = 0; i < maxcaissebonus; i++)
				{
					if(nbcaissebonus >= maxcaissebonus)
					{
						break;
					}
					nbcaissebonus++;
					
					Vector3 pos = spawncaisse.transform.position + new Vector3(Random.RandomRange(-spawncaisse.getRange(), spawncaisse.getRange()), 0,0);
	
					if(lastitem != null)
					{
						// A crate within 10 units on x of the previous one is pushed 10 units
						// right. Only the last spawned crate is compared.
						if(Mathf.Abs(lastitem.position.x - pos.x) < 10)
							pos.x = pos.x + 10;
					}
					
					lastitem = Instantiate(prefabcaissebonus[Random.RandomRange(0,prefabcaissebonus.Length)], pos, Quaternion.identity) as Transform;
					caisseFall caisse = lastitem.GetComponent("caisseFall") as caisseFall;
					caisse.addListening(this);
				}
			}
			
			// range lets at most one level-two crate appear per firing.
			range = 1;
			
			int lvl2 = rangweaponlevel2;
			
			for(int i = 0; i < maxcaisse; i++)
			{
				if(nbcaisse >= maxcaisse)
				{
					break;
				}
				nbcaisse++;
				
				Vector3 pos = spawncaisse.transform.position + new Vector3(Random.RandomRange(-spawncaisse.getRange(), spawncaisse.getRange()), 0,0);

				if(lastitem != null)
				{
					if(Mathf.Abs(lastitem.position.x - pos.x) < 10)
						pos.x = pos.x + 10;
				}
	
				randtype = 0;
				lvl2 = rangweaponlevel2;
				// Once statsup is above 2 and fewer than 2 level-two crates are out, the first
				// crate picks from rangweaponlevel2 to the end of prefabcaisse. The other crates
				// pick from indices 0 to 3.
				if(statsup > 2 && range != 0 && currcaisselvl2 < 2) {
					randtype = rangweaponlevel2;
					range--;
					lvl2 = prefabcaisse.Length;
					currcaisselvl2++;
				}
				
				lastitem = Instantiate(prefabcaisse[Random.RandomRange(randtype,lvl2)], pos, Quaternion.identity) as Transform;
				caisseFall randcaisse = lastitem.GetComponent("caisseFall") as caisseFall;
				randcaisse.addListening(this);
			}
			
			timerCaisse.resetTimer();
		}
		
		
		// Each firing raises statsup and reapplies stats across the bones-attack pools,
		// alternating two stat sets by position in the list.
		if(timerStats.isDone())
		{
			statsup++;
			timerStats.resetTimer();
			
			if(zombiesPool == null)
			{
				zombiesPool = PoolManager.instance.GetPoolForType("zombiebonesattack 1");
				zombiesPool.AddRange(PoolManager.instance.GetPoolForType("zombiebonesattack 2"));
				
				Debug.Log("zombie pool " +  zombiesPool.Count);
			}
			
			int c = 0;
			
			foreach(GameObject g in zombiesPool)
			{
				zombie z = g.GetComponent("zombie") as zombie;
				if(c%2!=0)
				{
					z.setStats(20,10,100,1);
				}
				else
				{
					z.setStats(10,4,200,1);
				}
				
				c++;
			}
		}
	}
	
	/// <summary>
	/// Coroutine that spreads a wave across frames, waiting 0.2 seconds after each tracked zombie.
	/// Each pass picks a point 65 to 104 units to one side of the player. The first two passes also
	/// add a medium zombie.
	/// </summary>
	public IEnumerator spawnzombie() {
		Vector3 pos = new Vector3();
		int r = 0;	
		
		int maxjumpzombie = 3;
		// The cap on jump and baby zombies grows by one for every two rounds past 5. At
		// counttimerfastzombie 9 it is 3 + (9-5)/2 = 5.
		if(counttimerfastzombie > 5) {
			maxjumpzombie = maxjumpzombie + (counttimerfastzombie-5)/2;
			Debug.Log("maxjumpzombie " + maxjumpzombie);
		}
		int jumpzombiespawned = 0;
		for(int i = 0; i < maxzombie; i++)
		{
			
			pos = player.position;
			r = Random.RandomRange(0, 2);
			if(r == 0)
				pos += new Vector3(65 + Random.RandomRange(0, 40), 0,0);
			else
				pos -= new Vector3(65 + Random.RandomRange(0, 40), 0,0);
				
			if(i < 2) {
				GameObject gf = PoolManager.instance.GetObjectForType("zombiemedium", true);
			
				if(gf!=null) {
					gf.transform.position = pos;
					gf.transform.rotation = Quaternion.identity;
					
					zombie zombiegf = gf.GetComponent("zombie") as zombie;
					zombiegf.setStats(30,2,350,2);
					zombiegf.addListening(this);
				}
			}
			
			// The wave stops once the tracked count reaches maxzombie. This check comes after that
			// pass's medium zombie has been placed.
			if(zombies.Count >= maxzombie)
				break;
				
			GameObject g = null;
				
			// After more than 5 fast rounds, jump and baby zombies replace bones-attack ones. When
			// their pool is empty, bones-attack is used instead.
			if(counttimerfastzombie > 5 && jumpzombiespawned < maxjumpzombie) {
				if(i%2 == 0)
					g = PoolManager.instance.GetObjectForType("zombiejump", true);
				else g = PoolManager.instance.GetObjectForType("zombiebaby", true);
				
				if(g==null)
					if(i%2==0)
						g = PoolManager.instance.GetObjectForType("zombiebonesattack 1", true);
					else g = PoolManager.instance.GetObjectForType("zombiebonesattack 2", true);
				else
					jumpzombiespawned++;
			} else {
				if(i%2==0)
					g = PoolManager.instance.GetObjectForType("zombiebonesattack 1", true);
				else g = PoolManager.instance.GetObjectForType("zombiebonesattack 2", true);
			}
			
			// An empty pool skips this pass without waiting.
			if(g == null) {
				continue;
			}
			
			g.transform.position = pos;
			g.transform.rotation = Quaternion.identity;
			
			character zombiecharacter = g.GetComponent("character") as character;
			
			zombies[g] = g;
			zombiecharacter.addListening(this);
			
			yield return new WaitForSeconds(0.2f);
		}
		
		// Fast zombies come at most once per timerfastzombie period, after the regular wave.
		// Rounds 1 and 2 bring 2 of them, and later rounds bring 3.
		if(timerfastzombie.isDone())
		{
			counttimerfastzombie++;
			Debug.Log("spawn fast zombie");
			int maxfast;
			
			if(counttimerfastzombie > 2)
				maxfast = 3;
			else
				maxfast = 2;
			
			for(int i = 0; i < maxfast; i++)
			{
				GameObject zf = PoolManager.instance.GetObjectForType("zombiefast", true);
			
				if(zf != null)
				{
					pos = player.position;
					r = Random.RandomRange(0, 2);
					if(r == 0)
						pos += new Vector3(60 + Random.RandomRange(0, 40), 0,0);
					else
						pos -= new Vector3(60 + Random.RandomRange(0, 40), 0,0);
					
					zf.transform.position = pos;
					zf.transform.rotation = Quaternion.identity;
					
					zombie zombiezf = zf.GetComponent("zombie") as zombie;
					zombiezf.setStats(10,15,150,2);
					zombiezf.addListening(this);
				}
				else
					Debug.Log("fast zombie null");
			}
			
			// Bonesfast zombies join on even statsup values above 2, placed 100 to 139 units away.
			// There is one at 4 and two from 6 on. An empty pool ends the loop.
			if(statsup > 2 && statsup % 2 == 0)
			{
				int maxb = 1;
			
				if(statsup > 4)
					maxb = 2;
				
				for(int i = 0; i < maxb; i++)
				{
					GameObject zb = PoolManager.instance.GetObjectForType("zombiebonesfast", true);
					
					if(zb != null)
					{
						pos = player.position;
						r = Random.RandomRange(0, 2);
						
						if(r == 0)
							pos += new Vector3(100 + Random.RandomRange(0, 40), 0,0);
						else
							pos -= new Vector3(100 + Random.RandomRange(0, 40), 0,0);
						
						zb.transform.position = pos;
						zb.transform.rotation = Quaternion.identity;
						
						zombie zombiezb = zb.GetComponent("zombie") as zombie;
						zombiezb.setStats(50,2.5f,800,3);
						zombiezb.addListening(this);
					}
					else {
						Debug.Log("zombiebonesfast zombie null");
						break;
					}
				}
			}
			
			timerfastzombie.resetTimer();
		}
	}
}
