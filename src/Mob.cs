/*
 * Reacts to thrown items hitting an enemy, by the item's tag. Through GoombaBehavior, a flower
 * sets it on fire, a pad ties it up and a rock kills it. A shroom doubles its size, an empty ball
 * captures it and a star is only used up. Each matched item is destroyed; other tags do nothing.
 */
using UnityEngine;

public class Mob : MonoBehaviour
{
    [SerializeField] public GameObject projectile;
    public Sprite pokeSprite;

    private void OnCollisionEnter2D(Collision2D col)
    {
        
        if (col.gameObject.tag == "Flower")
        {
            Debug.Log("The monster spits fire!");
            Destroy(col.gameObject);
            this.GetComponent<GoombaBehavior>().GoombaBecomeOnFire();
            
        }
        else if (col.gameObject.tag == "Pad")
        {
            Debug.Log("The monster is all tied up!");
            Destroy(col.gameObject);
            this.GetComponent<GoombaBehavior>().GoombaTiedUp();
            
        }
        else if (col.gameObject.tag == "Shroom")
        {
            Debug.Log("The monster grow to gargantuan proportions!");
            Destroy(col.gameObject);
            // Scale doubles on each hit, so two shrooms make the enemy four times its first size.
            this.transform.localScale *= 2;
            
            
        }
        else if (col.gameObject.tag == "Rock")
        {
            Debug.Log("Kill the monster ");
            Destroy(col.gameObject);
            this.GetComponent<GoombaBehavior>().GoombaDie();
            

        }
        else if (col.gameObject.tag == "PokeEmpty")
        {
            Debug.Log("You captured the monster!");
            // The projectile prefab becomes the full ball, retagged PokeFull so FlagManager's tag
            // checks treat it as one. Then the empty ball and this enemy are both removed.
            GameObject ball = Instantiate(projectile, this.transform.position, this.transform.rotation, null);
            ball.transform.SetParent(null);
            ball.GetComponent<SpriteRenderer>().sprite = pokeSprite;
            ball.tag = "PokeFull";
            Destroy(col.gameObject);
            Destroy(this.gameObject);
            
            

        }
        else if (col.gameObject.tag == "Star")
        {
            Debug.Log("The monster is invicible");
            Destroy(col.gameObject);
        }
        
    }
}
