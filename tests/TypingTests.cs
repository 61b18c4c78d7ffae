/*
 * Drives the game scene's typing through Host, a key a frame, and checks prompt words, the entry's
 * editing keys, power-up words and the score events they print.
 */
using UnityEngine;
using Xunit;

public class TypingTests : SceneTest
{
    [Fact]
    public void TypingThePromptWordScoresItsLengthAndShowsAnotherWord()
    {
        Scenes.Play();
        Frames(1);
        // Half the words have five letters and half six, so among six draws (none repeats before
        // the list is used up) a score taken from another word shows.
        for (int i = 0; i < 5; i++)
        {
            string word = Text("LetterPrompt");
            int mark = Mark;

            Type(word);

            // The score is the word's length times 100: a five-letter word gives UpdateScore(500).
            Assert.Contains("[Score] event UpdateScore(" + word.Length * 100 + ")", Lines[mark..]);
            Assert.NotEqual(word, Text("LetterPrompt"));
            Assert.Equal("", Text("TextEntry"));
        }
    }

    [Fact]
    public void EntryKeysEditTheEntryAndReturnMarksAMissThatClearsASecondLater()
    {
        Scenes.Play();
        Frames(1);

        // Backspace drops the last letter, Delete empties the entry and Escape leaves it as it
        // was, as the three assertions expect.
        Type("xyz\b");
        Assert.Equal("xy", Text("TextEntry"));
        Type("\x7f");
        Assert.Equal("", Text("TextEntry"));
        Type("q\x1b");
        Assert.Equal("q", Text("TextEntry"));

        Type("\n");
        Assert.Contains("[TextEntry] animator trigger Incorrect", Lines);
        // The Return frame plus 28 more is under a second at 1/30 s a frame, so the miss still
        // shows; two more frames pass one second, and by then it has cleared.
        Frames(28);
        Assert.Equal("q", Text("TextEntry"));
        Frames(2);
        Assert.Equal("", Text("TextEntry"));
    }

    [Fact]
    public void TypingAPowerUpWordFiresItsPowerUpAndScoresItsOwnLength()
    {
        Scenes.Play();
        RunUntil(() => Text("PowerUpPrompt") != "");
        // Power-up words are longer than the regular words, so the regular word's score shows.
        string word = Text("PowerUpPrompt");
        int mark = Mark;

        Type(word);

        Assert.Contains("[TypingManager] event Freeze()", Lines[mark..]);
        Assert.Contains("[Score] event UpdateScore(" + word.Length * 100 + ")", Lines[mark..]);
        Assert.Equal("", Text("PowerUpPrompt"));
    }

    [Fact]
    public void AClearedPowerUpWordFiresNothing()
    {
        Scenes.Play();
        Frames(1);
        TypingManager typingManager = GameObject.FindGameObjectWithTag("TypingManager").GetComponent<TypingManager>();
        // The cowbell word is spawned directly and cleared before it is typed, so typing it only
        // fills the entry.
        typingManager.SpawnPowerUpWord(powerUp.cowbell);
        string word = Text("PowerUpPrompt");

        typingManager.ClearPowerUp();
        Type(word);

        Assert.Equal("", Text("PowerUpPrompt"));
        Assert.DoesNotContain("[TypingManager] event Cowbell()", Lines);
        Assert.Equal(word, Text("TextEntry"));
    }
}
