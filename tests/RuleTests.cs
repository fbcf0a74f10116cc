/*
 * Checks the language lookup, the small XML reader and the saved score and settings; logged
 * messages are read back from the inherited output capture.
 */
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void LangGivesTheDeviceLanguageAndEnglishOtherwise()
    {
        WithLanguage("es-ES", () => Assert.Equal("Fin del juego", new Lang().getString("game_over")));
        WithLanguage("en-US", () => Assert.Equal("Game over", new Lang().getString("game_over")));
        // French has no "Best" translation shown here, so the lookup falls back to the English
        // text.
        WithLanguage("fr-FR", () => Assert.Equal("Best", new Lang().getString("best_score")));
    }

    [Fact]
    public void LangGivesEmptyAndLogsForAMissingStringOrLanguage()
    {
        var lang = new Lang();
        Assert.Equal("", lang.getString("nothing"));
        Assert.Contains("The specified string does not exist: nothing", output.ToString());
        // After an unknown language is requested, lookups return empty strings instead of falling
        // back to English.
        lang.setLanguage("German");
        Assert.Contains("The specified language does not exist: German", output.ToString());
        Assert.Equal("", lang.getString("game_over"));
    }

    [Fact]
    public void XmlReaderSkipsAttributesAndStopsAtTheEndingTag()
    {
        var xml = new TinyXmlReader("<root lang=\"en\"><a x=\"1\"> hi </a><b>2</b></root><c>3</c>");
        Assert.True(xml.Read());
        Assert.Equal("root", xml.tagName);
        // Bounded reads walk: a opening (content trimmed to "hi"), a closing, b opening, b
        // closing, then false at root's closing tag.
        Assert.True(xml.Read("root"));
        Assert.Equal(("a", "hi", true), (xml.tagName, xml.content, xml.isOpeningTag));
        Assert.True(xml.Read("root"));
        Assert.Equal(("a", false), (xml.tagName, xml.isOpeningTag));
        Assert.True(xml.Read("root"));
        Assert.True(xml.Read("root"));
        Assert.False(xml.Read("root"));
        // An unbounded read continues past the bound to the following sibling.
        Assert.True(xml.Read());
        Assert.Equal(("c", "3"), (xml.tagName, xml.content));
    }

    [Fact]
    public void BestScoreIsRaisedOnlyByAHigherScore()
    {
        // The best score stays 300 when the last score drops to 200.
        Save.setLastScore(300);
        Save.setLastScore(200);
        Assert.Equal((200, 300), (Save.getLastScore(), Save.getBestScore()));
    }

    [Fact]
    public void SettingsAreOffUntilSet()
    {
        Assert.False(Save.getStateSound());
        Assert.False(Save.getStateVibration());
        // Vibration and sound are stored independently.
        Save.setStateVibration(true);
        Assert.True(Save.getStateVibration());
        Assert.False(Save.getStateSound());
    }
}
