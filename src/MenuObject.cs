/*
 * Holds the player's single carried item, shown as a UI image, and lets the player drop, swap or
 * throw it at the mouse. The held item is tracked only as a tag string. Throwing or releasing maps
 * that tag back to a prefab and spawns it at the hand. dropObject then empties the hands and tells
 * FlagManager the player is EmptyHanded. Holding F shows an aiming marker at the mouse, and a left
 * click while F is held throws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuObject : MonoBehaviour
{

    [SerializeField] Image image;
    [SerializeField] GameObject cursor;
    [SerializeField] List<Sprite> sprites;
    [SerializeField] GameObject projectile;
    [SerializeField] GameObject hand;
    [SerializeField] FlagManager flagManager;

    public GameObject player;

    string localTag;
    public GameObject goomba;
    Color defaultColor;
    /// <summary>
    /// alphaColor is the image's Awake colour made fully transparent; it marks empty hands, and
    /// Update checks it before allowing a throw.
    /// </summary>
    Color alphaColor;
    public GameObject Flower;
    public GameObject Pad;
    public GameObject Shroom;
    public GameObject PokeEmpty;
    public GameObject Rock;
    public GameObject Star;
    public GameObject Coin;
    public GameObject OneUp;

    public GameObject Branch;

    public GameObject DeadGoomba;

    /// <summary>
    /// Throw speed per world unit of distance between hand and cursor.
    /// </summary>
    float force = 2.5f;
    // Start is called before the first frame update

    void Awake()
    {
        defaultColor = image.color;
        alphaColor = new Color(defaultColor.r, defaultColor.g, defaultColor.b, 0f);
        // localTag is still null here, so nothing is released and the player starts holding the
        // pad.
        SelectItem((int)Items.item.Gamepad);
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.A))
        {
            dropObject();
        }
        else if (Input.GetKey(KeyCode.F) && image.color != alphaColor)
        {
            drawCursor();
            
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                throwItem();
                removeCursor();
            }
        }
        else if (Input.GetKeyUp(KeyCode.F))
        {
            // Letting go of F moves the marker to -200, -200 instead of deactivating it.
            removeCursor();
        }
        
    }

    /// <summary>
    /// Numbers map to Items.item order; anything unlisted holds nothing with the tag Untagged, yet
    /// still shows the sprite at that index.
    /// </summary>
    public void SelectItem(int item)
    {
        // A held item is spawned at the hand before the new one replaces it, so switching puts it
        // down rather than losing it.
        if(localTag != null && localTag != "" && localTag!="Untagged") {
            RealeaseItem();
        }

        if (item == (int)Items.item.Flower)
        {
            localTag = "Flower";
        }
        else if (item == (int)Items.item.Gamepad)
        {
            localTag = "Pad";
        }
        else if (item == (int)Items.item.Shroom)
        {
            localTag = "Shroom";
        }
        else if (item == (int)Items.item.PokeEmpty)
        {
            localTag = "PokeEmpty";
        }
        else if (item == (int)Items.item.PokeFull)
        {
            localTag = "PokeFull";
        }
        else if (item == (int)Items.item.Rock)
        {
            localTag = "Rock";
        }
        else if (item == (int)Items.item.Star)
        {
            localTag = "Star";
        }
        else if (item == (int)Items.item.Coin)
        {
            localTag = "Coin";
        }
        else if (item == (int)Items.item.Branch)
        {
            localTag = "Branch";
        }
        else if (item == (int)Items.item.DeadGoomba)
        {
            localTag = "DeadGoomba";
        }
        else if (item == (int)Items.item.OneUp)
        {
            localTag = "OneUp";
        }else
        {
            localTag = "Untagged";
        }
        
        image.color = defaultColor;
        // The sprite list needs an entry at this index; Gamepad, for example, reads sprites[4].
        image.sprite = sprites[item];
    }

    public void dropObject()
    {
        localTag = "Untagged";
        image.sprite = null;
        image.color = alphaColor;
        flagManager.changeConditionFlags(Conditions.Condition.EmptyHanded);
    }

    void drawCursor()
    {
        Vector3 pos = Input.mousePosition;
        // ScreenToWorldPoint needs a depth; 10 places the marker 10 units in front of the camera.
        pos.z = 10;
        pos = Camera.main.ScreenToWorldPoint(pos);
        cursor.transform.position = pos;
    }

    void removeCursor()
    {
        cursor.transform.position = new Vector3(-200, -200, 0);
    }

    void throwItem()
    {
        // Stays null when the tag matches no prefab, so nothing is thrown.
        GameObject tempItem = null;

        if (localTag == "Flower")
        {
            tempItem = Flower;
        }
        else if (localTag == "Pad")
        {
            tempItem = Pad;
        }
        else if (localTag == "Shroom")
        {
            tempItem = Shroom;
        }
        else if (localTag == "PokeEmpty" || localTag == "PokeFull")
        {
            // A full ball is spawned from the empty-ball prefab and turned back into a full one
            // below.
            tempItem = PokeEmpty;
        }
        else if (localTag == "Rock")
        {
            tempItem = Rock;
        }
        else if (localTag == "Star")
        {
            tempItem = Star;
        }
        else if (localTag == "Coin")
        {
            tempItem = Coin;
        }
        else if (localTag == "Branch")
        {
            tempItem = Branch;
        }
        else if (localTag == "DeadGoomba")
        {
            tempItem = DeadGoomba;
        }
        else if (localTag == "OneUp")
        {
            tempItem = OneUp;
        }
        // The flip check, throw animation and drop below still run when nothing was spawned.
        GameObject it = tempItem != null ? Instantiate(tempItem, hand.transform.position, Quaternion.identity) : null;

        if(localTag == "PokeFull") {
            // Retagging and adding PokeballFull makes the thrown ball release the goomba prefab
            // when it hits anything other than the player.
            it.tag = localTag;
            it.AddComponent<PokeballFull>();
            it.GetComponent<PokeballFull>().monster = goomba;
        }


        // If the cursor is nearer the player's centre than the hand, the target lies on the other
        // side. The player then turns around and the hand's local x is mirrored.
        if ((cursor.transform.position - player.transform.position).magnitude < (cursor.transform.position - hand.transform.position).magnitude)
        {
            player.GetComponent<Mvt>().isFlip = !player.GetComponent<Mvt>().isFlip;
            player.GetComponent<SpriteRenderer>().flipX = !player.GetComponent<SpriteRenderer>().flipX;
            player.GetComponent<Mvt>().handTransform.localPosition = new Vector3(-1 * player.GetComponent<Mvt>().handTransform.localPosition.x, player.GetComponent<Mvt>().handTransform.localPosition.y, 0);
        }
        // Velocity is the hand-to-cursor vector scaled by force: a cursor 4 units to the right
        // gives 10 units per second to the right.
        if (it != null) it.GetComponent<Rigidbody2D>().velocity = (cursor.transform.position - hand.transform.position) * force;
        // The throw animation lives on the Animator of FlagManager's object.
        flagManager.gameObject.GetComponent<Animator>().SetTrigger("startThrowing");
        dropObject();
       
    }

    public void RealeaseItem()
    {
        GameObject tempItem = null;

        if (localTag == "Flower")
        {
            tempItem = Flower;
        }
        else if (localTag == "Pad")
        {
            tempItem = Pad;
        }
        else if (localTag == "Shroom")
        {
            tempItem = Shroom;
        }
        else if (localTag == "PokeEmpty" || localTag == "PokeFull")
        {
            tempItem = PokeEmpty;
        }
        else if (localTag == "Rock")
        {
            tempItem = Rock;
        }
        else if (localTag == "Star")
        {
            tempItem = Star;
        }
        else if (localTag == "Coin")
        {
            tempItem = Coin;
        }
        else if (localTag == "Branch")
        {
            tempItem = Branch;
        }
        else if (localTag == "DeadGoomba")
        {
            tempItem = DeadGoomba;
        }
        else if (localTag == "OneUp")
        {
            tempItem = OneUp;
        }
        // Unlike a throw, the released item gets no velocity and just appears at the hand.
        GameObject it = tempItem != null ? Instantiate(tempItem, hand.transform.position, Quaternion.identity) : null;

        if (localTag == "PokeFull")
        {
            it.tag = localTag;
            it.AddComponent<PokeballFull>();
            it.GetComponent<PokeballFull>().monster = goomba;
        }
        // dropObject clears the image and sets the EmptyHanded condition.
        dropObject();
    }
}
