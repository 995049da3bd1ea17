/*
 * Registers this object with the FlagManager on a Player-tagged collider while that collider
 * overlaps this trigger.
 */
using UnityEngine;

public class Overlappable : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log(this.tag);
            collision.GetComponent<FlagManager>().AddOverlap(this.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // The same object is passed as on enter, so the entry added there is the one
            // withdrawn.
            collision.GetComponent<FlagManager>().RemoveOverlap(this.gameObject);
        }
    }
}
