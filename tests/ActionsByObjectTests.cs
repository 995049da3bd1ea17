/*
 * Each test loads the level, stands the player beside one object with PutPlayer and picks that
 * object's entries through Choose, which opens the action menu with E, moves down with S and
 * confirms with E. The checks then read the comment panel with ReadComment, or look at the held
 * item's sprite, the animator triggers and the objects in Engine.Objects after waiting frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The entries that an object of the level offers, reached by standing by it.</summary>
public class ActionsByObjectTests
{
    [Fact]
    public void TheBushGivesAStickAndBurnsAway()
    {
        Game.Level();
        Game.PutPlayer(3);
        Game.Choose("Look through the bush");
        Assert.Equal(new[] { "You found a stick!" }, Game.ReadComment());
        // The stick taken from the bush becomes the held item, whose sprite is named Branch.
        Assert.Equal("Branch", Scenes.heldItem.sprite.name);
        // After 20 frames, E reopens the menu, which now also offers the stick's own entry.
        Game.Play("wait 20", "E");
        Assert.Contains("Twirl the stick like a badass", Game.Entries());
        // Escape closes the menu so that the next Choose can open it again with its own E.
        Game.Play("Escape");

        Game.Choose("Use your lighter on the bush");
        // The fire appears at x 3, where the bush stands and the player was put.
        Assert.Contains(Engine.Objects, o => o.name == "Fire" && o.transform.position.x == 3);
        Game.Play("E");
        // Once the bush is alight, its search entry is no longer offered.
        Assert.DoesNotContain("Look through the bush", Game.Entries());
        // The two waits bracket the burn: the bush still stands after 230 frames, and 10 frames
        // later both it and the fire are gone.
        Game.Play("Escape", "wait 230");
        Assert.Contains(Engine.Objects, o => o.name == "Bush");
        Game.Play("wait 10");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Bush" || o.name == "Fire");
    }

    [Fact]
    public void TheFlagPoleIsClimbedAndTheFlagBroughtDown()
    {
        Game.Level();
        Game.PutPlayer(205);
        Game.Choose("Bring the flag down");
        // The flag's animator gets the "down" trigger, and the comment runs to four lines, each
        // read with one E.
        Assert.Contains("down", Game.Get<Animator>("Flag").triggers);
        Assert.Equal(new[] { "You brought down the flag!", "...", "......", "........." }, Game.ReadComment());
        Game.Choose("Climb the flag pole");
        // Climbing sets the player at this exact point by the pole at 205, and the slip comment
        // follows.
        Assert.Equal(new Vector3(204.8f, 7.8f, 0), Game.Player.transform.position);
        Assert.Equal(new[] { "You slip!" }, Game.ReadComment());
    }

    [Fact]
    public void TheCloudIsEaten()
    {
        Game.Level();
        Game.PutPlayer(9);
        Game.Choose("Eat a bit of cloud");
        Assert.Equal(new[] { "It tastes atrocious!" }, Game.ReadComment());
    }

    [Fact]
    public void ThePipeTakesTheItemOrThePlayer()
    {
        Game.Level();
        Game.PutPlayer(10.4f);
        Game.Choose("Drop item into pipe");
        // Dropping the item into the pipe empties the hand, leaving the held sprite null.
        Assert.Null(Scenes.heldItem.sprite);
        // Only the number of lines is checked: seven E presses pass before the panel hides.
        Assert.Equal(7, Game.ReadComment().Count);
        Game.Play("E");
        // With nothing in hand, the drop entry is gone from the menu.
        Assert.DoesNotContain("Drop item into pipe", Game.Entries());
        Game.Play("Escape");
        Game.Choose("Descend into the pipe");
        // Comment reads the shown line without pressing E, so the death line is still up while the
        // isDead trigger is checked.
        Assert.Equal("You fall to your death...", Game.Comment);
        Assert.Contains("isDead", Game.Get<Animator>("Player").triggers);
    }

    [Fact]
    public void TheSecretPipeFadesThePlayerAndTheCameraToTheSecretLevel()
    {
        Game.Level();
        Game.PutPlayer(14.4f);
        Game.Choose("Descend into the pipe");
        Assert.Equal(new[] { "You enter the secret level and fall to your death!" }, Game.ReadComment());
        // At 70 frames the black overlay is past 0.4 alpha. By 90 frames the player and camera sit
        // in the secret level, with the camera 1.88 above the player at z -10. After 30 more
        // frames the fade has nearly cleared.
        Game.Play("wait 70");
        Assert.True(Scenes.black.color.a > 0.4f);
        Game.Play("wait 20");
        Assert.True(Vector3.Distance(new Vector3(143.2086f, -21.14f, 0), Game.Player.transform.position) < 0.1f);
        Assert.True(Vector3.Distance(new Vector3(143.2086f, -19.26f, -10), Game.Find("Main Camera").transform.position) < 0.1f);
        Game.Play("wait 30");
        Assert.True(Scenes.black.color.a < 0.1f);
    }

    [Fact]
    public void TheStickBreaksOnTheBlockAndTheWallAnswersEachHeldThing()
    {
        Game.Level();
        Game.PutPlayer(18.8f);
        // Choose returns what its commands printed, so this checks printed text rather than the
        // comment panel.
        Assert.Contains("You climb the wall using the gamepad as a grappling hook", Game.Choose("Use the gamepad as a grappling hook on Wall"));
        // A drops the held gamepad, after which the wall offers plain Climb, and that climb fails.
        Game.Play("A");
        Assert.Contains("You try too climb and fall! *Ouch*", Game.Choose("Climb"));

        // The star is found wherever it lies and taken, then the player goes back to the wall at
        // 18.8.
        Game.PutPlayer(Game.Find("Star").transform.position.x);
        Game.Choose("Take the Star");
        Game.PutPlayer(18.8f);
        Assert.Contains("GAME OVER", Game.Choose("Stick star in wall"));

        Game.PutPlayer(Game.Find("Branch").transform.position.x);
        Game.Choose("Take the branch");
        Game.PutPlayer(18.8f);
        Assert.Contains("The stick breaks. What did you expect....", Game.Choose("Hit with the stick"));
        // At x 6 the same entry is offered, and there its message comes through the comment panel.
        Game.PutPlayer(6);
        Game.Choose("Hit with the stick");
        Assert.Equal(new[] { "The stick breaks. What did you expect...." }, Game.ReadComment());
    }
}
