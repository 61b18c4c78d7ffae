/*
 * Checks the game-over scene's name entry and scoreboard by typing a key a frame and matching the
 * printed lines.
 */
using System.Linq;
using Xunit;

public class ScoresTests : SceneTest
{
    [Fact]
    public void TheNameEntrySendsANameOfTwoOrMoreLettersOnReturn()
    {
        Scenes.Scores();
        Frames(1);

        // Backspace on an empty entry, one letter and Return: one letter is too few, so no
        // SetScore is sent.
        Type("\ba\n");
        Assert.DoesNotContain(Lines, line => line.Contains("SetScore"));

        Type("bc\b\n");
        Assert.Contains("[NameEntry] text \"abc\"", Lines);
        Assert.Contains("[GameOver] event SetScore(\"ab\")", Lines);
        // Seven keys were typed in all, Backspace and Return included, and each one plays the
        // typing sound.
        Assert.Equal(7, Lines.Count(line => line == "[NameEntry] sound typingSound"));
    }

    [Fact]
    public void SpacePlacesTheLabelsByScoreKeepingEqualScoresInStoredOrder()
    {
        Scenes.Scores();
        Frames(1);

        Type(" ");

        string[] expected =
        {
            "[Score 250000] moved to (0, -120, 0)",
            "[Score 500000] moved to (0, -65, 0)",
            "[Player] moved to (0, -10, 0)",
            "[Score 650000] moved to (0, 45, 0)",
            "[Score 900000] moved to (0, 100, 0)"
        };
        Assert.Equal(expected, Lines.Where(line => line.Contains("moved to")));
    }
}
