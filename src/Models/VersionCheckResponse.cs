/*
 * Server's reply to a version check: the newest version, whether the client is current, and where
 * to download an update.
 */
using Newtonsoft.Json;

namespace QUABEMEX.LiveryTool.ApiClient.Models
{
    public class VersionCheckResponse
    {
        [JsonProperty("latestVersion")]
        public string LatestVersion { get; set; }

        [JsonProperty("isUpToDate")]
        public bool IsUpToDate { get; set; }

        [JsonProperty("downloadUrl")]
        public string DownloadUrl { get; set; }
    }
}
