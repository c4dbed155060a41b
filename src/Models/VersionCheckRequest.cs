/*
 * JSON body sent to the version check, carrying the client's version string.
 */
using Newtonsoft.Json;

namespace QUABEMEX.LiveryTool.ApiClient.Models
{
    public class VersionCheckRequest
    {
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
