/*
 * A block that, the first time a thrown rock hits it, switches to its used sprite and spawns its
 * item above itself. When grappleable, it also turns an incoming pad into a hanging rope handed to
 * Actions.
 */
using UnityEngine;

public class ItemBlock : MonoBehaviour
{
    [SerializeField] GameObject obj;
    [SerializeField] Sprite item;
    [SerializeField] Sprite used;
    [SerializeField] bool grappleable;
    [SerializeField] Actions actions;
    [SerializeField] GameObject start;
    [SerializeField] GameObject end;
    Animator ropeAnimator;
    [SerializeField] SpriteRenderer spriteRenderer;

    bool isUsed;
    FlagManager flagManager;


    private void Start()
    {
        isUsed = false;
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
        if (col.gameObject.tag == "Rock" && !isUsed)
        {
            // isUsed makes this a one-time hit: later rocks fall through to the pad check and are
            // left intact.
            gameObject.GetComponent<SpriteRenderer>().sprite = used;
            // The item spawns 1.3 units above the block's centre and gets an upward velocity of 1
            // unit per second so it pops out.
            GameObject it = Instantiate(obj, transform.position + new Vector3(0f, 1.3f, 0f), Quaternion.identity);
            it.GetComponent<Rigidbody2D>().velocity = Vector2.up;
            Debug.Log("The bloc spits out an item!");
            Destroy(col.gameObject);
            isUsed = true;
        }
        else if (grappleable && col.gameObject.tag == "Pad")
        {
            spriteRenderer.enabled = true;
            // The pad is removed from overlap before Destroy, so FlagManager never reads the dead
            // pad.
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
