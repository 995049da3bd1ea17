/*
 * Covers the held item: dropping it with A, aiming with F and throwing with a click, and what each
 * throwable does to the goomba by x -8.5, as well as the goomba's walk and its fireballs. Items
 * are taken through their menu entries with Game.Take and thrown with Game.ThrowAt. Effects are
 * then read from Engine.Objects by tag and x, and private fields through Game.Field. A destroyed
 * Unity object compares as false, which is how Assert.False on a goomba checks that it is gone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// This returns null when nothing matches, unlike Game.Find, so a test can check that an object
    /// has not appeared yet or has gone.
    /// </summary>
    static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    /// <summary>
    /// The hand's local x flips between 0.7 and -0.7 with the side the player faces.
    /// </summary>
    static Vector3 Hand => Game.Get<Mvt>("Player").handTransform.localPosition;

    [Fact]
    public void TheGamepadIsHeldAtStartAndADropsIt()
    {
        Game.Level();
        Assert.Equal("Gamepad", Scenes.heldItem.sprite.name);
        Game.Play("A");
        Assert.Null(Scenes.heldItem.sprite);
        Game.Play("E");
        // With the hand empty, the menu offers one entry only.
        Assert.Equal(new[] { "Ponder on the meaning of life" }, Game.Entries());
    }

    [Fact]
    public void FShowsTheCursorAndAClickThrowsACopyOfTheHeldItemTowardIt()
    {
        Game.Level();
        // By ThrowAt's own mapping of 72 pixels per unit from the screen centre 640,360, the point
        // 856,432 is 3 units right and 1 unit up from the camera. The cursor at 3, 3.88 therefore
        // puts the camera at 0, 2.88. F held for 2 frames shows the cursor there.
        Game.Play("mouse 856 432", "F 2");
        Assert.True(Vector3.Distance(new Vector3(3, 3.88f, 0), Game.Find("Cursor").transform.position) < 0.01f);
        Vector3 hand = Game.Get<Mvt>("Player").handTransform.position;
        Game.Play("F+Mouse0");
        GameObject pad = Engine.Objects.Single(o => o.CompareTag("Pad") && o.transform.position.x < 10);
        // The pad's x speed is 2.5 times the x distance from the hand to the cursor.
        Assert.Equal((3 - hand.x) * 2.5f, pad.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Contains("startThrowing", Game.Get<Animator>("Player").triggers);
        Assert.Null(Scenes.heldItem.sprite);
        // After the throw, the cursor is parked at -200,-200.
        Assert.Equal(new Vector3(-200, -200, 0), Game.Find("Cursor").transform.position);

        // An unlisted number holds nothing, yet shows its sprite: the throw still empties the hand.
        MenuObject menuObject = Game.Get<MenuObject>("Canvas");
        // SelectItem(11) shows this added sprite, and the throw's printed output is checked for
        // any exception text.
        Game.Field<List<Sprite>>(menuObject, "sprites").Add(new Sprite("Other"));
        menuObject.SelectItem(11);
        Assert.Equal("Other", Scenes.heldItem.sprite.name);
        Assert.DoesNotContain("Exception", Game.ThrowAt(3, 2));
        Assert.Null(Scenes.heldItem.sprite);
    }

    [Fact]
    public void AThrowBehindThePlayerTurnsItAndPutsTheHandOnTheOtherSide()
    {
        Game.Level();
        // Six frames of LeftArrow turn the player left, which puts the hand at -0.7.
        Game.Play("LeftArrow 6");
        Assert.Equal(-0.7f, Hand.x, 3);
        // A throw 4 units to the right turns the player back, and the hand moves to 0.7.
        Game.ThrowAt(Game.Player.transform.position.x + 4, 2);
        Assert.False(Game.Get<SpriteRenderer>("Player").flipX);
        Assert.Equal(0.7f, Hand.x, 3);
        // The entry text ends in a space, and Choose matches it exactly through IndexOf.
        Game.Take("OneUp", "Take the 1Up Mushroom ");
        Game.ThrowAt(Game.Player.transform.position.x - 4, 2);
        Assert.True(Game.Get<SpriteRenderer>("Player").flipX);
        Assert.Equal(-0.7f, Hand.x, 3);
        // Thrown to the left, the 1Up flies left.
        Assert.Contains(Engine.Objects, o => o.CompareTag("OneUp") && o.GetComponent<Rigidbody2D>().velocity.x < 0);
    }

    /// <summary>Stands by the goomba's pen, holding the item, and throws it at the goomba.</summary>
    static GameObject ThrowAtGoomba(string pickup, string take)
    {
        // With a null pickup, the helper throws whatever is already held, which is the gamepad
        // after Game.Level.
        if (pickup != null) Game.Take(pickup, take);
        Game.PutPlayer(-8.5f);
        // The first goomba is taken whether it is free or tied, so the helper still works after
        // the gamepad has tied it.
        GameObject goomba = Engine.Objects.First(o => o.CompareTag("Mob") || o.CompareTag("TiedMob"));
        Game.ThrowAt(goomba.transform.position.x, 2f);
        Game.Play("wait 70");
        return goomba;
    }

    [Theory]
    [InlineData("Flower", "Take the Flower")]
    [InlineData("Shroom", "Take the Mushroom")]
    [InlineData("Rock", "Take the Rock")]
    [InlineData("PokeEmpty", "Take the Pokeball")]
    [InlineData("Star", "Take the Star")]
    public void AnItemThrownAtAGoombaDoesWhatItIsFor(string pickup, string take)
    {
        Game.Level();
        GameObject goomba = ThrowAtGoomba(pickup, take);
        // The thrown item is used up: nothing with its tag is left at x below 0.
        Assert.DoesNotContain(Engine.Objects, o => o.CompareTag(pickup) && o.transform.position.x < 0);
        switch (pickup)
        {
            case "Flower":
                // The flower makes the goomba shoot. There is no fireball at first and one within
                // 150 more frames, flying right when the goomba's flipX is off, and the goomba's
                // private isFireResistant is now set.
                Assert.Null(Named("Fireball"));
                Game.Play("wait 150");
                GameObject ball = Named("Fireball");
                Assert.Equal(!goomba.GetComponent<SpriteRenderer>().flipX, ball.GetComponent<Rigidbody2D>().velocity.x > 0);
                Assert.True(Game.Field<bool>(goomba.GetComponent<GoombaBehavior>(), "isFireResistant"));
                break;
            case "Shroom":
                // The shroom doubles the goomba's x scale to 2. The star leaves it at 1, with the
                // goomba still alive.
                Assert.Equal(2f, goomba.transform.localScale.x);
                break;
            case "Rock":
                // The rock kills the goomba, leaving a DeadGoomba showing the deadgoomba sprite.
                Assert.False(goomba);
                Assert.Equal("deadgoomba", Named("DeadGoomba").GetComponent<SpriteRenderer>().sprite.name);
                break;
            case "PokeEmpty":
                // The empty pokeball takes the goomba away and lies full near where it was.
                Assert.False(goomba);
                Assert.Contains(Engine.Objects, o => o.CompareTag("PokeFull") && o.transform.position.x < 0);
                break;
            case "Star":
                Assert.True(goomba);
                Assert.Equal(1f, goomba.transform.localScale.x);
                break;
        }
    }

    [Fact]
    public void TheGamepadTiesTheGoombaWhichIsUntiedOrFedAndDropsThePadWhenKilled()
    {
        Game.Level();
        GameObject goomba = ThrowAtGoomba(null, null);
        // The gamepad swaps the goomba for a single TiedMob whose isTied is set.
        Assert.False(goomba);
        GameObject tied = Engine.Objects.Single(o => o.CompareTag("TiedMob"));
        Assert.True(tied.GetComponent<GoombaBehavior>().isTied);
        Game.Choose("Untie");
        Assert.Equal("You untie the Goomba, and get your gamepad back.", Game.ReadComment()[0]);
        Game.Take("Rock", "Take the Rock");
        Game.PutPlayer(-8.5f);
        // With the rock in hand, the tied goomba offers Give chocolate bar.
        Game.Choose("Give chocolate bar");
        Assert.Equal("You tammed the Goomba! And you're riding it! AWESOME!", Game.ReadComment()[0]);
        // A gamepad throw at the ridden goomba destroys it, leaves a dead goomba and drops a pad
        // showing the pad sprite.
        ThrowAtGoomba(null, null);
        Assert.False(tied);
        Assert.Contains(Engine.Objects, o => o.CompareTag("DeadGoomba") && o.transform.position.x < 0);
        Assert.Contains(Engine.Objects, o => o.CompareTag("Pad") && o.GetComponent<SpriteRenderer>().sprite.name == "pad");
    }

    [Fact]
    public void TheGoombaWalksOnceSeenTurnsAtTerrainKillsOnTouchAndIsRemovedBelowTheLevel()
    {
        Game.Level();
        GameObject goomba = Game.Find("Goomba");
        float start = goomba.transform.position.x;
        Game.Play("wait 30");
        // The goomba stays put while the player is away. Once the player is at -5, it walks right.
        Assert.Equal(start, goomba.transform.position.x);
        Game.PutPlayer(-5);
        Game.Play("wait 30");
        Assert.True(goomba.transform.position.x > start);
        // After 90 more frames it has turned, with flipX on and a negative speed.
        Game.Play("wait 90");
        Assert.True(goomba.GetComponent<SpriteRenderer>().flipX);
        Assert.True(goomba.GetComponent<GoombaBehavior>().speed < 0);

        // Set one unit right of the player, it kills on touch within two frames.
        goomba.transform.position = Game.Player.transform.position + new Vector3(1, 0, 0);
        Game.Play("wait 2");
        Assert.Contains("isDead", Game.Get<Animator>("Player").triggers);
        // Moved to y -25, below the level, it is removed within two frames.
        goomba.transform.position = new Vector3(-5, -25, 0);
        Game.Play("wait 2");
        Assert.False(goomba);
    }

    [Fact]
    public void AFireballFliesTheWayItsGoombaFacesBurnsAGoombaKillsThePlayerAndGoesOnAnythingElse()
    {
        Game.Level();
        Game.PutPlayer(-2);
        GameObject goomba = Game.Find("Goomba");
        var behaviour = goomba.GetComponent<GoombaBehavior>();
        // A second goomba from the normalGoomba prefab is placed at -17 as a target.
        GameObject other = Object.Instantiate(behaviour.normalGoomba, new Vector3(-17, 1, 0), Quaternion.identity);
        // Fire turns the goomba to the given side, then spawns a fireball one unit in front of it
        // on that side, parented to the goomba. The ball's direction follows that flipX.
        GameObject Fire(bool left)
        {
            goomba.GetComponent<SpriteRenderer>().flipX = left;
            return Object.Instantiate(behaviour.fireball, goomba.transform.position + (left ? -1 : 1) * Vector3.right, Quaternion.identity, goomba.transform);
        }
        GameObject ball = Fire(true);
        Game.Play("wait 2");
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x < 0);
        Game.Play("wait 120");
        // The ball that reaches the other goomba is gone along with it, leaving a Burning object
        // and a dead goomba past -16. The Burning object is gone 180 frames later.
        Assert.False(other);
        Assert.False(ball);
        Assert.NotNull(Named("Burning"));
        Assert.Contains(Engine.Objects, o => o.CompareTag("DeadGoomba") && o.transform.position.x < -16);
        Game.Play("wait 180");
        Assert.Null(Named("Burning"));

        // A second ball to the left meets no goomba and is gone within 200 frames. A ball to the
        // right reaches the player at -2, kills it and is still there.
        ball = Fire(true);
        Game.Play("wait 200");
        Assert.False(ball);
        ball = Fire(false);
        Game.Play("wait 150");
        Assert.Contains("isDead", Game.Get<Animator>("Player").triggers);
        Assert.True(ball);
    }

    [Fact]
    public void AFullPokeballLandingLetsAGoombaOut()
    {
        Game.Level();
        // The goomba is caught in the pokeball first, then the full ball is picked up from where
        // it lies.
        ThrowAtGoomba("PokeEmpty", "Take the Pokeball");
        GameObject full = Engine.Objects.Single(o => o.CompareTag("PokeFull") && o.transform.position.x < 0);
        Game.PutPlayer(full.transform.position.x);
        Game.Choose("Take this full pokeball");
        Assert.Equal("PokeFull", Scenes.heldItem.sprite.name);
        Game.PutPlayer(-3);
        // The output of the throw and of the wait are joined, so the line is found whichever of
        // the two printed it.
        string said = Game.ThrowAt(0, 2) + Game.Play("wait 60");
        Assert.Contains("I choose you GOOMBA!", said);
        Assert.DoesNotContain(Engine.Objects, o => o.CompareTag("PokeFull") && o.transform.position.x < 10);
        // After the throw, a free goomba tagged Mob stands right of x -3.
        Assert.Contains(Engine.Objects, o => o.CompareTag("Mob") && o.transform.position.x > -3);
    }
}
