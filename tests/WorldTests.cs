/*
 * Checks level pieces that act on the player as it walks into them: the teleporter, Toad's lines,
 * the sound objects, the camera's collider and the wheel. Each test places the player with
 * PutPlayer, walks with arrow commands, then reads Time.timeScale, the black overlay's alpha,
 * positions and component states.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void TheTeleporterStopsTimeFadesOutMovesThePlayerAndTheCameraAndFadesBackIn()
    {
        Game.Level();
        Game.PutPlayer(73.9f);
        // Entering sets timeScale to 0, yet the fade still moves between frames 50 and 70.
        Game.Play("RightArrow 2", "wait 50");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Scenes.black.color.a);
        Game.Play("wait 20");
        Assert.InRange(Scenes.black.color.a, 0.3f, 0.8f);
        Assert.Equal(0f, Time.timeScale);
        Game.Play("wait 10");
        // By 80 frames, time runs again, the player is at 200,1 and the camera is 1.88 above it at
        // z -10. The nearly opaque overlay clears within 25 more frames.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(200, 1, 0), Game.Player.transform.position);
        Assert.Equal(new Vector3(200, 2.88f, -10), Game.Find("Main Camera").transform.position);
        Assert.True(Scenes.black.color.a > 0.8f);
        Game.Play("wait 25");
        Assert.True(Scenes.black.color.a < 0.1f);
    }

    [Fact]
    public void ToadStopsEverythingForItsTwoLinesThenLetsThePlayerThrough()
    {
        Game.Level();
        Game.PutPlayer(67.5f);
        Game.Play("RightArrow 12");
        // These four behaviours are off while Toad speaks and back on once he is done.
        Behaviour[] stopped = { Game.Get<Mvt>("Player"), Game.Get<CamMoover>("Main Camera"), Game.Get<MenuInteract>("Canvas"), Game.Get<MenuObject>("Canvas") };
        Assert.All(stopped, b => Assert.False(b.enabled));
        Assert.True(Game.Find("Toad Canvas").activeSelf && Game.Find("Toad Text 1").activeSelf);
        Assert.False(Game.Find("Toad Text 2").activeSelf);
        // E shows Toad's second line without opening the comment panel. Space then hides all of
        // Toad's text and turns off his collider, so the player walks on past 69.5.
        Game.Play("E");
        Assert.True(Game.Find("Toad Text 2").activeSelf);
        Assert.Null(Game.Comment);
        Game.Play("Space");
        Assert.False(Game.Find("Toad Canvas").activeSelf || Game.Find("Toad Text 1").activeSelf || Game.Find("Toad Text 2").activeSelf);
        Assert.All(stopped, b => Assert.True(b.enabled));
        Assert.False(Game.Get<BoxCollider2D>("Toad").enabled);
        Game.Play("RightArrow 30");
        Assert.True(Game.Player.transform.position.x > 69.5f);
    }

    [Fact]
    public void EachSoundPlaysItsClipAndSonicPlaysOnAnyCollision()
    {
        Game.Level();
        var sounds = Game.Get<PlayerSounds>("Player");
        // Hurt and pipe are played straight into the player's source and show up in its list.
        // Victory does not appear in that list.
        sounds.PlayHurt();
        sounds.PlayPipe();
        sounds.PlayVictory();
        Game.PutPlayer(64.5f);
        // Walking into Sonic from 64.5 plays ring on Sonic's own AudioSource.
        string said = Game.Play("RightArrow 12");
        Assert.Contains("(sound: ring)", said);
        Assert.Equal("ring", Game.Get<AudioSource>("Sonic").played[0].name);
        var source = Game.Field<AudioSource>(sounds, "source");
        Assert.Equal(new[] { "hurt", "pipe" }, source.played.ConvertAll(c => c.name));
    }

    [Fact]
    public void TheCameraColliderLeadsTheWayTheArrowsPoint()
    {
        Game.Level();
        var collider = Game.Get<BoxCollider2D>("Main Camera");
        // The offset leads 2 units toward the held arrow and goes back to 0 when no arrow is held.
        Game.Play("RightArrow 3");
        Assert.Equal(2f, collider.offset.x);
        Game.Play("LeftArrow 3");
        Assert.Equal(-2f, collider.offset.x);
        Game.Play("wait 3");
        Assert.Equal(0f, collider.offset.x);
    }

    [Fact]
    public void TheArrowsSpinTheWheelUpToItsCapAndItsMotionAmountIsClamped()
    {
        Game.Level();
        var wheel = Game.Get<Rigidbody>("Wheel");
        Material material = Game.Get<Renderer>("Wheel").material;
        // Thirty frames of Up spin the wheel about x to between -5 and -25, and _MotionAmount
        // tracks the spin divided by -100.
        Game.Play("UpArrow 30");
        float spin = wheel.angularVelocity.x;
        Assert.True(spin < -5 && spin > -25);
        Assert.Equal(-spin / 100f, material.GetFloat("_MotionAmount"), 3);
        // Held long, the spin stops at -100 while the material value stops at 0.25. Down for 900
        // frames takes the value to -0.25.
        Game.Play("UpArrow 600");
        Assert.Equal(-100f, wheel.angularVelocity.x, 2);
        Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));
        Game.Play("DownArrow 900");
        Assert.Equal(-0.25f, material.GetFloat("_MotionAmount"));
    }
}
