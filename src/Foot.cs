using UnityEngine;

public class Foot : MonoBehaviour
{
    [SerializeField]
    public PlayerSounds playerSounds;

    /// <summary>
    /// Landing faster than this downward speed kills the player; for example -30 is past the
    /// default -24 and is fatal.
    /// </summary>
    [Range(-40, -10)]
    public float fallLimite = -24f;
    public GameObject head;

    Mvt mvt;

    void Start()
    {
        //il recupere le component du parent, le player
        mvt = transform.parent.GetComponent<Mvt>();
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //on verifie que le player est bien la
        if (mvt != null)
        {
            //peut sauter a l'arrive sur le sol ou sur un objet
            mvt.isJumpPossible = true;
            //arret de l'animation du saut
            mvt.anim.SetBool("isJumping", false);
        }
        else
        {
            Debug.LogWarning("script manquant sur le player");
        }

        // Checked on every ground contact, including ones made while mvt is missing.
        if (transform.GetComponentInParent<Rigidbody2D>().velocity.y < fallLimite)
        {
            playerSounds.PlayLegBreak();
            // The head object must carry a Death component.
            head.GetComponent<Death>().DeathOfPlayer();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        //on verifie que le player est bien la
        if (mvt != null)
        {
            //peut pas sauter en l'air
            mvt.isJumpPossible = false;
        }
        else
        {
            Debug.LogWarning("script manquant sur le player");
        }
    }

    /// <summary>
    /// Stay keeps the jump allowed when leaving one touching collider while another still touches.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        //on verifie que le player est bien la
        if (mvt != null)
        {
            //peut sauter debout sur un objet
            mvt.isJumpPossible = true;
        }
    }
}
