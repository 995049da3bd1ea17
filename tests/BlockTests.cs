/*
 * Throws held items at the level's blocks and checks what each block does. Game.ThrowAt turns a
 * world point into a mouse position from the main camera and clicks while F is held. After the
 * waits, checks go through Engine.Objects filtered to x below 37, so that only objects by these
 * blocks count. The gamepad held at the start hangs a rope from a block, and the rope's ends are
 * read back from the player's Actions, which the Grapple Box test then uses to rappel and climb.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BlockTests
{
    /// <summary>
    /// This is looked up on each use, because Game.Level builds a new Player object.
    /// </summary>
    static Actions Actions => Game.Get<Actions>("Player");

    /// <summary>Throws the held item at the point from x, then checks the holder's rope is out.</summary>
    static void RopeComesOutOf(string holder, float from, Vector2 at)
    {
        Game.PutPlayer(from);
        Game.ThrowAt(at.x, at.y);
        Game.Play("wait 60");
        // The holder's children are read by index: 0 is the rope, with its renderer and animator,
        // and 1 and 2 are the points whose positions Actions keeps as startRope and endRope.
        Transform parts = Game.Find(holder).transform;
        var rope = parts.GetChild(0).GetComponent<SpriteRenderer>();
        Assert.True(rope.enabled);
        Assert.Contains("down", parts.GetChild(0).GetComponent<Animator>().triggers);
        Assert.True(parts.GetChild(1).gameObject.activeSelf && parts.GetChild(2).gameObject.activeSelf);
        Assert.Equal(parts.GetChild(1).position, Actions.startRope);
        Assert.Equal(parts.GetChild(2).position, Actions.endRope);
        // Actions holds this very renderer, the same instance, not an equal one.
        Assert.Same(rope, Actions.ropeRenderer);
        // No pad is left lying by the blocks once the rope is out.
        Assert.DoesNotContain(Engine.Objects, o => o.CompareTag("Pad") && o.transform.position.x < 37);
    }

    [Fact]
    public void ARockBreaksTheBreakableBlockIntoTwoRocks()
    {
        Game.Level();
        Game.Take("Rock", "Take the Rock");
        Game.PutPlayer(27.5f);
        Game.ThrowAt(30, 4.5f);
        Game.Play("wait 60");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Breakable Block");
        // The block gives way to two rocks at 29.5 and 30.5, half a unit on each side of the
        // throw's x 30. The positions are sorted so that list order does not matter.
        Assert.Equal(new[] { 29.5f, 30.5f }, Engine.Objects.Where(o => o.CompareTag("Rock") && o.transform.position.x < 37).Select(o => o.transform.position.x).OrderBy(x => x));
    }

    [Fact]
    public void ThePadHangsARopeFromTheBreakableBlock()
    {
        Game.Level();
        RopeComesOutOf("Breakable Block", 27.5f, new Vector2(30, 4.5f));
    }

    [Fact]
    public void ARockMakesTheItemBlockSpitItsItemOnce()
    {
        Game.Level();
        Game.Take("Rock", "Take the Rock");
        Game.PutPlayer(31.5f);
        Game.ThrowAt(34, 4.5f);
        GameObject Item() => Engine.Objects.SingleOrDefault(o => o.CompareTag("Shroom") && o.transform.position.x < 37);
        // The test steps one frame at a time, for at most 60 frames, until a shroom exists, so the
        // frame it appears on is caught.
        for (int i = 0; i < 60 && !Item(); i++) Game.Play("wait 1");
        // On that frame the shroom sits at the block's x 34, at height 5.8. One frame later it is
        // moving up.
        Assert.Equal(new Vector3(34, 5.8f, 0), Item().transform.position);
        Game.Play("wait 1");
        Assert.True(Item().GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Equal("used", Game.Get<SpriteRenderer>("Item Block").sprite.name);
        Assert.DoesNotContain(Engine.Objects, o => o.CompareTag("Rock") && o.transform.position.x < 37);

        // Item 9 goes straight to the hand; the Single check below shows it lands as a rock. The
        // second hit leaves that rock lying and still only one shroom, so the block gives its item
        // once.
        Game.Get<MenuObject>("Canvas").SelectItem(9);
        Game.ThrowAt(34, 4.5f);
        Game.Play("wait 30");
        Assert.Single(Engine.Objects, o => o.CompareTag("Rock") && o.transform.position.x < 37);
        Assert.Single(Engine.Objects, o => o.CompareTag("Shroom") && o.transform.position.x < 37);
    }

    [Fact]
    public void ThePadHangsARopeFromTheItemBlock()
    {
        Game.Level();
        RopeComesOutOf("Item Block", 31.5f, new Vector2(34, 4.5f));
    }

    [Fact]
    public void ThePadHangsARopeFromTheGrappleBoxWhichIsRappelledDownAndClimbed()
    {
        Game.Level();
        // Once the rope hangs, standing at 22.8 offers Rappel down.
        RopeComesOutOf("Grapple Box", 21, new Vector2(23.5f, 4));
        Game.PutPlayer(22.8f);
        Game.Choose("Rappel down");
        var mvt = Game.Get<Mvt>("Player");
        Assert.True(mvt.climbing);
        // While climbing, the head and body colliders and the body's physics simulation are all
        // off.
        Assert.False(Game.Get<BoxCollider2D>("Head").enabled || Game.Get<BoxCollider2D>("Player").enabled || Game.Get<Rigidbody2D>("Player").simulated);
        Vector3 from = Game.Player.transform.position;
        Game.Play("wait 60");
        // In 60 frames the player moves 2 units down the rope, checked to one decimal.
        Assert.Equal(2f, Vector3.Distance(from, Game.Player.transform.position), 1);
        // E pressed during the descent opens no choice panel.
        Game.Play("E");
        Assert.False(Scenes.choicePanel.activeSelf);
        // After 300 frames the climb is over. The colliders are back, the player is within 0.3 of
        // startRope, the rope is hidden with its reset trigger set, and the gamepad is back in
        // hand.
        Game.Play("wait 300");
        Assert.False(mvt.climbing);
        Assert.True(Game.Get<BoxCollider2D>("Head").enabled && Game.Get<BoxCollider2D>("Player").enabled && Game.Get<Rigidbody2D>("Player").simulated);
        Assert.True(Vector3.Distance(Actions.startRope, Game.Player.transform.position) < 0.3f);
        Assert.False(Actions.ropeRenderer.enabled);
        Assert.Contains("reset", Actions.ropeAnimator.triggers);
        Assert.Equal("Gamepad", Scenes.heldItem.sprite.name);

        // Climb rope then brings the player to within 0.3 of endRope in 360 frames.
        Game.Choose("Climb rope");
        Game.Play("wait 360");
        Assert.True(Vector3.Distance(Actions.endRope, Game.Player.transform.position) < 0.3f);
    }
}
