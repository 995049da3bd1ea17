/*
 * While a Player-tagged collider is inside this trigger, registers an object set in the Inspector,
 * not this one, with the player's FlagManager.
 */
using UnityEngine;

public class Proximity : MonoBehaviour
{
    /// <summary>
    /// Both enter and exit pass this same reference, so adding and removing stay paired.
    /// </summary>
    [SerializeField]
    private GameObject remoteObject;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("enter collider");
            collision.GetComponent<FlagManager>().AddOverlap(remoteObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.GetComponent<FlagManager>().RemoveOverlap(remoteObject);
        }
    }
}
