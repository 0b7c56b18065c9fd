using System;

using UnityEngine;

/// zone de touche virtuelle
/// gère une zone ou une personne peut toucher l'écran
/// des éléments (virtual pad, fire button sont placé dans des zones)
[Serializable]
public class TouchZoneSolo
{
    public Rect rect; // la zone mobile puisque le pouce bouge
    public Rect maxZone; // la zone max dans laquelle le virtualpad peut se déplacer.
    public bool IsActivated; // est ce que la zone est activée.
    public Vector2 beganPosition; // la position ou le premier pouce touche l'ecran.
    public int fingerId; // l'id du pouce dans le system de Unity.
    public Vector2 currPosition; // la position courante du pouce.

    /// <summary>
    /// A fingerId of -1 marks a zone that no finger owns; activate replaces it with a real id.
    /// </summary>
    public TouchZoneSolo(Rect rect, Rect maxZone)
    {
        this.rect = rect;
        this.maxZone = maxZone;
        IsActivated = false;
        fingerId = -1;
        beganPosition = new Vector2(0, 0);
    }

    // contains : detecte si une position de pouce touche la zone.
    public virtual bool contains(Vector2 touch)
    {
        return rect.Contains(touch);
    }

    // methode qui active la zone, position du pouce et id du pouce passés en parametres.
    public virtual void activate(int fingerIdBegan, Vector2 positionBegan)
    {
        IsActivated = true;
        beganPosition = positionBegan;
        fingerId = fingerIdBegan;
    }

    // methode : permet de réinitialiser une zone.
    public virtual void resetZone()
    {
        IsActivated = false;
        currPosition.x = 0;
        currPosition.y = 0;
        fingerId = -1;
    }
}

/// gère les touches d'écran (multitouch)
/// le sytem de Unity lit toutes les touches d'écran.
/// Pour le jeu 2 zones ont été définies: une à gauche avec un "virtual pad" et
/// une à droite avec un bouton "fire".
/// le jeu cherche donc le virtual pad (main gauche) etle bouton fire (main droite)
[Serializable]
public class ScreenTouchSolo : MonoBehaviour
{
    // parametres de stockage de la taille de l'ecran.
    public int screenWidth;
    public int screenHeight;

    // 2 zones, celle de gauche pour le virtual pad, celle de droite pour le touche fire.
    public TouchZoneSolo touchZoneLeft;
    public TouchZoneSolo touchZoneRight;

    // references aux objets boutons.
    // le virtual pad est constitué de 2 boutons : gauche et droite
    public ButtonState guileft;
    public ButtonState guiright;

    // bouton pour mettre pause.
    public GUITexture boutonpause;

    // bouton pour utiliser le bonus si le joueur en a re,u un.
    public GUITexture boutonbonus;

    // bouton pour le coup de poing
    public ButtonState boutoncac;

    // references aux objets :
    // le bouton fire
    public ButtonState boutonfire;
    /// <summary>
    /// Both are looked up on the object named Player in Start and stay null if it is absent.
    /// </summary>
    private movableObject objtomove;
    private actionObject objaction;

    public GameObject guiPause;

