using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start, in this process, against the service stand-in on a free port.
static class Game
{
    public static readonly int Port = FreePort();
    public static WebApplication Service;

    static Game()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
        Service = GamestatsServer.Start(Port);
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(Prefs);
    }

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // A new start: no prefs but those that `before` sets, the same seed, no input held.
    public static string New(Action before = null, bool mobile = false) => Output(() =>
    {
        // All tests share this process and its statics, so each start resets them first. `before`
        // runs after the reset so its prefs and globals win, and before Begin reads them.
        PlayerPrefs.DeleteAll();
        Globals.personalBest = 0;
        Globals.userName = "";
        Globals.doDisco = false;
        Input.fire1Held = false;
        Input.acceleration = default;
        // A fixed seed makes every random draw, and so every walk, repeat from run to run.
        UnityEngine.Random.seed = 1;
        before?.Invoke();
        Player.Begin(mobile);
    });

    public static string Run(params string[] commands) => Output(() => Array.ForEach(commands, Player.Do));

    // Starts a walk and waits until Manu sleeps and the end display shows.
    public static string WalkToTheEnd() => Run("click Start", "wait 2", "click", "wait 20", "show");

    // The prefs file that the start keeps beside it; the tests that start it as a child process begin without it, and none is left.
    public static readonly string Prefs = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

    // A start of the start in its own process, as from the command line.
    public static Process Start(string proxy = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        if (proxy != null) start.Environment["http_proxy"] = proxy;
        return Process.Start(start);
    }

    public static string Play(params string[] commands)
    {
        using var game = Start();
        // All commands are written at once and input is closed, so the child reaches the end of
        // its input and exits. Output is read to the end before waiting, so a full pipe can't
        // stall it.
        game.StandardInput.WriteLine(string.Join("\n", commands));
        game.StandardInput.Close();
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output;
    }

    static string Output(Action action)
    {
        var output = new StringWriter();
        var before = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }
}
