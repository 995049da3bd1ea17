/*
 * Checks the player's movement and deaths through Mvt, its Animator and its sounds: walking and
 * running, jumping, falling, landing, and hitting blocks or the killer. Sounds show up in the text
 * Game.Play returns as "(sound: name)" lines, and animator triggers through Animator.triggers.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static Mvt Mvt => Game.Get<Mvt>("Player");
    static Animator Animator => Game.Get<Animator>("Player");
    static float X => Game.Player.transform.position.x;

    [Fact]
    public void ArrowsWalkAndRunAndTurnTheSpriteAndTheHand()
    {
        Game.Level();
        Game.Play("LeftArrow 60");
        // At speed 5, sixty frames move the player 5 units, so it ends near x -5.
        Assert.InRange(X, -5.05f, -4.95f);
        Assert.True(Game.Get<SpriteRenderer>("Player").flipX);
        Assert.Equal(-0.7f, Mvt.handTransform.localPosition.x, 3);
        Assert.Equal(5f, Animator.GetFloat("speed"));
        // Shift runs at speed 15, so thirty frames move the player 7.5 units, from -5 to about
        // 2.5.
        Game.Play("LeftShift+RightArrow 30");
        Assert.InRange(X, 2.45f, 2.55f);
        Assert.False(Game.Get<SpriteRenderer>("Player").flipX);
        Assert.Equal(0.7f, Mvt.handTransform.localPosition.x, 3);
        Assert.Equal(15f, Animator.GetFloat("speed"));
    }

    [Fact]
    public void UpJumpsOnlyFromTheGroundAndTheAirKeepsTheLastGroundSpeed()
    {
        Game.Level();
        string said = Game.Play("RightArrow+UpArrow 6", "LeftArrow+UpArrow 12");
        // Splitting gives one more piece than there are matches, so this counts exactly one jump
        // sound across 18 frames of held UpArrow.
        Assert.Equal(1, said.Split("(sound: jump)").Length - 1);
        Assert.True(Animator.GetBool("isJumping"));
        Assert.True(Game.Player.transform.position.y > 3f);
        // LeftArrow in the air neither turns the sprite nor takes the player back past 1.2.
        Assert.True(X > 1.2f);
        Assert.False(Game.Get<SpriteRenderer>("Player").flipX);
    }

    [Fact]
    public void FallingGetsTheExtraGravity()
    {
        Game.Level();
        // Put at height 9, the player is falling on the next frames.
        Game.PutPlayer(0, 9);
        var body = Game.Get<Rigidbody2D>("Player");
        float before = body.velocity.y;
        Game.Play("wait 6");
        // Five fixed steps of gravity times the gravity scale, and as much again from fallMultiplier 3.
        Assert.Equal(-5 * 9.81f * (3 + 3) * 0.02f, body.velocity.y - before, 2);
    }

    [Fact]
    public void ALandingAllowsTheNextJumpAndAFastOneBreaksTheLegs()
    {
        Game.Level();
        // One jump and 60 frames land the player, clearing isJumping without a death.
        Game.Play("UpArrow", "wait 60");
        Assert.True(Mvt.isJumpPossible);
        Assert.False(Animator.GetBool("isJumping"));
        Assert.DoesNotContain("isDead", Animator.triggers);

        // Dropped from 14, the landing is fast enough to break the legs.
        Game.Player.transform.position = new Vector3(0, 14, 0);
        string said = Game.Play("wait 80");
        Assert.Contains("(sound: legBreak)", said);
        Assert.Contains("isDead", Animator.triggers);
    }

    [Fact]
    public void TheHeadOnABlockKillsThePlayerFadesOutAndReloads()
    {
        Game.Level();
        GameObject player = Game.Player;
        Game.PutPlayer(6);
        // At x 6 a block stands overhead, so a jump hits it with the head.
        string said = Game.Play("UpArrow", "wait 30");
        Assert.Contains("(sound: headThump)", said);
        Assert.Contains("isDead", Animator.triggers);
        // The death stops the x speed and the song, whose last clip played is death.
        Assert.Equal(0f, Mvt.xSpeed);
        var song = Game.Field<AudioSource>(Game.Get<PlayerSounds>("Player"), "song");
        Assert.False(song.isPlaying);
        Assert.Equal("death", song.played[^1].name);

        // The fade starts between 60 and 80 frames after the death. Sixty frames later the level
        // is reloaded with a new Player object and timeScale back at 1.
        Game.Play("wait 60");
        Assert.Equal(0f, Scenes.black.color.a);
        Game.Play("wait 20");
        Assert.True(Scenes.black.color.a > 0f);
        Game.Play("wait 60");
        Assert.NotSame(player, Game.Player);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheKillerKillsWithTheLegBreakSound()
    {
        Game.Level();
        Game.PutPlayer(70.8f);
        // Walking right from 70.8 for 12 frames reaches the killer.
        string said = Game.Play("RightArrow 12");
        Assert.Contains("(sound: legBreak)", said);
        Assert.Contains("isDead", Animator.triggers);
    }
}
