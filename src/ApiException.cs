/*
 * Exception for HTTP error replies, carrying the status code beside the server's message; the
 * protected constructor restores base exception state during serialization.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace QUABEMEX.LiveryTool.ApiClient
{
    [Serializable]
    public class ApiException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }

        public ApiException() { }

        public ApiException(string message) : base(message) { }

        public ApiException(string message, Exception inner) : base(message, inner) { }

        protected ApiException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
