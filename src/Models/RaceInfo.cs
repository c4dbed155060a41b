/*
 * JSON model of one race in the list reply, holding its liveries; the list starts empty so a
 * missing liveries key leaves it non-null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QUABEMEX.LiveryTool.ApiClient.Models
{
    public class RaceInfo
    {
        [JsonProperty("race_id")]
        public int RaceId { get; set; }

        [JsonProperty("special_event_liveries")]
        public bool HasSpecialEventLiveries { get; set; }

        [JsonProperty("session_live")]
        public bool IsSessionLive { get; set; }

        [JsonProperty("liveries")]
        public List<Livery> Liveries { get; set; }

        public RaceInfo()
        {
            Liveries = new List<Livery>();
        }
    }
}
