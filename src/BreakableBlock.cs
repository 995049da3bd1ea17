/*
 * Handles collisions on a block: a thrown rock shatters it into two rock pickups. When the block
 * is grappleable, a thrown pad hangs a rope from it and hands the rope's ends, sprite and animator
 * to Actions for later use.
 */
using UnityEngine;

public class BreakableBlock : MonoBehaviour
{
    [SerializeField] GameObject rock;
    [SerializeField] Sprite rockSprite;
    [SerializeField] bool grappleable;
    [SerializeField] Actions actions;
    [SerializeField] GameObject start;
    [SerializeField] GameObject end;
    Animator ropeAnimator;
    [SerializeField] SpriteRenderer spriteRenderer;
    FlagManager flagManager;

    /// <summary>
    /// Rope parts start hidden; blocks that are not grappleable never read them.
    /// </summary>
    private void Start()
    {
        if (grappleable)
        {
            flagManager = actions.GetComponentInChildren<FlagManager>();
            start.SetActive(false);
            end.SetActive(false);
            ropeAnimator = GetComponentInChildren<Animator>();
            spriteRenderer.enabled = false;
        }
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Rock")
        {
            Debug.Log("The bloc breaks");
            // Replace the bloc by two rocks
            Destroy(gameObject);
            Destroy(col.gameObject);
            // Destroy only takes effect at the end of the frame, so transform.position is still
            // readable here; the rocks land half a unit left and right of the block's centre.
            Instantiate(rock, transform.position + new Vector3(-0.5f, 0f, 0f), Quaternion.identity);
            Instantiate(rock, transform.position + new Vector3(0.5f, 0f, 0f), Quaternion.identity);
        }
        else if (grappleable && col.gameObject.tag == "Pad")
        {
            spriteRenderer.enabled = true;
            // The pad leaves FlagManager's overlap list before it is destroyed, so a later
            // computeFlags never reads a dead object.
            flagManager.RemoveOverlap(col.gameObject);
            Destroy(col.gameObject);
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
