/*
 * Plays the game in this process through Game.New and Game.Run. The tests then check the title
 * screen, the exploding menu bottles, the input choice on the options screen and the walk, reading
 * scene objects, Globals, saved prefs and printed output. Every test opens with Game.New, which
 * clears prefs and resets the seed and several Globals. Part finds an object by name and returns
 * its component, which the asserts cast to the type they read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using pumpkin.display;
using UnityEngine;
using Xunit;

public class JobTests
{
    static Component Part<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void TheTitleAnimatesManuTheBottlesAndThePhone()
    {
        Game.New();
        Game.Run("wait 16");
        // After sixteen seconds on the title, Manu's walk animation, the drinking sound on the
        // head and the tilted phone and Options bottle show that the title scene is animating.
        Assert.Equal("walk", ((Animation)Part<Animation>("Manu")).playing);
        Assert.Equal("drinkSound", ((AudioSource)Part<AudioSource>("head")).clip.name);
        Assert.NotEqual(0, GameObject.Find("Smartphone").transform.localEulerAngles.z);
        Assert.NotEqual(0, GameObject.Find("Options").transform.eulerAngles.x);
        Assert.Equal(8, QualitySettings.antiAliasing);
    }

    [Fact]
    public void AfterFiveGamesADrawStartsTheDisco()
    {
        // countGames starts at 6, past five games, and the disco draw is random, so the loop goes
        // to Options and back up to 60 times until doDisco is set.
        Game.New(() => PlayerPrefs.SetInt("countGames", 6));
        for (int i = 0; i < 60 && !Globals.doDisco; i++) Game.Run("click Options", "wait 2", "click Back", "wait 2");
        Assert.True(Globals.doDisco);
        Assert.Contains(((Animation)Part<Animation>("Manu")).playing, new[] { "rumbaLooped", "hiphop", "jazz", "salsa", "swing" });
        var music = (AudioSource)Part<AudioSource>("Manu");
        Assert.True(music.loop);
        Assert.Equal("disco", music.clip.name);
        var light = (Light)Part<Light>("light1");
        // At least two of four intensities taken 0.25 seconds apart must differ, so the light
        // changes while the disco runs.
        var levels = Enumerable.Range(0, 4).Select(i => { Game.Run("wait 0.25"); return light.intensity; }).ToList();
        Assert.True(levels.Distinct().Count() > 1);
    }

    [Fact]
    public void EachBottleExplodesAndLeadsToItsScreenAndBack()
    {
        Game.New();
        // Start comes last because its screen is never left: with no back button given, the loop
        // ends on Gameplay.
        foreach (var (bottle, screen, back) in new[] { ("Options", "Options", "Back"), ("Highscore", "Highscore", "Titel"), ("Start", "Gameplay", null) })
        {
            Game.Run("wait 1", "click " + bottle);
            Assert.Null(GameObject.Find(bottle + "Button"));
            // Right after the click, the bottle's button is gone and at least one Piece is moving,
            // a second before the screen changes.
            Assert.Contains(Engine.objects, o => o.name == "Piece" && o.GetComponent<Rigidbody>().velocity.magnitude > 0);
            Assert.Equal("crashSound", ((AudioSource)Part<AudioSource>("Explosion")).clip.name);
            Game.Run("wait 1");
            Assert.Equal(screen, Application.loadedLevelName);
            if (back == null) continue;
            Game.Run("wait 1", "click " + back, "wait 1");
            Assert.Equal("Titel", Application.loadedLevelName);
        }
    }

    [Fact]
    public void TheChosenInputIsSavedAndShown()
    {
        Game.New();
        var output = Game.Run("click Options", "wait 2", "press acc", "show", "press finger", "show");
        // Each show prints a block that starts with the level line, so shown[1] holds the state
        // after choosing acc and shown[2] the state after choosing finger. The newline after 0.4
        // checks that the button not chosen is not also playing.
        var shown = output.Split("level: Options");
        Assert.Contains("[acc] alpha 1 playing", shown[1]);
        Assert.Contains("[finger] alpha 0.4\n", shown[1]);
        Assert.Contains("[finger] alpha 1 playing", shown[2]);
        Assert.Contains("[acc] alpha 0.4\n", shown[2]);
        Assert.Equal("finger", PlayerPrefs.GetString("userInput"));
    }

    [Fact]
    public void AClickStartsTheWalkAndTheRoadScrolls()
    {
        Game.New();
        var output = Game.Run("click Start", "wait 2", "click", "wait 4", "show");
        Assert.True(Globals.started);
        Assert.Contains("txtDistance: 1.99 m", output);
        var road = Engine.objects.Where(o => o.name == "HTGSegment").Select(o => o.transform.position.z).ToList();
        Assert.Equal(5, road.Count);
        Assert.True(road.Min() < -11);

        // The old-style road stays old style when its segments are replaced.
        Game.New(() => Globals.oldStyle = true);
        Game.Run("click Start", "wait 2", "click", "wait 4");
        // Game.New does not reset oldStyle, so it is cleared before the asserts, which could throw
        // and leave it set for later tests.
        Globals.oldStyle = false;
        Assert.Equal(5, Engine.objects.Count(o => o.name == "HTGSegmentOldStyle"));
        Assert.DoesNotContain(Engine.objects, o => o.name == "HTGSegment");
    }

    static float Walk(Func<float, string> steer, Action before = null)
    {
        Game.New(before);
        Game.Run("click Start", "wait 2", "click");
        // Up to 600 steps of 0.1 seconds, each steering by the current sway, stop early once Manu
        // sleeps. The distance reached is the result.
        for (int i = 0; i < 600 && !Globals.sleeping; i++) Game.Run(steer(Globals.sideVal), "wait 0.1");
        return Globals.distance;
    }

    [Fact]
    public void SteeringAgainstTheSwayKeepsManuUpLonger()
    {
        float alone = Walk(sway => "show");
        // Touching x 0 when the sway is positive and 960 otherwise, or tilting against the sway in
        // acc mode, must more than quadruple the unsteered distance: 300 alone needs over 1200.
        Assert.True(Walk(sway => "touch " + (sway > 0 ? 0 : 960)) > 4 * alone);
        Assert.True(Walk(sway => "tilt " + (sway > 0 ? -1 : 1), () => PlayerPrefs.SetString("userInput", "acc")) > 4 * alone);
    }

    [Fact]
    public void PastTheSwayLimitManuSleepsAndTheCameraRises()
    {
        Game.New();
        Game.Run("click Start", "wait 2", "click", "wait 10");
        Assert.True(Globals.sleeping);
        float distance = Globals.distance;
        Game.Run("wait 3");
        Assert.Equal(distance, Globals.distance);
        Assert.Equal(0, Globals.walkSpeed);
        Assert.Equal("snoreSound", ((AudioSource)Part<AudioSource>("head")).clip.name);
        Assert.True(Camera.mainCamera.transform.position.y > 2);
    }

    [Fact]
    public void TheEndDisplayShowsANewBestKeepsItAndCancelLeadsToTheTitle()
    {
        Game.New();
        var output = Game.WalkToTheEnd();
        string walked = new UIGameplay().convertDistance((int)Globals.distance);
        Assert.Contains($"txtDistance: New personal best: {walked} meter!", output);
        Game.Run("press btnCancel", "wait 2");
        Assert.Equal("Titel", Application.loadedLevelName);
        // personalBest is zeroed in memory, so the equality after Start shows it was read back
        // from the prefs that the end display saved.
        Globals.personalBest = 0;
        Game.Run("click Start", "wait 2");
        Assert.Equal(walked + " meter", PlayerPrefs.GetString("personalBestString"));
        Assert.Equal(PlayerPrefs.GetFloat("personalBest"), Globals.personalBest);
    }
}
