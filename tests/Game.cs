using System;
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
        PlayerPrefs.DeleteAll();
        Globals.personalBest = 0;
        Globals.userName = "";
        Globals.doDisco = false;
        Input.fire1Held = false;
        Input.acceleration = default;
        UnityEngine.Random.seed = 1;
        before?.Invoke();
        Player.Begin(mobile);
    });

    public static string Run(params string[] commands) => Output(() => Array.ForEach(commands, Player.Do));

    // Starts a walk and waits until Manu sleeps and the end display shows.
    public static string WalkToTheEnd() => Run("click Start", "wait 2", "click", "wait 20", "show");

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
