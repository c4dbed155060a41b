/*
 * Copies an untyped RestSharp reply into a typed one so ApiConnection can attach parsed data or
 * its own error to it.
 */
using RestSharp;

namespace QUABEMEX.LiveryTool.ApiClient.Extensions
{
    public static class RestSharpExtensions
    {
        public static RestResponse<T> CopyResponse<T>(this RestResponse response)
        {
            // Only the listed fields carry over; headers, cookies and the request do not, and Data
            // stays unset until the caller fills it.
            return new RestResponse<T>
            {
                Content = response.Content,
                ContentEncoding = response.ContentEncoding,
                ContentLength = response.ContentLength,
                ContentType = response.ContentType,
                ErrorException = response.ErrorException,
                ErrorMessage = response.ErrorMessage,
                RawBytes = response.RawBytes,
                ResponseStatus = response.ResponseStatus,
                ResponseUri = response.ResponseUri,
                Server = response.Server,
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription
            };
        }
    }
}
