using UnityEngine;

/// <summary>
/// Zombie driven by the server: it chases, sprints, jumps and attacks playerStateNetwork.player.
/// Clients only mirror the facing and attack state sent by the server.
/// </summary>
[System.Serializable]
public class zombiejumpnetwork : character {
    
    public GameObject target = null;
    public bool followTarget = false;
    
    private Vector3 dir;
    private Vector3 rawdir;
    
    /// <summary>
    /// Value is 1 when the target is at or left of the zombie, -1 when it is right of it, and 0
    /// until first set. Clients flip the mesh from this value alone.
    /// </summary>
    protected int dirFacing = 0;
    
    private Vector3 scaleinit;
    
    public float distattack = 0f;
    
    public Transform prefaboeil;
    
    public Texture textnormal;
    public Texture textdead;
    
    public float damage = 0f;
    public float attackspeed = 0f;
    
    public timer timerattack;
    
    /// <summary>
    /// Seconds before sprinting is allowed again after a sprint ends.
    /// </summary>
    public float jumpreloadtime;
    
    private character targetHit = null;
    private Renderer rendererzombie;
    
    //variable knockback
    private bool isKnocked = false;
    /// <summary>
    /// Phase of the knockback arc, from 0 to 2π. It advances 10 per second, so the arc lasts about
    /// 0.63 s.
    /// </summary>
    private float accKnock = 0f;
    
    private bool firstframeknock = true;
    private float beginyknock;
    
    private bool isSprinting = false;
    
    public timer timersprint;
    
    private bool canSprint = true;
    private bool canJump = true;
    
    private bool isJumping = false;
    /// <summary>
    /// Jump phases: 0 starts the clips, 1 waits for beginjump to end, 3 moves along jumpCurve.
    /// </summary>
    private int jumpState = 0;
    
    private bool firstframejump = true;
    private float beginyjump;
    /// <summary>
    /// Phase of the jump arc, from 0 to 2π. It advances 5 per second, so a jump lasts about 1.26 s.
    /// </summary>
    private float accjump = 0f;
    
    /// <summary>
    /// Horizontal jump speed in units per second; a full jump covers about 1.26 × distjumpx.
    /// </summary>
    public float distjumpx = 0f;
    
    private bool isAttacking = false;
    
    public NetworkInterpolatedTransform networkinterpolated;

    public override void Awake(){
        base.Awake();
        
        // Assignation des variables
        if(playerStateNetwork.player != null){
            target = playerStateNetwork.player.gameObject;
            targetHit = target.GetComponent("character") as character;
        }
        scaleinit = transform.localScale;
        
        //envoi du rendu pour le colorer differement
        rendererzombie = meshchar.Find("corps").renderer;
        
        //on recherche le "bones" du zombie corespondant au tête
        Transform bone = meshchar.Find("Armature/corps_0");
        // Fallback for rigs whose bone is named corps; the hit clip is limited to this bone.
        if(bone == null) bone = meshchar.Find("Armature/corps");
        
        //on stock les animations du zombie (cela pourrais se faire grâce à l'unity Editor, mais je ne vois pas le détail des layer avec l'éditeur, il est souvent mal fait, et il est plus rapide d'écrire le code
        meshchar.animation["hit"].blendMode = AnimationBlendMode.Additive;
        
        // Additive on layer 2 and limited to one bone, so the hit adds on top of walk or attack
        // instead of replacing them.
        meshchar.animation["hit"].layer = 2;
        meshchar.animation["hit"].AddMixingTransform(bone);
        
        meshchar.animation["attack"].layer = 1;
        
        // Death is on the highest layer used here, so it overrides every other clip.
        meshchar.animation["death"].layer = 4;
        
        meshchar.animation["beginjump"].layer = 3;
        meshchar.animation["whilejump"].layer = 3;
        
        // Speeds below 1 slow both jump clips.
        meshchar.animation["beginjump"].speed = 0.3f;
        meshchar.animation["whilejump"].speed = 0.2f;
        
        // On le fait directement suivre le joueur et on lui donne sa velocité
        followTarget = true;
        
        // Built from the inspector attackspeed. setStats changes its timeout later, so setStats
        // must run after Awake.
        timerattack = new timer(attackspeed);
        
        bleeding = false;
        
        // Ending a sprint restores speed from basespeed, so basespeed must hold the normal speed.
        basespeed = speed;
        
        // A sprint lasts 2 seconds before its cooldown starts.
        timersprint = new timer(2f);
    }
    
    public virtual void Start(){
        // Covers a player that did not exist yet during Awake.
        if(target == null){
            target = playerStateNetwork.player.gameObject;
            targetHit = target.GetComponent("character") as character;
        }
    }
    
