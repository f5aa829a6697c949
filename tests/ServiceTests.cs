/*
 * Checks how the game talks to GamestatsServer: saving a name, the highscore list and its title
 * for each period, failures while the service is down, and what a second start reads back. The
 * service runs in this process on Game.Port and is reached through the http_proxy that Game sets,
 * so its console lines appear in the output Game.Run captures. Child processes inherit that proxy
 * unless given another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void ANameTypedAndSavedIsSentAndLeadsToTheTitle()
    {
        Game.New();
        Game.WalkToTheEnd();
        var output = Game.Run("type", "press btnSave", "show");
        // An empty name is not sent: no save is attempted, and the save button stays on the
        // display.
        Assert.DoesNotContain("Save function called", output);
        Assert.Contains("[btnSave]", output);
        output = Game.Run("type Manu", "press btnSave", "wait 2");
        // The server prints the nick and custom_1 of each save, and the game sends the distance
        // text as custom_1.
        Assert.Contains($"saved Manu: {Globals.distanceString}", output);
        Assert.Equal("Titel", Application.loadedLevelName);
    }

    [Fact]
    public void InTheMobileBuildTheNameIsTypedOnTheKeyboard()
    {
        Game.New(mobile: true);
        Game.WalkToTheEnd();
        var output = Game.Run("press txtBG", "type Mobi", "wait 0.1", "press btnSave", "wait 2");
        Assert.Contains("saved Mobi: ", output);
    }

    [Fact]
    public void TheHighscoreScreenShowsTheSavedWalksInRankOrder()
    {
        // Two seeds give two walks saved under two names. The server also keeps the scores of
        // other tests, so the names are checked with Contains and only the order is compared.
        foreach (var (name, seed) in new[] { ("Ann", 2), ("Bob", 3) })
        {
            Game.New(() => UnityEngine.Random.seed = seed);
            Game.WalkToTheEnd();
            Game.Run("type " + name, "press btnSave", "wait 2");
        }
        var output = Game.Run("click Highscore", "wait 2", "show");
        var nicks = Gamestats.hs_spalte2.Split('\n');
        var scores = Gamestats.hs_spalte3.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s.Split(' ')[0], CultureInfo.InvariantCulture)).ToList();
        Assert.Contains("Ann", nicks);
        Assert.Contains("Bob", nicks);
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        Assert.StartsWith("1.\n2.\n", Gamestats.hs_spalte1);
        Assert.Contains(Gamestats.hs_spalte3.Split('\n')[0], output);
    }

    [Fact]
    public void EachPeriodGivesItsTitle()
    {
        var today = DateTime.Today;
        string month = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(today.Month);
        foreach (var (period, title) in new[] { ("daily", $"Highscore {month} {today:dd}, {today:yyyy}"), ("weekly", "Highscore of current week"), ("monthly", $"Highscore {month} {today:yyyy}"), ("yearly", $"Highscore {today:yyyy}") })
        {
            // The server echoes this static field as its intervall element, from which the game
            // builds the title. The field is set back to monthly at the end.
            GamestatsServer.intervall = period;
            Game.New();
            Game.Run("click Highscore", "wait 2");
            Assert.Equal(title, Gamestats.hs_titel);
        }
        GamestatsServer.intervall = "monthly";
    }

    [Fact]
    public async Task WithoutTheServiceSavingFailsAndTheListSaysSo()
    {
        Game.New();
        Game.WalkToTheEnd();
        await Game.Service.StopAsync();
        try
        {
            var output = Game.Run("type Manu", "press btnSave", "wait 1", "show");
            Assert.Contains("txtFail: Fail! Please check your internet connection and try again!", output);
            Assert.Contains("[btnSave]", output);
            output = Game.Run("press btnCancel", "wait 2", "click Highscore", "wait 2", "show");
            Assert.Contains("No connection \nto the internet...", output);
        }
        finally { Game.Service = GamestatsServer.Start(Game.Port); }
    }

    [Fact]
    public async Task AVisitThatCouldNotBeSentIsSentWhenTheTitleIsShownAgain()
    {
        int port = Game.FreePort();
        File.Delete(Game.Prefs);
        using var game = Game.Start("http://127.0.0.1:" + port);
        game.StandardInput.WriteLine("wait 1\nshow");
        string line, output = "";
        while (!(line = game.StandardOutput.ReadLine()).StartsWith("walk:")) output += line;
        Assert.Contains("WWW Error", output);
        // visits is static and shared with the main server, so the count is taken first, and
        // exactly one more visit must arrive once the title shows again.
        int before = GamestatsServer.visits.GetValueOrDefault("1");
        var service = GamestatsServer.Start(port);
        game.StandardInput.WriteLine("click Options\nwait 2\nclick Back\nwait 2");
        game.StandardInput.Close();
        game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        await service.StopAsync();
        Assert.Equal(before + 1, GamestatsServer.visits["1"]);
    }

    [Fact]
    public void ASecondStartReadsBackWhatTheFirstSaved()
    {
        // Both children use the prefs file beside the start. It is deleted first, so the second
        // run finds only what the first saved: acc, the name Anna and a game count of 2.
        File.Delete(Game.Prefs);
        Game.Play("click Options", "wait 2", "press acc", "click Back", "wait 2", "click Start", "wait 2", "click", "wait 20", "type Anna", "press btnSave", "wait 2");
        var output = Game.Play("click Options", "wait 2", "show", "click Back", "wait 2", "click Start", "wait 2", "click", "wait 20", "show");
        Assert.Contains("[acc] alpha 1", output);
        Assert.Contains("txtName: Anna", output);
        Assert.Contains("Try to save GameStats! Status 2", output);
        Assert.Contains("GameCount = 2", output);
    }
}
