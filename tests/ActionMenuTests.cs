/*
 * xUnit tests that drive the level as a player would and check the action menu and what its
 * entries do. Each test starts with Game.Level, then steers with Game.Play (key names and commands
 * such as "look" and "wait N"), Game.Choose and Game.PutPlayer. Results are read back through
 * Game, Scenes, animator triggers, Time.timeScale and the engine's object list. The tests cover
 * opening and leaving the menu, the cursor's limits, comment lines shown one at a time, spots that
 * offer entries only nearby, each pickup's own entries, and the mushroom and flower effects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class ActionMenuTests
{
    /// <summary>
    /// The menu is expected to list these in this order while the gamepad is held; Entries is
    /// compared in order, and the cursor trace below counts on it.
    /// </summary>
    static readonly string[] gamepadEntries = { "Press U U D D L R L R B A", "Press SELECT", "Press START", "Ponder on the meaning of life" };

    static bool Exists(string name) => Engine.Objects.Any(o => o.name == name);

    [Fact]
    public void EOpensTheEntriesOfTheHeldItemStopsTimeAndTheCursorStopsAtTheEnds()
    {
        Game.Level();
        Game.Play("E");
        Assert.Equal(gamepadEntries, Game.Entries());
        Assert.Equal(0f, Time.timeScale);
        // Z must leave the cursor on the first entry, index 0, the top end.
        Assert.Contains("  > Press U U D D L R L R B A", Game.Play("Z", "look"));
        // S moves it one down, to index 1.
        Assert.Contains("  > Press SELECT", Game.Play("S", "look"));
        // Three down moves from index 1 would reach 4, past the last index 3 of these four
        // entries, so the cursor must stop at 3.
        Assert.Contains("  > Ponder on the meaning of life", Game.Play("DownArrow", "S", "S", "look"));
        // UpArrow then steps back to index 2.
        Assert.Contains("  > Press START", Game.Play("UpArrow", "look"));
        // Escape must close the panel and set time back to normal speed, 1.
        Game.Play("Escape");
        Assert.False(Scenes.choicePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AChosenEntryShowsItsLinesOneAtATimeThenTimeResumes()
    {
        Game.Level();
        Game.Choose("Press START");
        // Choosing closes the panel at once, but time stays stopped while the first line shows.
        Assert.False(Scenes.choicePanel.activeSelf);
        Assert.Equal("No menu!?", Game.Comment);
        Assert.Equal(0f, Time.timeScale);
        // Space moves on to the second line.
        Game.Play("Space");
        Assert.Equal("How do I exit this damn game!", Game.Comment);
        Assert.False(Scenes.choicePanel.activeSelf);
        // After the last line, E ends the talk: no comment remains and time runs at 1 again.
        Game.Play("E");
        Assert.Null(Game.Comment);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PonderTellsAMonologueAndTheOtherGamepadLines()
    {
        Game.Level();
        Game.Choose("Ponder on the meaning of life");
        // Ponder must fire the player's startTalking trigger; its lines are only required to be
        // non-empty.
        Assert.Contains("startTalking", Game.Get<Animator>("Player").triggers);
        Assert.NotEmpty(Game.ReadComment());
        Game.Choose("Press SELECT");
        // [^1] reads the last of the returned lines; the next check reads the first with [0].
        Assert.Equal("When did this button ever do anything...", Game.ReadComment()[^1]);
        Game.Choose("Press U U D D L R L R B A");
        Assert.Equal("Congratulations you won!", Game.ReadComment()[0]);
    }

    [Fact]
    public void ASpotOffersItsEntriesOnlyWhileThePlayerStandsByIt()
    {
        Game.Level();
        // The player is put at x -8.5, next to the spot, and later at -4, away from it.
        Game.PutPlayer(-8.5f);
        Game.Play("A");
        Game.Choose("Punch with all your might!");
        Assert.Contains("startFighting", Game.Get<Animator>("Player").triggers);
        // The expected line is compared as written, character for character.
        Assert.Equal("You use all your stregth to use PUNCH! But it failed....", Game.Comment);
        Game.ReadComment();
        Game.PutPlayer(-4f);
        // Away from the spot, E still opens the menu, but without the punch entry.
        Game.Play("E");
        Assert.DoesNotContain("Punch with all your might!", Game.Entries());
    }

    /// <summary>
    /// Each row gives the pickup's object name, its take entry, the sprite name expected in the
    /// hand, one entry to choose and the first line expected; a null entry marks a pickup with no
    /// use entry of its own.
    /// </summary>
    [Theory]
    [InlineData("Pad", "Take the gamepad", "Gamepad", "Press START", "No menu!?")]
    [InlineData("OneUp", "Take the 1Up Mushroom ", "OneUp", "Take a bit out off the Mushroom", "You don't feel so good...")]
    [InlineData("Branch", "Take the branch", "Branch", "Twirl the stick like a badass", "...")]
    [InlineData("DeadGoomba", "Take the dead Goomba", "DeadGoomba", "Take a bit out off the Goomba", "*nom nom nom*")]
    [InlineData("Shroom", "Take the Mushroom", "Shroom", "Take a bit out off the mushroom", "Woooooow! Tripy!")]
    [InlineData("Coin", "Take the Coin", "Coin", "Put coin in wallet", "It doesn't fit...")]
    [InlineData("Coin", "Take the Coin", "Coin", "Look at the coin", "*The coin is immaculate: it acts like a mirror*")]
    [InlineData("PokeEmpty", "Take the Pokeball", "PokeEmpty", "Open Pokeball", "Aww man...")]
    [InlineData("PokeFull", "Take this full pokeball", "PokeFull", "Open Pokeball", "GOOMBA I choose you!")]
    [InlineData("Rock", "Take the Rock", "Rock", null, null)]
    [InlineData("Star", "Take the Star", "Star", "Eat Power Star", "Energy courses through your veins")]
    public void EachPickupIsTakenIntoTheHandAndOffersItsOwnEntries(string pickup, string take, string sprite, string entry, string line)
    {
        Game.Level();
        GameObject thing = Game.Find(pickup);
        // Standing at the pickup's x puts the player by it, which, as with the spot test, the take
        // entry needs.
        Game.PutPlayer(thing.transform.position.x);
        Game.Choose(take);
        Assert.Equal(sprite, Scenes.heldItem.sprite.name);
        // A destroyed object tests false through the stub's Object bool conversion, so this checks
        // that the pickup left the scene.
        Assert.False(thing);
        Vector3 hand = Game.Get<Mvt>("Player").handTransform.position;
        // Every row expects an object tagged "Pad" within 0.1 of the hand, whatever was picked up.
        Assert.Contains(Engine.Objects, o => o.CompareTag("Pad") && Vector3.Distance(o.transform.position, hand) < 0.1f);
        Game.Play("wait 30");
        if (entry == null)
        {
            // The rock offers no entry of its own; the menu then holds only taking the gamepad
            // back and pondering.
            Game.Play("E");
            Assert.Equal(new[] { "Take the gamepad", "Ponder on the meaning of life" }, Game.Entries());
            return;
        }
        Game.Choose(entry);
        Assert.Equal(line, Game.ReadComment()[0]);
        if (pickup == "Branch") Assert.Contains("startBranch", Game.Get<Animator>("Player").triggers);
    }

    [Fact]
    public void EatingTheMushroomSwitchesToTheLsdProfileWhoseHueShiftGrowsEveryFrame()
    {
        Game.Level();
        var camera = Game.Get<PostProcessingBehaviour>("Main Camera");
        Assert.Equal("Normal", camera.profile.name);
        Game.PutPlayer(Game.Find("Shroom").transform.position.x);
        Game.Choose("Take the Mushroom");
        Game.Choose("Take a bit out off the mushroom");
        Assert.Equal("LSD", camera.profile.name);
        float hue = camera.profile.colorGrading.settings.basic.hueShift;
        Game.Play("wait 10");
        // The hue shift must grow by 1 for each of the 10 waited frames; the float comparison is
        // exact.
        Assert.Equal(hue + 10, camera.profile.colorGrading.settings.basic.hueShift);
    }

    [Fact]
    public void EatingTheFlowerSetsThePlayerOnFireAndKillsItFourSecondsLater()
    {
        Game.Level();
        Game.PutPlayer(Game.Find("Flower").transform.position.x);
        Game.Choose("Take the Flower");
        Game.Choose("Take a bit out off the flower");
        // The fire must be a child of the player's transform.
        Assert.Contains(Engine.Objects, o => o.name == "Fire" && o.transform.parent == Game.Player.transform);
        // The two waits bracket the death: no isDead trigger after 235, one after 245 in all, and
        // by then no Fire object remains.
        Game.Play("wait 235");
        Assert.DoesNotContain("isDead", Game.Get<Animator>("Player").triggers);
        Game.Play("wait 10");
        Assert.Contains("isDead", Game.Get<Animator>("Player").triggers);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Fire");
    }
}