    /// <summary>
    /// Writer and reader must serialize the same fields in the same order. Direction is sent as a
    /// short because dirFacing only holds -1, 0 or 1.
    /// </summary>
    public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info){
        short direction = 0;
        bool atk = false;
        
        if(stream.isWriting){
            direction = (short)dirFacing;
            atk = isAttacking;
            
            stream.Serialize(ref direction);
            stream.Serialize(ref atk);
        }else{
            stream.Serialize(ref direction);
            stream.Serialize(ref atk);
            
            dirFacing = direction;
            isAttacking = atk;
        }
        
    }
    
    public virtual void canSprintReload(){
        canSprint = true;
    }
    
    public virtual void canJumpReload(){
        canJump = true;
    }
    
    /// <summary>
    /// Invoked 3 seconds after death. Only the owner destroys the networked object; other peers
    /// lose it when that destroy reaches them.
    /// </summary>
    public virtual void reset(){
        health = maxhealth;
        dead = false;
        collider.enabled = true;
        enabled = true;
        
        listesang.Clear();
        listeListener.Clear();
        bleeding=false;
        rendererzombie.enabled = false;
        
        if(networkView.isMine){
            Network.Destroy(gameObject);
        }
    }
    
    //mettre toutes nos variables à jour
    public virtual void setStats(float damage, float speed, float maxhealth, float attackspeed){
        // Also refills health to the new maximum. basespeed follows speed, so a sprint ends at the
        // new speed.
        this.damage = damage;
        this.speed = speed;
        this.basespeed = speed;
        this.maxhealth = maxhealth;
        this.health = maxhealth;
        this.attackspeed = attackspeed;
        timerattack.setTimeout(attackspeed);
    }
    
    public override void deathEffect(){
        //desactiver notre controlleur et la collision physique
        base.deathEffect();
        
        collider.enabled = false;
        dead = true;
        
        rendererzombie.material.mainTexture = textdead;
        
        //random
        int rand = Random.Range(0,2);
        
        // Stops the jump, walk and attack clips so death plays alone.
        meshchar.animation.Stop();
        meshchar.animation.Play("death");
        
        // Integer Random.Range excludes the maximum, so rand is 0 or 1 and prefaboeil spawns half
        // the time.
        if(rand == 0) Instantiate(prefaboeil, transform.position, Quaternion.identity);
                  
        // Still fires after the component is disabled below, because disabling does not cancel
        // Invoke.
        Invoke("reset",3);
        
        // Stops Update, so the dead zombie no longer moves or attacks.
        enabled = false; //desactivation du script des post-mort
    }
    
    /// <summary>
    /// Runs on every peer, and each one applies the damage to its own copy.
    /// </summary>
    [RPC]
    public virtual void doDamageRPCnoblood(float rawDamage, NetworkMessageInfo info){
        
        //on lance la condition de dommmage de la classe rpg
        bool wasdead = dead;
        // wasdead is read before this call so the check below sees only a death this hit causes.
        base.doDamage(rawDamage);
        
        //envoi de l'animation directional touché
        if(!meshchar.animation.IsPlaying("hit")) meshchar.animation.Play("hit");
        
        
        //verification de mort à cause du degat
        if(Network.isServer && dead && !wasdead){ //on rajoute aux kills dans les stats du joueur le zombie
            // Runs on the server only and only on the alive-to-dead change, so one kill is
            // credited to the RPC sender.
            mapmanagerNetwork.instance.addKill(info.sender);
        }
        
        //le joueur est de nouveau touché, on lance de nouveau l'effet de sang
        bleeding = true;
    }
    
    [RPC]
    public virtual void doDamageRPC(float rawDamage, Vector3 point, NetworkMessageInfo info){
    
    	// on recupere un GO sang1 dans le pool d'object
		GameObject bleed_go = PoolManager.instance.GetObjectForType("sang1",true);
		// Stays null when the pool is empty; the damage below still applies.
		sangBleedDebut bleedDebit = null;
		
		//si le GO n'est pas null
		if(bleed_go != null){
			// on fait pleins de calcule de positionnement
			
			// on recupere sang1 transform
			Transform sang_transf = bleed_go.transform;
			
			// on recupere un pointer sur le component sangbleeddebit
			bleedDebit = sang_transf.GetComponent("sangBleedDebut") as sangBleedDebut;
			
			// on reset sang1
			bleedDebit.reset();
			
			// point correpond au point ou la balle a ésraflé le joueur
			// on switch les coordonner de point en repere local du parent du possible parent du collider atteint
			//important sinon si le joueur bouge, le sang ne suit pas 
			Vector3 localpoint = transform.InverseTransformPoint(point - transform.up*(Random.RandomRange(-2,2)));
			
			// on fait passer le sang devant le joueur
			GameObject follow = new GameObject();
            // The anchor is parented to the zombie so the blood moves with it. Integer
            // RandomRange(-2,2) offsets it by -2 to 1 along up.
            follow.transform.parent = transform;
            follow.transform.localPosition = localpoint;
			// on l'attache la position du sang au playerCollider
			bleedDebit.follow = follow.transform;
			
			// on met la position du sang egale a sa position + un vecteur(0,0,1) pour le mettre devant le joueur
			sang_transf.position =  follow.transform.position- new Vector3(0,0,1);
			
			// on reset le rotation du sang
			sang_transf.rotation = Quaternion.identity;
			
			// on active le GO
			bleed_go.active=true;

		}else{
			Debug.Log("no more pooled object of sang1");
		}
		
		//on ajoute le bleedDebit a la liste = sur le moment basique
        
        
        
        if(bleedDebit != null) addBleed(bleedDebit);
        
                
        //on lance la condition de dommmage de la classe rpg
        bool wasdead = dead;
        base.doDamage(rawDamage);
        
        //envoi de l'animation directional touché
        if(!meshchar.animation.IsPlaying("hit")) meshchar.animation.Play("hit");
        
        //verification de mort à cause du degat
        if(Network.isServer && dead && !wasdead){ //on rajoute aux kills dans les stats du joueur le zombie
            mapmanagerNetwork.instance.addKill(info.sender);
        }
        
        //le joueur est de nouveau touché, on lance de nouveau l'effet de sang
        bleeding = true;
    }
    
    public override void doDamage(float rawDamage){
        // Damage goes through an RPC to all peers, including this one, instead of applying
        // directly.
        networkView.RPC("doDamageRPCnoblood",RPCMode.All,rawDamage);
    }
    
    public override void doDamage(float rawDamage, Vector3 point){
        networkView.RPC("doDamageRPC",RPCMode.All,rawDamage,point);
    }
    
    public override void knockback(){
		// Only zombies at 100 health or less request knockback; only the server runs the motion.
		if(health<=100){
			networkView.RPC("knockbackRPC",RPCMode.Server);
		}
    }
    
    [RPC]
    public virtual void knockbackRPC(){
    	isKnocked = true;
    }
    
    
    //gere le double cercle de la trajectoire demandé
    public virtual void jumpCurve(){
        // The first frame fixes the direction and start height for the whole arc.
        if(firstframejump){
            dir = target.transform.position - transform.position;
            dir.y = 0;
            dir.z = 0;
            dir = dir.normalized;
            beginyjump = transform.position.y;
            firstframejump = false;
        }
         
        accjump += Time.deltaTime*5;
         
        if(accjump <= 2*Mathf.PI){
            // Vertical speed is 50·sin(phase), up then down. The peak is about 20 units above the
            // start (50/5 × 2).
            transform.Translate(Time.deltaTime*dir*distjumpx + Time.deltaTime*new Vector3(0,50,0)*Mathf.Sin(accjump));
        }else{
            // Clamped to 2π so the last step uses sin(2π) = 0.
            accjump=2*Mathf.PI;
            transform.Translate(Time.deltaTime*dir*distjumpx + Time.deltaTime*new Vector3(0,50,0)*Mathf.Sin(accjump));
            Vector3 jumppos = transform.position;
            // Snaps back to the start height to cancel drift from per-frame steps.
            jumppos.y = beginyjump;
            transform.position = jumppos;
            isJumping=false;
            firstframejump=true;
            accjump=0;
            jumpState = 0;
            meshchar.animation.Stop(); 
                    
            // Jumping is unavailable for 10 seconds after landing.
            Invoke("canJumpReload",10);
        }
    }

    public virtual void Update () {
        // pour le deplacement, on prend nottre position et on fait la diff avec le player, on normalise puis on multiplie par notre vitesse
        if(Network.isServer){
            // Knockback takes priority over jumping, chasing and attacking until its arc ends.
            if(isKnocked){
                if(firstframeknock){
                    beginyknock = transform.position.y;
            
                    firstframeknock = false;
                }
             
                accKnock += Time.deltaTime*10;
             
                if(accKnock <= 2*Mathf.PI){
                    // Moves opposite the last chase direction at 10 units/s, about 6.3 units over
                    // the arc. The peak lift is about 0.6 units (3/10 × 2).
                    transform.Translate(Time.deltaTime*-dir*10 + Time.deltaTime*new Vector3(0,3,0)*Mathf.Sin(accKnock));
                }else{
                    accKnock=2*Mathf.PI;
                    transform.Translate(Time.deltaTime*-dir*10 + Time.deltaTime*new Vector3(0,3,0)*Mathf.Sin(accKnock));
                    Vector3 knockpos = transform.position;
                    knockpos.y = beginyknock;
                    transform.position = knockpos;
                    isKnocked=false;
                    firstframeknock=true;
                    accKnock=0;
                }
            }else{
                if(isJumping){
                    if(jumpState == 0){
                        meshchar.animation.Play("beginjump");
                        // Queues whilejump; state 1 also starts it directly once beginjump stops.
                        meshchar.animation.PlayQueued("whilejump",QueueMode.CompleteOthers);
                        jumpState = 1;
                    }else if(jumpState == 1){
                        if(!meshchar.animation.IsPlaying("beginjump")){
                            meshchar.animation.Play("whilejump");
                            jumpState = 3;
                        }
                    }else if(jumpState == 3){
                        jumpCurve();
                    }
                }else if(followTarget && !meshchar.animation.IsPlaying("attack")){
                    dir = target.transform.position - transform.position;
                    // The chase runs along x only; y and z are dropped before normalizing.
                    dir.y = 0;
                    dir.z = 0;
                    dir = dir.normalized;
                    
                    if(dir.x<=0){
                        dirFacing = 1;
                    }else{
                        dirFacing=-1;
                    }
                    Debug.DrawLine(transform.position+new Vector3(0,2,0), transform.position+dir*distattack+new Vector3(0,2,0),Color.red);
                    // Only the x distance decides between chasing and attacking.
                    if ( Mathf.Abs(target.transform.position.x-transform.position.x) > distattack ) {
                        // on verifie si le sprint est dispo pour le dash remplace la marche zombie
                        if(canSprint && (Mathf.Abs(target.transform.position.x-transform.position.x) < distattack*2)){
                            if(!isSprinting){
                                this.speed = basespeed*2;
                                
                                isSprinting = true;
                                
                                timersprint.resetTimer();
                            }
                        }else if(canJump && (Mathf.Abs(target.transform.position.x-transform.position.x) > 40) && (Mathf.Abs(target.transform.position.x-transform.position.x) < 50) && !isJumping ){
                            isJumping = true;
                            canJump = false;
                        }
                        
                        
                        
                        
                        //picotement
                        if(!meshchar.animation.IsPlaying("walk")) meshchar.animation.Play("walk");
                        
                        // Negative x scale mirrors the mesh; clients do the same from dirFacing.
                        if(dir.x<=0){
                            //le -x inverse le zombie pour le faire retourner
                            Vector3 scale = transform.localScale;
                            scale.x=-scaleinit.x;
                            transform.localScale = scale;
                        }else{
                            Vector3 scale = transform.localScale;
                            scale.x=scaleinit.x;
                            transform.localScale = scale;
                        }
                        transform.Translate(Time.deltaTime*dir*this.speed,Space.World);
                    
                    
                        isAttacking = false;
                    } else if( timerattack.isDone()) {
                        // Damage lands at most once per attackspeed seconds.
                        targetHit.doDamage(damage);
                        
                        if(!meshchar.animation.IsPlaying("attack")) meshchar.animation.Play("attack");
                        
                        timerattack.resetTimer();
                        
                        isAttacking = true;
                        
                    }else{                       
                        isAttacking = false;
                    }
                }
            }
            
            // The sprint timer runs even during knockback or a jump.
            if(isSprinting){
                if(timersprint.isDone()){
                    this.speed = basespeed;
                    isSprinting = false;
                    
                    //timer sp?cial au joueur pour eviter le spam total
                    canSprint = false;
                    Invoke("canSprintReload",jumpreloadtime);
                }
                
                timersprint.updateTimer(Time.deltaTime);
                
            }
        
        
            // The attack cooldown keeps counting during knockback and jumps.
            timerattack.updateTimer(Time.deltaTime);
        }else{
            // on deplace le zombie like the server
            
            
            if(dirFacing == -1){
                // -1 means the target is on the right, so the mesh is unflipped. Values 1 and the
                // initial 0 show it flipped.
                Vector3 scale = transform.localScale;
                scale.x=scaleinit.x;
                transform.localScale = scale;
            }else{
                Vector3 scale = transform.localScale;
                scale.x=-scaleinit.x;
                transform.localScale = scale;
            }
            
            if(!isAttacking){
                if(!meshchar.animation.IsPlaying("walk")) meshchar.animation.Play("walk");
                
                // Moves along x at the local speed; -dirFacing matches the sign of the server's
                // dir.
                if(networkinterpolated.shouldExtrapolate) transform.Translate(Time.deltaTime*new Vector3(-dirFacing,0,0)*speed,Space.World); //extrapolation
            }else{
                if(!meshchar.animation.IsPlaying("attack")) meshchar.animation.Play("attack");
            }
            
            
        }
    }
}
