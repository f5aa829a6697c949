// Stand-in for the gamestats.ch highscore and visit service: in memory, on a loopback port.
// Start: dotnet run --project stubs/GamestatsServer -- PORT [daily|weekly|monthly|yearly]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class GamestatsServer
{
    public static string intervall = "monthly";
    public static readonly Dictionary<string, int> visits = new Dictionary<string, int>();
    static readonly Dictionary<string, List<(string nick, int score, string custom)>> scores = new Dictionary<string, List<(string, int, string)>>();

    public static void Main(string[] args)
    {
        if (args.Length > 1) intervall = args[1];
        Start(int.Parse(args[0])).WaitForShutdown();
    }

    public static WebApplication Start(int port)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Urls.Add("http://127.0.0.1:" + port);
        app.MapPost("/stats.php", async (HttpRequest request) =>
        {
            string game = (await request.ReadFormAsync())["game_id"];
            lock (visits) visits[game] = visits.GetValueOrDefault(game) + 1;
            Console.WriteLine($"visit {visits[game]} of game {game}");
            return "ok";
        });
        app.MapPost("/save.php", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            string score = form["score"];
            var check = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("<HASH_SALT_PREFIX>" + score + "<HASH_SALT_SUFFIX>"))).ToLower();
            if (form["cnnc"] != check.Substring(0, 30)) return Results.BadRequest("wrong check value");
            lock (scores) Scores(form["game_id"]).Add((form["nick"], int.Parse(score), form["custom_1"]));
            Console.WriteLine($"saved {form["nick"]}: {form["custom_1"]}");
            return Results.Text("ok");
        });
        app.MapPost("/load.php", (HttpRequest request) =>
        {
            var q = request.Query;
            int limit = int.Parse(q["limit"]), num = int.Parse(q["num"]);
            List<(string nick, int score, string custom)> places;
            lock (scores) places = Scores(q["game_id"]).OrderByDescending(s => s.score).Skip(limit).Take(num).ToList();
            var answer = new XElement("highscore", new XElement("status", "ok"), new XElement("intervall", intervall),
                new XElement("date", DateTime.Today.ToString("yyyy-MM-dd")), new XElement("number", places.Count),
                places.Select(s => new[] { new XElement("nick", s.nick), new XElement("custom_1", s.custom) }));
            return Results.Text(answer.ToString(), "text/xml");
        });
        app.Start();
        Console.WriteLine("gamestats stand-in on 127.0.0.1:" + port + ", " + intervall);
        return app;
    }

    static List<(string nick, int score, string custom)> Scores(string game)
    {
        if (!scores.ContainsKey(game)) scores[game] = new List<(string, int, string)>();
        return scores[game];
    }
}
