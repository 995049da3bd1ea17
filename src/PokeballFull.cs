using UnityEngine;

public class PokeballFull : MonoBehaviour
{
    public GameObject monster;
    void OnCollisionEnter2D(Collision2D col)
    {
        // Ignoring the player lets a full ball leave the hand without opening at once.
        if (col.gameObject.tag != "Player") {
            Debug.Log("I choose you GOOMBA!");
            // Instanciate the monster here at the position of the pokeball
            GameObject mon = Instantiate(monster, this.transform.position, this.transform.rotation, null);
            // Set active in case the prefab reference was saved inactive.
            mon.gameObject.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