    /// <summary>
    /// Screen size is read again in Awake, and the zones are built from the Awake values.
    /// </summary>
    public ScreenTouchSolo()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }

    // méthode de recherche des objets Unity a appeler en premier (Awake.)
    public virtual void Awake()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        print("ScreenTouch using dim " + screenWidth + " " + screenHeight);
        // initialisation des 2 zones de gestion des doigts.
        touchZoneLeft = new TouchZoneSolo(new Rect(0, 0, screenWidth / 2f, screenHeight), new Rect(-50, -50, 100, 100));
        // The right zone starts at half width. On an 800x480 screen the left zone spans x 0 to 400
        // and this one 400 to 800, both full height. Both get a 100x100 maxZone, which sets the
        // pad travel used in Update.
        touchZoneRight = new TouchZoneSolo(new Rect(screenWidth / 2f, 0, screenWidth / 2f, screenHeight), new Rect(-50, -50, 100, 100));
        // coup de trace pour dire qu'on est sur un pad.
        print("using mobile platform");
    }

    public virtual void Start()
    {
        // on cherche le joueur, dans une hiearchie d'objets commence par Player.
        GameObject camcanon = GameObject.Find("Player");
        if (camcanon != null)
        {
            print("camcanon not null");
            // l'objet a bien été trouvé, on cherche l'objet qui est gere les mouvements du joueur.
            objtomove = camcanon.GetComponent(typeof(movableObject)) as movableObject;
            // on cherche l'objet qui gere les actions du joueur (lancer de balles par exemple.)
            objaction = camcanon.GetComponent(typeof(actionObject)) as actionObject;
            if (objtomove == null)
                print("obj to move null");
            else
                print("obj to move not null");
        }
        else
        {
            print("camcanon null");
        }

        // On récupere tous les éléments de l'ecran utile au joueur (menu, boutons etc.)

        if (boutonpause == null)
        {
            print("bouton pause null");
            boutonpause = GameObject.Find("boutonpause").guiTexture;
        }

        boutonpause = GameObject.Find("boutonpause").guiTexture;

        if (boutonbonus == null)
        {
            print("bouton bonus null");
            boutonbonus = GameObject.Find("boutonbonus").guiTexture;
        }

        if (boutoncac == null)
        {
            print("boutoncacnull");
            boutoncac = GameObject.Find("boutoncac").GetComponent("ButtonState") as ButtonState;
        }

        if (boutonfire == null)
        {
            print("boutonfire");
            boutonfire = GameObject.Find("boutonfire").GetComponent("ButtonState") as ButtonState;
        }

        // l'objet key gauche est le bouton gauche du vp.
        if (guileft == null || guiright == null)
        {
            print("gui null");
            guileft = GameObject.Find("key-l").GetComponent("ButtonState") as ButtonState;
            // l'objet key right est le bouton droite du vp.
            guiright = GameObject.Find("key-r").GetComponent("ButtonState") as ButtonState;
        }

        if (guiPause == null)
            guiPause = GameObject.Find("GUIPause");

        // The pause menu starts hidden; pauseOn is the only place here that shows it.
        guiPause.SetActiveRecursively(false);
    }

    /// <summary>
    /// Each zone is owned by at most one finger, from its Began until its Ended or Canceled.
    /// Other fingers touching an active zone are ignored.
    /// </summary>
    public virtual void Update()
    {
        // la touche "Echap" est le double backbutton sur un mobile.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            pauseOn();
        }
        else
        {
            // la boucle de recherche d'appui d'un FingerTouch
            // pour detecter tous les doigts de touche
            int touchCount = Input.touchCount;
            for (int i = 0; i < touchCount; i++)
            {
                // Only the finger that activated a zone updates it. A finger that slides out of
                // its zone keeps ownership until Ended but stops updating currPosition. Stationary
                // touches change nothing.
                Touch touch = Input.GetTouch(i);
                // si un doigt est sur l'ecran.
                if (touch.phase == TouchPhase.Moved)
                {
                    // et si une des deux zones est activée et si le doigt en question touchait une des zones.
                    if (touchZoneLeft.IsActivated && touchZoneLeft.contains(touch.position) && touchZoneLeft.fingerId == touch.fingerId)
                    {
                        // mise à jour de la position du virtual pad (division pour garder coherence avec amplitude du vp)
                        touchZoneLeft.currPosition.x = Mathf.Clamp((touch.position.x - touchZoneLeft.beganPosition.x) / (touchZoneLeft.maxZone.width / 2), -1, 1);
                        // The offset from beganPosition is divided by half of maxZone. With a
                        // height of 100, a thumb 25 px above the first touch gives 0.5, and 50 px
                        // or more clamps to 1.
                        touchZoneLeft.currPosition.y = Mathf.Clamp((touch.position.y - touchZoneLeft.beganPosition.y) / (touchZoneLeft.maxZone.height / 2), -1, 1);
                        // Sliding the thumb from one pad button onto the other swaps direction.
                        // The old direction ends before the new one begins, so the player never
                        // receives both at once.
                        if (guileft.isTouched() && !guileft.isHit(touch.position) && guiright.isHit(touch.position))
                        {
                            guileft.setOff();
                            objtomove.endLeft();
                            guiright.setTouched();
                            objtomove.beginRight();
                        }

                        if (guiright.isTouched() && !guiright.isHit(touch.position) && guileft.isHit(touch.position))
                        {
                            guiright.setOff();
                            objtomove.endRight();
                            guileft.setTouched();
                            objtomove.beginLeft();
                        }
                    }
                    else if (touchZoneRight.IsActivated && touchZoneRight.contains(touch.position) && touchZoneRight.fingerId == touch.fingerId)
                    {
                        touchZoneRight.currPosition.x = Mathf.Clamp((touch.position.x - touchZoneRight.beganPosition.x) / (touchZoneRight.maxZone.width / 2), -1, 1);
                        touchZoneRight.currPosition.y = Mathf.Clamp((touch.position.y - touchZoneRight.beganPosition.y) / (touchZoneRight.maxZone.height / 2), -1, 1);
                    }
                }
                else if (touch.phase == TouchPhase.Began)
                {
                    // The left zone tests its buttons in order left, right, then crates. A tap
                    // that misses both buttons still claims the zone.
                    if (!touchZoneLeft.IsActivated && touchZoneLeft.contains(touch.position))
                    {
                        touchZoneLeft.activate(touch.fingerId, touch.position);
                        if (guileft.isHit(touch.position))
                        {
                            guileft.setTouched();
                            objtomove.beginLeft();
                        }
                        else if (guiright.isHit(touch.position))
                        {
                            guiright.setTouched();
                            objtomove.beginRight();
                        }
                        else
                        {
                            Ray ray = Camera.main.ScreenPointToRay(touch.position);
                            RaycastHit hit;
                            // The mask 1 << 15 limits the ray to layer 15, so only objects on that
                            // layer can be picked up.
                            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 15))
                            {
                                caisseFall caisse = hit.transform.GetComponent("caisseFall") as caisseFall;
                                caisse.pickedup();
                            }
                        }
                    }
                    if (!touchZoneRight.IsActivated && touchZoneRight.contains(touch.position))
                    {
                        // on look encore si les boutons sont appuyés (touch.position peut etre en dehors des boutons,
                        // la zone de touch varie en largeur)
                        touchZoneRight.activate(touch.fingerId, touch.position);
                        touchZoneRight.fingerId = touch.fingerId;
                        // Fire wins over punch when the touch hits both textures.
                        if (boutonfire.isHit(touch.position))
                        {
                            boutonfire.setTouched();
                            objaction.doActionDown();
                        }
                        else if (boutoncac.isHit(touch.position))
                        {
                            // bouton poing
                            boutoncac.setTouched();
                            // Punch goes to playerState.player rather than objaction.
                            playerState.player.doActionCacDown();
                        }
                        else
                        {
                            // sinon on regarde qui a été touché (cube etc.
                            Ray ray = Camera.main.ScreenPointToRay(touch.position);
                            RaycastHit hit;
                            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 15))
                            {
                                print("hit " + hit.transform.gameObject.name);
                                caisseFall caisse = hit.transform.GetComponent("caisseFall") as caisseFall;
                                caisse.pickedup();
                            }
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // cas ou le virtual pad ou le fire a ete relaché. on desactive les zones.
                    if (touchZoneLeft.IsActivated && touchZoneLeft.fingerId == touch.fingerId)
                    {
                        // The swap in the Moved branch keeps left and right from being touched
                        // together, so releasing one of them is enough.
                        touchZoneLeft.resetZone();
                        if (guileft.isTouched())
                        {
                            guileft.setOff();
                            objtomove.endLeft();
                        }
                        else if (guiright.isTouched())
                        {
                            guiright.setOff();
                            objtomove.endRight();
                        }
                    }

                    if (touchZoneRight.IsActivated && touchZoneRight.fingerId == touch.fingerId)
                    {
                        // Actions are released before the zone is reset. The pause and bonus
                        // buttons react on release, at the finger's final position.
                        if (boutoncac.isTouched())
                        {
                            boutoncac.setOff();
                            playerState.player.doActionCacUp();
                        }
                        if (boutonfire.isTouched())
                        {
                            boutonfire.setOff();
                            objaction.doActionUp();
                        }

                        touchZoneRight.resetZone();
                        if (boutonpause.HitTest(touch.position))
                        {
                            pauseOn();
                            // pauseOn disables this component, so the remaining touches of this
                            // frame are not processed.
                            break;
                        }

                        if (boutonbonus.enabled && boutonbonus.HitTest(touch.position))
                            mapmanager.instance.useBonus();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the pause overlay and freezes game time with a timeScale of 0. It also ends movement
    /// and held actions and frees both zones, so the player does not keep walking or firing after
    /// resuming. Disabling the component stops Update
    /// from reading touches until something enables it again.
    /// </summary>
    public virtual void pauseOn()
    {
        print("hit pause");
        GameObject planepause = GameObject.Find("planepause");
        planepause.renderer.enabled = true;
        guiPause.SetActiveRecursively(true);
        Time.timeScale = 0;

        if (guiright.isTouched())
        {
            guiright.setOff();
            objtomove.endRight();
        }
        if (guileft.isTouched())
        {
            guileft.setOff();
            objtomove.endLeft();
        }
        if (boutonfire.isTouched())
        {
            boutonfire.setOff();
            objaction.doActionUp();
        }
        if (boutoncac.isTouched())
        {
            boutoncac.setOff();
            playerState.player.doActionCacUp();
        }
        touchZoneLeft.resetZone();
        touchZoneRight.resetZone();

        this.enabled = false;
    }

    public virtual void Main()
    {
    }
}
