using Xunit;

public class TypingTests : SceneTest
{
    [Fact]
    public void TypingThePromptWordScoresItsLengthAndShowsAnotherWord()
    {
        Scenes.Play();
        Frames(1);
        // Words of five and six letters follow each other, so a score taken from the next word shows.
        for (int i = 0; i < 10; i++)
        {
            string word = Text("LetterPrompt");
            int before = Lines.Length - 1;

            Type(word);

            Assert.Contains("[Score] event UpdateScore(" + word.Length * 100 + ")", Lines[before..]);
            Assert.NotEqual(word, Text("LetterPrompt"));
            Assert.Equal("", Text("TextEntry"));
        }
    }
}
