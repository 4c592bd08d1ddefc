// Stand-in for the scores web service: the endpoints under /api/BilliardsApi as Database.cs calls
// them, with the players kept in memory. It listens on 127.0.0.1, on the port its command line gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

public static class ScoresServer
{
    class Player
    {
        public string Nick { get; set; }
        public int Wins { get; set; }
        public int Looses { get; set; }
        public int RankingPoints { get; set; }
        public string RegistrationCode;
    }

    public static void Main(string[] args)
    {
        Create(args.Length > 0 ? int.Parse(args[0]) : 5080).Run();
    }

    public static WebApplication Create(int port)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        app.Urls.Add("http://127.0.0.1:" + port);
        var players = new List<Player>();
        const string api = "/api/BilliardsApi/";

        Func<HttpRequest, Task<JsonElement>> body = async request => (await JsonDocument.ParseAsync(request.Body)).RootElement;
        Func<JsonElement, string, JsonElement> field = (json, name) => json.EnumerateObject().LastOrDefault(p => p.Name == name).Value;
        Func<string, Player> find = nick => players.FirstOrDefault(p => p.Nick == nick);
        // Best first: points, then wins, then nick.
        Func<List<Player>> ranked = () => players.OrderByDescending(p => p.RankingPoints).ThenByDescending(p => p.Wins).ThenBy(p => p.Nick, StringComparer.Ordinal).ToList();
        Func<List<Player>, int, int, object> rows = (list, from, count) => list.Skip(from).Take(count).Select((p, i) => new { Rank = from + i + 1, Player = p }).ToArray();

        app.MapPost(api + "RegisterPlayer", async (HttpRequest request) =>
        {
            var json = await body(request);
            lock (players)
            {
                var nick = field(json, "Nick").GetString();
                // An empty answer tells the game that the nick is taken.
                if (string.IsNullOrEmpty(nick) || find(nick) != null) return Results.Json(string.Empty);
                var player = new Player { Nick = nick, RegistrationCode = Guid.NewGuid().ToString("N").Substring(0, 8) };
                players.Add(player);
                Console.WriteLine("[scores] registered " + nick + " <" + field(json, "Email").GetString() + ">, registration code " + player.RegistrationCode);
                return Results.Json(player.RegistrationCode);
            }
        });

        app.MapPost(api + "LoginPlayer", async (HttpRequest request) =>
        {
            var json = await body(request);
            lock (players)
            {
                var player = find(field(json, "Nick").GetString());
                return Results.Json(player != null && player.RegistrationCode == field(json, "RegistrationCode").GetString());
            }
        });

        app.MapPost(api + "UpdateScore", async (HttpRequest request) =>
        {
            var json = await body(request);
            lock (players)
            {
                var player = find(field(json, "Nick").GetString());
                if (player == null) return Results.NotFound();
                player.RankingPoints = field(json, "RankingPoints").GetInt32();
                player.Wins = field(json, "Wins").GetInt32();
                player.Looses = field(json, "Looses").GetInt32();
                return Results.Ok();
            }
        });

        app.MapGet(api + "GetTopPlayers", (int amount) =>
        {
            lock (players) return Results.Json(rows(ranked(), 0, amount));
        });

        // The player with up to two players above and two below.
        app.MapPost(api + "GetNegihbourhoodForPlayer", async (HttpRequest request) =>
        {
            var json = await body(request);
            lock (players)
            {
                var list = ranked();
                var at = list.IndexOf(find(field(json, "Nick").GetString()));
                return Results.Json(at < 0 ? new object[0] : rows(list, Math.Max(0, at - 2), 5));
            }
        });

        return app;
    }
}
