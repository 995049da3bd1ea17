using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Same controller as Mvt, without rope climbing or the jump sound.
/// </summary>
public class Mvt1 : MonoBehaviour
{
    private GameObject foot;
    public float xSpeed=5f;
    public float jumpForce=7000f;
    public float runMultiplier=3f;
    public float fallMultiplier=3f;

    public bool isJumpPossible;
    private Rigidbody2D rb;

    public Transform handTransform;

    public Animator anim;

    private bool haveToJump;

    public bool isFlip;

    public float handpos;

    private float lastXMvt;
    // Start is called before the first frame update
    void Start()
    {
        //On récupère les objets dont a besoin
        foot = transform.GetChild(0).gameObject; // Le child 0 est le pied du personnage
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        handpos = handTransform.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Latched here since GetButtonDown lasts one frame and FixedUpdate may not run in it.
        // Presses are ignored while time is stopped.
        if(Input.GetButtonDown("Vertical") && Time.timeScale != 0) //Si le joueur appuyer sur la touche pour sauter
        {
            haveToJump = true; 
        }
    }

    void FixedUpdate()
    {

        //On enregistre la valeur du mouvement de l'axe horizontale (gauche/droite)
        float xMvt = Input.GetAxis("Horizontal"); 


        // While airborne, input is ignored and lastXMvt, in units per second, keeps the horizontal
        // speed from the last grounded step.
        if(isJumpPossible)
        {
            if(Input.GetButton("Run"))
            {
                transform.Translate(Vector3.right* xMvt * xSpeed * Time.deltaTime * runMultiplier*(Input.GetAxis("Run")+1)*0.5f); // On bouge notre personnage sur la vitesse X voulu en prenant en compte le temps entre chaque frame
                // Example: xSpeed 5, runMultiplier 3 and a Run axis of 0 give 5 * 3 * 0.5 = 7.5
                // units per second.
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
                GetComponent<Rigidbody2D>().AddForce(Vector2.up * jumpForce); //on fait sauter le joueur
                anim.SetBool("isJumping", true);

            }
            // Cleared whether or not the jump happened, so no press waits for landing.
            haveToJump=false;
        }

        if(rb.velocity.y<0) //Si le joueur descend augmenter la gravité pour une chute plus rapide
        {
            rb.velocity += Vector2.up * Physics2D.gravity.y * fallMultiplier * Time.deltaTime;  
        }
    }
  
}
