/*
 * Same pad-to-rope behaviour as a grappleable block, but driven by a trigger collider and always
 * active. A pad entering the box leaves FlagManager's overlap, is destroyed and reveals a rope
 * whose ends, sprite and animator go to Actions.
 */
using UnityEngine;

public class GrappleBox : MonoBehaviour
{
    [SerializeField] Actions actions;
    [SerializeField] GameObject start;
    [SerializeField] GameObject end;
    Animator ropeAnimator;
    [SerializeField] SpriteRenderer spriteRenderer;
    FlagManager flagManager;

    private void Start()
    {
        // FlagManager is looked up among the children of Actions, so it must sit under that
        // object.
        flagManager = actions.GetComponentInChildren<FlagManager>();
        start.SetActive(false);
        end.SetActive(false);
        ropeAnimator = GetComponentInChildren<Animator>();
        spriteRenderer.enabled = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(collision.gameObject.tag);
        if (collision.gameObject.tag == "Pad")
        {
            spriteRenderer.enabled = true;
            flagManager.RemoveOverlap(collision.gameObject);
            Destroy(collision.gameObject);
            ropeAnimator.SetTrigger("down");
            start.SetActive(true);
            end.SetActive(true);
            actions.endRope = end.transform.position;
            actions.ropeRenderer = spriteRenderer;
            actions.ropeAnimator = ropeAnimator;
            actions.startRope = start.transform.position;
        }
    }
}
