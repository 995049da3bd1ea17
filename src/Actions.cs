/*
 * Builds a static menu of contextual actions and runs the one the player picks. Awake creates the
 * shared actionList; Start fills it with entries that each pair a situation, a held-item
 * condition, menu text and a callback. filterActions then returns the entries whose situation and
 * condition both appear in the lists it is given, so it needs Awake and Start to have run first.
 * The callbacks show comment lines, swap the held item through menuObject and flagManager, fire
 * animator triggers, and start coroutines for the teleport fade and for burning. A 2D collision
 * with a "Player"-tagged object starts the same teleport sequence.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;

public class Actions : MonoBehaviour
{
    /// <summary>
    /// Called to switch the held-item condition flag, to drop situation flags and to destroy
    /// objects overlapping the player by name.
    /// </summary>
    [SerializeField]
    private FlagManager flagManager;

    /// <summary>
    /// Used to change, and in pipeObject to drop, the selected inventory item; SelectItem takes an
    /// Items.item value cast to int.
    /// </summary>
    [SerializeField]
    private MenuObject menuObject;

    /// <summary>
    /// Receives lists of lines; each callback passes one list per message, and multi-line lists
    /// such as the Pokeball throw are shown as a sequence.
    /// </summary>
    [SerializeField]
    private Comments comments;

    [SerializeField]
    private Death death;

    /// <summary>
    /// Enabled by shroomEat.
    /// </summary>
    [SerializeField]
    private LSD lsd;

    /// <summary>
    /// Receives the "down" trigger from flagDown.
    /// </summary>
    [SerializeField]
    private Animator flag;

    /// <summary>
    /// Prefab used by burnBush, handed to flagManager.DestroyOverlap, and by Burn, which creates a
    /// copy under the target.
    /// </summary>
    [SerializeField]
    private GameObject fire;

    /// <summary>
    /// Moves the character to a rope end through climb(Vector3): startRope for rappelling down a
    /// pit, endRope for climbing a rope.
    /// </summary>
    [SerializeField]
    private Mvt mvt;

    /// <summary>
    /// Reset and hidden together with ropeRenderer by hideRope.
    /// </summary>
    public Animator ropeAnimator;

    public Vector3 startRope, endRope;

    public SpriteRenderer ropeRenderer;

    private void toto()
    {
        Debug.Log("toto");
    }

    private void Awake()
    {
        // The list is static, so creating it here gives every Actions instance one shared list.
        // Until this runs the field is null and filterActions would throw when it loops over it.
        actionList = new List<Action>();
    }

    void Start()
    {
        // Registration order sets the order of filterActions results, and so the order in which
        // matching entries reach the caller. A method is offered only after its add call here has
        // put it in the list.
        addPitRappel();

        addWallGrapple();
        addWallClimb();
        addHitWallStick();
        addStickStarWall();

        addMobPunch();

        addPipeDescend();
        addPipeObject();

        addHitBlocStick();

        addSearchBush();
        addBurnBush();

        addClimbFlag();
        addFlagDown();

        addEatCloud();

        addTiedPad();
        addTiedChocolat();

        addDescendSecret();

        addPonder();
        addPressStart();
        addPressSelect();
        addKonami();

        addEmptyOpen();
        addFullOpen();

        addWalletCoin();
        addLookCoin();

        addShroomEat();
        addFlowerEat();
        addOneUpEat();
        addGoombaEat();

        addStickTwirl();

        addEatStar();

        addClimbRope();

        addGrabPad();
        addGrabOneUp();
        addGrabBranch();
        addGrabDeadGoomba();
        addGrabFlower();
        addGrabMushroom();
        addGrabCoin();
        addGrabPokeball();
        addGrabPokeballFull();
        addGrabRock();
        addGrabStar();
    }

    private void pitRappel()
    {
        // Hands the rope start position to mvt, which does the actual movement.
        mvt.climb(startRope);
    }

    private void addPitRappel()
    {
        actionList.Add(new Action(Situations.Situation.Pit, Conditions.Condition.EmptyHanded, "Rappel down", pitRappel));
    }

    private void wallGrapple()
    {
        Debug.Log("You climb the wall using the gamepad as a grappling hook");
    }

    private void addWallGrapple()
    {
        actionList.Add(new Action(Situations.Situation.Wall, Conditions.Condition.Gamepad, "Use the gamepad as a grappling hook on Wall", wallGrapple));
    }

    private void wallClimb()
    {
        Debug.Log("You try too climb and fall! *Ouch*");
    }

    private void addWallClimb()
    {
        actionList.Add(new Action(Situations.Situation.Wall, Conditions.Condition.EmptyHanded, "Climb", wallClimb));
    }

    private void hitWallStick()
    {
        Debug.Log("The stick breaks. What did you expect....");
    }

    private void addHitWallStick()
    {
        actionList.Add(new Action(Situations.Situation.Wall, Conditions.Condition.Branch, "Hit with the stick", hitWallStick));
    }

    private void throwRockWall()
    {
        Debug.Log("The rock bounces back and smacks you in the face. *Ouch*");
    }

    private void addThrowRockWall()
    {
        actionList.Add(new Action(Situations.Situation.Wall, Conditions.Condition.Rock, "Throw rock at wall", throwRockWall));
    }

    private void stickStarWall()
    {
        Debug.Log("You jam the star in the wall... It bounces back and stabs your face... GAME OVER");
    }

    private void addStickStarWall()
    {
        actionList.Add(new Action(Situations.Situation.Wall, Conditions.Condition.Star, "Stick star in wall", stickStarWall));
    }

    private void mobFlower()
    {
        comments.displayComment(new List<string>(new string[] { "HOLS SHIT IT'S SPITING FIRE! RUUUUUN!" }));
    }

    private void addMobFlower()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.Flower, "Throw flower", mobFlower));
    }

    private void mobPunch()
    {
        // Reads the Animator from this GameObject on each call; the "startFighting" trigger is set
        // before the comment is shown.
        gameObject.GetComponent<Animator>().SetTrigger("startFighting");
        comments.displayComment(new List<string>(new string[] { "You use all your stregth to use PUNCH! But it failed...." }));
    }

    private void addMobPunch()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.EmptyHanded, "Punch with all your might!", mobPunch));
    }

    private void mobShroom()
    {
        comments.displayComment(new List<string>(new string[] { "The mob grew to gargantuan proportions!" }));
    }

    private void addMobShroom()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.Shroom, "Throw Mushroom", mobShroom));
    }

    private void mobPad()
    {
        comments.displayComment(new List<string>(new string[] { "The enemy is all tied up!" }));
    }

    private void addMobPad()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.Gamepad, "Throw Gamepad at Goomba", mobPad));
    }

    private void mobRock()
    {
        comments.displayComment(new List<string>(new string[] { "It changed direction" }));
    }

    private void addMobRock()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.Rock, "Throw Rock", mobRock));
    }

    private void mobPokeball()
    {
        // Each string is a separate comment line, so the dots play in sequence before the capture
        // message.
        comments.displayComment(new List<string>(new string[] { "You used the POKé BALL", "...", "...", "...", "Gotcha! GOOMBA was caught!" }));
    }

    private void addMobPokeball()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.PokeEmpty, "Throw Pokeball", mobPokeball));
    }

    private void mobPokeballFull()
    {
        comments.displayComment(new List<string>(new string[] { "Goomba Fainted!... Oh wait... It's actually dead" }));
    }

    private void addMobPokeballFull()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.PokeFull, "Throw Pokeball", mobPokeballFull));
    }

    private void mobStar()
    {
        comments.displayComment(new List<string>(new string[] { "The monster is invicible!" }));
    }

    private void addMobStar()
    {
        actionList.Add(new Action(Situations.Situation.Mob, Conditions.Condition.PokeFull, "User Power Star as a shuriken", mobStar));
    }

    private void pipeDescend()
    {
        // Shows the message first, then calls DeathOfPlayer, so the text is queued before death
        // handling starts.
        comments.displayComment(new List<string>(new string[] { "You fall to your death..." }));
        death.DeathOfPlayer();
    }

    private void addPipeDescend()
    {
        // Condition Any means the entry matches whenever the caller's condition list contains Any,
        // whatever item is held.
        actionList.Add(new Action(Situations.Situation.OnPipe, Conditions.Condition.Any, "Descend into the pipe", pipeDescend));
    }

    private void pipeObject()
    {
        // Order matters: the item is dropped from the menu first, then the condition flag becomes
        // EmptyHanded so later filtering offers empty-handed actions.
        menuObject.dropObject();
        flagManager.changeConditionFlags(Conditions.Condition.EmptyHanded);
        comments.displayComment(new List<string>(new string[] { "...", "......", ".........", "*Thump*", "...", "......", "........." }));
    }

    private void addPipeObject()
    {
        // The Item condition lets one entry cover any held object, provided the caller includes
        // Item in the condition list.
        actionList.Add(new Action(Situations.Situation.OnPipe, Conditions.Condition.Item, "Drop item into pipe", pipeObject));
    }

    private void blocGrapple()
    {
        comments.displayComment(new List<string>(new string[] { "You grapple up to the bloc using the gamepad" }));
    }

    private void addBlocGrapple()
    {
        actionList.Add(new Action(Situations.Situation.Bloc, Conditions.Condition.Gamepad, "Use the Gamepad as a grappling hook on bloc", blocGrapple));
    }

    private void blocRock()
    {
        comments.displayComment(new List<string>(new string[] { "The block breaks!" }));
    }

    private void addBlocRock()
    {
        actionList.Add(new Action(Situations.Situation.Bloc, Conditions.Condition.Rock, "Throw rock at block", blocRock));
    }

    private void hitBlocStick()
    {
        comments.displayComment(new List<string>(new string[] { "The stick breaks. What did you expect...." }));
    }

    private void addHitBlocStick()
    {
        actionList.Add(new Action(Situations.Situation.Bloc, Conditions.Condition.Branch, "Hit with the stick", hitBlocStick));
    }

    private void searchBush()
    {
        // Searching gives the player a branch: the menu selection and the condition flag both
        // switch to Branch so the stick actions become available.
        comments.displayComment(new List<string>(new string[] { "You found a stick!" }));
        menuObject.SelectItem((int)Items.item.Branch);
        flagManager.changeConditionFlags(Conditions.Condition.Branch);
    }

    private void addSearchBush()
    {
        actionList.Add(new Action(Situations.Situation.Bush, Conditions.Condition.Any, "Look through the bush", searchBush));
    }

    private void burnBush()
    {
        // Passes the fire prefab along with the "Bush" name to flagManager. Removing the Bush
        // situation flag afterwards stops the bush entries matching on the next filter built from
        // those flags.
        flagManager.DestroyOverlap("Bush", fire);
        flagManager.removeSituationFlag(Situations.Situation.Bush);
    }

    private void addBurnBush()
    {
        actionList.Add(new Action(Situations.Situation.Bush, Conditions.Condition.Any, "Use your lighter on the bush", burnBush));
    }

    private void climbFlag()
    {
        // Moves this GameObject straight to a fixed world position before the slip message
        // appears.
        gameObject.transform.position = new Vector3(204.8f, 7.8f, 0);
        comments.displayComment(new List<string>(new string[] { "You slip!" }));
    }

    private void addClimbFlag()
    {
        actionList.Add(new Action(Situations.Situation.Flag, Conditions.Condition.Any, "Climb the flag pole", climbFlag));
    }

    private void flagDown()
    {
        // Fires the "down" trigger on the flag's Animator; the animation itself lives in that
        // controller.
        flag.SetTrigger("down");
    }

    private void addFlagDown()
    {
        actionList.Add(new Action(Situations.Situation.Flag, Conditions.Condition.Any, "Bring the flag down", flagDown));
    }

    private void eatCloud()
    {
        comments.displayComment(new List<string>(new string[] { "It tastes atrocious!" }));
    }

    private void addEatCloud()
    {
        actionList.Add(new Action(Situations.Situation.Cloud, Conditions.Condition.Any, "Eat a bit of cloud", eatCloud));
    }

    private void tiedPad()
    {
        // Mirrors the grab actions: select the Gamepad item and set the Gamepad condition so
        // gamepad entries show again.
        comments.displayComment(new List<string>(new string[] { "You untie the Goomba, and get your gamepad back." }));
        menuObject.SelectItem((int)Items.item.Gamepad);
        flagManager.changeConditionFlags(Conditions.Condition.Gamepad);
    }

    private void addTiedPad()
    {
        actionList.Add(new Action(Situations.Situation.TiedMob, Conditions.Condition.EmptyHanded, "Untie", tiedPad));
    }

    private void tiedChocolat()
    {
        comments.displayComment(new List<string>(new string[] { "You tammed the Goomba! And you're riding it! AWESOME!" }));
    }

    private void addTiedChocolat()
    {
        actionList.Add(new Action(Situations.Situation.TiedMob, Conditions.Condition.chocolate, "Give chocolate bar", tiedChocolat));
    }

    /// <summary>
    /// Any 2D collision with an object tagged "Player" starts the teleport sequence for that
    /// object. The tag check uses a plain string comparison.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("Collide!");
            StartCoroutine(TpPlayer(col.gameObject));
        }
    }

    /// <summary>
    /// Freezes the game with timeScale 0, then waits one second of real time.
    /// WaitForSecondsRealtime ignores timeScale, so the wait still ends while the game is paused.
    /// Control then passes to FadeOut, which restores timeScale.
    /// </summary>
    IEnumerator TpPlayer(GameObject player)
    {
        Debug.Log("Teleport!");
        Time.timeScale = 0;
        yield return new WaitForSecondsRealtime(1);
        StartCoroutine(FadeOut(player));
    }

    /// <summary>
    /// Raises the alpha of the black UI Image by 0.05 each frame, starting at 0, for about 20
    /// frames. yield return null still advances while timeScale is 0. After the loop the game is
    /// unpaused, the player moves to location, the camera jumps to a fixed position, and FadeIn
    /// starts.
    /// </summary>
    IEnumerator FadeOut(GameObject player)
    {
        for (float f = 0; f < 1; f += 0.05f)
        {
            Debug.Log(f.ToString());
            // The color is read, changed and written back because Image.color is a struct
            // property; changing c.a alone would not affect the image.
            Color c = black.GetComponent<UnityEngine.UI.Image>().color;
            c.a = f;
            black.GetComponent<UnityEngine.UI.Image>().color = c;
            yield return null;
        }
        Time.timeScale = 1;
        player.transform.position = location.position;
        camera.transform.position = new Vector3(143.2086f, -19.26f, -10);
        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn()
    {
        // Reverses the fade from alpha 1 in 0.05 steps each frame. The loop stops once f is no
        // longer above zero, so the last value written is the step just above zero.
        for (float f = 1; f > 0; f -= 0.05f)
        {
            Debug.Log(f.ToString());
            Color c = black.GetComponent<UnityEngine.UI.Image>().color;
            c.a = f;
            black.GetComponent<UnityEngine.UI.Image>().color = c;
            yield return null;
        }
    }

    private void descendSecret()
    {
        comments.displayComment(new List<string>(new string[] { "You enter the secret level and fall to your death!" }));
        // Passes this component's own GameObject as the object to move, unlike the collision path,
        // which moves the colliding object.
        StartCoroutine(TpPlayer(gameObject));
    }

    private void addDescendSecret()
    {
        actionList.Add(new Action(Situations.Situation.OnSecretPipe, Conditions.Condition.Any, "Descend into the pipe", descendSecret));
    }

    private void climbRope()
    {
        // Uses the rope's end position, where pitRappel uses the start.
        mvt.climb(endRope);
    }

    private void addClimbRope()
    {
        actionList.Add(new Action(Situations.Situation.Rope, Conditions.Condition.Any, "Climb rope", climbRope));
    }

    private void ponder()
    {
        // Each inner list is one whole monologue, shown line by line; the random pick below
        // chooses among them.
        List<List<string>> thouHast = new List<List<string>>();

        thouHast.Add(new List<string>(new string[] { "Is this real life?", "Is this just fantasy?", "...", "Caught in a landslide", "No escape from reality..." }));
        thouHast.Add(new List<string>(new string[] { "What is love?", "...", "Baby don't hurt me", "Don't hurt me", "No more..." }));

        thouHast.Add(new List<string>(new string[] { "Man I really should've taken the blue one..." }));
        thouHast.Add(new List<string>(new string[] { "I'LL BE BACK!", "...home", "I hope..." }));

        thouHast.Add(new List<string>(new string[] { "Who the hell put's himself as the protagonist of their own game?!", "Must have some real ego issues..." }));

        thouHast.Add(new List<string>(new string[] { "Hey you!", "Yeah you... who else could I be talking to...", "Stop wasting time and get me out of here!" }));
        thouHast.Add(new List<string>(new string[] { "You know...", "I got stuck here by playing a game...", "I would probably put that controller down if I were you...", "Just sayin'..." }));

        thouHast.Add(new List<string>(new string[] { "You know...", "If you weren't wasting your time playing this game...", "You could learn some amazing skills!", "Like...", "I don't know", "Playing Xylophone?" }));

        // Random.Range with int arguments excludes the upper bound, so with the eight lists above
        // n falls in 0 to 7 and always indexes an existing list.
        int n = UnityEngine.Random.Range(0, thouHast.Count);

        comments.displayComment(thouHast[n]);
        // Sets the "startTalking" trigger on this GameObject's Animator after the lines are
        // queued.
        gameObject.GetComponent<Animator>().SetTrigger("startTalking");
    }

    private void addPonder()
    {
        // Situation None with condition Any makes this entry match whenever the caller includes
        // both None and Any.
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Any, "Ponder on the meaning of life", ponder));
    }

    private void pressStart()
    {
        comments.displayComment(new List<string>(new string[] { "No menu!?", "How do I exit this damn game!" }));
    }

    private void addPressStart()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Gamepad, "Press START", pressStart));
    }

    private void pressSelect()
    {
        comments.displayComment(new List<string>(new string[] { "...", "......", ".........", "When did this button ever do anything..." }));
    }

    private void addPressSelect()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Gamepad, "Press SELECT", pressSelect));
    }

    private void konami()
    {
        comments.displayComment(new List<string>(new string[] { "Congratulations you won!", "...", "Just kidding...", "Now get back to it!" }));
    }

    private void addKonami()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Gamepad, "Press U U D D L R L R B A", konami));
    }

    private void emptyOpen()
    {
        comments.displayComment(new List<string>(new string[] { "Aww man...", "It's empty..." }));
    }

    private void addEmptyOpen()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.PokeEmpty, "Open Pokeball", emptyOpen));
    }

    private void fullOpen()
    {
        comments.displayComment(new List<string>(new string[] { "GOOMBA I choose you!" }));
    }

    private void addFullOpen()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.PokeFull, "Open Pokeball", fullOpen));
    }

    private void walletCoin()
    {
        comments.displayComment(new List<string>(new string[] { "It doesn't fit..." }));
    }

    private void addWalletCoin()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Coin, "Put coin in wallet", walletCoin));
    }

    private void lookCoin()
    {
        comments.displayComment(new List<string>(new string[] { "*The coin is immaculate: it acts like a mirror*", "I look just like always...", "Too bad... Wanted to see my self in 8-bit" }));
    }

    private void addLookCoin()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Coin, "Look at the coin", lookCoin));
    }

    private void shroomEat()
    {
        comments.displayComment(new List<string>(new string[] { "Woooooow! Tripy!" }));
        // The message is queued before the effect is enabled on the LSD component.
        lsd.enableLSD();
    }

    private void addShroomEat()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Shroom, "Take a bit out off the mushroom", shroomEat));
    }

    private void flowerEat()
    {
        // Passes true so Burn kills the player after the fire burns out, rather than destroying
        // the target.
        StartCoroutine(Burn(gameObject, true));
    }

    private void addFlowerEat()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Flower, "Take a bit out off the flower", flowerEat));
    }

    private void oneUpEat()
    {
        comments.displayComment(new List<string>(new string[] { "You don't feel so good..." }));
    }

    private void addOneUpEat()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.OneUp, "Take a bit out off the Mushroom", oneUpEat));
    }

    private void goombaEat()
    {
        comments.displayComment(new List<string>(new string[] { "*nom nom nom*", "...", "......", ".........", "It's tastes just like Cauliflower!" }));
    }

    private void addGoombaEat()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.DeadGoomba, "Take a bit out off the Goomba", goombaEat));
    }

    private void stickTwirl()
    {
        // Triggers "startBranch" on this GameObject's Animator before the comment lines appear.
        gameObject.GetComponent<Animator>().SetTrigger("startBranch");
        comments.displayComment(new List<string>(new string[] { "...", "You broke it...", "..." }));
    }

    private void addStickTwirl()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Branch, "Twirl the stick like a badass", stickTwirl));
    }

    private void throwRock()
    {
        Debug.Log("You throw the rock!");
        Debug.Log("...");
    }

    private void addThrowRock()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Rock, "Throw rock", throwRock));
    }

    private void eatStar()
    {
        comments.displayComment(new List<string>(new string[] {
            "Energy courses through your veins",
            "You feel...",
            "UNLIMITED POWER!"
            }));
    }

    private void addEatStar()
    {
        actionList.Add(new Action(Situations.Situation.None, Conditions.Condition.Star, "Eat Power Star", eatStar));
    }

    private void grabPad()
    {
        // Every grab follows the same three steps: select the item in the menu, set the matching
        // condition flag, then destroy the overlapping world object by name. Keeping menu
        // selection and condition flag the same keeps later filtering consistent with what is
        // shown as held.
        menuObject.SelectItem((int)Items.item.Gamepad);
        flagManager.changeConditionFlags(Conditions.Condition.Gamepad);
        flagManager.DestroyOverlap("Pad");
    }

    private void addGrabPad()
    {
        actionList.Add(new Action(Situations.Situation.Pad, Conditions.Condition.Any, "Take the gamepad", grabPad));
    }

    private void grabOneUp()
    {
        // Same grab pattern for the OneUp item.
        menuObject.SelectItem((int)Items.item.OneUp);
        flagManager.changeConditionFlags(Conditions.Condition.OneUp);
        flagManager.DestroyOverlap("OneUp");
    }

    private void addGrabOneUp()
    {
        actionList.Add(new Action(Situations.Situation.OneUp, Conditions.Condition.Any, "Take the 1Up Mushroom ", grabOneUp));
    }

    private void grabBranch()
    {
        // Same grab pattern for the Branch item, as searchBush also does.
        menuObject.SelectItem((int)Items.item.Branch);
        flagManager.changeConditionFlags(Conditions.Condition.Branch);
        flagManager.DestroyOverlap("Branch");
    }

    private void addGrabBranch()
    {
        actionList.Add(new Action(Situations.Situation.Branch, Conditions.Condition.Any, "Take the branch", grabBranch));
    }

    private void grabDeadGoomba()
    {
        // Same grab pattern; the DeadGoomba condition enables goombaEat.
        menuObject.SelectItem((int)Items.item.DeadGoomba);
        flagManager.changeConditionFlags(Conditions.Condition.DeadGoomba);
        flagManager.DestroyOverlap("DeadGoomba");
    }

    private void addGrabDeadGoomba()
    {
        actionList.Add(new Action(Situations.Situation.DeadGoomba, Conditions.Condition.Any, "Take the dead Goomba", grabDeadGoomba));
    }

    private void grabFlower()
    {
        // Same grab pattern; the Flower condition enables flowerEat.
        menuObject.SelectItem((int)Items.item.Flower);
        flagManager.changeConditionFlags(Conditions.Condition.Flower);
        flagManager.DestroyOverlap("Flower");
    }

    private void addGrabFlower()
    {
        actionList.Add(new Action(Situations.Situation.Flower, Conditions.Condition.Any, "Take the Flower", grabFlower));
    }

    private void grabMushroom()
    {
        // Same grab pattern; the item is Items.item.Shroom.
        menuObject.SelectItem((int)Items.item.Shroom);
        flagManager.changeConditionFlags(Conditions.Condition.Shroom);
        flagManager.DestroyOverlap("Shroom");
    }

    private void addGrabMushroom()
    {
        actionList.Add(new Action(Situations.Situation.Shroom, Conditions.Condition.Any, "Take the Mushroom", grabMushroom));
    }

    private void grabCoin()
    {
        // Same grab pattern; the Coin condition enables the two coin actions.
        menuObject.SelectItem((int)Items.item.Coin);
        flagManager.changeConditionFlags(Conditions.Condition.Coin);
        flagManager.DestroyOverlap("Coin");
    }

    private void addGrabCoin()
    {
        actionList.Add(new Action(Situations.Situation.Coin, Conditions.Condition.Any, "Take the Coin", grabCoin));
    }

    private void grabPokeball()
    {
        // Same grab pattern for the empty Pokeball.
        menuObject.SelectItem((int)Items.item.PokeEmpty);
        flagManager.changeConditionFlags(Conditions.Condition.PokeEmpty);
        flagManager.DestroyOverlap("PokeEmpty");
    }

    private void addGrabPokeball()
    {
        actionList.Add(new Action(Situations.Situation.PokeEmpty, Conditions.Condition.Any, "Take the Pokeball", grabPokeball));
    }

    private void grabPokeballFull()
    {
        // Same grab pattern for the full Pokeball.
        menuObject.SelectItem((int)Items.item.PokeFull);
        flagManager.changeConditionFlags(Conditions.Condition.PokeFull);
        flagManager.DestroyOverlap("PokeFull");
    }

    private void addGrabPokeballFull()
    {
        actionList.Add(new Action(Situations.Situation.PokeFull, Conditions.Condition.Any, "Take this full pokeball", grabPokeballFull));
    }

    private void grabRock()
    {
        // Same grab pattern for the rock.
        menuObject.SelectItem((int)Items.item.Rock);
        flagManager.changeConditionFlags(Conditions.Condition.Rock);
        flagManager.DestroyOverlap("Rock");
    }

    private void addGrabRock()
    {
        actionList.Add(new Action(Situations.Situation.Rock, Conditions.Condition.Any, "Take the Rock", grabRock));
    }

    private void grabStar()
    {
        // Same grab pattern; the Star condition enables eatStar and stickStarWall.
        menuObject.SelectItem((int)Items.item.Star);
        flagManager.changeConditionFlags(Conditions.Condition.Star);
        flagManager.DestroyOverlap("Star");
    }

    private void addGrabStar()
    {
        actionList.Add(new Action(Situations.Situation.Star, Conditions.Condition.Any, "Take the Star", grabStar));
    }

    /// <summary>
    /// An entry is returned when its condition is in conds and its situation is in sits. For
    /// example, conds {Any, EmptyHanded} and sits {None, Wall} return "Climb" (Wall, EmptyHanded)
    /// and "Ponder" (None, Any), but not the Wall-Gamepad grapple. Results keep registration order
    /// and come back as a new list, which is empty when nothing matches.
    /// </summary>
    public List<Action> filterActions(List<Conditions.Condition> conds, List<Situations.Situation> sits)
    {
        List<Action> actions = new List<Action>() { };
        foreach (Action action in Actions.actionList)
        {
            if (conds.Contains(action.GetActionCondition()) && sits.Contains(action.GetActionSituation()))
            {
                actions.Add(action);
            }
        }
        return actions;
    }

    private IEnumerator Burn(GameObject target, bool player)
    {
        // The fire copy becomes a child of the target, so it follows the target for the four
        // real-time seconds before it is destroyed.
        GameObject go = Instantiate(fire, target.transform);
        yield return new WaitForSecondsRealtime(4);
        Destroy(go);
        // The flag decides the outcome: true sends the player to DeathOfPlayer, false destroys the
        // target itself.
        if (player)
        {
            death.DeathOfPlayer();
        }
        else
        {
            Destroy(target.gameObject);
        }
    }


    /// <summary>
    /// Public so outside code can end the rope state: reset the rope animation, hide its sprite,
    /// and give the player back the gamepad, with the menu selection and condition flag updated
    /// together.
    /// </summary>
    public void hideRope()
    {
        ropeAnimator.SetTrigger("reset");
        ropeRenderer.enabled = false;
        menuObject.SelectItem((int)Items.item.Gamepad);
        flagManager.changeConditionFlags(Conditions.Condition.Gamepad);
    }

    /// <summary>
    /// Static and shared by all Actions instances; Awake sets it and Start fills it.
    /// </summary>
    private static List<Action> actionList;

    /// <summary>
    /// One menu entry: the situation and condition it needs, the text shown for it, and the
    /// callback run when it is chosen. The values are set once in the constructor and read through
    /// the getters.
    /// </summary>
    public class Action : MonoBehaviour
    {
        [SerializeField]
        private Situations.Situation actionSituation;

        [SerializeField]
        private Conditions.Condition actionCondition;

        [SerializeField]
        private string menuText;

        [SerializeField]
        public delegate void Do();

        /// <summary>
        /// Called with no arguments when the entry is chosen; each entry points at one of the
        /// private methods of the enclosing Actions instance.
        /// </summary>
        public Do method;

        public Action(Situations.Situation sit, Conditions.Condition cond, string text, Do consequence)
        {
            actionSituation = sit;
            actionCondition = cond;
            menuText = text;
            method = consequence;
        }

        public Situations.Situation GetActionSituation()
        {
            return actionSituation;
        }

        public Conditions.Condition GetActionCondition()
        {
            return actionCondition;
        }

        public string GetMenuText()
        {
            return menuText;
        }
    }

    /// <summary>
    /// Destination for the player at the end of FadeOut.
    /// </summary>
    [SerializeField]
    Transform location;

    /// <summary>
    /// Holds the UI Image whose alpha FadeOut and FadeIn change.
    /// </summary>
    [SerializeField]
    GameObject black;

    /// <summary>
    /// Moved to a fixed position in FadeOut once the player has been teleported.
    /// </summary>
    [SerializeField]
    GameObject camera;

}
