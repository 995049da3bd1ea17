/*
 * Runs a two-step dialogue when the Player touches this object. Player movement, the camera and
 * both menus are disabled, and the canvas shows the first text. Space or E reveals the second
 * text. A further press hides both texts, restores those components and disables this
 * BoxCollider2D.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Toad : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;
    [SerializeField]
    private Text text1;
    [SerializeField]
    private Text text2;
    [SerializeField]
    private MenuInteract menu1;
    [SerializeField]
    private MenuObject menu2;
    [SerializeField]
    private Mvt mvt;
    [SerializeField]
    private CamMoover cam;

    /// <summary>
    /// dialogue marks the first step and dialogue2 the second; the code never sets both true at
    /// once.
    /// </summary>
    private bool dialogue;

    private bool dialogue2;

    // Start is called before the first frame update
    void Start()
    {
        dialogue = false;
        dialogue2 = false;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player" && !dialogue)
        {
            mvt.enabled = false;
            cam.enabled = false;
            menu1.enabled = false;
            menu2.enabled = false;   
            dialogue = true;
            canvas.gameObject.SetActive(true);
            text1.gameObject.SetActive(true);
        }
    }
    void Update()
    {
        if(dialogue)
        {
            if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.E))
            {
                text2.gameObject.SetActive(true);
                dialogue = false;
                dialogue2 = true;
                // Returning here stops the same key press from also closing the second step in
                // this frame, because GetKeyDown stays true for the whole frame.
                return;
            }
        }
        if(dialogue2)
        {
            if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.E))
            {
                canvas.gameObject.SetActive(false);
                text1.gameObject.SetActive(false);
                text2.gameObject.SetActive(false);
                cam.enabled = true;
                mvt.enabled = true;
                menu1.enabled = true;
                menu2.enabled = true;
                // Disabling the collider keeps a later touch from starting the dialogue again.
                GetComponent<BoxCollider2D>().enabled = false;
                dialogue = false;
                dialogue2 = false;
            }
        }

    }
}
