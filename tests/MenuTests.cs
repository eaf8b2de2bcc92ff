/*
 * Checks the profile menu: Play's constructor saves one profile file per given name, with ids from
 * 1, before the host starts, and each test reads the menu back from the screen text and the files
 * in Play's folder.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuListsARowPerSavedProfile()
    {
        var screen = new Play("Ash", "Bo").Screen;

        Assert.Contains("ProfileName \"Ash\"", screen);
        Assert.Contains("ProfileName \"Bo\"", screen);
        Assert.Contains("NewProfile [alpha 0.00]", screen);
    }

    [Fact]
    public void CreatingAProfileWritesItsFileListsItAndShowsTheMenuAgain()
    {
        var play = new Play("Ash");

        // Create ignores clicks until New profile opens its panel.
        Assert.Contains("Create does not take clicks", play.Run("click Create"));
        play.Run("click New profile", "type NameField Bo", "click Create");

        // Ash was saved with id 1, so Bo's file is named 2.
        Assert.Contains("\"name\":\"Bo\"", File.ReadAllText(Path.Combine(play.Folder, "Profiles", "2")));
        var screen = play.Screen;
        Assert.Contains("ProfileName \"Bo\"", screen);
        Assert.Contains("Menu [alpha 1.00]", screen);
        Assert.Contains("NewProfile [alpha 0.00]", screen);
    }

    [Fact]
    public void DeletingAProfileTakesItsRowAndFileEvenWhenTheFileIsAlreadyGone()
    {
        var play = new Play("Ash", "Bo");
        play.Run("click Delete");
        var left = Directory.GetFiles(Path.Combine(play.Folder, "Profiles"));
        Assert.Single(left);
        Assert.Single(Regex.Matches(play.Screen, "ProfileRow"));

        File.Delete(left[0]);
        play.Run("click Delete");

        Assert.DoesNotContain("ProfileRow", play.Screen);
    }
}
