/*
 * Drives the main menu with arrow keys and Return, and reads the selection from which of the PLAY,
 * CREDITS and QUIT texts is yellow. Game.Menu starts the host on the menu without entering the
 * level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Every yellow name is joined, so two highlights would read as a comma list and none as an
    /// empty string.
    /// </summary>
    static string Highlighted() =>
        string.Join(",", new[] { "PLAY", "CREDITS", "QUIT" }.Where(n => Game.Get<Text>(n + " Text").color == Color.yellow));

    [Fact]
    public void ArrowsMoveTheHighlightRoundInBothDirections()
    {
        Game.Menu();
        Assert.Equal("PLAY", Highlighted());
        Assert.Equal(Color.white, Game.Get<Text>("QUIT Text").color);
        Game.Play("DownArrow");
        Assert.Equal("CREDITS", Highlighted());
        // Two more Downs from CREDITS wrap past QUIT to PLAY, and Up from PLAY wraps to QUIT.
        Game.Play("DownArrow", "DownArrow");
        Assert.Equal("PLAY", Highlighted());
        Game.Play("UpArrow");
        Assert.Equal("QUIT", Highlighted());
    }

    [Fact]
    public void CreditsShowAndHideAndFreezeTheSelection()
    {
        Game.Menu();
        Game.Play("DownArrow", "Return");
        Assert.True(Game.Find("Credits").activeSelf);
        // While the credits show, the arrows leave the highlight on CREDITS. Return then hides
        // them without leaving the Main Menu scene.
        Game.Play("DownArrow", "UpArrow");
        Assert.Equal("CREDITS", Highlighted());
        Game.Play("Return");
        Assert.False(Game.Find("Credits").activeSelf);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayLoadsTheLevel()
    {
        Game.Menu();
        Game.Play("Return");
        Assert.Equal("main 1", SceneManager.GetActiveScene().name);
        Assert.NotNull(Game.Player);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Game.Menu();
        // Up from PLAY wraps to QUIT, and Host.quit records that Return ended the program.
        Game.Play("UpArrow", "Return");
        Assert.True(Host.quit);
    }
}
