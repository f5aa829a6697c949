/*
 * Checks single rules: the distance text, month names, the fade after a menu choice, clicks that
 * match no option, a walk short of the best, and a saved input choice. The first two call the
 * methods directly, and the rest drive a new start with Game.Run.
 */
using System.Globalization;
using pumpkin.display;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Theory]
    [InlineData(12345, "123.45")]
    [InlineData(100, "1.00")]
    [InlineData(99, "0.99")]
    [InlineData(5, "0.05")]
    public void ConvertDistanceGivesMetresAndPaddedCentimetres(int centimetres, string shown)
    {
        // Centimetres become metres, with the rest padded to two digits: 5 gives 0.05 and 12345
        // gives 123.45.
        Assert.Equal(shown, new UIGameplay().convertDistance(centimetres));
    }

    [Fact]
    public void GetMonthNameNamesEachMonthAndLeavesOtherValues()
    {
        var gamestats = Globals.gs;
        for (int month = 1; month <= 12; month++)
            Assert.Equal(CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month), gamestats.getMonthName(month.ToString("00")));
        // A two-digit value beyond 12 comes back unchanged, and so does the number 1, which is not
        // in the two-digit form.
        Assert.Equal("13", gamestats.getMonthName("13"));
        Assert.Equal("1", gamestats.getMonthName(1));
    }

    [Fact]
    public void BlendeFadesOutThenLoadsTheScreenOfEachOption()
    {
        foreach (var (option, level) in new[] { ("Start", "Gameplay"), ("Options", "Options"), ("Highscore", "Highscore"), ("Titel", "Titel"), ("Back", "Titel") })
        {
            Game.New();
            Game.Run("wait 1");
            var camera = Camera.mainCamera;
            // Setting optionSelected directly starts the fade without a click. The camera held
            // from before still exists half a second later and is gone after one second, once the
            // level has loaded.
            Globals.optionSelected = option;
            Game.Run("wait 0.5");
            Assert.True(camera);
            Game.Run("wait 0.5");
            Assert.False(camera);
            Assert.Equal(level, Application.loadedLevelName);
        }
    }

    [Fact]
    public void MenuClickDoesNothingOnAClickThatHitsNothingOrAnotherName()
    {
        Game.New();
        // The collider lets the click aimed at Manu hit him, but Manu is no option, so nothing is
        // selected, nothing explodes and the title stays.
        GameObject.Find("Manu").AddComponent<BoxCollider>();
        Input.mousePosition = new Vector3(5, 700, 0);
        var output = Game.Run("click", "click Manu", "wait 2");
        Assert.Contains("Hit: Manu", output);
        Assert.Equal("", Globals.optionSelected);
        Assert.Null(GameObject.Find("Explosion"));
        Assert.Equal("Titel", Application.loadedLevelName);
    }

    [Fact]
    public void AWalkShorterThanThePersonalBestIsOnlyShown()
    {
        Game.New(() => PlayerPrefs.SetFloat("personalBest", 100000));
        var output = Game.WalkToTheEnd();
        Assert.Contains($"txtDistance: You walked {new UIGameplay().convertDistance((int)Globals.distance)} meter", output);
        Assert.Equal(100000, PlayerPrefs.GetFloat("personalBest"));
    }

    [Fact]
    public void TheSavedChoiceIsReadBackShownAndUsed()
    {
        Game.New(() => PlayerPrefs.SetString("userInput", "acc"));
        var output = Game.Run("click Options", "wait 2", "show");
        Assert.Contains("[acc] alpha 1 playing", output);
        Assert.Contains("[finger] alpha 0.4\n", output);
        Game.Run("click Back", "wait 2", "click Start", "wait 2", "touch 0", "wait 0.1");
        // In acc mode a touch leaves inputVal at 0, while a tilt of -1 after the release makes it
        // negative.
        Assert.Equal(0, Globals.inputVal);
        Game.Run("release", "tilt -1", "wait 0.1");
        Assert.True(Globals.inputVal < 0);
    }
}
