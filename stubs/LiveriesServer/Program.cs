// Stand-in for the real liveries back end, which can't be had here. It serves only what the client
// library calls, from appsettings.json (Token, LatestVersion, DownloadUrl), races.json and files/
// beside it. Start: dotnet run --project stubs/LiveriesServer -- --urls http://127.0.0.1:5080
using System.Text.Json.Nodes;

// The data lies beside the program, wherever it is started from.
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
var app = builder.Build();
var settings = app.Configuration;
var root = app.Environment.ContentRootPath;

IResult Failure(int status, string message)
{
    return Results.Json(new { success = false, message }, statusCode: status);
}

// Every request needs the bearer token; one console line a request tells method, path with query
// and status.
app.Use(async (context, next) =>
{
    var request = context.Request;
    if (request.Headers.Authorization != "Bearer " + settings["Token"])
    {
        await Failure(401, "Missing or wrong access token.").ExecuteAsync(context);
    }
    else
    {
        await next(context);
    }

    Console.WriteLine($"{request.Method} {request.Path}{request.QueryString} {context.Response.StatusCode}");
});

app.MapPost("/liveries/versioncheck", (JsonObject body) =>
{
    var latest = Version.Parse(settings["LatestVersion"]);
    if (!Version.TryParse((string)body["version"], out var version))
    {
        return Failure(400, "The version does not parse.");
    }

    return Results.Json(new { latestVersion = latest.ToString(), isUpToDate = version >= latest, downloadUrl = settings["DownloadUrl"] });
});

app.MapGet("/liveries/list/{steamId}", (string steamId) =>
{
    // races.json holds each player's races under the steam id, in the library's field names.
    var players = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "races.json")));
    var races = players[steamId];
    return races == null ? Failure(404, "No races for steam id " + steamId + ".") : Results.Json(races);
});

app.MapGet("/files/{name}", (string name) =>
{
    var path = Path.Combine(root, "files", name);
    return File.Exists(path) ? Results.File(path, "application/octet-stream") : Failure(404, "No file " + name + ".");
});

app.Run();
