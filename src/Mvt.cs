using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player controller: ground movement, air carry-over, jumping, faster falling and scripted rope
/// climbing.
/// </summary>
public class Mvt : MonoBehaviour
{
    private GameObject foot;
    public float xSpeed=5f;
    public float jumpForce=7000f;
    public float runMultiplier=3f;
    public float fallMultiplier=3f;

    public bool isJumpPossible;

    public bool climbing;
    private Rigidbody2D rb;

    public Transform handTransform;

    public Animator anim;

    private float startTime;
    private float journeyLength;

    private Vector3 start;
    private Vector3 end;

    private float speed = 2f;

    [SerializeField] private BoxCollider2D head;
    [SerializeField] private BoxCollider2D coll;
    [SerializeField] private Rigidbody2D rigidB;
    [SerializeField] private Actions actions;
    [SerializeField] private PlayerSounds playerSounds;

    private bool haveToJump;

    public bool isFlip;

    public float handpos;

    private float lastXMvt;
    // Start is called before the first frame update
    void Start()
    {
        climbing = false;
        //On récupère les objets dont a besoin
        foot = transform.GetChild(0).gameObject; // Le child 0 est le pied du personnage
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        handpos = handTransform.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
        // The press is latched here because GetButtonDown is true only in the frame of the press,
        // and FixedUpdate may not run in that frame. Presses while time is stopped are ignored.
        if(Input.GetButtonDown("Vertical") && Time.timeScale != 0) //Si le joueur appuyer sur la touche pour sauter
        {
            haveToJump = true; 
        }
    }

    void FixedUpdate()
    {
      if(climbing){
            // Example: with speed 2 and a 4-unit climb, the fraction reaches 0.98 after 1.96 s.
            // Lerp clamps the fraction to 1 beyond that.
            float distCovered = (Time.time - startTime) * speed;
            float fractionOfJourney = distCovered / journeyLength;
            transform.position = Vector3.Lerp(start, end, fractionOfJourney);
            // Physics stays off until this point, so the colliders and the rigidbody are restored
            // together here.
            if(fractionOfJourney >=0.98){
               actions.hideRope();
               head.enabled = true;
               climbing = false;
               coll.enabled = true;
               rigidB.simulated =true;
            }
        }

        else{
        //On enregistre la valeur du mouvement de l'axe horizontale (gauche/droite)
        float xMvt = Input.GetAxis("Horizontal"); 


        // Only grounded input steers. In the air, the last grounded speed in lastXMvt is replayed.
        if(isJumpPossible)
        {
            if(Input.GetButton("Run"))
            {
                // (Run axis + 1) * 0.5 maps -1..1 to 0..1. With the defaults, a full Run axis
                // gives 5 * 3 = 15 units per second and a centred one gives 7.5.
                transform.Translate(Vector3.right* xMvt * xSpeed * Time.deltaTime * runMultiplier*(Input.GetAxis("Run")+1)*0.5f); // On bouge notre personnage sur la vitesse X voulu en prenant en compte le temps entre chaque frame
                lastXMvt=xMvt*runMultiplier*xSpeed*(Input.GetAxis("Run")+1)*0.5f;
            }
            else
            {
                transform.Translate(Vector3.right* xMvt * xSpeed * Time.deltaTime); // On bouge notre personnage sur la vitesse X voulu en prenant en compte le temps entre chaque frame
                lastXMvt = xMvt * xSpeed; //Utile pour continuer le mouvement en l'air après le saut
            }
        }
        else
        {
            transform.Translate(Vector3.right * lastXMvt * Time.deltaTime); //Utile pour continuer le mouvement en l'air après le saut
        }

        
        // The ±0.01 dead zone keeps tiny speeds from flipping the sprite and the hand.
        if(lastXMvt>0.01 && isFlip)
        {
            isFlip=false;
            GetComponent<SpriteRenderer>().flipX=false;
            handTransform.localPosition= new Vector3(handpos,handTransform.localPosition.y,0);

        }
        else if(lastXMvt<-0.01 && !isFlip)
        {
            isFlip=true;
            GetComponent<SpriteRenderer>().flipX=true;
            handTransform.localPosition = new Vector3(-handpos,handTransform.localPosition.y,0); 
        }
        anim.SetFloat("speed", Mathf.Abs(lastXMvt));

        if(haveToJump) //Si le joueur a le droit de sauter et a appuyer sur la touche de saut
        {
            if(isJumpPossible)
            {
                playerSounds.PlayJump();
                GetComponent<Rigidbody2D>().AddForce(Vector2.up * jumpForce); //on fait sauter le joueur
                anim.SetBool("isJumping", true);

            }
            // This is cleared even when no jump happened, so a press made in the air is not kept
            // for landing.
            haveToJump=false;
        }

        if(rb.velocity.y<0) //Si le joueur descend augmenter la gravité pour une chute plus rapide
        {
            // In FixedUpdate, deltaTime is the fixed step. With gravity -9.81, multiplier 3 and a
            // 0.02 s step, about 0.59 is added downward each step.
            rb.velocity += Vector2.up * Physics2D.gravity.y * fallMultiplier * Time.deltaTime;  
        }
        }
    }

    public void climb(Vector3 target){
      startTime = Time.time;
      // Colliders and simulation are off during the climb so physics does not push against the
      // interpolated position.
      head.enabled=false;
      coll.enabled = false;
      rigidB.simulated =false;
      journeyLength = Vector3.Distance(transform.position, target);
      start = transform.position;
      end = target;
      climbing=true;
    }
  
}
