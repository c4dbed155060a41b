/*
 * Success flag and message shared by server replies; ApiConnection reads only Message from error
 * bodies, and SetException marks a result failed with an exception's text.
 */
using System;
using Newtonsoft.Json;

namespace QUABEMEX.LiveryTool.ApiClient.Models
{
    // Class that is used to parse server response.
    public class ResponseBase
    {
        [JsonProperty("success")]
        public bool IsSuccessful { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        public void SetException(Exception ex)
        {
            IsSuccessful = false;
            Message = ex.Message;
        }
    }
}
