/*
 * Drives a zombie that walks after the player along the x axis, hits it when close enough and
 * plays layered hit and death animations set up in Awake. Every 10 seconds, while it has no other
 * target, it looks for a collider on layer 12 within 10 units, other than its own object, and
 * switches to that object. It also registers itself as a listener on that object's character. When
 * that character reports its death through characterDied, the zombie goes back to chasing the
 * player. Both timers advance at the end of every Update.
 */
using UnityEngine;

[System.Serializable]
public class zombiebaby : zombie,CharacterListener {

    /// <summary>
    /// Gates the search for a nearby target to once per 10 seconds; it is reset after each search
    /// whether or not a target was found.
    /// </summary>
    private timer timerAttackAll;
    /// <summary>
    /// True while the target comes from the layer 12 search rather than the player; it blocks
    /// further searches until characterDied clears it.
    /// </summary>
    private bool hasRandomTarget;

    override public void Awake(){
        //misc init
        this.isHit=false;
        this.dead=false;
        this.basespeed=speed;
        listesang = new System.Collections.Generic.List<sangBleedDebut>();
        this.meshchar=transform.FindChild("meshchar");
        
        if(playerState.player != null){
            this.target=playerState.player.gameObject;
            this.targetHit=this.target.GetComponent("character") as character;
        }
        this.scaleinit=this.transform.localScale;
        this.rendererzombie=this.meshchar.transform.Find("corps").renderer;
        
        
        //place layer on animation
        Transform bonetorsone=meshchar.Find("Armature/corps_0");
        
        // Falls back to a second bone path when the first one is not present in the armature.
        if(bonetorsone==null) bonetorsone=meshchar.Find("Armature/corps");

        meshchar.animation["hit"].blendMode=AnimationBlendMode.Blend;
        meshchar.animation["hit2"].blendMode=AnimationBlendMode.Blend;
        meshchar.animation["hit3"].blendMode=AnimationBlendMode.Blend;

        meshchar.animation["hit"].layer=1;
        // The hit clips play on layer 1, limited to the torso bone and its children, so they blend
        // over the walk cycle instead of replacing it.
        meshchar.animation["hit"].AddMixingTransform(bonetorsone);

        meshchar.animation["hit2"].layer=1;
        meshchar.animation["hit2"].AddMixingTransform(bonetorsone);
        
        meshchar.animation["hit3"].layer=1;
        meshchar.animation["hit3"].AddMixingTransform(bonetorsone);
        
        meshchar.animation["attack"].layer=1;

        // Death clips sit on layer 4, above the hit and attack layers, so they take priority over
        // them.
        meshchar.animation["death"].layer=4;
        meshchar.animation["deathtete"].layer=4;
        meshchar.animation["death3"].layer=4;
        //zombie state
        followTarget=true;
        timerattack=new timer(attackspeed);
        bleeding=false;

        timerAttackAll=new timer(10f,false);

   }
    virtual public void OnDrawGizmos() {
		Gizmos.color=Color.white;
		Gizmos.DrawWireSphere(transform.position,10f);
	}
    /// <summary>
    /// Runs only for characters this zombie was registered on in Update; it drops the found target
    /// and chases the player again.
    /// </summary>
    public virtual void characterDied(character characterEvent) {
        hasRandomTarget=false;
        target=playerState.player.gameObject;
        targetHit=this.target.GetComponent("character") as character;
    }
    override public void Update(){
        if (!hasRandomTarget && timerAttackAll.isDone()) {
            Collider[] col=Physics.OverlapSphere(transform.position,10f,1<<12);
            Debug.Log("collider " +col.Length);
            foreach(Collider c in col) {
                // The sphere also returns this zombie's own collider when it is on layer 12, so
                // that collider is skipped.
                if (c.gameObject != this.gameObject) {
                    target=c.gameObject;
                    targetHit=this.target.GetComponent("character") as character;
                    targetHit.addListening(this);
                    hasRandomTarget=true;
                    break;
                }
            }
            timerAttackAll.resetTimer();
        }
        
        if(isKnocked){
            if(firstframeknock){
                beginyknock=transform.position.y;
                firstframeknock=false;
            }
            
            // The phase grows by 10 per second, so the sine hop from 0 to 2π lasts about 0.63
            // seconds while the zombie is pushed back along -dir at 10 units per second.
            this.accKnock+=Time.deltaTime*10;
            if(accKnock>2*Mathf.PI){
                accKnock=2*Mathf.PI;
                transform.Translate(Time.deltaTime*-dir*10+(Time.deltaTime*new Vector3(0,3,0))*Mathf.Sin(accKnock));
                
                //place sur le sol
                Vector3 newpos=transform.position;
                // Restores the height recorded on the first knock frame, so the zombie lands where
                // the hop began.
                newpos.y=beginyknock;
                transform.position=newpos;
                isKnocked=false;
                firstframeknock=true;
                accKnock=0;
            }else transform.Translate(Time.deltaTime*-dir*10+(Time.deltaTime*new Vector3(0,3,0))*Mathf.Sin(accKnock));
            
            
        }
        
        
        //zombie logic
        else if(followTarget && !meshchar.animation.IsPlaying("attack")){
            dir=target.transform.position-transform.position;
            dir.y=0;
            // Only the x component is kept, so the zombie moves and aims along a single axis.
            dir.z=0;
            dir=dir.normalized;
            
            Debug.DrawLine(transform.position+(new Vector3(0,2,0)), transform.position+(dir*distattack)+new Vector3(0,2,0),Color.red);
            // The range check uses only the x gap; for example, with distattack 2 a gap of 3 means
            // walk and a gap of 1.5 means attack.
            if(Mathf.Abs(target.transform.position.x-transform.position.x)>distattack){
                if(!meshchar.animation.IsPlaying("walk")) meshchar.animation.Play("walk");
                if(dir.x<=0){
                    Vector3 tmpscale=transform.localScale;
                    // A negative x scale mirrors the mesh so it faces left.
                    tmpscale.x=-scaleinit.x;
                    this.transform.localScale=tmpscale;
                }else{
                    Vector3 tmpscale=transform.localScale;
                    tmpscale.x=scaleinit.x;
                    this.transform.localScale=tmpscale;
                }
                transform.Translate(Time.deltaTime*dir*speed,Space.World);
            }
            else{
                // Damage is dealt at most once per attackspeed seconds while the target is in
                // range.
                if(timerattack.isDone()){
                    targetHit.doDamage(damage);
                    if(!meshchar.animation.IsPlaying("attack")) meshchar.animation.Play("attack");
                    timerattack.resetTimer();
                }
            }
        }
        timerattack.updateTimer(Time.deltaTime);
        timerAttackAll.updateTimer(Time.deltaTime);
        }
    }
