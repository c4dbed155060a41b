/*
 * JSON model of one livery listed for a race, mapped from snake_case keys; Files starts empty so
 * it stays non-null when the JSON omits that key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QUABEMEX.LiveryTool.ApiClient.Models
{
    public class Livery
    {
        [JsonProperty("uuid")]
        public Guid Uuid { get; set; }

        [JsonProperty("last_change")]
        public DateTime LastChange { get; set; }

        [JsonProperty("own")]
        public bool IsOwn { get; set; }

        [JsonProperty("files")]
        public List<LiveryFile> Files { get; set; }

        public Livery()
        {
            Files = new List<LiveryFile>();
        }
    }
}
