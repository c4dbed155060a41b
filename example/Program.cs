/*
 * Runs the client library end to end against a liveries server named on the command line. It
 * builds one ApiConnection from the arguments and wraps it in an ApiClient. It then runs the
 * version check, lists the given player's races and downloads every file of every livery. Each
 * call is awaited before the next, so output follows the order of the race list. Only ApiException
 * is caught; other errors, such as a refused connection, leave Main unhandled.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using QUABEMEX.LiveryTool.ApiClient.Connection;

namespace QUABEMEX.LiveryTool.ApiClient.Example
{
    /// <summary>
    /// Uses the library as the desktop tool does: checks its own version, lists the player's races
    /// with their liveries and downloads each file.
    /// Run: dotnet run --project example -- &lt;base url&gt; &lt;token&gt; &lt;steam id&gt; [demo]
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // Exit code 2 means too few arguments; the fourth argument is optional.
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: Example <base url> <token> <steam id> [demo]");
                return 2;
            }

            // Demo mode is on only when a fourth argument is given and is exactly "demo"; any
            // other fourth word leaves it off.
            var connection = new ApiConnection
            {
                BaseUrlPrefix = args[0],
                AccessToken = args[1],
                IsDemo = args.Length > 3 && args[3] == "demo"
            };
            var client = new ApiClient(connection);

            try
            {
                // The version sent is the entry assembly's own version, so the answer depends on
                // how this program was built.
                var version = Assembly.GetEntryAssembly().GetName().Version.ToString();
                var answer = await client.Liveries.CheckVersionAsync(version);
                Console.WriteLine($"Version {version}: latest {answer.LatestVersion}, up to date: {answer.IsUpToDate}, download: {answer.DownloadUrl}");

                foreach (var race in await client.Liveries.GetRaceInfoListAsync(args[2]))
                {
                    Console.WriteLine($"Race {race.RaceId}: special event liveries: {race.HasSpecialEventLiveries}, session live: {race.IsSessionLive}");
                    foreach (var livery in race.Liveries)
                    {
                        Console.WriteLine($"  Livery {livery.Uuid}, changed {livery.LastChange:yyyy-MM-dd HH:mm}, own: {livery.IsOwn}");
                        foreach (var file in livery.Files)
                        {
                            // The downloaded bytes are held in memory only to print their length;
                            // nothing is written to disk.
                            var bytes = await client.Liveries.DownloadLiveryFileAsync(file);
                            Console.WriteLine($"    {file.LocalFilename}: {bytes.Length} bytes{(file.IsZipFile ? " (zip)" : "")}");
                        }
                    }
                }

                return 0;
            }
            catch (ApiException ex)
            {
                // The server's status code is printed as a number and a name, on standard output
                // rather than the error stream, and Main returns exit code 1.
                Console.WriteLine($"{(int)ex.StatusCode} {ex.StatusCode}: {ex.Message}");
                return 1;
            }
        }
    }
}
