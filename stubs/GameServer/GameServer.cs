/*
 * Stand-in for the game's server: the players and logs API that the scripts in src/ call, kept in
 * memory for one game, whatever id the path carries. It listens on --urls, by default
 * http://127.0.0.1:5080.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class GameServer
{
    public static void Main(string[] args)
    {
        Create(args).Run();
    }

    public static WebApplication Create(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();
        if (app.Configuration["urls"] == null)
        {
            app.Urls.Add("http://127.0.0.1:5080");
        }
        var players = new Dictionary<string, JsonNode>();
        var logs = new JsonArray();
        const string game = "/api/games/{game}/";

        app.MapGet(game + "players", () =>
        {
            lock (players)
            {
                return Reply(new JsonArray(players.Values.Select(p => p.DeepClone()).ToArray()));
            }
        });
        app.MapPost(game + "players", async (HttpRequest request) =>
        {
            JsonNode body = await Read(request);
            lock (players)
            {
                if (!((body as JsonObject)?["name"] is JsonValue value && value.TryGetValue(out string name)) || name == "" || players.ContainsKey(name))
                {
                    return Results.BadRequest();
                }
                players[name] = body;
                return Reply(body, 201);
            }
        });
        app.MapGet(game + "players/{name}", (string name) =>
        {
            lock (players)
            {
                return players.TryGetValue(name, out JsonNode player) ? Reply(player) : Results.NotFound();
            }
        });
        app.MapPut(game + "players/{name}", async (string name, HttpRequest request) =>
        {
            JsonNode body = await Read(request);
            lock (players)
            {
                if (!players.ContainsKey(name))
                {
                    return Results.NotFound();
                }
                if (body == null)
                {
                    return Results.BadRequest();
                }
                players[name] = body;
                return Reply(body);
            }
        });
        app.MapDelete(game + "players/{name}", (string name) =>
        {
            lock (players)
            {
                return players.Remove(name) ? Results.NoContent() : Results.NotFound();
            }
        });
        app.MapPost(game + "logs", async (HttpRequest request) =>
        {
            JsonNode body = await Read(request);
            if (body == null)
            {
                return Results.BadRequest();
            }
            lock (logs)
            {
                logs.Add(body);
                return Reply(body, 201);
            }
        });
        app.MapGet(game + "logs", () =>
        {
            lock (logs)
            {
                return Reply(logs);
            }
        });
        return app;
    }

    static IResult Reply(JsonNode body, int status = 200)
    {
        return Results.Content(body.ToJsonString(), "application/json", null, status);
    }

    // The body as JSON, or null when it isn't JSON.
    static async Task<JsonNode> Read(HttpRequest request)
    {
        try
        {
            return JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
